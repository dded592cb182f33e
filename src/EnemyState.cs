/*
 * Serializable bundle of enemy status flags, each false until set.
 */
using System;

[Serializable]
public class EnemyState
{
    public bool IsNear;
    public bool IsAttaking;
    public bool IsDelayAttack;
    public bool IsTakeHit;
    public bool IsKnockdowning;
}
