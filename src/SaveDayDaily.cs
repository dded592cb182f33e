using System;
using UnityEngine;

/// <summary>
/// The saved login days: which days are claimed (index = day Id - 1), today's reward day, and the
/// time of a claim whose next day has not opened yet (MinValue when none is waiting).
/// </summary>
[Serializable]
public class SaveDayDaily
{
    public bool[] ReceivedDate = new bool[7];

    public int DayReward = 1;

    public DateTime ClaimTime = DateTime.MinValue;

    public static SaveDayDaily Load()
    {
        var save = new SaveDayDaily { DayReward = PlayerPrefs.GetInt("DailyDayReward", 1), ClaimTime = new DateTime(long.Parse(PlayerPrefs.GetString("DailyClaimTime", "0"))) };
        for (int i = 0; i < save.ReceivedDate.Length; i++) save.ReceivedDate[i] = PlayerPrefs.GetInt("DailyReceivedDate" + i) == 1;
        return save;
    }

    public void Save()
    {
        PlayerPrefs.SetInt("DailyDayReward", DayReward);
        PlayerPrefs.SetString("DailyClaimTime", ClaimTime.Ticks.ToString());
        for (int i = 0; i < ReceivedDate.Length; i++) PlayerPrefs.SetInt("DailyReceivedDate" + i, ReceivedDate[i] ? 1 : 0);
    }
}
