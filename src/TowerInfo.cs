/*
 * Per-tower progress: an id, an unlock flag and three upgrade levels that start at zero unless
 * given.
 */
using System;
using UnityEngine;

[Serializable]
public class TowerInfo 
{
    public int Id;

    public bool Unlocked;
    public int HpLevel;
    public int DamLevel;
    public int FirerateLevel;

    public TowerInfo(int id, bool unlocked = false, int hpLevel = 0, int damLevel = 0, int firerateLevel = 0)
    {
        this.Id = id;
        this.Unlocked = unlocked;
        this.HpLevel = hpLevel;
        this.DamLevel = damLevel;
        this.FirerateLevel = firerateLevel;
    }

    /// <summary>
    /// The copy is a new object, so changing its levels leaves this one unchanged.
    /// </summary>
    public TowerInfo Clone()
    {
        return new TowerInfo(Id, Unlocked, HpLevel, DamLevel, FirerateLevel);
    }

    public void Unlock()
    {
        Unlocked = true;
    }

    /// <summary>
    /// Raises all three levels by one each; for example, levels 2, 0 and 5 become 3, 1 and 6, with
    /// no upper limit checked.
    /// </summary>
    public void Upgrade()
    {
        UpgradeHP();
        UpgradeDamage();
        UpgradeFirerate();
    }

    public void UpgradeHP()
    {
        HpLevel += 1;
    }

    public void UpgradeDamage()
    {
        DamLevel += 1;
    }

    public void UpgradeFirerate()
    {
        FirerateLevel += 1;
    }
}
