using UnityEngine;

public static class PrefData
{
    public static int GetSoul()
    {
        return PlayerPrefs.GetInt("Soul");
    }

    public static void UpdateSoul(int number)
    {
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
        return PlayerPrefs.GetInt("Item" + type);
    }

    public static void UpdateItem(ItemGameType type, int number)
    {
        PlayerPrefs.SetInt("Item" + type, GetItem(type) + number);
    }

    public static bool IsOwnedPack(string key)
    {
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
