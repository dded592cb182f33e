/// <summary>
/// One step of the hero level prices: from Level on, each level costs Price plus PriceStep per
/// level above Level, paid in Currency. GetLevel returns it worked out for a single level.
/// </summary>
[System.Serializable]
public class PlayerLevelInfo
{
    public int Level;
    public Currency Currency;
    public int Price;
    public int PriceStep;
}
