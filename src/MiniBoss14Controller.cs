/*
 * Runs a mini boss fight as a chain of coroutines on top of MiniBossController, with a
 * MiniBossMove motor for walking and a Spine skeleton for animation and events. Start measures the
 * three attack clips once and caches waits derived from them. Attack loops for as long as the boss
 * lives, drawing idle, move and attack steps from the base class's random pickers, and the third
 * attack joins the pool only below half health. Each attack holds currentAttack for its duration
 * so that TriggerEnter can pick the player damage. The motor is enabled only while a step moves
 * the boss, and a Spine event named by snakeEvent shakes the camera.
 */
using Spine;
using Spine.Unity;
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(MiniBossMove))]
public class MiniBoss14Controller : MiniBossController {
    /// <summary>
    /// Stop distance for Attack1's approach: MoveToTarget gets this value minus 0.5. With 3, the
    /// boss stops somewhere between 1.5 and 2.5 units away, depending on the random offset.
    /// </summary>
    [SerializeField] private float attack1Range;
    [SerializeField] private float attack2Range;
    [SerializeField] private float attack3Range;
    /// <summary>
    /// Spine event name that State_Event compares against to trigger the big camera shake.
    /// </summary>
    [SerializeField, SpineEvent()] private string snakeEvent;
    /// <summary>
    /// Hit volume for Attack3, switched on as soon as the dash ends.
    /// </summary>
    [SerializeField] private GameObject attack3Trigger;
    private MiniBossMove motor;
    private WaitForSeconds waitAtk1;
    private WaitForSeconds waitAtk2;
    private WaitForSeconds waitAtk3Start;
    private WaitForSeconds waitAtk3End;
    /// <summary>
    /// Seconds the Attack3 dash should take. DashToTarget divides the dash length by this to get
    /// its speed.
    /// </summary>
    private float attack3DashTime;

    public override void Awake() {
        base.Awake();
        motor = GetComponent<MiniBossMove>();
    }
    public override void UpdateFacing() {
        motor.UpdateFacing();
    }
    public override void Start() {
        base.Start();
        // Clip lengths are read from the Spine skeleton once, so every wait below scales with the
        // animation.
        var atk1 = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_01");
        var atk2 = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_02");
        var atk3 = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_03");
        waitAtk1 = new WaitForSeconds(atk1);
        waitAtk2 = new WaitForSeconds(atk2);
        // Attack3 is split 35% windup, 15% dash and 50% recovery, which covers the whole clip. A 2
        // s clip gives 0.7 s, 0.3 s and 1.0 s.
        waitAtk3Start = new WaitForSeconds(atk3 * 0.35f);
        attack3DashTime = atk3 * 0.15f;
        waitAtk3End = new WaitForSeconds(atk3 * 0.5f);
        // The motor starts off so the boss stands still until a step turns it on.
        motor.enabled = false;
        miniBossAnimation.Ani.state.Event += State_Event;
    }

    private void State_Event(TrackEntry trackEntry, Spine.Event e) {
        // Only the event named by snakeEvent reacts. Every other Spine event is ignored here.
        if (e.Data.Name.Equals(snakeEvent)) {
            GameController.Instance.ShakeCameraBig();
        }
    }

    public override void OnEnable() {
        base.OnEnable();
        // Re-enabling the object also leaves the motor off, so the boss does not resume walking
        // until a step enables it.
        motor.enabled = false;
    }

    public override IEnumerator Attack() {
        while (IsLive) {
            // Health phase check. At 60% health (0.6 ≥ 0.5) the boss idles, uses Attack1 or
            // Attack2, moves or idles, then attacks again. Below half it alternates a move or idle
            // step with any of the three attacks.
            if ((CurrentHp / MaxHP) >= 0.5f) {
                yield return StartCoroutine(WaitIdle());
                yield return StartCoroutine(RandomAttack12());
                // Health is checked again between steps, so dropping below half mid-cycle skips
                // the remaining steps and the next loop pass takes the low-health branch.
                if (!((CurrentHp / MaxHP) < 0.5f)) {
                    yield return StartCoroutine(RandomIdleMove());
                    if (!((CurrentHp / MaxHP) < 0.5f)) {
                        yield return StartCoroutine(RandomAttack12());
                    }
                }
            } else {
                yield return StartCoroutine(RandomIdleMove());
                yield return StartCoroutine(RandomAttack123());
            }
        }
    }

    public override void TriggerEnter(int triggerIndex, Transform tager) {
        // Damage is chosen by the attack in progress, not by triggerIndex. With currentAttack at
        // None, a contact does nothing.
        switch (currentAttack) {
            case AttackAction.Attack1:
                PlayerController.Instance.TakeDam(Damage1, false, true);
                break;

            case AttackAction.Attack2:
                PlayerController.Instance.TakeDam(Damage2, false, true);
                break;

            case AttackAction.Attack3:
                PlayerController.Instance.StopAttack();
                // The knockdown side follows the boss's position: with the boss at x 5 and the
                // player at x 3, KnockdownToLeft is set to true.
                if (transform.position.x > PlayerController.Instance.transform.position.x) {
                    PlayerController.KnockdownToLeft = true;
                } else {
                    PlayerController.KnockdownToLeft = false;
                }
                PlayerController.Knowndown = true;
                PlayerController.Instance.TakeDam(Damage3, false, true);
                break;
        }
    }

