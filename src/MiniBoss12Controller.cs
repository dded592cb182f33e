/*
 * Runs a ground miniboss whose attack coroutines only set currentAttack and play the attack
 * animation; the rockets themselves are spawned in HandleEvent when the Spine animation fires
 * events. Attack1 fires one large homing rocket, Attack2 plays the attack animation twice for two
 * large rockets, and Attack3 fires a fan of small rockets. The Attack loop picks its pattern from
 * the HP ratio, the same way as the other minibosses. Start caches the waits from the Attack_01
 * length and subscribes to the events, so it must run before attacks begin.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using Random = UnityEngine.Random;

[RequireComponent(typeof(MiniBossMove))]
public class MiniBoss12Controller : MiniBossController
{
    [SerializeField]
    public Transform HeadGun;

    /// <summary>
    /// Used only to divide Damage2 per rocket; the number of Attack2 rockets is set by how many
    /// animation events fire during the two plays.
    /// </summary>
    [SerializeField]
    private int attack2RocketCount = 2;

    [SerializeField]
    private int attack3RocketCount = 5;

    [SerializeField]
    private float attack1RocketSpeed = 1;

    [SerializeField]
    private float attack2RocketSpeed = 2;

    [SerializeField]
    private float attack3RocketSpeed = 5;

    /// <summary>
    /// waitAttack is the full Attack_01 length and waitQuickAttack is half of it.
    /// </summary>
    private WaitForSeconds waitAttack, waitQuickAttack;
    protected MiniBossMove motor;
    private float attackLength;

    public override void Awake()
    {
        base.Awake();
        motor = GetComponent<MiniBossMove>();
    }

    public override void UpdateFacing()
    {
        motor.UpdateFacing();
    }

    public override void Start()
    {
        base.Start();
        this.attackLength = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_01");

        waitAttack = new WaitForSeconds(attackLength);
        waitQuickAttack = new WaitForSeconds(attackLength * 0.5f);

        miniBossAnimation.Ani.state.Event += HandleEvent;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        motor.enabled = false;
    }

    protected virtual void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        // currentAttack, set by the running attack coroutine, decides what each animation event
        // spawns; events during AttackAction.None spawn nothing.
        switch (currentAttack)
        {
            case AttackAction.Attack1:
            {
                var rocket = EnemyManager.Instance.SpawnMiniBoss12BigRocket().GetComponent<EnemyRocket>();

                rocket.transform.position = HeadGun.transform.position;
                // Rockets start from HeadGun, moving in the boss's facing direction, and then
                // follow TargetTrans.
                rocket.Follow(TargetTrans, motor.IsFacingLeft ? Vector3.left : Vector3.right);
                rocket.damage = Damage1;
                rocket.Speed = attack1RocketSpeed;
                break;
            }
            case AttackAction.Attack2:
            {
                var rocket = EnemyManager.Instance.SpawnMiniBoss12BigRocket().GetComponent<EnemyRocket>();

                rocket.transform.position = HeadGun.transform.position;
                rocket.Follow(TargetTrans, motor.IsFacingLeft ? Vector3.left : Vector3.right);
                // Damage2 is shared between the rockets, so with all of them hitting the total is
                // Damage2.
                rocket.damage = Damage2 / attack2RocketCount;
                rocket.Speed = attack2RocketSpeed;
                break;
            }
            case AttackAction.Attack3:
            {
                // Fan directions start at forward plus half the count downward. With 5 rockets
                // facing right, the base is (1, -2.5), and i = 0..4 gives y offsets of -2.5, -1.5,
                // -0.5, 0.5 and 1.5.
                var dir = (motor.IsFacingLeft ? Vector3.left : Vector3.right) +
                          (Vector3.down * attack3RocketCount / 2f);
                for (int i = 0; i < attack3RocketCount; i++)
                {
                    var rocket = EnemyManager.Instance.SpawnMiniBoss12MiniRocket().GetComponent<EnemyRocket>();

                    rocket.transform.position = HeadGun.transform.position;
                    rocket.Follow(TargetTrans, dir + (Vector3.up * i));
                    // Damage3 is split evenly, so a full hit by every rocket deals Damage3.
                    rocket.damage = Damage3 / attack3RocketCount;
                    rocket.Speed = attack3RocketSpeed;
                }

                break;
            }
        }
    }

    #region State

    public override IEnumerator Attack()
    {
        yield return null;
        while (IsLive)
        {
            // Above half HP, each pass is idle, attack 1 or 2, roam, then attack 1 or 2. Below
            // half, each pass is roam then attack 1, 2 or 3. Unlike the flying bosses, HP is not
            // rechecked inside a pass.
            if (CurrentHp / MaxHP >= 0.5f)
            {
                yield return StartCoroutine(WaitIdle());
                yield return StartCoroutine(RandomAttack12());
                yield return StartCoroutine(RandomIdleMove());
                yield return StartCoroutine(RandomAttack12());
            }
            else
            {
                yield return StartCoroutine(RandomIdleMove());
                yield return StartCoroutine(RandomAttack123());
            }
        }
    }

    #region Wait

    /// <summary>
    /// Boss di chuyển sang trái phải rồi đổi hướng
    /// </summary>
    /// <returns></returns>
    private IEnumerator RandomIdleMove()
    {
        if (idleMove.Next())
        {
            yield return StartCoroutine(WaitMove());
        }
        else
        {
            yield return StartCoroutine(WaitIdle());
        }
    }

    private IEnumerator RandomAttack12()
    {
        switch (attack12.Next())
        {
            case 1:
                yield return StartCoroutine(Attack1());
                break;
            case 2:
                yield return StartCoroutine(Attack2());
                break;
        }
    }

    private IEnumerator RandomAttack123()
    {
        switch (attack123.Next())
        {
            case 1:
                yield return StartCoroutine(Attack1());
                break;
            case 2:
                yield return StartCoroutine(Attack2());
                break;
            case 3:
                yield return StartCoroutine(Attack3());
                break;
        }
    }

    private IEnumerator WaitIdle()
    {
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
        yield return GameConfig.WaitForSeconds1;
    }

    private IEnumerator WaitMove()
    {
        // Sets the motor's move type before enabling it for the 2 s roam.
        motor.moveType = MiniBossMove.MoveType.HideTarget;
        motor.enabled = true;
        yield return GameConfig.WaitForSeconds2;
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }

    #endregion

    #region Attack

    /// <summary>
    /// Bắn 1 quả đạn to, đuổi theo player tầm 1 khoảng thời gian hạn định, nổ khi chạm mặt đất hoặc player
    /// </summary>
    /// <returns></returns>
    private IEnumerator Attack1()
    {
        motor.UpdateFacing();
        miniBossAnimation.SetAttack1State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy3Attack);
        currentAttack = AttackAction.Attack1;
        // currentAttack stays Attack1 for the whole clip, so any events in it spawn rockets.
        yield return waitAttack;

        //animation bay lơ lửng
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    /// <summary>
    /// Bắn 2 quả đạn to, đuổi theo player tầm 1 khoảng thời gian hạn định, nổ khi chạm mặt đất hoặc player
    /// </summary>
    /// <returns></returns>
    private IEnumerator Attack2()
    {
        motor.UpdateFacing();
        miniBossAnimation.SetAttack1State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy3Attack);
        currentAttack = AttackAction.Attack2;
        // Halfway through, the animation is switched to idle and back to Attack1 so the attack
        // clip starts again and its events fire a second time.
        yield return waitQuickAttack;
        miniBossAnimation.SetIdleState();
        miniBossAnimation.SetAttack1State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy3Attack);
        yield return waitAttack;

        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    /// <summary>
    /// Bắn một loạt tên lửa nhỏ toả theo hình quạt, đuổi theo player
    /// </summary>
    /// <returns></returns>
    private IEnumerator Attack3()
    {
        motor.UpdateFacing();
        miniBossAnimation.SetAttack1State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy3Attack);
        currentAttack = AttackAction.Attack3;
        yield return waitAttack;
        // Holds one extra second after the clip before the boss becomes free again.
        yield return GameConfig.WaitForSeconds1;

        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    #endregion

    /// <summary>
    /// Chạy khi enemy chết
    /// </summary>
    public override void EnemyDie()
    {
        base.EnemyDie();
        motor.enabled = false;
        // Looping is turned off before knockdown so that animation plays once.
        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.SetKnockdownState();
    }

    #endregion
}
