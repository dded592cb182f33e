/*
 * Runs a flying miniboss with three attacks. Attack1 flies close, dashes past the player and
 * knocks them down on contact. Attack2 uses an animation event to start a laser marker that tracks
 * the target and then drops a spear. Attack3 uses an animation event to create spears held at
 * weaponSpawnPos, and its coroutine later aims and launches them one by one. The Spine event names
 * come from the serialized atk1Event, atk2Event and atk3Event fields. Start sizes the spear array
 * and caches the waits, so it must run before any attack.
 */
using UnityEngine;
using Spine;
using System.Collections;
using Spine.Unity;

[RequireComponent(typeof(MiniBossFly))]
public class MiniBoss13Controller : MiniBossController
{
    [SerializeField]
    [SpineEvent()]
    private string atk1Event;
    private float attack1Length;

    [SerializeField]
    [SpineEvent()]
    private string atk2Event;

    [SerializeField]
    [SpineEvent()]
    private string atk3Event;
    [SerializeField]
    private Transform weaponSpawnPos;
    /// <summary>
    /// Độ dài lướt nhanh về target ở attack3 (chỉ có chiều ngang)
    /// </summary>
    [SerializeField]
    private float dashDistance = 3;
    /// <summary>
    /// Seconds the Attack2 laser marker follows the target before it starts blinking.
    /// </summary>
    [SerializeField]
    private float laserFollowTime = 2;

    [SerializeField]
    private int atk3WeaponAmount = 3;
    [SerializeField]
    private float atk3WeaponDelay = 0.5f;
    [SerializeField]
    private float atk3WeaponSpeed = 8;

    /// <summary>
    /// From Start: 0.5 and 0.15 of the Attack_01 length around Attack1's dash, and the full
    /// Attack_02 and Attack_03 lengths for attacks 2 and 3.
    /// </summary>
    private WaitForSeconds waiAtk1Start, waitAtk1End, waitAtk2, waitAtk3, waitLaserDelay;
    private WaitForSeconds waitAtk3WepondDelay;
    /// <summary>
    /// Spears for the current Attack3, sized to atk3WeaponAmount in Start and filled by
    /// CreateAttack3Weapond.
    /// </summary>
    private EnemySpear[]currentWeapond;
    private MiniBossFly motor;

    public override void Awake()
    {
        base.Awake();
        motor = GetComponent<MiniBossFly>();
    }

    public override void UpdateFacing()
    {
        motor.UpdateFacing();
    }

    public override void Start()
    {
        base.Start();

        currentWeapond = new EnemySpear[atk3WeaponAmount];
        attack1Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_01");
        var atk2Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_02");
        var atk3Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_03");
        waiAtk1Start = new WaitForSeconds(attack1Length * 0.5f);
        waitAtk1End = new WaitForSeconds(attack1Length * 0.15f);
        waitAtk2 = new WaitForSeconds(atk2Length);
        waitAtk3 = new WaitForSeconds(atk3Length);
        waitAtk3WepondDelay = new WaitForSeconds(atk3WeaponDelay);

        miniBossAnimation.Ani.state.Event += StateOnEvent;
    }

    public override void OnEnable()
    {
        base.OnEnable();

        //Tạm tắt fly, sẽ bật lại khi cha tới vị trí
        motor.enabled = false;
    }

    protected virtual void StateOnEvent(TrackEntry trackEntry, Spine.Event e)
    {
        if (e.Data.Name.Equals(atk1Event))
        {
        }
        else if (e.Data.Name.Equals(atk2Event))
        {
            // Runs on EnemyManager, so the laser and spear sequence keeps going even if this boss
            // is disabled first.
            EnemyManager.Instance.StartCoroutine(LaunchAttack2Weapon(TargetTrans));
        }
        else if (e.Data.Name.Equals(atk3Event))
        {
            CreateAttack3Weapond(atk3WeaponAmount);
        }
    }

    /// <summary>
    /// Xủ lý sự kiện khi player vào trigger
    /// </summary>
    /// <param name="triggerIndex">id của trigger</param>
    /// <param name="tager">PlayerController</param>
    public override void TriggerEnter(int triggerIndex, Transform tager)
    {
        // Every attack deals contact damage. Attack1 also stops the player's attack and knocks
        // them away from the boss: a boss to the right of the player sets KnockdownToLeft.
        switch (currentAttack)
        {
            case AttackAction.Attack1:
                PlayerController.Instance.StopAttack();
                if (transform.position.x > PlayerController.Instance.transform.position.x)
                {
                    PlayerController.KnockdownToLeft = true;
                }
                else
                {
                    PlayerController.KnockdownToLeft = false;
                }

                PlayerController.Knowndown = true;
                PlayerController.Instance.TakeDamFromEnemy(Damage1, true);
                break;
            case AttackAction.Attack2:
                PlayerController.Instance.TakeDamFromEnemy(Damage2, true);
                break;
            case AttackAction.Attack3:
                PlayerController.Instance.TakeDamFromEnemy(Damage3, true);
                break;
        }
    }

