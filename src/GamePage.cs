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
}
