/*
 * A bomb bullet that explodes in stages: StartBumpBump plays the start animation and waits
 * delayTime, then Collect triggers the end animation, whose clip event calls EndDestroyEvent to
 * return the bomb through the base Collect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class EnemyBoom : EnemyBullet
{
    [SerializeField]
    private float delayTime = 1.0f;

    private static readonly int StartDestroyHash = Animator.StringToHash("StartDestroy");

    private static readonly int EndDestroyHash = Animator.StringToHash("EndDestroy");

    public bool IsDestroying { get; private set; }

    private WaitForSeconds waitDelay;

    private Animator ani;

    protected virtual void Awake()
    {
        this.ani = GetComponent<Animator>();
        // Built once here, so changing delayTime after Awake does not change the wait.
        this.waitDelay = new WaitForSeconds(delayTime);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Reset so a pooled bomb re-enabled after exploding starts intact.
        this.ani.SetBool(StartDestroyHash, false);
        this.IsDestroying = false;
    }

    /// <summary>
    /// bắt đầu nổ bùm boom
    /// </summary>
    public void StartBumpBump()
    {
        if (IsDestroying) return;

        StartCoroutine(StartDestroyDelay());
    }

    IEnumerator StartDestroyDelay()
    {
        ani.SetBool(StartDestroyHash, true);
        yield return waitDelay;
        Collect();
    }

    /// <summary>
    /// Gọi từ animation clip
    /// </summary>
    public void EndDestroyEvent()
    {
        base.Collect();
    }

    public override void Collect()
    {
        // The flag makes repeated Collect calls, from the delay or elsewhere, trigger the end
        // animation only once.
        if (IsDestroying) return;
        this.IsDestroying = true;
        this.ani.SetTrigger(EndDestroyHash);
    }
}
