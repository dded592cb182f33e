/*
 * Holds one hit's damage settings and turns them into a final amount against an IDamageable; the
 * attacker reference exists only at runtime and is not serialized.
 */
using System;
using UnityEngine;

[Serializable]
public struct DamageInfo
{
    public DamageType damageType;

    public float damage;

    public bool isCrit;

    public bool irgoneTakeHit;

    [NonSerialized]
    public GameObject attacker;

    public DamageInfo(DamageType damageType, float damage, bool isCrit, bool irgoneTakeHit, GameObject attacker)
    {
        this.damageType = damageType;
        this.damage = damage;
        this.isCrit = isCrit;
        this.irgoneTakeHit = irgoneTakeHit;
        this.attacker = attacker;
    }

    /// <summary>
    /// Copies every setting from a template but swaps in the given attacker, so one serialized
    /// template can serve many attackers.
    /// </summary>
    public DamageInfo(DamageInfo damageInfo, GameObject attacker) :
        this(damageInfo.damageType, damageInfo.damage, damageInfo.isCrit, damageInfo.irgoneTakeHit, attacker)
    {
    }

    /// <summary>
    /// Tính toán damage cần gây dựa trên dame type
    /// </summary>
    /// <param name="damageable"> Đối tượng bị tấn công </param>
    /// <returns></returns>
    public float CalulatorDamage(IDamageable damageable)
    {
        float retDamage = 0f;

        switch (damageType)
        {
            // Flat subtracts armor, e.g. 10 against Armor 3 gives 7; the percent types treat
            // damage as a fraction, so 0.1 of 200 HP gives 20.
            case DamageType.Flat:
                retDamage = damage - damageable.Armor;
                break;
            case DamageType.PercentCurHP:
                retDamage = damage * damageable.CurrentHp;
                break;
            case DamageType.PercentMaxHP:
                retDamage = damage * damageable.MaxHP;
                break;
            case DamageType.Standard:
                retDamage = damage;
                break;
        }

        // Negative results, e.g. Flat 5 against Armor 8, become zero; a type with no case also
        // returns zero.
        if (retDamage < 0f) retDamage = 0f;

        return retDamage;
    }
}
