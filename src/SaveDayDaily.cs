using System;

/// <summary>
/// The saved login days: which days are claimed (index = day Id - 1) and today's reward day.
/// </summary>
[Serializable]
public class SaveDayDaily
{
    public bool[] ReceivedDate = new bool[7];

    public int DayReward = 1;
}
