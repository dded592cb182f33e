/*
 * Defines an upgrade-table asset made from the GameData create menu. It keeps per-weapon and
 * per-armor lists of level entries, plus float lists for speed, damage and jump combo values.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "UpgradeLevelData", menuName = "GameData/UpgradeLevelData", order = 1)]
public class UpgradeLevelData : ScriptableObject
{
    public List<WeaponLevel> Weapons = new List<WeaponLevel>();
    public List<ArmorLevel> Armors = new List<ArmorLevel>();

    public List<float> Speeds;
    public List<float> DamUltis;
    public List<float> MaxJumpCombo;
}

[System.Serializable]
public class WeaponLevel
{
    public int Name;
    public List<WeaponData> Levels = new List<WeaponData>();
}

[System.Serializable]
public class ArmorLevel
{
    public int Name;
    /// <summary>
    /// Each element is one armor level's data, in the order the asset lists them.
    /// </summary>
    public List<ArmorData> Levels = new List<ArmorData>();
}

[System.Serializable]
public class ArmorData
{
    public int Hp;
    public int Armor;
    /// <summary>
    /// Cost is read together with Currency to give the price of this level.
    /// </summary>
    public int Cost;
    public Currency Currency;
    public string Description;
}
