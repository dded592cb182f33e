/*
 * Runs a flying mini boss's fight as a coroutine loop. It alternates idling or flying with random
 * attacks, from a pool of two above half health and three below. Attack1 is a beam that grows and
 * hits once, Attack2 a sweeping beam that deals damage over time, and Attack3 a wide beam after a
 * colour warning. Beams raycast along attackDirLocked, which LockAttackDirection takes from
 * HeadGun. The beams of Attack1 and Attack3 are started by animation events through HandleEvent,
 * which reads currentAttack, so the direction is locked before the animation starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Spine;

[RequireComponent(typeof(MiniBossFly))]
public class MiniBoss4Controller : MiniBossController
{
    [SerializeField]
    public Spine.Unity.SkeletonAnimation skeletonAnimation;
    [SerializeField]
    private LineRenderer laser1;
    [SerializeField]
    private LineRenderer laser2;
    [SerializeField]
    private LineRenderer laser3;
    [SerializeField]
    public Transform HeadGun;

    [SerializeField]
    private Color skill2Color;
    [SerializeField]
    private Color skill3Color;

    /// <summary>
    /// Material colour captured in Start and restored after each warning flash and in
    /// RandomIdleMove.
    /// </summary>
    private Color defalutColor;

    public Vector3 targetOffset = new Vector3(0, 0.5f, 0);
    /// <summary>
    /// In degrees; an attack keeps turning until the angle between the target direction and the
    /// facing axis is at or below this value.
    /// </summary>
    public float rotateSpeed = 10, maxAngleAttack = 5;

    /// <summary>
    /// Duration of each width fade, and also the length of Attack3's hit window.
    /// </summary>
    [SerializeField]
    private float laserFadeTime = 0.5f;
    /// <summary>
    /// The Attack1 beam grows at attack1Speed up to attack1Distance. With 8 and 8 that takes 1 s,
    /// which is added to waitAtk1.
    /// </summary>
    [SerializeField]
    private float attack1Speed = 8;
    [SerializeField]
    private float attack1Distance = 8;
    [SerializeField]
    private float attack2Time = 3;
    /// <summary>
    /// The flash runs floor(warningTime / 0.1) loops of 0.1 s tweens, e.g. 5 loops for 0.5.
    /// </summary>
    [SerializeField]
    private float warningTime = 0.5f;

    private MiniBossFly motor;

    private Vector2 direct;
    private float angle, attack2Length, attack3Length;
    private WaitForSeconds waitHide;
    private WaitForSeconds waitAtk1;
    private WaitForSeconds waitAtk3;
    private WaitForSeconds waitWarning;
    private Color color;
  


    /// <summary>
    /// Set only by LockAttackDirection; beam raycasts use it, not the live gun direction.
    /// </summary>
    private Vector3 attackDirLocked;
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
        base.Start();
        laser1.gameObject.SetActive(false);
        laser2.gameObject.SetActive(false);
        laser3.gameObject.SetActive(false);
        var attack1Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_01");
        attack2Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_02");
        attack3Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_03");
        waitAtk1 = new WaitForSeconds(attack1Length + attack1Distance / attack1Speed);
        // Covers the animation plus Attack3Laser's fade-in window and fade-out.
        waitAtk3 = new WaitForSeconds(attack3Length + 2 * laserFadeTime);
        waitWarning = new WaitForSeconds(warningTime);
        skeletonAnimation.state.Event += HandleEvent;
        defalutColor = skeletonAnimation.GetComponent<MeshRenderer>().material.color;
    }
    public override void OnEnable()
    {
        base.OnEnable();
        motor.enabled = false;
    }
    /// <summary>
    /// Above half health the loop idles, attacks, then checks health again before moving and
    /// attacking a second time. A drop below half mid-cycle therefore skips the rest, and the next
    /// cycle uses the low-health branch.
    /// </summary>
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
    /// Dispatches on currentAttack only; Attack2 does nothing here because its beam is driven by
    /// the Attack2 coroutine itself.
    /// </summary>
    protected virtual void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        switch (currentAttack)
        {
            case AttackAction.Attack1:
                StartCoroutine(Attack1Laser());
                break;
            case AttackAction.Attack2:
                break;
            case AttackAction.Attack3:
                SoundController.PlaySoundEffect(SoundController.Instance.Enemy3Attack);
                StartCoroutine(Attack3Laser());
                break;
        }
    }

    /// <summary>
    /// Restores the colour first in case a flash tween left the material tinted. A true result from
    /// idleMove.Next flies, false idles.
    /// </summary>
    private IEnumerator RandomIdleMove()
    {
        skeletonAnimation.GetComponent<MeshRenderer>().material.color = defalutColor;
        if (idleMove.Next())//2 trường hợp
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
        yield return StartCoroutine(WaitLookForward(0.25f));
        yield return GameConfig.WaitForSeconds1;
    }
    /// <summary>
    /// The only place the motor runs: flies for the two-second config wait, then stops and idles.
    /// </summary>
    private IEnumerator WaitMove()
    {
        motor.enabled = true;
        miniBossAnimation.SetRunState();
        yield return GameConfig.WaitForSeconds2;
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }
    /// <summary>
    /// Turns toward the target until aligned within maxAngleAttack of the facing axis (−right when
    /// facing left), waiting as many frames as the turn takes.
    /// </summary>
    private IEnumerator Attack1()
    {
        angle = Vector2.Angle(TargetTrans.position - transform.position,
            (motor.IsFacingLeft? -transform.right: transform.right));
        while (angle > maxAngleAttack)
        {
            LookTarget();
            angle = Vector2.Angle(TargetTrans.position - transform.position,
            (motor.IsFacingLeft ? -transform.right : transform.right));
            yield return null;
        }
        // Locked before currentAttack is set, so the beam fires along the aim at this moment even
        // if the boss turns later.
        LockAttackDirection();
        currentAttack = AttackAction.Attack1;
        miniBossAnimation.SetAttack1State();
        yield return waitAtk1;
        laser1.gameObject.SetActive(false);
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }
    /// <summary>
    /// Aligns, flashes skill2Color, then freezes the target's current position as the start of a
    /// five-unit sweep in the facing direction.
    /// </summary>
    private IEnumerator Attack2()
    {
        angle = Vector2.Angle(TargetTrans.position - transform.position,
          (motor.IsFacingLeft ? -transform.right : transform.right));
        while (angle > maxAngleAttack)
        {
            motor.LookTarget(TargetTrans.position, true);
            angle = Vector2.Angle(TargetTrans.position - transform.position,
          (motor.IsFacingLeft ? -transform.right : transform.right));
            yield return null;
        }

        MeshRenderer render = skeletonAnimation.GetComponent<MeshRenderer>();
        if (render)
        {
            render.material.DOColor(skill2Color, 0.1f).SetLoops(Mathf.FloorToInt(warningTime / 0.1f)).OnComplete(() => {
                render.material.color = defalutColor;
            });
        }
        yield return waitWarning;


        Vector3 startPos = TargetTrans.position;
        if (motor.IsFacingLeft)
        {
            // Keeps the start at least 0.1 in front: facing left with the boss at x = 3 and the
            // target at x = 4, the start becomes x = 2.9.
            startPos.x = Mathf.Clamp(startPos.x, float.MinValue, transform.position.x - 0.1f );
        }
        else
        {
            startPos.x = Mathf.Clamp(startPos.x,  transform.position.x + 0.1f, float.MaxValue);
        }
        Vector3 endPos = startPos + (motor.IsFacingLeft ? Vector3.left * 5 : Vector3.right * 5);
        angle = Vector2.Angle(startPos - transform.position,
           (motor.IsFacingLeft ? -transform.right : transform.right));
        while (angle > maxAngleAttack)
        {
            motor.LookTarget(startPos, true);
            angle = Vector2.Angle(startPos - transform.position,
          (motor.IsFacingLeft ? -transform.right : transform.right));
            yield return null;
        }

        currentAttack = AttackAction.Attack2;
        miniBossAnimation.SetAttack2State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy3Attack);
        laser2.gameObject.SetActive(true);
        // Width starts at 0 and widens to 0.5 over laserFadeTime while the sweep runs.
        SetLineWidthMul(laser2, 0);
        StartCoroutine(FadeLine(laser2,0.5f, laserFadeTime));
        float passedTime = 0;
        // Each frame aims at the lerped sweep point (with attack2Time = 3, the midpoint at 1.5 s),
        // locks the direction again, and raycasts 50 units against PlayerCheck. Damage is scaled
        // by deltaTime, so Damage2 is per second of contact.
        while (passedTime <= attack2Time)
        {
            motor.LookTarget(
            Vector3.Lerp(startPos, endPos, passedTime / attack2Time), true
            );
            passedTime += Time.deltaTime;
            LockAttackDirection();
            raycastHit = Physics2D.Raycast(HeadGun.position, attackDirLocked, 50, PlayerCheck);
            if (raycastHit.collider != null)
            {
                raycastHit.collider.GetComponent<PlayerController>().TakeDam(Damage2 * Time.deltaTime, false, false);
            }
            yield return null;
        }
        laser2.gameObject.SetActive(false);
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }
    /// <summary>
    /// Same alignment and colour warning as Attack2 before the wide beam.
    /// </summary>
    private IEnumerator Attack3()
    {
        angle = Vector2.Angle(TargetTrans.position - transform.position,
           (motor.IsFacingLeft ? -transform.right : transform.right));
        while (angle > maxAngleAttack)
        {
            LookTarget();
            angle = Vector2.Angle(TargetTrans.position - transform.position,
           (motor.IsFacingLeft ? -transform.right : transform.right));
            yield return null;
        }

        MeshRenderer render = skeletonAnimation.GetComponent<MeshRenderer>();
        if (render)
        {
            render.material.DOColor(skill3Color, 0.1f).SetLoops(Mathf.FloorToInt(warningTime / 0.1f)).OnComplete(() =>
            {
                render.material.color = defalutColor;
            });
        }
        yield return waitWarning;
        laser3.gameObject.SetActive(true);
        // The beam starts thin; Attack3Laser, started by the animation event, widens it to 2.
        SetLineWidthMul(laser3, 0.1f);
        currentAttack = AttackAction.Attack3;
        LockAttackDirection();
        miniBossAnimation.SetAttack3State();
        yield return waitAtk3;
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }
    /// <summary>
    /// The beam is drawn along local up to length + 0.1, and the raycast reach grows with it each
    /// frame. The damaged flag limits the player to a single hit per beam.
    /// </summary>
    private IEnumerator Attack1Laser()
    {
        laser1.gameObject.SetActive(true);
        float length = 0;
        bool damaged = false;
        while (length <= attack1Distance)
        {
            laser1.SetPosition(1, Vector3.up * (length + 0.1f));
            length += attack1Speed * Time.deltaTime;
            if (!damaged)
            {
                raycastHit = Physics2D.Raycast(HeadGun.position, attackDirLocked, length, PlayerCheck);
                if (raycastHit.collider != null)
                {
                    raycastHit.collider.GetComponent<PlayerController>().TakeDam(Damage3, false, true);
                    damaged = true;
                }
            }
            yield return null;
        }
        laser1.gameObject.SetActive(false);
    }
    /// <summary>
    /// Widens to 2 over laserFadeTime while raycasting each frame within that window, stopping at
    /// the first hit. It then fades to 0 and hides.
    /// </summary>
    private IEnumerator Attack3Laser()
    {
        laser3.gameObject.SetActive(true);
        StartCoroutine(FadeLine(laser3, 2, laserFadeTime));
        float passedTime = 0;
        float time = laserFadeTime;
        bool damaged = false;
        while (!damaged && passedTime <= time)
        {
            passedTime += Time.deltaTime;
            raycastHit = Physics2D.Raycast(HeadGun.position, attackDirLocked, 50, PlayerCheck);
            if (raycastHit.collider != null)
            {
                raycastHit.collider.GetComponent<PlayerController>().TakeDam(Damage3, false, true);
                damaged = true;
            }
            yield return null;
        }
        yield return StartCoroutine(FadeLine(laser3,0, laserFadeTime));
        laser3.gameObject.SetActive(false);
    }
    private IEnumerator LookTarget(float time)
    {
        var endTime = Time.time + time;
        while (Time.time < endTime)
        {
            LookTarget();
            yield return null;
        }
    }
    private IEnumerator WaitLookForward(float time)
    {
        var endTime = Time.time + time;
        Vector3 lookPos = transform.position + (motor.IsFacingLeft ? Vector3.left : Vector3.right) * 100;
        while (Time.time < endTime)
        {
            motor.LookTarget(lookPos, true);
            yield return null;
        }
    }
    /// <summary>
    /// Lerps from the current width, not the starting one, so the change eases out. The final set
    /// lands exactly on endWidth; with time 0 the loop is skipped and the width is set at once.
    /// </summary>
    private IEnumerator FadeLine(LineRenderer laser, float endWidth, float time)
    {
        
        float passedTime = 0;
        while (passedTime < time)
        {
            SetLineWidthMul(laser,Mathf.Lerp(laser.widthMultiplier, endWidth, passedTime / time));
            passedTime += Time.deltaTime;
            yield return null;
        }
        SetLineWidthMul(laser, endWidth);
    }
    void LookTarget()
    {
        motor.LookTarget(true);
    }
    void SetLineWidthMul(LineRenderer laser, float width)
    {
        laser.widthMultiplier = width;
    }
    /// <summary>
    /// Uses HeadGun.right when facing left and −HeadGun.right otherwise.
    /// </summary>
    void LockAttackDirection()
    {
        attackDirLocked = motor.IsFacingLeft ? HeadGun.right : -HeadGun.right;
    }

    /// <summary>
    /// Idles and hides every laser so that no beam stays visible after death.
    /// </summary>
    public override void EnemyDie()
    {
        base.EnemyDie();
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
        laser1.gameObject.SetActive(false);
        laser2.gameObject.SetActive(false);
        laser3.gameObject.SetActive(false);
    }
}
