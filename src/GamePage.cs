using System;
using System.Collections;
using UnityEngine;

public class GamePage : MonoBehaviour
{
    /// <summary>
    /// True while a boss fight is on: the boss bar follows the boss's health.
    /// </summary>
    public static bool IsBossUpdate;

    public GameObject BossHp;
    /// <summary>
    /// The HP bars of the player and of the boss: the x scale is the HP fraction.
    /// </summary>
    [SerializeField] private Transform hpProgress;
    [SerializeField] private Transform bossHpProgress;

    public void UpdateHpWithoutDelay(float percent)
    {
        SetProgress(hpProgress, percent);
    }

    public void UpdateBossHp(float percent)
    {
        SetProgress(bossHpProgress, percent);
    }

    private static void SetProgress(Transform progress, float percent)
    {
        var scale = progress.localScale;
        scale.x = percent;
        progress.localScale = scale;
    }

    /// <summary>
    /// Fills the player's HP bar from percent up to full in duration seconds after delay, then
    /// calls onComplete.
    /// </summary>
    public void ResetHpBar(float percent, Action onComplete, float duration, float delay)
    {
        UpdateHpWithoutDelay(percent);
        StartCoroutine(FillHpBar(percent, onComplete, duration, delay));
    }

    private IEnumerator FillHpBar(float percent, Action onComplete, float duration, float delay)
    {
        yield return new WaitForSeconds(delay);
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            UpdateHpWithoutDelay(Mathf.Lerp(percent, 1, t / duration));
            yield return null;
        }
        UpdateHpWithoutDelay(1);
        if (onComplete != null)
        {
            onComplete();
        }
    }
}
