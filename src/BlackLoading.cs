using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A black screen that covers the scene while an action swaps what lies behind it.
/// </summary>
public class BlackLoading : MonoBehaviour
{
    public static BlackLoading Instance;

    [SerializeField] private GameObject screen;
    [SerializeField] private float fadeTime = 0.5f;

    private void Awake()
    {
        Instance = this;
    }

    public void Loading(Action action)
    {
        StartCoroutine(RunLoading(action));
    }

    private IEnumerator RunLoading(Action action)
    {
        screen.SetActive(true);
        yield return new WaitForSeconds(fadeTime);
        action();
        yield return new WaitForSeconds(fadeTime);
        screen.SetActive(false);
    }
}
