public enum Currency
{
    Soul,
    Gem
}
