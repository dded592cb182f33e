/*
 * Adds hero ids plus bonus items, gems and soul to a pack.
 */
using UnityEngine.Purchasing;

[System.Serializable]
public class HeroPackData : BasePackData
{
    public int[] heroID;
    public Item[] itemBonus;
    public int gemBonus;
    public int soulBonus;
}
