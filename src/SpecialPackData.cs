using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The special packs on sale (Data/SpecialPacks.json): the starter pack, the hero packs, and the
/// keys of the hero packs that take turns as the daily pack.
/// </summary>
public class SpecialPackData : ScriptableObject
{
    public StarterPackData StarterPack;
    public HeroPackData[] HeroPacks;
    public string[] DailyPackKeys;

    public HeroPackData GetPack(string key)
    {
        return Array.Find(HeroPacks, p => p.key == key);
    }

    /// <summary>
    /// Today's pack among the daily packs still available, or null when none is.
    /// </summary>
    public HeroPackData GetDailyPack()
    {
        var packs = Array.FindAll(Array.ConvertAll(DailyPackKeys, GetPack), IsAvailable);
        return packs.Length == 0 ? null : packs[DateTime.Now.DayOfYear % packs.Length];
    }

    public bool IsShadowLadyPackAvailable(string key)
    {
        return IsAvailable(GetPack(key));
    }

    /// <summary>
    /// On sale between its open and end times, unless it is a one-time pack already owned.
    /// </summary>
    private static bool IsAvailable(BasePackData pack)
    {
        var now = DateTime.Now;
        if (now < DateTime.Parse(pack.OpenTime) || now > DateTime.Parse(pack.EndTime)) return false;
        return pack.productType == ProductType.Consumable || !PrefData.IsOwnedPack(pack.key);
    }
}
