/*
 * Holds miniboss stats as a ScriptableObject: MiniBosses is indexed by type, and each entry's Data
 * list by level.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(fileName = "MiniBossData", menuName = "GameData/MiniBossData")]
public class MiniBossData : ScriptableObject
{
    public List<MiniBossLevelInfo> MiniBosses;
}

[System.Serializable]
public class MiniBossLevelInfo
{
    public List<MiniBossDataInfor> Data;
}

[System.Serializable]
public class MiniBossDataInfor : BossDataInfor
{
}
