/*
 * Reads and writes the game's saved progress in PlayerPrefs: adventure resume state, revive and
 * chapter counters, soul and gem balances, item counts, owned packs and guide flags. Each getter
 * reads its key on every call, so nothing is cached here, and a key never written reads as 0 or
 * false. Booleans are stored as ints, 1 for true and 0 for false. Update methods read the current
 * value, add the signed amount and write the sum back.
 */
using UnityEngine;

public static class PrefData
{
    /// <summary>
    /// Set when the player quit a chapter mid-run with progress to resume.
    /// </summary>
    public static bool GetQuitAdventureWhenPlaying(int chapter)
    {
        // Only a stored 1 counts as true; keys are per chapter, such as QuitAdventureWhenPlaying2.
        return PlayerPrefs.GetInt("QuitAdventureWhenPlaying" + chapter) == 1;
    }

    public static void SetQuitAdventureWhenPlaying(int chapter, bool value)
    {
        PlayerPrefs.SetInt("QuitAdventureWhenPlaying" + chapter, value ? 1 : 0);
    }

    /// <summary>
    /// The level to resume the chapter at.
    /// </summary>
    public static int GetQuitAdventureLevel(int chapter)
    {
        // A chapter with no saved level reads as 0.
        return PlayerPrefs.GetInt("QuitAdventureLevel" + chapter);
    }

    public static void SetQuitAdventureLevel(int chapter, int level)
    {
        PlayerPrefs.SetInt("QuitAdventureLevel" + chapter, level);
    }

    public static float PlayerHPRemainingInAdventureMode
    {
        get { return PlayerPrefs.GetFloat("PlayerHPRemainingInAdventureMode"); }
        set { PlayerPrefs.SetFloat("PlayerHPRemainingInAdventureMode", value); }
    }

    public static int NumberReviveLeftInAdventureMode
    {
        get { return PlayerPrefs.GetInt("NumberReviveLeftInAdventureMode"); }
        set { PlayerPrefs.SetInt("NumberReviveLeftInAdventureMode", value); }
    }

    /// <summary>
    /// Index of the last chapter opened; chapter 0 is open from the start.
    /// </summary>
    public static int ChapterUnlockedInAdventureMode
    {
        get { return PlayerPrefs.GetInt("ChapterUnlockedInAdventureMode"); }
        set { PlayerPrefs.SetInt("ChapterUnlockedInAdventureMode", value); }
    }

    public static int GetSoul()
    {
        return PlayerPrefs.GetInt("Soul");
    }

    public static void UpdateSoul(int number)
    {
        // number may be negative to spend: 50 souls and UpdateSoul(-20) saves 30.
        PlayerPrefs.SetInt("Soul", GetSoul() + number);
    }

    public static int GetGem()
    {
        return PlayerPrefs.GetInt("Gem");
    }

    public static void UpdateGem(int number)
    {
        PlayerPrefs.SetInt("Gem", GetGem() + number);
    }

    public static int GetItem(ItemGameType type)
    {
        // The key is Item followed by the type value's string form.
        return PlayerPrefs.GetInt("Item" + type);
    }

    public static void UpdateItem(ItemGameType type, int number)
    {
        PlayerPrefs.SetInt("Item" + type, GetItem(type) + number);
    }

    public static bool IsOwnedPack(string key)
    {
        // Packs are marked once with 1; nothing here clears the mark.
        return PlayerPrefs.GetInt("OwnedPack" + key) == 1;
    }

    public static void SetOwnedPack(string key)
    {
        PlayerPrefs.SetInt("OwnedPack" + key, 1);
    }

    /// <summary>
    /// The steps of the first-time upgrade guide already done.
    /// </summary>
    public static bool FinisUpgradeDamage
    {
        get { return PlayerPrefs.GetInt("FinisUpgradeDamage") == 1; }
        set { PlayerPrefs.SetInt("FinisUpgradeDamage", value ? 1 : 0); }
    }

    public static bool FinisUpgradeHp
    {
        get { return PlayerPrefs.GetInt("FinisUpgradeHp") == 1; }
        set { PlayerPrefs.SetInt("FinisUpgradeHp", value ? 1 : 0); }
    }
}
