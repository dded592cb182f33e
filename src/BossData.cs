/*
 * Asset data for bosses: a list of levels, each holding per-boss entries that extend enemy data
 * with a crit chance and a third attack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "BossData", menuName = "GameData/BossData")]
public class BossData : ScriptableObject
{
    public List<BossLevelInfo> Bosses;
}

[Serializable]
public class BossLevelInfo
{
    public List<BossDataInfor> Data;
}

[Serializable]
public class BossDataInfor : EnemyDataInfor
{
    [Range(0f, 1f)]
    public float Crit;

    public float Damage3;

    public DamageInfo DamageInfo3;
}
