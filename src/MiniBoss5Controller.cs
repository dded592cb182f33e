/*
 * Runs a mini boss whose attack loop picks attacks at random and uses the required MiniBossMove to
 * walk and to face the target. While the health ratio is at least 0.5, each cycle idles, uses
 * attack 1 or 2, then moves or idles, then uses attack 1 or 2 again, and it rechecks health
 * between steps. Below that ratio, each cycle moves or idles and then picks among attacks 1 to 3.
 * Start builds waits from the animation lengths, and Spine animation events turn on the hit
 * triggers and start the third attack's bump lines while the attack coroutines set currentAttack.
 */
using System.Collections;
using Spine;
using Spine.Unity;
using UnityEngine;
using Random = System.Random;

[RequireComponent(typeof(MiniBossMove))]
public class MiniBoss5Controller : MiniBossController
{
    [SerializeField]
    [SpineEvent] private string atk1Event;
    [SerializeField]
    [SpineEvent] private string atk3Event;
    [SerializeField] private GameObject atk1Trigger;
    [SerializeField] private GameObject atk3Trigger;
    public Transform attack2SpawnPos;
    public Transform attack3SpawnPos;
    public float attackRange = 4.0f;
    [SerializeField] private int attack3BumpCount = 5;
    [SerializeField] private float attack3BumpDistance = 1.5f;
    [SerializeField] private float attack3BumpDelay = 0.5f;
    
    private MiniBossMove motor;
    private WaitForSeconds waitAtk1;
    private WaitForSeconds waitAtk2;
    private WaitForSeconds waitAtk3;
    private WaitForSeconds waitAtk3Delay;
    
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
        
        // The clip lengths are read once, so each attack waits for exactly one play of its
        // animation and reuses these wait objects on every attack.
        var atk1Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_01");
        var atk2Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_02");
        var atk3Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_03");
        waitAtk1 = new WaitForSeconds(atk1Length);
        waitAtk2 = new WaitForSeconds(atk2Length);
        waitAtk3 = new WaitForSeconds(atk3Length);
        waitAtk3Delay = new WaitForSeconds(attack3BumpDelay);

        // The motor stays off unless WaitMove or MoveToTarget turns it on, so the boss only walks
        // during those steps.
        motor.enabled = false;

