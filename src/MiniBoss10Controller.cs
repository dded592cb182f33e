/*
 * Drives a melee mini-boss through an attack loop that runs while it lives: above half health it
 * idles, uses attack 1 or 2, then wanders or idles and may attack again; below half it can also
 * draw attack 3, a jump slam. Each attack first walks toward the target with the MiniBossMove
 * motor, which is otherwise kept disabled, and sets currentAttack so that TriggerEnter knows which
 * damage to deal. Animation clip lengths read in Start set the waits.
 */
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;

[RequireComponent(typeof(MiniBossMove))]
public class MiniBoss10Controller : MiniBossController
{
    /// <summary>
    /// Afterimage trail, turned on only for the Attack1 dash.
    /// </summary>
    [SerializeField] private SkeletonGhost skeletonGhost;
    public float dashSpeed = 10f;
    public float dashDistance = 5f;
    public float jumpPower = 2f;

    [SerializeField, SpineAnimation] private string jumpUp;
    [SerializeField, SpineAnimation] private string jumpDown;

    private WaitForSeconds waitAtk1;
    private WaitForSeconds waitAtk2;
    private WaitForSeconds waitJumpDown;
    private WaitForSeconds waitAttack3Delay;
    private WaitForSeconds waitAttack3EndDelay;

    private MiniBossMove motor;

