using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DailyLoginPage : MonoBehaviour
{
    public static event Action<int> RewardEvent;

    public static event Action<int> CompleteTimeCountDownEvent;

    private static SaveDayDaily saveDayDaily;

    /// <summary>
    /// The saved login days, read from PlayerPrefs on first use; SaveDayDaily.Save writes them back.
    /// </summary>
    public static SaveDayDaily SaveDayDaily
    {
        get { return saveDayDaily ?? (saveDayDaily = SaveDayDaily.Load()); }
        set { saveDayDaily = value; }
    }

    public Button BtnClamp;

    /// <summary>
    /// Seconds from a claim until the next day's reward opens.
    /// </summary>
    public float TimeCountDown = 86400f;

    private void Awake()
    {
        BtnClamp.onClick.AddListener(OnClampClick);
    }

    /// <summary>
    /// A claim still waiting for its next day locks the button; the next day opens once
    /// TimeCountDown seconds have passed since the saved claim time, at once if they already have.
    /// </summary>
    private void OnEnable()
    {
        BtnClamp.interactable = SaveDayDaily.ClaimTime == DateTime.MinValue;
        if (!BtnClamp.interactable) StartCoroutine(CountDown());
    }

    public void OnClampClick()
    {
        int day = SaveDayDaily.DayReward;
        SaveDayDaily.ReceivedDate[day - 1] = true;
        SaveDayDaily.ClaimTime = DateTime.Now;
        SaveDayDaily.Save();
        BtnClamp.interactable = false;
        if (RewardEvent != null) RewardEvent(day);
        StartCoroutine(CountDown());
    }

    private IEnumerator CountDown()
    {
        float left = TimeCountDown - (float)(DateTime.Now - SaveDayDaily.ClaimTime).TotalSeconds;
        if (left > 0) yield return new WaitForSeconds(left);
        SaveDayDaily.DayReward = SaveDayDaily.DayReward % SaveDayDaily.ReceivedDate.Length + 1;
        SaveDayDaily.ClaimTime = DateTime.MinValue;
        SaveDayDaily.Save();
        BtnClamp.interactable = true;
        if (CompleteTimeCountDownEvent != null) CompleteTimeCountDownEvent(SaveDayDaily.DayReward);
    }
}
