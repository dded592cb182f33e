using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The intro before a boss fight: shows the player's and the boss's icons, spawns the boss behind
/// them, then hides and starts the fight.
/// </summary>
public class BeforeFightPage : MonoBehaviour
{
    [SerializeField] private Image playerIcon;
    [SerializeField] private Image bossIcon;
    [SerializeField] private float spawnDelay = 1f;
    [SerializeField] private float startDelay = 1f;

    public void Show(Sprite player, Sprite boss, Action onSpawn, Action onStart)
    {
        playerIcon.sprite = player;
        bossIcon.sprite = boss;
        gameObject.SetActive(true);
        StartCoroutine(RunIntro(onSpawn, onStart));
    }

    private IEnumerator RunIntro(Action onSpawn, Action onStart)
    {
        yield return new WaitForSeconds(spawnDelay);
        onSpawn();
        yield return new WaitForSeconds(startDelay);
        Hide();
        onStart();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
