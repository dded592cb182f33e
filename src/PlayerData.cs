using UnityEngine;

/// <summary>
/// A hero's damage and HP levels, kept in PlayerPrefs. -1 marks a hero not owned yet; the first
/// hero is owned from the start.
/// </summary>
public class PlayerData
{
    public int ID;
    public int CurrentDamageLevel;
    public int CurrentHPLevel;

    public PlayerData(int id)
    {
        ID = id;
        int startLevel = id == 0 ? 1 : -1;
        CurrentDamageLevel = PlayerPrefs.GetInt("PlayerDamageLevel" + id, startLevel);
        CurrentHPLevel = PlayerPrefs.GetInt("PlayerHPLevel" + id, startLevel);
    }

    /// <summary>
    /// The number of combo thresholds the damage and HP levels reach together.
    /// </summary>
    public int CurrentComboLevel
    {
        get
        {
            int combo = 0;
            foreach (int sum in GameData.Instance.PlayerLevelData.ComboLevels)
            {
                if (CurrentDamageLevel + CurrentHPLevel >= sum) combo++;
            }
            return combo;
        }
    }

    /// <summary>
    /// Price and currency of the given level, from the last price step starting at or below it.
    /// </summary>
    public PlayerLevelInfo GetLevel(int level)
    {
        PlayerLevelInfo step = null;
        foreach (var info in GameData.Instance.PlayerLevelData.Levels)
        {
            if (info.Level <= level) step = info;
        }
        return new PlayerLevelInfo { Level = level, Currency = step.Currency, Price = step.Price + (level - step.Level) * step.PriceStep };
    }

    public void UpgradeDamage()
    {
        CurrentDamageLevel++;
        Save();
    }

    public void UpgradeHp()
    {
        CurrentHPLevel++;
        Save();
    }

    /// <summary>
    /// A hero not owned yet starts at level 1; an owned one keeps its levels.
    /// </summary>
    public void Unlock()
    {
        if (CurrentDamageLevel != -1) return;
        CurrentDamageLevel = 1;
        CurrentHPLevel = 1;
        Save();
    }

    private void Save()
    {
        PlayerPrefs.SetInt("PlayerDamageLevel" + ID, CurrentDamageLevel);
        PlayerPrefs.SetInt("PlayerHPLevel" + ID, CurrentHPLevel);
    }
}
