/*
 * Runs a flying miniboss that alternates idle or roaming pauses with three attacks, and picks its
 * pattern from the ratio CurrentHp / MaxHP. Attack1 flies to the target's x, drops to a set height
 * above the ground and then turns on a damage trigger for a fixed loop. Attacks 2 and 3 spawn
 * child enemies and keep them in a list. CanAttack23 reads that list so neither spawn attack can
 * repeat while an earlier child is still active. Start caches the WaitForSeconds values from the
 * Attack_01 length, so it must run before Attack is started.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Variase Miniboss
/// </summary>
[RequireComponent(typeof(MiniBossFly))]
public class MiniBoss11Controller : MiniBossController
{
    /// <summary>
    /// Seconds that attackLoopTrigger stays active after the stomp lands, cached as waitAttackLoop
    /// in Start.
    /// </summary>
    [SerializeField]
    private float attackLoopDuration = 1.0f;

    /// <summary>
    /// Khoảng cách của miniboss với mặt đất trong trạng thái đứng yên
    /// </summary>
    [SerializeField]
    private float miniBossHeight = 1;

    /// <summary>
    /// Looping Spine animation played while the boss sits on the ground after the Attack1 descent.
    /// </summary>
    [SerializeField]
    [SpineAnimation()]
    private string attackLoop;

    [SerializeField]
    [SpineAnimation()]
    private string moveFly;

    /// <summary>
    /// Số lượng con trong attack 2
    /// </summary>
    [SerializeField]
    private int attack2ChildCount = 2;

    /// <summary>
    /// Số lượng con trong attack 3
    /// </summary>
    [SerializeField]
    private int attack3ChildCount = 4;

    /// <summary>
    /// Thời gian giữa mỗi lần spawn quái
    /// </summary>
    [SerializeField]
    private float childSpawnDelay = 0.5f;

    /// <summary>
    /// Contact trigger that is active only during the Attack1 loop phase; it is switched off in
    /// OnEnable and at the end of the loop.
    /// </summary>
    [SerializeField]
    private GameObject attackLoopTrigger;

    /// <summary>
    /// Danh sách quái con
    /// </summary>
    private List<MiniBoss11ChildrenController> childs = new List<MiniBoss11ChildrenController>(4);

    private MiniBossFly motor;

    /// <summary>
    /// Cached in Start and reused, so no new wait objects are allocated on each attack.
    /// </summary>
    private WaitForSeconds waitAttackLoop, waitAttackDelay, waitAttackEnd,
        waitSpawnDelay;

    private float attack1Length;
    private RaycastHit2D raycastHit;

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
        // Both Attack1 waits are half of the Attack_01 length; for a 2 s clip the boss waits 1 s,
        // tweens down over 0.3 s (0.15 × 2) and waits another 1 s.
        base.Start();
        var len1 = attack1Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_01");
        waitAttackDelay = new WaitForSeconds(len1 * 0.5f);
        waitAttackEnd = new WaitForSeconds(len1 * 0.5f);
        waitAttackLoop = new WaitForSeconds(attackLoopDuration);
        waitSpawnDelay = new WaitForSeconds(childSpawnDelay);
        // Every Spine event on this skeleton shakes the camera, whatever its name.
        miniBossAnimation.Ani.state.Event += StateOnEvent;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Keeps the boss from roaming on enable; only WaitMove turns the motor on, and only for
        // its 2 s window.
        motor.enabled = false;
        attackLoopTrigger.gameObject.SetActive(false);
    }

    protected virtual void StateOnEvent(TrackEntry trackEntry, Spine.Event e)
    {
        GameController.Instance.ShakeCameraSmall();
    }

    /// <summary>
    /// Only Attack1 deals contact damage here; triggers hit during any other attack do nothing.
    /// </summary>
    public override void TriggerEnter(int triggerIndex, Transform tager)
    {
        switch (currentAttack)
        {
            case AttackAction.Attack1:
                // Index -1 is scaled by Time.deltaTime, so repeated calls on each frame of contact
                // add up to about Damage1 per second; every other index deals the full Damage1 at
                // once.
                if (triggerIndex == -1)
                {
                    PlayerController.Instance.TakeDam(Damage1 * Time.deltaTime, false, false);
                }
                else
                {
                    PlayerController.Instance.TakeDam(Damage1, false, true);
                }

                break;
        }
    }

    #region State

    /// <summary>
    /// Above half HP each pass is idle, attack, then roam and attack again, with HP rechecked
    /// before each second step so the low-HP pattern starts sooner. Below half each pass is roam,
    /// then one of three attacks. For example, 40 of 100 HP gives 0.4 and selects the second
    /// branch.
    /// </summary>
    public override IEnumerator Attack()
    {
        while (IsLive)
        {
            if (CurrentHp / MaxHP >= 0.5f)
            {
                yield return StartCoroutine(WaitIdle());
                // While any spawned child is still active, the boss falls back to Attack1 instead
                // of a random pick.
                if (CanAttack23())
                {
                    yield return StartCoroutine(RandomAttack12());
                }
                else
                {
                    yield return StartCoroutine(Attack1());
                }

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
                        if (CanAttack23())
                        {
                            yield return StartCoroutine(RandomAttack12());
                        }
                        else
                        {
                            yield return StartCoroutine(Attack1());
                        }
                    }
                }
            }
            else
            {
                yield return StartCoroutine(RandomIdleMove());
                if (CanAttack23())
                {
                    yield return StartCoroutine(RandomAttack123());
                }
                else
                {
                    yield return StartCoroutine(Attack1());
                }
            }
        }
    }

    /// <summary>
    /// idleMove.Next() decides between a roaming pause and a standing pause.
    /// </summary>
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
        // Any value other than 1 or 2 matches no case, and the coroutine ends at once.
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

    //Wait

    #region nghỉ, di chuyển qua lại và đổi hướng

    private IEnumerator WaitIdle()
    {
        // Each pause first returns the boss to a random flying height, so pauses run longer than
        // their fixed wait.
        yield return StartCoroutine(ResetHeight());
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
        yield return GameConfig.WaitForSeconds1;
    }

    private IEnumerator WaitMove()
    {
        yield return StartCoroutine(ResetHeight());
        motor.enabled = true;
        // Switches to the looping fly animation for the 2 s the motor is enabled.
        miniBossAnimation.Ani.loop = true;
        miniBossAnimation.Ani.AnimationName = moveFly;
        yield return GameConfig.WaitForSeconds2;
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }

    #endregion

    //Attack    

    /// <summary>
    /// Bay xuống trên đầu Player rồi giậm một cái
    /// </summary>
    private IEnumerator Attack1()
    {
        yield return StartCoroutine(FlyToTopTarget());

        // Starts at the target's position; if the raycast finds no ground within 50 units, the
        // boss descends to the target's own y instead.
        var attackPos = TargetTrans.position;
        raycastHit = Physics2D.Raycast(attackPos, Vector2.down, 50, GroundCheck);

        if (raycastHit.collider != null)
        {
            attackPos.y = raycastHit.point.y + miniBossHeight;
        }

        miniBossAnimation.SetAttack1State();
        currentAttack = AttackAction.Attack1;
        yield return waitAttackDelay;
        // The tween is not awaited; it runs during waitAttackEnd, which is longer than the
        // 0.15-length tween.
        transform.DOMoveY(attackPos.y, attack1Length * 0.15f);
        yield return waitAttackEnd;

        // After the stomp, the loop animation plays while the trigger is active for
        // attackLoopDuration seconds.
        miniBossAnimation.Ani.loop = true;
        miniBossAnimation.Ani.AnimationName = attackLoop;

        attackLoopTrigger.gameObject.SetActive(true);
        yield return waitAttackLoop;
        attackLoopTrigger.gameObject.SetActive(false);

        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    //Attack & spawn child
    private IEnumerator Attack2()
    {
        // Clearing drops the previous children from tracking, so only this batch blocks later
        // spawn attacks.
        childs.Clear();
        motor.UpdateFacing();

        currentAttack = AttackAction.Attack2;

        for (int i = 0; i < attack2ChildCount; i++)
        {
            var enemy = EnemyManager.Instance.SpawnMiniBoss11Children().GetComponent<MiniBoss11ChildrenController>();
            enemy.transform.position = transform.position;
            enemy.damage = Damage2;

            childs.Add(enemy);

            // Each child is added to the wave's enemy count as it spawns.
            GameController.NumberOfEnermyOfWave++;
            // Spawns are spread out; with the default 0.5 s delay and 2 children, the attack lasts
            // about 1 s.
            yield return waitSpawnDelay;
        }

        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack3()
    {
        childs.Clear();
        motor.UpdateFacing();

        currentAttack = AttackAction.Attack3;

        // Same as Attack2 but with attack3ChildCount children and Damage3; with 4 children the
        // spawning takes about 2 s.
        for (int i = 0; i < attack3ChildCount; i++)
        {
            var enemy = EnemyManager.Instance.SpawnMiniBoss11Children().GetComponent<MiniBoss11ChildrenController>();
            enemy.transform.position = transform.position;
            enemy.damage = Damage3;
            childs.Add(enemy);

            GameController.NumberOfEnermyOfWave++;
            yield return waitSpawnDelay;
        }

        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    /// <summary>
    /// Di chuyển con boss về vị trí y được thiết lập trước
    /// </summary>
    /// <returns></returns>
    private IEnumerator ResetHeight()
    {
        miniBossAnimation.SetIdleState();

        //Lấy giới hạn chiều cao
        var heightLimit = AdventureModeController.Instance.Data.GetHeightLimit(this.MiniBossType);
        // The height limits are offsets from the AdventureModeController's y. Limits (2, 4) with
        // the controller at y 10 give a target between 12 and 14.
        heightLimit.x += AdventureModeController.Instance.transform.position.y;
        heightLimit.y += AdventureModeController.Instance.transform.position.y;

        //Vị trí mục tiêu
        var yPos = Random.Range(heightLimit.x, heightLimit.y);
        var currentY = transform.position.y;

        // Moves at motor.MoveSpeed units per second toward yPos and stops once within 0.2.
        while (Mathf.Abs(yPos - currentY) > 0.2f)
        {
            transform.position += (yPos > currentY) ? Vector3.up * motor.MoveSpeed * Time.deltaTime : Vector3.down * motor.MoveSpeed * Time.deltaTime;
            currentY = transform.position.y;
            yield return null;
        }
    }

    private IEnumerator FlyToTopTarget()
    {
        motor.UpdateFacing(TargetTrans.position);
        var xDistance = Mathf.Abs(TargetTrans.position.x - transform.position.x);

        // Facing is refreshed every frame because the target keeps moving; the loop ends when the
        // boss is within 0.2 units of it on x, and height is not changed here.
        while (xDistance > 0.2f)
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

    /// <summary>
    /// Nếu còn con thì không được dùng attack 2 và 3
    /// </summary>
    /// <returns></returns>
    private bool CanAttack23()
    {
        for (int i = 0; i < childs.Count; i++)
        {
            // Null or inactive children count as gone, so an empty or fully cleared list allows
            // attacks 2 and 3.
            if (childs[i] != null && childs[i].gameObject.activeInHierarchy)
            {
                return false;
            }
        }

        return true;
    }

    #endregion

    /// <summary>
    /// Chạy khi enemy chết
    /// </summary>
    public override void EnemyDie()
    {
        base.EnemyDie();
        // Turns the motor off so the dead boss stops flying, then shows idle.
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }
}