    //Attack Action=========================================================

    private IEnumerator RandomIdleMove() {
        // Either walks in HideTarget mode or idles, depending on the base class's idleMove picker.
        if (idleMove.Next()) {
            yield return StartCoroutine(WaitMove());
        } else {
            yield return StartCoroutine(WaitIdle());
        }
    }

    private IEnumerator RandomAttack12() {
        // Only results 1 and 2 start an attack. Any other value ends the step at once.
        switch (attack12.Next()) {
            case 1:
                yield return StartCoroutine(Attack1());
                break;
            case 2:
                yield return StartCoroutine(Attack2());
                break;
        }
    }

    private IEnumerator RandomAttack123() {
        switch (attack123.Next()) {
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

    private IEnumerator WaitIdle() {
        miniBossAnimation.SetIdleState();
        yield return GameConfig.WaitForSeconds1;
    }

    private IEnumerator WaitMove() {
        // HideTarget movement runs until GameConfig.WaitForSeconds2 elapses, then the motor stops
        // and the idle animation resumes.
        motor.moveType = MiniBossMove.MoveType.HideTarget;
        motor.enabled = true;

        yield return GameConfig.WaitForSeconds2;

        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack1() {
        yield return StartCoroutine(MoveToTarget(attack1Range - 0.5f));
        miniBossAnimation.SetAttack1State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy2Attack);
        // Contacts deal Damage1 for the whole clip wait, from the moment the animation starts.
        currentAttack = AttackAction.Attack1;

        yield return waitAtk1;

        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }
    private IEnumerator Attack2() {
        yield return StartCoroutine(MoveToTarget(attack2Range - 0.5f));
        miniBossAnimation.SetAttack2State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy2Attack);
        currentAttack = AttackAction.Attack2;
        // CanHitDam is cleared for the full Attack2 clip and restored when it ends.
        CanHitDam = false;

        yield return waitAtk2;

        CanHitDam = true;
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }
    private IEnumerator Attack3() {
        // Attack3 has no approach walk. It only turns toward the player before the windup.
        motor.UpdateFacing();
        miniBossAnimation.SetAttack3State();
        currentAttack = AttackAction.Attack3;
        yield return waitAtk3Start;
        yield return StartCoroutine(DashToTarget());
        attack3Trigger.SetActive(true);
        yield return waitAtk3End;
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator MoveToTarget() {
        yield return MoveToTarget(2f);
    }
    /// <summary>
    /// The loop stops once the horizontal gap is at or below limit plus a random offset from -1 to
    /// 0. With a limit of 2, the boss halts between 1 and 2 units away. If it is already close
    /// enough, the motor is turned on and off in the same frame.
    /// </summary>
    private IEnumerator MoveToTarget(float limit) {
        float distance = Mathf.Abs(transform.position.x - TargetTrans.position.x);
        float random = UnityEngine.Random.Range(-1f, 0f);
        motor.moveType = MiniBossMove.MoveType.FollowTarget;
        motor.enabled = true;
        motor.UpdateFacing();

        while (distance > limit + random) {
            distance = Mathf.Abs(transform.position.x - TargetTrans.position.x);
            yield return null;
        }

        motor.enabled = false;
    }

    private IEnumerator DashToTarget() {
        CanHitDam = false;
        Vector3 startPos = transform.position;
        // The end point lies attack3Range past the player in the facing direction and is clamped
        // 0.5 inside the map limits. Facing right with the player at x 4, a range of 3 and a right
        // limit of 6, endPos.x is 5.5.
        Vector3 endPos = TargetTrans.position + (motor.IsFacingLeft ? Vector3.left : Vector3.right) * attack3Range;
        endPos.x =
            Mathf.Clamp(
                endPos.x,
                MapManager.Instance.LimitLeft.position.x + 0.5f,
                MapManager.Instance.LimitRight.position.x - 0.5f
        );

        float passedDistance = 0;

        // The motor stays enabled with CanMove off while this loop moves the transform itself, and
        // CanMoveLeft and CanMoveRight are checked each frame to cut the dash short.
        motor.enabled = true;
        motor.CanMove = false;

        float dashDistance = Mathf.Abs(endPos.x - startPos.x);
        // Worked example: start x 1, end x 5.5 and a 0.3 s dash give a speed of 15 units per
        // second. Only x is dashed.
        float dashSpeed = dashDistance / attack3DashTime;

        while (passedDistance < dashDistance
            && ((motor.IsFacingLeft && motor.CanMoveLeft)
                || (!motor.IsFacingLeft && motor.CanMoveRight))) {
            // Each frame advances speed times deltaTime, so the last step can overshoot
            // dashDistance by up to one frame's step.
            float distance = dashSpeed * Time.deltaTime;
            passedDistance += distance;
            startPos = transform.position;
            startPos.x += motor.IsFacingLeft ? -distance : distance;
            transform.position = startPos;
            yield return null;
        }

        // Restores the motor flags and CanHitDam whether the dash finished or was blocked.
        motor.enabled = false;
        motor.CanMove = true;
        CanHitDam = true;
    }

    public override void EnemyDie() {
        base.EnemyDie();
        // Stops any walking left running by an interrupted step and returns to idle.
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }
}
