/*
 * Defines a chest catalogue asset: a list of chests, each with name and description, two prices, a
 * frame sprite and Spine icon, an opening time, and a reward given as min and max fields for
 * items, souls and gems.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ChestData", menuName = "GameData/ChestData")]
public class ChestData : ScriptableObject
{
    public List<ChestInfor> Items;
}

[System.Serializable] 
public class ChestInfor
{
    public string Name;
    public string Description;
    public int Price;
    public int BuyPrice;
    public Sprite Frame;
    public Spine.Unity.SkeletonDataAsset Icon;
    public int TimeOpen;
    public ChestItemInfor Reward;
}

[System.Serializable]
public class ChestItemInfor
{
    public int NumItem;
    public int ItemMin;
    public int ItemMax;

    public int SoulMin;
    public int SoulMax;

    public int GemMin;
    public int GemMax;
}
