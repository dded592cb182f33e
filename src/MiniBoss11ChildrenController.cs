/*
 * Runs a flying minion's own attack loop, started from OnEnable: each cycle it settles to a random
 * height within its type's limits, wanders or idles, flies above the target and drops onto it,
 * then holds a damaging loop animation for attackLoopDuration. TriggerEnter deals damage per
 * second for trigger index -1 and a single hit for any other index. Taking a hit spawns a damage
 * number and an effect; death returns the minion to the enemy pool or destroys it.
 */
using System.Collections;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using Event = Spine.Event;

[RequireComponent(typeof(MiniBossFly))]
public class MiniBoss11ChildrenController : Enemy
{
    [SerializeField]
    private float attackLoopDuration = 1f;

    [SerializeField, SpineAnimation]
    private string attackLoop;

    [SerializeField]
    private GameObject attackLoopTrigger;

    [SerializeField, SpineAnimation]
    private string moveFly;

    [SerializeField]
    private float miniBossHeight = 1.0f;

    [SerializeField]
    private MiniBossAnimation miniBossAnimation;

    [SerializeField]
    private LayerMask groundLayer;

    private MiniBossFly motor;

    private WaitForSeconds waitAttackLoop;
    private WaitForSeconds waitAttackDelay;
    private WaitForSeconds waitAttackEnd;
    private WaitForSeconds waitAtk23;

    private float attack1Length;
    private RaycastHit2D raycastHit;

    public float damage = 0f;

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

        // Half of the Attack_01 clip is the wind-up before the drop, and the other half is the
        // hold after it.
        var len1 = attack1Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_01");
        waitAttackDelay = new WaitForSeconds(len1 * 0.5f);
        waitAttackEnd = new WaitForSeconds(len1 * 0.5f);
        waitAttackLoop = new WaitForSeconds(attackLoopDuration);

        // Every Spine event on this skeleton shakes the camera, whatever the event's name.
        miniBossAnimation.Ani.state.Event += StateOnEvent;
    }

    protected virtual void StateOnEvent(TrackEntry trackEntry, Event @event)
    {
        GameController.Instance.ShakeCameraSmall();
    }

    public override void TriggerEnter(int triggerIndex, Transform tager)
    {
        if (triggerIndex == -1)
        {
            // Index -1 means continuous contact: damage is a per-second rate scaled by the frame
            // time, e.g. 10 over a 0.02s frame deals 0.2.
            PlayerController.Instance.TakeDam(damage * Time.deltaTime, false, false);
        }
        else
        {
            PlayerController.Instance.TakeDam(damage, false, true);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        this.attackLoopTrigger.gameObject.SetActive(false);
        // Stopping first keeps a re-enabled pooled instance from running two attack loops.
        StopAllCoroutines();
        StartCoroutine(Attack());
    }

    public override void HitDam(float dam, bool backDam = false)
    {
        base.HitDam(dam, backDam);
        // Shows a negative amount, e.g. -12 for 12.7 damage, because the int cast truncates.
        ItemManager.Instance.SpawnHpUp(this.transform.position + HpbarPosition, -(int)dam);
        EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.EnemyTakeHit).transform.position = this.transform.position;
    }

    public override void EnemyDie()
    {
        base.EnemyDie();
        this.motor.enabled = false;

        if (gameObject.activeInHierarchy)
        {
            // Pooled instances go back to the spawner; any other instance is destroyed.
            if (EnemyManager.Instance.EnemySpawner.IsSpawned(this.transform))
            {
                EnemyManager.Instance.EnemySpawner.Despawn(this.transform);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    public IEnumerator Attack()
    {
        // On the first enable this runs before Start, so one frame is skipped to let Start build
        // the cached waits.
        yield return null;
        while (IsLive)
        {
            yield return StartCoroutine(RandomIdleMove());

            yield return StartCoroutine(Attack1());
        }
    }

    IEnumerator RandomIdleMove()
    {
        // Equal chance of two seconds of flying or one second of idling.
        if (UnityEngine.Random.Range(0f, 1f) > 0.5f)
        {
            yield return StartCoroutine(WaitMove());
        }
        else
        {
            yield return StartCoroutine(WaitIdle());
        }
    }

    IEnumerator WaitIdle()
    {
        yield return StartCoroutine(ResetHeight());
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
        yield return GameConfig.WaitForSeconds1;
    }

    IEnumerator WaitMove()
    {
        yield return StartCoroutine(ResetHeight());
        motor.enabled = true;
        miniBossAnimation.Ani.loop = true;
        miniBossAnimation.Ani.AnimationName = moveFly;
        yield return GameConfig.WaitForSeconds2;
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }

    IEnumerator Attack1()
    {
        yield return StartCoroutine(FlyToTopTarget());

        //phai attack target
        var attackPos = TargetTrans.position;
        // Casts down from the target to find the ground and aims miniBossHeight above it; with no
        // ground within 50 units, it aims at the target's own height.
        this.raycastHit = Physics2D.Raycast(attackPos, Vector2.down, 50f, this.groundLayer);
        if (this.raycastHit.collider != null)
        {
            attackPos.y = this.raycastHit.point.y + miniBossHeight;
        }

        miniBossAnimation.SetAttack1State();
        yield return waitAttackDelay;

        // The drop starts halfway through the clip and lasts 15% of it.
        transform.DOMoveY(attackPos.y, attack1Length * 0.15f);
        yield return waitAttackEnd;
        miniBossAnimation.Ani.loop = true;
        miniBossAnimation.Ani.AnimationName = attackLoop;
        // The trigger is active only during the loop phase, so its contact counts only for
        // attackLoopDuration seconds.
        attackLoopTrigger.gameObject.SetActive(true);
        yield return waitAttackLoop;

        attackLoopTrigger.gameObject.SetActive(false);
    }

    IEnumerator ResetHeight()
    {
        miniBossAnimation.SetIdleState();
        // The height limits are offsets from the mode controller's y, e.g. a range of (2,4) with
        // the controller at y=1 picks a height between 3 and 5.
        Vector2 range = AdventureModeController.Instance.Data.GetHeightLimit(EType);
        range.x += AdventureModeController.Instance.transform.position.y;
        range.y += AdventureModeController.Instance.transform.position.y;
        var yPos = UnityEngine.Random.Range(range.x, range.y);

        var currentY = transform.position.y;
        // Moves at motor.MoveSpeed per second until within 0.2 units of the chosen height.
        while (Mathf.Abs(yPos - currentY) > 0.2f)
        {
            transform.position += yPos > currentY ? Vector3.up * motor.MoveSpeed * Time.deltaTime : Vector3.down * motor.MoveSpeed * Time.deltaTime;
            currentY = transform.position.y;
            yield return null;
        }
    }

    IEnumerator FlyToTopTarget()
    {
        motor.UpdateFacing(TargetTrans.position);
        var xDistance = Mathf.Abs(TargetTrans.position.x - transform.position.x);
        // Reads the target's x each frame, so a moving target is followed until the gap is within
        // 0.2 units horizontally; the height does not change.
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
}
