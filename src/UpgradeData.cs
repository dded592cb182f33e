using UnityEngine;


using System;
[Serializable]
public class ShopItemState
{
    public bool Unlocked;
    public int Level;
}
/// <summary>
/// Each stat level advances on its own, matching the per-stat prices in TowerUpgradeData.
/// </summary>
[Serializable]
public class TowerState
{
    public bool Unlocked;
    public int HpLevel;
    public int DamLevel;
    public int FirerateLevel;
}
[Serializable]
public class GateInfor
{
    public int GateState;
    public int BestScore;
    public int BestCombo;
}
/// <summary>
/// Upgrade progress kept in the save (UserGameData); no member is read yet.
/// </summary>
[Serializable]
public class UpgradeData
{
}
