using Spine.Unity;
using UnityEngine;

/// <summary>
/// Plays an enemy's states on its Spine skeleton: idle and run loop, attacks and knockdown play once.
/// </summary>
public class EnemyAnimation : MonoBehaviour
{
    public SkeletonAnimation Ani;

    public void SetIdleState()
    {
        Play("Idle", true);
    }

    public void SetRunState()
    {
        Play("Run", true);
    }

    public void SetAttack1State()
    {
        Play("Attack_01", false);
    }

    public void SetKnockdownState()
    {
        Play("Knockdown", false);
    }

    private void Play(string animationName, bool loop)
    {
        Ani.loop = loop;
        Ani.AnimationName = animationName;
    }
}
