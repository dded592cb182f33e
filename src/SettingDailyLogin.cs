/*
 * Defines the reward item types and two asset types, each a list of daily reward entries.
 */
using System.Collections.Generic;
using UnityEngine;


public enum TypeItems { Card, Book, Coin, LongCoin ,DiamondX, Energy, Time, Shield ,RandomCard}


[CreateAssetMenu(fileName = "Day", menuName = "DailyLogin/Data", order = 1)]
public class DailyLoginData : ScriptableObject
{
    public List<DailyLoginSetting> ListDailyDays;

    public DailyLoginData()
    {
        ListDailyDays = new List<DailyLoginSetting>();
    }

}

/// <summary>
/// Same shape as DailyLoginData, under its own menu entry placed second.
/// </summary>
[CreateAssetMenu(fileName = "Day", menuName = "DailyLogin/Data New", order = 2)]
public class DailyLoginDatas : ScriptableObject
{
    public List<DailyLoginSetting> ListDailyDays;

    public DailyLoginDatas()
    {
        ListDailyDays = new List<DailyLoginSetting>();
    }

}


/// <summary>
/// One day's reward: an amount, its item type and the sprite shown for it.
/// </summary>
[System.Serializable]
public class DailyLoginSetting
{
    public int Number;
    public TypeItems TypeItem;
    public Sprite SpItem;
}
