public enum CheckPointType
{
}
