/*
 * Runs another mini boss as a health-phased coroutine loop over MiniBossController, moving with a
 * MiniBossMove motor and timing every attack from Spine clip lengths. Attack1 walks up and relies
 * on a Spine event to enable its hit volume. Attack2 stands and fires three projectile waves
 * carrying Damage2. Attack3 vanishes, reappears behind the player and enables its own hit volume.
 * TriggerEnter maps hit volume indexes to damage, while currentAttack only tells the Spine event
 * handler what to enable. The motor is enabled only during movement steps.
 */
using System.Collections;
using UnityEngine;


[RequireComponent(typeof(MiniBossMove))]
public class MiniBoss1Controller : MiniBossController {
    /// <summary>
    /// Distance behind the player, opposite the way the player faces, at which Attack3 reappears.
    /// </summary>
    public float blinkDis = 1;
    /// <summary>
    /// Converted once in Start into the waitDelay instruction.
    /// </summary>
    public float blinkDelay = 0.25f;
    /// <summary>
    /// Spawn point for each projectile wave that SpawnWave fires.
    /// </summary>
    public Transform attack1WavePos;
    public GameObject TriggerAttack1;
    public GameObject TriggerAttack3;
    WaitForSeconds waitAtk1;
    WaitForSeconds waitDelay;
    WaitForSeconds waitAtk2;
    WaitForSeconds waitAtk2Wave1;
    WaitForSeconds waitAtk2Wave2;
    WaitForSeconds waitAtk2Wave3;
    WaitForSeconds waitAtk3;
    WaitForSeconds waitAtk3Start;
    WaitForSeconds waitDoAtk3;
    private MiniBossMove motor;

    public override void Awake() {
        base.Awake();
        motor = GetComponent<MiniBossMove>();
    }

    public override void UpdateFacing() {
        motor.UpdateFacing();
    }

    public override void Start() {
        base.Start();
        float atk1 = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_01");
        float atk2 = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_02");
        float atk3 = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_03");
        waitAtk1 = new WaitForSeconds(atk1);
        // Attack2 splits its clip into 40%, 25%, 15% and 20%, which covers the whole clip. A 2 s
        // clip fires waves at 0.8 s, 1.3 s and 1.6 s and ends at 2.0 s.
        waitAtk2Wave1 = new WaitForSeconds(atk2 * 0.4f);
        waitAtk2Wave2 = new WaitForSeconds(atk2 * 0.25f);
        waitAtk2Wave3 = new WaitForSeconds(atk2 * 0.15f);
        waitAtk2 = new WaitForSeconds(atk2 * 0.2f);
        // Attack3 uses 30% of the clip for the vanish, 20% more before the hit volume turns on,
        // and 50% afterwards. This also adds up to the full clip.
        waitAtk3 = new WaitForSeconds(atk3 * 0.5f);
        waitAtk3Start = new WaitForSeconds(atk3 * 0.3f);
        waitDoAtk3 = new WaitForSeconds(atk3 * 0.2f);
        waitDelay = new WaitForSeconds(blinkDelay);
        // The motor starts off so the boss does not walk until a step enables it.
        motor.enabled = false;
        miniBossAnimation.Ani.state.Event += StateOnEvent;
    }

    public override void OnEnable() {
        base.OnEnable();
        motor.enabled = false;
    }

