/*
 * Serializable asset of enemy stat records, nested as an outer list of EnemyLevelInfo entries that
 * each hold their own list of EnemyDataInfor rows.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "EnemyData", menuName = "GameData/EnemyData", order = 1)]
public class EnemyData : ScriptableObject
{
    /// <summary>
    /// Filled in the inspector; both list levels can be empty, so callers must range-check each
    /// index.
    /// </summary>
    public List<EnemyLevelInfo> Enemies;
}

[System.Serializable]
public class EnemyLevelInfo
{
    public List<EnemyDataInfor> Data;
}

[System.Serializable]
public class EnemyDataInfor
{
    public float Hp;
    public float Armor;
    public float Damage1;
    public float Damage2;
    public float DropSoul;
    public float Knockdown_P;
    public float Knockdown_H;
    public int Score;
    public float Soul_V1;
    public float Soul_V2;
    public float Soul_X1;
    public float Soul_X2;
}
