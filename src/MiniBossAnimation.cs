/*
 * Adds helpers that play the Attack_02 and Attack_03 Spine clips once, without looping.
 */
using UnityEngine;

public class MiniBossAnimation : EnemyAnimation
{
    public void SetAttack2State()
    {
        Ani.loop = false;
        Ani.AnimationName = "Attack_02";
    }

    public void SetAttack3State()
    {
        Ani.loop = false;
        Ani.AnimationName = "Attack_03";
    }
}
