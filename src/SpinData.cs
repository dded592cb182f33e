/*
 * Editor-created spin-wheel asset with reward entries and two starting gem values, which default
 * to 1 and 2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SpinData", menuName = "Data/SpinData")]
public class SpinData : ScriptableObject
{
    public List<SpinItemData> Items;
    public int GemStartValue1 = 1;
    public int GemStartValue2 = 2;
}
[Serializable]
public class SpinItemData
{
    public SpinType SpinType;
    public int RewardValue;

    /// <summary>
    /// Each spin mode (free, ads, gem) gets its own percent here and its own max below.
    /// </summary>
    public int FreePercent;
    public int AdsPercent;
    public int GemPercent;

    public int FreeMax;
    public int AdsMax;
    public int GemMax;

    public Sprite Icon;
}
