/*
 * Drives a third mini boss with the same health-phased coroutine loop and MiniBossMove motor,
 * using DOTween for the Attack1 lunge and the Attack3 jump. Attack2 closes to dashDistance and
 * then dashes the same distance with a ghost trail and an active hit volume. Attack3 leaps onto
 * the player's side and slams on landing. Hit volumes are enabled by a named Spine event, by the
 * dash, or by the jump's completion callback, and TriggerEnter maps their indexes to damage, with
 * a knockdown for the dash. HitDam makes the boss take damage only from the front. Hits from
 * behind, when flagged, push the player back instead.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules;
using System.Collections;
using UnityEngine;


[RequireComponent(typeof(MiniBossMove))]
public class MiniBoss2Controller : MiniBossController {
    /// <summary>
    /// Afterimage effect, switched on only for the Attack2 dash and off again on enable.
    /// </summary>
    [SerializeField] private SkeletonGhost skeletonGhost;
    [SerializeField] private Transform attack3EffectPos;
    /// <summary>
    /// The only Spine event name StateOnEvent acts on.
    /// </summary>
    [SerializeField, SpineEvent()] public string attackEvent;
    /// <summary>
    /// Used both as the approach stop distance and as the dash length in Attack2, so the dash
    /// carries past the player. Stopping 4.3 units away with a value of 5 ends the dash 0.7 units
    /// beyond.
    /// </summary>
    public float dashDistance = 5;
    /// <summary>
    /// Jump height passed to DOJump in Attack3.
    /// </summary>
    public float jumpPower = 5;
    public GameObject TriggerAttack1;
    public GameObject TriggerAttack2;
    public GameObject TriggerAttack3;

    private float attack1Length;
    private float attack2Length;
    private float attack3Length;
    private float attack1MoveLength;
    private float attack2DashLength;
    private float attack3JumpLength;
    private MiniBossMove motor;
    private WaitForSeconds waitAtk1;
    private WaitForSeconds waitAtk2;
    private WaitForSeconds waitAtk3;
    private WaitForSeconds waitAttack1StartMove;
    private WaitForSeconds waitAttack2Start;
    private WaitForSeconds waitAttack3JumpStart;

    public override void Awake() {
        base.Awake();
        motor = GetComponent<MiniBossMove>();
    }

    public override void UpdateFacing() {
        motor.UpdateFacing();
    }

    public override void Start() {
        base.Start();

        attack1Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_01");
        attack2Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_02");
        attack3Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_03");

        // Attack1 waits 25% of the clip, then starts a lunge lasting 10% and waits 90% more, about
        // 1.15 clips in total. A 2 s clip gives 0.5 s, then 0.2 s of movement inside the following
        // 1.8 s wait.
        attack1MoveLength = attack1Length * 0.1f;
        waitAttack1StartMove = new WaitForSeconds(attack1Length * 0.25f);
        waitAtk1 = new WaitForSeconds(attack1Length - attack1MoveLength);

        // Attack2 waits 30% of the clip, dashes for roughly 15% and then waits 85%. The dash may
        // end earlier if the boss is blocked.
        attack2DashLength = attack2Length * 0.15f;
        waitAttack2Start = new WaitForSeconds(attack2Length * 0.3f);
        waitAtk2 = new WaitForSeconds(attack2Length - attack2DashLength);

        // The jump starts at 35% and lasts 35%, and waitAtk3 of 65% runs alongside it, so Attack3
        // spans one clip. The landing comes at 70%.
        attack3JumpLength = attack3Length * 0.35f;
        waitAttack3JumpStart = new WaitForSeconds(attack3Length * 0.35f);
        waitAtk3 = new WaitForSeconds(attack3Length - attack3JumpLength);
        motor.enabled = false;

        miniBossAnimation.Ani.state.Event += StateOnEvent;
    }

    public override void OnEnable() {
        base.OnEnable();
        motor.enabled = false;
        // Clears any ghost trail left on if the object was disabled mid-dash.
        skeletonGhost.ghostingEnabled = false;
    }

    protected virtual void StateOnEvent(TrackEntry trackEntry, Spine.Event e) {
        // Events with other names are ignored. Attack2 has no case because DashToTarget handles
        // its own hit volume.
        if (e.Data.Name.Equals(attackEvent)) {
            switch (currentAttack) {
                case AttackAction.Attack1:
                    TriggerAttack1.SetActive(true);
                    break;
                case AttackAction.Attack2:
                    break;
                case AttackAction.Attack3:
                    TriggerAttack3.SetActive(true);
                    break;
            }
        }
    }

    public override IEnumerator Attack() {
        while (IsLive) {
            // At or above half health the boss idles, uses Attack1 or Attack2, moves or idles, and
            // attacks again, checking health between steps. Below half it pairs a move or idle
            // step with any of the three attacks.
            if ((CurrentHp / MaxHP) >= 0.5f) {
                yield return StartCoroutine(WaitIdle());
                yield return StartCoroutine(RandomAttack12());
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
        // Index 0 deals Damage1 and index 2 deals Damage3. Index 1, the dash volume, also sets the
        // knockdown side: a boss standing right of the player sets KnockdownToLeft before Damage2
        // is applied.
        switch (triggerIndex) {
            case 0:
                PlayerController.Instance.TakeDamFromEnemy(Damage1);
                break;

            case 1:
                PlayerController.Instance.StopAttack();
                if (transform.position.x > PlayerController.Instance.transform.position.x) {
                    PlayerController.KnockdownToLeft = true;
                } else {
                    PlayerController.KnockdownToLeft = false;
                }
                PlayerController.Knowndown = true;
                PlayerController.Instance.TakeDamFromEnemy(Damage2);
                break;

            case 2:
                PlayerController.Instance.TakeDamFromEnemy(Damage3);
                break;
        }
    }

    public override void HitDam(float dam, bool backDam) {
        if (IsLive) {
            // The boss only takes a hit when the player is on the side it faces, ties included.
            // Facing left at x 5 with the player at x 3, the hit lands.
            if ((motor.IsFacingLeft && GameController.PlayerTrans.position.x <= transform.position.x)
                || (!motor.IsFacingLeft && GameController.PlayerTrans.position.x >= transform.position.x)) {
                EnemyHitDamAnimation();
                base.HitDam(dam, backDam);
                EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.EnemyTakeHit).transform.position = transform.position;
            } else {

                // A blocked hit flagged backDam zeroes the player's horizontal velocity and then
                // pushes 200 units of force opposite the player's facing. Zeroing first keeps
                // earlier motion from adding to the push.
                if (backDam) {
                    PlayerController.Instance.StopAttack();
                    if (PlayerController.Instance.IsFacingLeft) {
                        PlayerController.Instance.Rigid.velocity = new Vector2(0, PlayerController.Instance.Rigid.velocity.y);
                        PlayerController.Instance.Rigid.AddForce(new Vector2(200, 0));
                    } else {
                        PlayerController.Instance.Rigid.velocity = new Vector2(0, PlayerController.Instance.Rigid.velocity.y);
                        PlayerController.Instance.Rigid.AddForce(new Vector2(-200, 0));
                    }
                    // Zero damage, passed with the same flags as the other contact hits.
                    PlayerController.Instance.TakeDam(0, false, true);
                }
            }
        }
    }

    //Attack Action=========================================================

    private IEnumerator RandomIdleMove() {
        if (idleMove.Next()) {
            yield return StartCoroutine(WaitMove());
        } else {
            yield return StartCoroutine(WaitIdle());
        }
    }

    private IEnumerator RandomAttack12() {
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
        motor.moveType = MiniBossMove.MoveType.HideTarget;
        motor.enabled = true;

        yield return GameConfig.WaitForSeconds2;

        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack1() {
        yield return StartCoroutine(MoveToTarget());
        miniBossAnimation.SetAttack1State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy2Attack);
        currentAttack = AttackAction.Attack1;

        // The lunge uses the facing MoveToTarget set. DOMoveX is not awaited and runs during
        // waitAtk1.
        yield return waitAttack1StartMove;

        float posX = motor.IsFacingLeft ?
            transform.position.x - .25f :
            transform.position.x + .25f;
        transform.DOMoveX(posX, attack1MoveLength);

        yield return waitAtk1;

        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }
    private IEnumerator Attack2() {
        // Yielding the iterator directly makes Unity run the approach to completion before
        // continuing. The boss stops within dashDistance minus up to 1.
        yield return MoveToTarget(dashDistance);
        miniBossAnimation.SetAttack2State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy2Attack);
        currentAttack = AttackAction.Attack2;

        yield return waitAttack2Start;

        // The trail is limited to the dash itself.
        skeletonGhost.ghostingEnabled = true;

        yield return StartCoroutine(DashToTarget());

        skeletonGhost.ghostingEnabled = false;
        yield return waitAtk2;
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack3() {
        yield return StartCoroutine(MoveToTarget());
        // CanHitDam stays off from the end of the approach until the attack ends. jumpPos is
        // captured before the windup, so the landing aims at where the player stood then,
        // including the player's height.
        CanHitDam = false;
        Vector3 jumpPos = TargetTrans.position;
        // Offsets half a unit toward the boss's side. Facing left means the player is to the left,
        // so +0.5 lands just short of the player.
        jumpPos.x += (motor.IsFacingLeft ? 0.5f : -0.5f);

        miniBossAnimation.SetAttack3State();
        currentAttack = AttackAction.Attack3;
        yield return waitAttack3JumpStart;


        SoundController.PlaySoundEffect(SoundController.Instance.Enemy2Attack);

        // A single arc lasting attack3JumpLength. On landing, the callback enables the hit volume,
        // shakes the camera and places the slam effect.
        transform.DOJump(jumpPos, jumpPower, 1, attack3JumpLength)
            .OnComplete(() => {

                TriggerAttack3.gameObject.SetActive(true);

                GameController.Instance.ShakeCameraBig();

                EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.miniBoss2BumpLine).position = attack3EffectPos.position;
            });
        yield return waitAtk3;
        // The hit volume is turned off at the end of the clip, whichever path enabled it.
        TriggerAttack3.gameObject.SetActive(false);
        CanHitDam = true;
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator MoveToTarget() {
        yield return MoveToTarget(2f);
    }

    private IEnumerator MoveToTarget(float limit) {
        float distance = Mathf.Abs(transform.position.x - TargetTrans.position.x);
        float random = Random.Range(-1f, 0f);
        motor.moveType = MiniBossMove.MoveType.FollowTarget;
        motor.enabled = true;
        motor.UpdateFacing();

        // Same approach rule as before: the boss stops once the horizontal gap is at or below
        // limit plus an offset from -1 to 0.
        while (distance > limit + random) {
            distance = Mathf.Abs(transform.position.x - TargetTrans.position.x);
            yield return null;
        }

        motor.enabled = false;
    }

    private IEnumerator DashToTarget() {
        CanHitDam = false;
        Vector3 pos = transform.position;
        TriggerAttack2.gameObject.SetActive(true);

        float passedDistance = 0;

        motor.enabled = true;
        motor.CanMove = false;

        // Speed is dashDistance divided by attack2DashLength. With 5 units and a 2 s clip, the
        // dash lasts 0.3 s at about 16.7 units per second.
        float dashSpeed = dashDistance / attack2DashLength;

        // Stops once the full distance is covered or the motor reports the facing side blocked.
        // Each frame may overshoot by one step.
        while (passedDistance < dashDistance
            && ((motor.IsFacingLeft && motor.CanMoveLeft)
                || (!motor.IsFacingLeft && motor.CanMoveRight))) {
            float distance = dashSpeed * Time.deltaTime;
            passedDistance += distance;
            pos = transform.position;
            pos.x += motor.IsFacingLeft ? -distance : distance;
            transform.position = pos;
            yield return null;
        }

        // Restores the motor, the hit volume and CanHitDam whether the dash finished or was
        // blocked.
        motor.enabled = false;
        motor.CanMove = true;
        TriggerAttack2.gameObject.SetActive(false);
        CanHitDam = true;
    }

    public override void EnemyDie() {
        base.EnemyDie();
        motor.enabled = false;
        // Looping is turned off so the knockdown animation plays once.
        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.SetKnockdownState();
    }
}