    private float jumpUpLength;
    private float jumpDownLength;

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
        var len1 = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_01");
        var len2 = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_02");
        jumpUpLength = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, jumpUp);
        jumpDownLength = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, jumpDown);

        waitAtk1 = new WaitForSeconds(len1);
        waitAtk2 = new WaitForSeconds(len2);
        waitJumpDown = new WaitForSeconds(jumpDownLength);
        waitAttack3Delay = new WaitForSeconds(jumpUpLength * 0.5f);
        // The motor stays off except while a move or approach coroutine turns it on.
        motor.enabled = false;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        this.motor.enabled = false;
        skeletonGhost.ghostingEnabled = false;
    }

    /// <summary>
    /// bat dau boss tan cong
    /// </summary>
    public override IEnumerator Attack()
    {
        while (IsLive)
        {
            // The health ratio is checked again between steps, so the loop drops to the low-health
            // pattern as soon as HP falls below half.
            if ((CurrentHp / MaxHP) >= 0.5f)
            {
                yield return StartCoroutine(WaitIdle());

                yield return StartCoroutine(RandomAttack12());

                if ((CurrentHp / MaxHP) >= 0.5f)
                {
                    yield return StartCoroutine(RandomIdleMove());

                    if ((CurrentHp / MaxHP) >= 0.5f)
                    {
                        yield return StartCoroutine(RandomAttack12());
                    }
                }
            }
            else
            {
                yield return StartCoroutine(RandomIdleMove());

                yield return StartCoroutine(RandomAttack123());
            }
        }
    }

    public override void TriggerEnter(int triggerIndex, Transform tager)
    {
        // currentAttack is set only during an attack's active window; contact while it is None
        // matches no case and deals no damage.
        switch (this.currentAttack)
        {
            case AttackAction.Attack1:
                {
                    PlayerController.Instance.TakeDam(Damage1, isCrit: false);
                    break;
                }

            case AttackAction.Attack2:
                {
                    PlayerController.Instance.TakeDam(Damage2, isCrit: false);
                    break;
                }

            case AttackAction.Attack3:
                {
                    PlayerController.Instance.TakeDam(Damage3, isCrit: false);
                    break;
                }
        }
    }

    IEnumerator RandomIdleMove()
    {
        // A true result gives two seconds of hiding movement; otherwise the boss idles for one
        // second.
        if (idleMove.Next())
        {
            yield return StartCoroutine(WaitMove());
        }
        else
        {
            yield return StartCoroutine(WaitIdle());
        }
    }

    IEnumerator RandomAttack12()
    {
        // A value with no matching case ends the step without attacking.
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

    IEnumerator RandomAttack123()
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

    IEnumerator WaitIdle()
    {
        miniBossAnimation.SetIdleState();
        yield return GameConfig.WaitForSeconds1;
    }

    IEnumerator WaitMove()
    {
        // HideTarget mode runs for two seconds, and then the motor is turned off again so that it
        // does not act during later coroutines.
        motor.moveType = MiniBossMove.MoveType.HideTarget;
        motor.enabled = true;
        yield return GameConfig.WaitForSeconds2;
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }

    IEnumerator Attack1()
    {
        // The boss stops within dashDistance of the target (4 to 5 units with the default 5 and
        // the random offset), then dashes up to that far in the direction it faces with the trail
        // on.
        yield return StartCoroutine(MoveToTarget(dashDistance));
        {
            miniBossAnimation.SetAttack1State();
            SoundController.PlaySoundEffect(SoundController.Instance.Enemy2Attack);
            currentAttack = AttackAction.Attack1;
            skeletonGhost.ghostingEnabled = true;
            yield return StartCoroutine(DashToTarget());
            {
                skeletonGhost.ghostingEnabled = false;
                currentAttack = AttackAction.None;
                miniBossAnimation.SetIdleState();
            }
        }
    }

    IEnumerator Attack2()
    {
        // Yielding the enumerator itself runs the approach as a nested coroutine; Attack2 then
        // holds its state for the clip length.
        yield return MoveToTarget();
        {
            miniBossAnimation.SetAttack2State();
            SoundController.PlaySoundEffect(SoundController.Instance.Enemy2Attack);
            currentAttack = AttackAction.Attack2;
            yield return waitAtk2;
            currentAttack = AttackAction.None;
            miniBossAnimation.SetIdleState();
        }
    }

    IEnumerator Attack3()
    {
        yield return StartCoroutine(MoveToTarget());
        {
            // CanHitDam stays false from takeoff until the tween reports the landing.
            this.CanHitDam = false;
            var startPoint = this.transform.position;
            var jumpPos = TargetTrans.position;
            // The slam keeps the boss's own height and aims along x only, at where the target
            // stood when the jump began.
            jumpPos.y = startPoint.y;

            miniBossAnimation.Ani.loop = false;

            miniBossAnimation.Ani.AnimationName = jumpUp;

            currentAttack = AttackAction.Attack3;
            yield return waitAttack3Delay;

            // The jump starts halfway through the jump-up clip and lasts half of it plus a fifth
            // of jump-down, e.g. 1s up and 1s down gives 0.7s; the next wait swaps to the
            // jump-down clip 0.2s before landing.
            transform.DOJump(jumpPos, jumpPower, 1, jumpUpLength * 0.5f + jumpDownLength * 0.2f)
                .OnComplete(() =>
                {
                    GameController.Instance.ShakeCameraSmall();
                    this.CanHitDam = true;
                });
            yield return waitAttack3Delay;

            miniBossAnimation.Ani.loop = false;
            miniBossAnimation.Ani.AnimationName = jumpDown;

            // Waits out the whole jump-down clip before clearing currentAttack, so contact at the
            // landing still deals Damage3.
            yield return waitJumpDown;
            currentAttack = AttackAction.None;
            miniBossAnimation.SetIdleState();
        }
    }

    private IEnumerator MoveToTarget()
    {
        yield return MoveToTarget(2f);
    }

    // Di chuyển về phía đối tượng
    private IEnumerator MoveToTarget(float limit)
    {
        // Only the horizontal gap counts; the random offset in [-1, 0] moves the stop point up to
        // one unit closer on each approach.
        var distance = Mathf.Abs(transform.position.x - TargetTrans.position.x);
        var random = Random.Range(-1f, 0f);
        motor.moveType = MiniBossMove.MoveType.FollowTarget;
        motor.enabled = true;
        motor.UpdateFacing();

        while (distance > limit + random)
        {
            distance = Mathf.Abs(transform.position.x - TargetTrans.position.x);
            yield return null;
        }
        motor.enabled = false;
    }

    //Dash phía sau (phía mặt nhìn) 
    private IEnumerator DashToTarget()
    {
        this.CanHitDam = false;
        var startPosition = this.transform.position;
        var targetPos = startPosition + (motor.IsFacingLeft ? Vector3.left : Vector3.right) * dashDistance;
        targetPos.x = Mathf.Clamp(targetPos.x, MapManager.Instance.LimitLeft.position.x + 0.5f, MapManager.Instance.LimitRight.position.x - 0.5f);

        float passedDistance = 0f;

        // Ends after dashDistance of travel, or as soon as the motor reports that it cannot move
        // further in the facing direction.
        while (passedDistance < dashDistance && ((motor.IsFacingLeft && motor.CanMoveLeft) || (!motor.IsFacingLeft && motor.CanMoveRight)))
        {
            //truot
            var moveDistance = dashSpeed * Time.deltaTime;
            // Each frame moves dashSpeed*deltaTime, e.g. 10*0.02=0.2 units, so the default 5-unit
            // dash takes about half a second.
            passedDistance += moveDistance;
            startPosition = this.transform.position;
            startPosition.x += motor.IsFacingLeft ? -moveDistance : moveDistance;
            transform.position = startPosition;
            yield return null;
        }

        this.CanHitDam = true;
    }

    public override void EnemyDie()
    {
        base.EnemyDie();
        // Stops the motor and returns to idle, so a dead boss neither walks nor stays in an attack
        // pose.
        this.motor.enabled = false;
        this.miniBossAnimation.SetIdleState();
    }
}
