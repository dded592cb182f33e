/// <summary>
/// A starter pack's extra contents: bonus items, gems and souls, added to BasePackData's fields.
/// </summary>
[System.Serializable]
public class StarterPackData : BasePackData
{
    public Item[] itemBonus;
    public int gemBonus;
    public int soulBonus;
}
