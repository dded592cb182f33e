/*
 * Defines achievement categories and an asset type holding one achievement's text, category and
 * lists of numbers, requests, reward item types and sprites.
 */
using System.Collections.Generic;
using UnityEngine;

public enum TypeAchievement { Cooking, Cleaning, Plating, Order, Money, Stream, End }

[CreateAssetMenu(fileName = "ItemAchi", menuName = "Achievement/Data", order = 1)]
public class ItemAchieConfig : ScriptableObject
{
    public AchievementSetting AchiSetting;

    /// <summary>
    /// All four lists are created empty, so a newly made asset starts with no null lists.
    /// </summary>
    public ItemAchieConfig()
    {
        AchiSetting = new AchievementSetting();
        AchiSetting.TypeItems = new List<TypeItems>();
        AchiSetting.Sprites = new List<Sprite>();
        AchiSetting.TotalRequest = new List<int>();
        AchiSetting.Numbers = new List<int>();
    }

}

[System.Serializable]
public class AchievementSetting
{
    public string Infos;

    public string Title;

    public TypeAchievement TypeAchi;
    
    public List<int> Numbers;

    public List<int> TotalRequest;

    public List<TypeItems> TypeItems;

    public List<Sprite> Sprites;
}
