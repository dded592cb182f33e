public enum DecoType
{
}
