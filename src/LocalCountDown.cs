using System;
using UnityEngine;

/// <summary>
/// Counts a set duration down in game time, ticking once a second. Done is true while it is not
/// counting: before it starts and once it has ended.
/// </summary>
public class LocalCountDown : MonoBehaviour
{
    [SerializeField] private float duration = 86400;

    public event Action OnTick;
    public event Action OnStateChanged;

    public bool Done { get; private set; } = true;
    private double remaining;

    public void StartCountDown()
    {
        remaining = duration;
        Done = false;
        if (OnStateChanged != null) OnStateChanged();
    }

    public string GetTime()
    {
        var time = TimeSpan.FromSeconds(Math.Ceiling(remaining));
        return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
    }

    void Update()
    {
        if (Done) return;
        double before = Math.Ceiling(remaining);
        remaining = Math.Max(0, remaining - Time.deltaTime);
        if (Math.Ceiling(remaining) < before && OnTick != null) OnTick();
        if (remaining > 0) return;
        Done = true;
        if (OnStateChanged != null) OnStateChanged();
    }
}
