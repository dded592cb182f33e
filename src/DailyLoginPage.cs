using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DailyLoginPage : MonoBehaviour
{
    public static event Action<int> RewardEvent;

    public static event Action<int> CompleteTimeCountDownEvent;

    public static SaveDayDaily SaveDayDaily = new SaveDayDaily();

    public Button BtnClamp;

    /// <summary>
    /// Seconds from a claim until the next day's reward opens.
    /// </summary>
    public float TimeCountDown = 86400f;

    private void Awake()
    {
        BtnClamp.onClick.AddListener(OnClampClick);
    }

    public void OnClampClick()
    {
        int day = SaveDayDaily.DayReward;
        SaveDayDaily.ReceivedDate[day - 1] = true;
        BtnClamp.interactable = false;
        if (RewardEvent != null) RewardEvent(day);
        StartCoroutine(CountDown());
    }

    private IEnumerator CountDown()
    {
        yield return new WaitForSeconds(TimeCountDown);
        SaveDayDaily.DayReward = SaveDayDaily.DayReward % SaveDayDaily.ReceivedDate.Length + 1;
        BtnClamp.interactable = true;
        if (CompleteTimeCountDownEvent != null) CompleteTimeCountDownEvent(SaveDayDaily.DayReward);
    }
}