    /// <summary>
    /// Xử lý ở trong đây
    /// </summary>
    /// <returns></returns>
    public override IEnumerator Attack()
    {
        // Above half HP, each pass is idle, attack 1 or 2, then roam and attack 1 or 2 again, with
        // HP rechecked before each later step. Below half, each pass is roam followed by attack 1,
        // 2 or 3.
        while (IsLive)
        {
            if (CurrentHp / MaxHP >= 0.5f)
            {
                yield return StartCoroutine(WaitIdle());
                yield return StartCoroutine(RandomAttack12());
                if (CurrentHp / MaxHP < 0.5f)
                {
                }
                else
                {
                    yield return StartCoroutine(RandomIdleMove());

                    if (CurrentHp / MaxHP < 0.5f)
                    {
                    }
                    else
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

    #region Wait

    /// <summary>
    /// Boss bay xuống đất và đi qua đi lại trong 1 khoảng thời gian rồi bay lên bias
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
        // Enables the motor with the run animation for 2 s, then stops and shows idle.
        motor.enabled = true;
        miniBossAnimation.SetRunState();
        yield return GameConfig.WaitForSeconds2;
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }

    #endregion

    #region Attack & launch

    /// <summary>
    /// Bay lại gần rồi đâm bằng tay
    /// </summary>
    /// <returns></returns>
    private IEnumerator Attack1()
    {
        motor.UpdateFacing();
        // Stops 0.5 units nearer than the dash length; with the default dashDistance of 3, the
        // boss halts 2.5 units away and the 3-unit dash carries it past the player's x.
        yield return StartCoroutine(FlyToTarget(dashDistance - 0.5f));
        miniBossAnimation.SetAttack1State();
        currentAttack = AttackAction.Attack1;
        // The 0.5 start wait, 0.35 dash and 0.15 end wait add up to the full Attack_01 length.
        yield return waiAtk1Start;
        yield return StartCoroutine(DashToTarget());
        yield return waitAtk1End;

        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    /// <summary>
    /// Dơ tay - nhả ra một loại lazer
    /// </summary>
    /// <returns></returns>
    private IEnumerator Attack2()
    {
        motor.UpdateFacing();
        miniBossAnimation.SetAttack2State();
        currentAttack = AttackAction.Attack2;
        // The laser is not started here; it comes from the atk2Event fired during this clip.
        yield return waitAtk2;

        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    /// <summary>
    /// Phóng ra một loại miniboss cách nhau
    /// </summary>
    /// <returns></returns>
    private IEnumerator Attack3()
    {
        motor.UpdateFacing();
        miniBossAnimation.SetAttack3State();
        currentAttack = AttackAction.Attack3;
        yield return waitAtk3;

        // By the end of the clip, the atk3Event has created the held spears; the boss then pauses
        // for a second before launching them.
        yield return StartCoroutine(WaitIdle());
        motor.UpdateFacing();

        // The aim is taken once, so every spear flies toward where the target was at this moment,
        // even if the target moves during the launch.
        var lockDir = TargetTrans.position - transform.position;
        lockDir.Normalize();

        var spawnPos = weaponSpawnPos.position;
        // The integer division gives 3 / 2 = 1, so with 3 spears the first starts 0.4 below the
        // spawn point and the spears sit at -0.4, 0 and +0.4; null entries are skipped without a
        // step.
        spawnPos.y -= atk3WeaponAmount / 2 * 0.4f;

        //Phóng weapond về hướng player
        for (int i = 0; i < atk3WeaponAmount; i++)
        {
            var spear = currentWeapond[i];
            if (spear!= null)
            {
                spear.transform.position = spawnPos;
                spawnPos.y += 0.4f;
                // Moving the spear under EnemyManager detaches it from the boss, so it no longer
                // follows the boss's moves or flips.
                spear.transform.SetParent(EnemyManager.Instance.transform);
                if (spear.transform.localScale.x < 0)
                {
                    var s = spear.transform.localScale;
                    s.x *= -1;
                    spear.transform.localScale = s;
                    spear.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                }
                // Turns the spear's right axis toward lockDir over several frames until it is
                // within 5°, then snaps it to the exact direction.
                while (Vector3.Angle(spear.transform.right, lockDir) > 5)
                {
                    spear.transform.right = Vector3.Lerp(spear.transform.right, lockDir, Time.deltaTime * 10);
                    yield return null;
                }

                spear.transform.right = lockDir;
                spear.Velocity = lockDir * atk3WeaponSpeed;
                //Phóng enemy spawner đi
                spear.enabled = true;
                // Spaces out the launches by atk3WeaponDelay; with 3 spears and a 0.5 s delay,
                // launching takes at least 1.5 s plus the turning time.
                yield return waitAtk3WepondDelay;
            }
        }

        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    //Lướt đến vị trí player
    private IEnumerator DashToTarget()
    {
        // CanHitDam is cleared for the dash and set again after it. The motor is enabled with
        // CanMove false while position is driven directly here.
        CanHitDam = false;
        var myPos = transform.position;
        var dashPos = myPos + (motor.IsFacingLeft ? Vector3.left : Vector3.right) * dashDistance;
        // Keeps the dash 0.5 inside the map limits. Facing right at x 5 with dashDistance 3 aims
        // for 8, unless LimitRight minus 0.5 is smaller.
        dashPos.x = Mathf.Clamp(dashPos.x, MapManager.Instance.LimitLeft.position.x + 0.5f, MapManager.Instance.LimitRight.position.x - 0.5f);

        var dashTime = attack1Length * 0.35f;
        var passedTime = 0f;
        motor.enabled = true;
        motor.CanMove = false;

        while (passedTime < dashTime)
        {
            transform.position = Vector3.Lerp(myPos, dashPos, passedTime / dashTime);

            passedTime += Time.deltaTime;
            yield return null;
        }

        // Snaps to the exact end point, because the loop ends on a fraction just below 1.
        transform.position = dashPos;

        motor.enabled = false;
        motor.CanMove = true;
        CanHitDam = true;
    }

    //Bay tới gần player
    private IEnumerator FlyToTarget(float distance)
    {
        motor.UpdateFacing(TargetTrans.position);
        var xDistance = Mathf.Abs(TargetTrans.position.x - transform.position.x);

        // Flies horizontally, re-facing each frame, until the target is within distance on x.
        while (xDistance > distance)
        {
            motor.UpdateFacing(TargetTrans.position);

            if (motor.IsFacingLeft)
            {
                motor.MoveToLeft();
            }
            else
            {
                motor.MoveToRight();
            }

            xDistance = Mathf.Abs(TargetTrans.position.x - transform.position.x);
            yield return null;
        }
    }

    //Bắn lazer
    private IEnumerator LaunchAttack2Weapon(Transform target)
    {
        var laser = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.miniBoss13Laser);

        // Copies the follow time and damage at launch, so later changes to the fields do not
        // affect a laser already in flight.
        var laserFollowTime = this.laserFollowTime;
        var damage = Damage2;

        var passedTime = 0f;
        while (passedTime < laserFollowTime)
        {
            // The marker sits 10 units above the target and moves with it every frame.
            laser.transform.position = target.transform.position + (Vector3.up * 10f);
            passedTime += Time.deltaTime;
            yield return null;
        }

        passedTime = 0f;
        var delayTime = .2f;
        while (passedTime < delayTime)
        {
            // For 0.2 s the marker toggles on every third frame as a blinking warning.
            if (Time.frameCount % 3 == 0)
            {
                laser.gameObject.SetActive(!laser.gameObject.activeSelf);
            }

            passedTime += Time.deltaTime;
            yield return null;
        }

        // The spear drops straight down from the marker's last position at its own Speed and stuns
        // on hit.
        var p = laser.position;
        laser.gameObject.SetActive(false);
        EffectManager.Instance.Spawner.Despawn(laser);
        //phóng đạn
        var spear = EnemyManager.Instance.SpawnMiniBoss13Weapond().GetComponent<EnemySpear>();
        spear.transform.position = p;
        spear.transform.right = Vector3.down;
        spear.Velocity = Vector3.down * spear.Speed;
        spear.damage = damage;
        spear.stun = true;
    }

    /// <summary>
    /// Tạo mới weapond attack3
    /// </summary>
    /// <param name="amount">Số lượng</param>
    private void CreateAttack3Weapond(int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            var spear = EnemyManager.Instance.SpawnMiniBoss13Weapond().GetComponent<EnemySpear>();
            spear.enabled = false;
            spear.stun = false;
            spear.damage = Damage3;
            spear.transform.SetParent(weaponSpawnPos);
            // Spears are stacked 0.2 units apart above weaponSpawnPos with no rotation. A negative
            // x scale is made positive so they start facing the same way.
            spear.transform.localPosition = Vector3.up * i * 0.2f;
            spear.transform.localRotation = Quaternion.Euler(Vector3.zero);
            if (spear.transform.localScale.x < 0)
            {
                var s = spear.transform.localScale;
                s.x *= -1;
                spear.transform.localScale = s;
            }

            // Replaces the array entry for this index, so the next Attack3 launches only this
            // batch.
            currentWeapond[i] = spear;
        }
    }

    #endregion

    /// <summary>
    /// Chạy khi enemy chết
    /// </summary>
    public override void EnemyDie()
    {
        base.EnemyDie();
        motor.enabled = false;
        // Looping is turned off before knockdown so the death animation plays once.
        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.SetKnockdownState();
    }
}
