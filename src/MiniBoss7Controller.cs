/*
 * Runs a mini boss with two melee attacks, each after closing within 2 units of the target on x,
 * and a third attack that fires a wave projectile. The loop matches the fifth mini boss, but idle
 * moves use the motor's Random move type instead of following the target. Spine events turn on the
 * melee triggers or spawn the wave, and the wave's direction comes from attack3LockDir, which
 * Attack3 sets before its animation starts.
 */
using System;
using System.Collections;
using Spine;
using Spine.Unity;
using UnityEngine;
using Random = System.Random;

[RequireComponent(typeof(MiniBossMove))]
public class MiniBoss7Controller : MiniBossController
{
    [SerializeField]
    [SpineEvent] private string atk1Event;
    [SerializeField]
    [SpineEvent] private string atk2Event;
    [SerializeField]
    [SpineEvent] private string atk3Event;
    public GameObject TriggerAttack1;
    public GameObject TriggerAttack2;
    public Transform attack2SpawnPos;
    public Transform attack3SpawnPos;
    
    private MiniBossMove motor;
    private WaitForSeconds waitAtk1;
    private WaitForSeconds waitAtk2;
    private WaitForSeconds waitAtk3;
    /// <summary>
    /// Attack3 writes this direction and the atk3 event handler reads it, so the wave goes the way
    /// the boss faced when the attack began.
    /// </summary>
    private Vector3 attack3LockDir;
    
    public override void Awake()
    {
        base.Awake();
        motor = GetComponent<MiniBossMove>();
    }

    public override void Start()
    {
        base.Start();
        
        var atk1Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_01");
        var atk2Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_02");
        var atk3Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_03");
        waitAtk1 = new WaitForSeconds(atk1Length);
        waitAtk2 = new WaitForSeconds(atk2Length);
        waitAtk3 = new WaitForSeconds(atk3Length);
        
        motor.enabled = false;

        miniBossAnimation.Ani.state.Event += StateOnEvent;
    }
    
    public override void UpdateFacing()
    {
        motor.UpdateFacing();
    }
    
    public override void OnEnable()
    {
        base.OnEnable();
        
        motor.enabled = false;
    }
    
    protected virtual void StateOnEvent(TrackEntry trackEntry, Spine.Event e)
    {
        if (e.Data.Name.Equals(atk1Event))
        {
            TriggerAttack1.SetActive(true);
        }
        else if (e.Data.Name.Equals(atk2Event))
        {
            TriggerAttack2.SetActive(true);
            // Only attack 2's event shakes the camera; attack 1's event just turns on its trigger.
            GameController.Instance.ShakeCameraBig();
        }
        else if (e.Data.Name.Equals(atk3Event))
        {
            var wave = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.miniBoss1Wave);
            var bullet = wave.GetComponent<EnemyBullet>();
            // The wave takes its damage from bullet.damage rather than through TriggerEnter.
            bullet.Velocity = bullet.Speed * attack3LockDir;
            bullet.transform.position = attack3SpawnPos.position;
            // Setting right turns the projectile's visual to point along its travel direction.
            bullet.transform.right = attack3LockDir;
            bullet.damage = Damage3;
        }
    }

    public override IEnumerator Attack()
    {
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
    /// Index 0 is attack 1 and index 1 is attack 2, and any other index deals nothing here.
    /// </summary>
    public override void TriggerEnter(int triggerIndex, Transform tager)
    {
        switch (triggerIndex)
        {
            case 0:
                PlayerController.Instance.TakeDam(Damage1, false, true);
                break;
            case 1:
                PlayerController.Instance.TakeDam(Damage2, false, true);
                break;
        }
    }
    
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
        // The move step uses the motor's Random type, so the boss wanders instead of chasing the
        // target.
        motor.moveType = MiniBossMove.MoveType.Random;
        motor.enabled = true;
        yield return GameConfig.WaitForSeconds2;
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }
    
    private IEnumerator Attack1()
    {
        yield return StartCoroutine(MoveToTarget());
        // The facing is updated again after the approach so the strike points at the target's
        // current side.
        motor.UpdateFacing();
        miniBossAnimation.SetAttack1State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy5Attack);
        currentAttack = AttackAction.Attack1;
        yield return waitAtk1;
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack2()
    {
        yield return StartCoroutine(MoveToTarget());
        motor.UpdateFacing();
        miniBossAnimation.SetAttack2State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy5Attack);
        currentAttack = AttackAction.Attack2;
        yield return waitAtk2;
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack3()
    {
        motor.UpdateFacing();
        // The direction is locked here, before the event fires partway through the animation.
        attack3LockDir = motor.IsFacingLeft ? Vector3.left : Vector3.right;
        miniBossAnimation.SetAttack3State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy5Attack);
        currentAttack = AttackAction.Attack3;
        yield return waitAtk3;
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator MoveToTarget()
    {
        float distance = Mathf.Abs(transform.position.x - TargetTrans.position.x);
        float random = UnityEngine.Random.Range(-1f, 0f);

        motor.moveType = MiniBossMove.MoveType.FollowTarget;
        motor.enabled = true;
        motor.UpdateFacing();
        
        // The approach stops at a fixed 2 units on x for both melee attacks, with no serialized
        // range.
        while (distance > 2f)
        {
            distance = Mathf.Abs(transform.position.x - TargetTrans.position.x);
            yield return null;
        }
        motor.enabled = false;
    }
    
    public override void EnemyDie()
    {
        base.EnemyDie();

        // Death turns off the motor so the boss stops moving once it dies.
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }
}