    protected virtual void StateOnEvent(Spine.TrackEntry trackEntry, Spine.Event e) {
        // Any Spine event, whatever its name, enables TriggerAttack1 while Attack1 runs. Events
        // during the other attacks do nothing.
        switch (currentAttack) {
            case AttackAction.Attack1:
                TriggerAttack1.SetActive(true);
                break;
            case AttackAction.Attack2:
                break;
            case AttackAction.Attack3:
                break;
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
        // Damage is keyed by the hit volume's index. Index 0 deals Damage1 and index 2 deals
        // Damage3. Index 1 deals nothing here, and wave damage travels on the bullets instead.
        switch (triggerIndex) {
            case 0:
                PlayerController.Instance.TakeDamFromEnemy(Damage1);
                break;

            case 1:
                break;

            case 2:
                PlayerController.Instance.TakeDamFromEnemy(Damage3);

                break;
        }
    }

    //Attack Action=========================================================

    private IEnumerator RandomIdleMove() {
        // Either walks in HideTarget mode or idles, according to the idleMove picker.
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
        // Walks in HideTarget mode until GameConfig.WaitForSeconds2 elapses, then stops the motor
        // and goes back to idle.
        motor.moveType = MiniBossMove.MoveType.HideTarget;
        motor.enabled = true;

        yield return GameConfig.WaitForSeconds2;

        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack1() {
        // Walks in first, then holds currentAttack at Attack1 for the clip so the event handler
        // can enable the hit volume.
        yield return StartCoroutine(MoveToTarget());
        miniBossAnimation.SetAttack1State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy1Attack.Clip);
        currentAttack = AttackAction.Attack1;

        yield return waitAtk1;

        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack2() {
        // Attack2 has no approach. It faces the player once, and all three waves share that
        // facing.
        motor.UpdateFacing();
        miniBossAnimation.SetAttack2State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy1Attack.Clip);
        currentAttack = AttackAction.Attack2;

        yield return waitAtk2Wave1;
        SpawnWave();
        yield return waitAtk2Wave2;
        SpawnWave();
        yield return waitAtk2Wave3;
        SpawnWave();

        yield return waitAtk2;
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack3() {
        // CanHitDam is cleared only for the vanish windup. The jumpOut effect marks the spot the
        // boss leaves.
        CanHitDam = false;
        motor.UpdateFacing();
        EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.jumpOut).transform.position = transform.position;
        miniBossAnimation.SetAttack3State();
        currentAttack = AttackAction.Attack3;

        yield return waitAtk3Start;

        CanHitDam = true;

        // The landing point is read only after the windup, so it follows where the player has
        // moved by then. With the player at x 4 facing left and blinkDis 1, the boss lands at x 5.
        Vector3 blinkPos = TargetTrans.position;
        var targetController = TargetTrans.GetComponent<RaycastBase>();
        // A target without RaycastBase gets no offset, so the boss lands at the player's own x.
        if (targetController) {
            blinkPos += (targetController.IsFacingLeft ? Vector3.right * blinkDis : Vector3.left * blinkDis);
        }

        // Clamped to the map limits with no inset. y keeps the boss's own height so it never snaps
        // to the player's height.
        blinkPos.x = Mathf.Clamp(blinkPos.x, MapManager.Instance.LimitLeft.position.x, MapManager.Instance.LimitRight.position.x);
        blinkPos.y = transform.position.y;
        transform.position = blinkPos;

        EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.jumpIn).transform.position = transform.position;
        // Facing is recomputed after the teleport so the boss turns toward the player from its new
        // side.
        motor.UpdateFacing();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy1Attack.Clip);

        yield return waitDoAtk3;

        TriggerAttack3.gameObject.SetActive(true);

        yield return waitAtk3;

        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    /// <summary>
    /// Approach with a fixed limit of 2 and a random offset from -1 to 0, so the boss stops between
    /// 1 and 2 units from the target horizontally.
    /// </summary>
    private IEnumerator MoveToTarget() {
        float distance = Mathf.Abs(transform.position.x - TargetTrans.position.x);
        float random = Random.Range(-1f, 0f);
        motor.moveType = MiniBossMove.MoveType.FollowTarget;
        motor.enabled = true;
        motor.UpdateFacing();


        while (distance > 2f + random) {
            distance = Mathf.Abs(transform.position.x - TargetTrans.position.x);
            yield return null;
        }
        motor.enabled = false;
    }

    private void SpawnWave() {
        // Takes a wave from the shared spawner and stamps it with this boss's Damage2.
        EnemyBullet enemyBullet = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.miniBoss1Wave).GetComponent<EnemyBullet>();
        enemyBullet.damage = Damage2;
        Vector3 localScale = enemyBullet.transform.localScale;
        // Only the sign of scale.x is flipped to match the facing, and the size is kept. A wave
        // with scale.x 1 and the boss facing left ends at -1.
        if ((motor.IsFacingLeft && localScale.x > 0)
            || (!motor.IsFacingLeft && localScale.x < 0)) {
            localScale.x *= -1;
        }

        enemyBullet.transform.localScale = localScale;

        // Speed comes from the bullet's own Speed, sent in the facing direction. The position is
        // set to the spawn point last.
        enemyBullet.Velocity = enemyBullet.Speed * (motor.IsFacingLeft ? Vector2.left : Vector2.right);
        enemyBullet.transform.position = attack1WavePos.position;
    }

    public override void EnemyDie() {
        base.EnemyDie();
        motor.enabled = false;
        // Looping is turned off before the knockdown animation so it plays once.
        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.SetKnockdownState();
    }
}
