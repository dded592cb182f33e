public enum BuyType
{
}