        // Hit timing comes from events keyed into the animations rather than from the coroutines,
        // so the triggers match the frames where the blow lands.
        miniBossAnimation.Ani.state.Event += StateOnEvent;
    }
    
    protected virtual void StateOnEvent(TrackEntry trackEntry, Spine.Event e)
    {
        // Only the two configured event names act, and any other event is ignored.
        if (e.Data.Name.Equals(atk1Event))
        {
            atk1Trigger.SetActive(true);
            GameController.Instance.ShakeCameraBig();
        }
        else if (e.Data.Name.Equals(atk3Event))
        {
            atk3Trigger.SetActive(true);
            GameController.Instance.ShakeCameraBig();

            // The bump lines start on the same frame as the attack 3 trigger and then spread out
            // over time.
            StartCoroutine(Attack3Effect());
        }
    }
    
    public override void OnEnable()
    {
        base.OnEnable();

        // Unity stops coroutines when the object is deactivated, so a boss turned off mid-move
        // could keep an enabled motor; this resets it.
        motor.enabled = false;
    }

    public override IEnumerator Attack()
    {
        // Each nested check lets the loop switch to the low-health pattern partway through a
        // cycle.
        while (IsLive)
        {
            if (CurrentHp / MaxHP >= 0.5f)
            {
                yield return StartCoroutine(WaitIdle());
                yield return StartCoroutine(RandomAttack12());
                
                if (CurrentHp / MaxHP >= 0.5f)
                {
                    yield return StartCoroutine(RandomIdleMove());
                    if (CurrentHp / MaxHP >= 0.5f)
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

    /// <summary>
    /// Index 0 is attack 1's trigger, 1 the tornado and 2 attack 3. Damage2 is scaled by frame
    /// time, so it works as a rate: Damage2 10 at 0.02 s per frame deals 0.2 per call.
    /// </summary>
    public override void TriggerEnter(int triggerIndex, Transform tager)
    {
        switch (triggerIndex)
        {
            case 0:
                PlayerController.Instance.TakeDam(Damage1, false, true);
                break;
            case 1:
                PlayerController.Instance.TakeDam(Damage2 * Time.deltaTime, false, true);
                break;
            case 2:
                PlayerController.Instance.TakeDam(Damage3, false, true);
                break;
        }
    }
    
    private IEnumerator RandomIdleMove()
    {
        // When idleMove returns true, the boss follows the target for the WaitForSeconds2 wait,
        // and otherwise it only idles.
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
        // Any result other than 1 or 2 matches no case, so this step ends at once.
        switch (attack12.Next())
        {
            case 1: yield return StartCoroutine(Attack1());
                break;
            case 2:    yield return StartCoroutine(Attack2());
                break;
        }
    }
    
    private IEnumerator RandomAttack123()
    {
        switch (attack123.Next())
        {
            case 1: yield return StartCoroutine(Attack1());
                break;
            case 2: yield return StartCoroutine(Attack2());
                break;
            case 3: yield return StartCoroutine(Attack3());
                break;
        }
    }

    private IEnumerator WaitIdle()
    {
        miniBossAnimation.SetIdleState();
        yield return GameConfig.WaitForSeconds1;
    }

    private IEnumerator WaitMove()
    {
        motor.moveType = MiniBossMove.MoveType.FollowTarget;
        motor.enabled = true;
        yield return GameConfig.WaitForSeconds2;
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }
    
    private IEnumerator Attack1()
    {
        // The boss first closes to attackRange on x, so attack 1's trigger can reach the target.
        yield return StartCoroutine(MoveToTarget());
        miniBossAnimation.SetAttack1State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy5Attack);
        currentAttack = AttackAction.Attack1;
        yield return waitAtk1;
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack2()
    {
        motor.UpdateFacing();
        miniBossAnimation.SetAttack2State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy5Attack);
        currentAttack = AttackAction.Attack2;
        
        // The tornado is spawned when the animation starts, not on an event, and its direction is
        // fixed by the facing at that moment.
        var tornado = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.miniBoss5Tornado);
        var bullet = tornado.GetComponent<EnemyBullet>();
        bullet.damage = Damage2;
        bullet.Velocity = bullet.Speed * (motor.IsFacingLeft ? Vector3.left : Vector3.right);
        bullet.transform.position = attack2SpawnPos.position;
        yield return waitAtk2;
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack3()
    {
        // The approach stops farther out because the bump lines carry the reach: with defaults, 4
        // + 1.5 × (5 − 1) = 10.
        yield return StartCoroutine(MoveToTarget(attackRange + attack3BumpDistance * (attack3BumpCount - 1)));
        miniBossAnimation.SetAttack3State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy5Attack);
        currentAttack = AttackAction.Attack3;
        yield return waitAtk3;
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack3Effect()
    {
        // The direction is fixed once, when the event fires, so all bump lines go the same way
        // even if the boss turns.
        Vector3 offset = motor.IsFacingLeft ? Vector3.left * attack3BumpDistance : Vector3.right * attack3BumpDistance;
        for (int i = 0; i < attack3BumpCount; i++)
        {
            var bumpLine = EnemyManager.Instance.SpawnMiniBoss5BumpLine();
            var bullet = bumpLine.GetComponent<EnemyBullet>();
            // Damage rises with distance: with 5 bumps, the first deals Damage3 and the last deals
            // 5 × Damage3.
            bullet.damage = (i + 1) * Damage3;

            // Lines are placed at 0, 1.5, 3, 4.5 and 6 units from the spawn point with the default
            // spacing, one every attack3BumpDelay.
            bullet.transform.position = attack3SpawnPos.position + offset * i;
            yield return waitAtk3Delay;
        }
    }

    private IEnumerator MoveToTarget()
    {
        // Only horizontal distance counts, so a target above or below the boss is still "in
        // range".
        float distance = Mathf.Abs(transform.position.x - TargetTrans.position.x);
        float random = UnityEngine.Random.Range(-1f, 0f);

        motor.moveType = MiniBossMove.MoveType.FollowTarget;
        motor.enabled = true;
        motor.UpdateFacing();

        // The motor moves the boss while this loop re-measures the distance each frame until it is
        // within attackRange.
        while (distance > attackRange)
        {
            distance = Mathf.Abs(transform.position.x - TargetTrans.position.x);
            yield return null;
        }

        // The motor is turned off so the boss stands still during the attack animation.
        motor.enabled = false;
    }

    /// <summary>
    /// This works the same as the overload above, but it uses a caller-given stopping distance
    /// instead of attackRange.
    /// </summary>
    private IEnumerator MoveToTarget(float dis)
    {
        float distance = Mathf.Abs(transform.position.x - TargetTrans.position.x);
        float random = UnityEngine.Random.Range(-1f, 0f);

        motor.moveType = MiniBossMove.MoveType.FollowTarget;
        motor.enabled = true;
        motor.UpdateFacing();

        while (distance > dis)
        {
            distance = Mathf.Abs(transform.position.x - TargetTrans.position.x);
            yield return null;
        }

        motor.enabled = false;
    }
    
    public override void EnemyDie()
    {
        base.EnemyDie();

        // Death turns off the motor so the corpse does not keep following the target.
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }
}
