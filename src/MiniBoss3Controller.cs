/*
 * Runs a ground mini boss's fight as one coroutine loop. Each cycle idles while aiming forward,
 * then picks a random attack: one of two above half health, one of three below. It may then
 * retreat with the motor if it was hit in the last two seconds. Aiming turns a Spine transform
 * constraint toward a point and keeps the smoothed angle in angle.z. The bullets are fired by the
 * skeleton's animation events, not by the attack coroutines, so each attack sets currentAttack
 * before its animation and resets it after the wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;

/// <summary>
/// Guarantees the MiniBossMove that Awake fetches with GetComponent.
/// </summary>
[RequireComponent(typeof(MiniBossMove))]
public class MiniBoss3Controller : MiniBossController
{
    [SerializeField]
    public Spine.Unity.SkeletonAnimation skeletonAnimation;
    
    [SerializeField]
    public Transform HeadGun;
    [SerializeField]
    private LineRenderer laser2;
    [SerializeField]
    private LineRenderer laser3;

    /// <summary>
    /// Added to the aim vector, so aiming goes half a unit above the target's pivot.
    /// </summary>
    public Vector3 targetOffset = new Vector3(0, 0.5f, 0);
    /// <summary>
    /// Used as the Lerp factor per second: at 10 and 60 fps each frame closes about a sixth of the
    /// remaining angle gap.
    /// </summary>
    public float rotateSpeed = 10;
    public float hideTime = 1;
    /// <summary>
    /// Attack1 fires this many bullets spaced by attack1BulletDelay; waitAtk1 is lengthened by
    /// delay × (count − 1), e.g. 2 bullets at 0.1 adds 0.1 s.
    /// </summary>
    public int attack1BulletCount = 2;
    public float attack1BulletDelay = 0.1f;

    protected MiniBossMove motor;

    private Spine.TransformConstraint _myConstraint;

    /// <summary>
    /// True until endTimeHide, which HitDam pushes two seconds ahead. The boss therefore hides only
    /// after being hit recently; endTimeHide starts at 0, so this is false before any hit.
    /// </summary>
    private bool CanHide{ get { return Time.time < endTimeHide; } }
    /// <summary>
    /// Looks the constraint up by name on first read if Start has not set it yet.
    /// </summary>
    private Spine.TransformConstraint MyConstraint
    {
        get
        {
            if (_myConstraint == null)
                _myConstraint = miniBossAnimation.Ani.skeleton.FindTransformConstraint("adsd");
            return _myConstraint;
        }
        set
        {
            _myConstraint = value;
        }
    }
    private Vector2 direct;
    /// <summary>
    /// Only z is used: the smoothed aim angle in degrees, clamped to −15..30. Launch reads it
    /// later, so bullets leave along the last aim.
    /// </summary>
    private Vector3 angle;
    private WaitForSeconds waitHide;
    private WaitForSeconds waitAtk1;
    private WaitForSeconds waitAtk2;
    private WaitForSeconds waitAtk3;
    private WaitForSeconds waitBullet1Delay;
    private float endTimeHide;
    public override void Awake()
    {
        base.Awake();
        motor = GetComponent<MiniBossMove>();
    }
    public override void UpdateFacing()
    {
        motor.UpdateFacing();
    }
    /// <summary>
    /// Builds every wait object once from the animation lengths, so tuning fields edited after
    /// Start have no effect.
    /// </summary>
    public override void Start()
    {
        base.Start();
        laser2.gameObject.SetActive(false);
        laser3.gameObject.SetActive(false);

        var attack1Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_01");
        var attack2Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_02");
        var attack3Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_03");
        waitHide = new WaitForSeconds(hideTime);
        waitAtk1 = new WaitForSeconds(attack1Length + attack1BulletDelay * (attack1BulletCount - 1));
        waitAtk2 = new WaitForSeconds(attack2Length);
        waitAtk3 = new WaitForSeconds(attack3Length);
        waitBullet1Delay = new WaitForSeconds(attack1BulletDelay);
        MyConstraint = miniBossAnimation.Ani.skeleton.FindTransformConstraint("adsd");
        // Every event raised on this skeleton's animation state calls HandleEvent.
        skeletonAnimation.state.Event += HandleEvent;  
    }
    public override void OnEnable()
    {
        base.OnEnable();
        // Keeps the boss still; the motor is only enabled inside HideTarget.
        motor.enabled = false;
    }
    /// <summary>
    /// Ignores which event fired and dispatches on currentAttack, so events that arrive while it is
    /// None do nothing.
    /// </summary>
    protected virtual void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        switch (currentAttack)
        {
            case AttackAction.Attack1:
                StartCoroutine(LaunchAttack1(attack1BulletCount));
                break;
            case AttackAction.Attack2:
                EnemyBullet bullet2 = EnemyManager.Instance.SpawnMiniBoss3Bullet2().GetComponent<EnemyBullet>();
                bullet2.damage = Damage2;
                Launch(bullet2);
                break;
            case AttackAction.Attack3:
                EnemyBullet bullet3 = EnemyManager.Instance.SpawnMiniBoss3Bullet3().GetComponent<EnemyBullet>();
                bullet3.damage = Damage3;
                Launch(bullet3);
                break;
        }
    }

    /// <summary>
    /// The health branch is chosen at the start of each cycle; a cycle in progress finishes with
    /// its old pool.
    /// </summary>
    public override IEnumerator Attack()
    {
        yield return null; //không cho chạy ở frame đầu tiên
        while (IsLive)
        {
            // For example 40/100 = 0.4 selects the three-attack pool.
            if (CurrentHp / MaxHP >= 0.5f)
            {
                yield return StartCoroutine(WaitIdle());
                yield return StartCoroutine(RandomAttack12());
                if (CanHide)
                {
                    yield return StartCoroutine(HideTarget());
                }
            }
            else
            {
                yield return StartCoroutine(WaitIdle());
                yield return StartCoroutine(RandomAttack123());
                if (CanHide)
                {
                    yield return StartCoroutine(HideTarget());
                }
            }
        }
    }
    /// <summary>
    /// Each hit while alive reopens the two-second hide window.
    /// </summary>
    public override void HitDam(float dam, bool backDam)
    {
        base.HitDam(dam, backDam);
        if (IsLive)
        {
            endTimeHide = Time.time + 2;
        }
    }
    /// <summary>
    /// Values other than 1 or 2 start no attack and the loop moves on.
    /// </summary>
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
    /// <summary>
    /// Stops the motor, turns the aim forward for 0.25 s, then pauses one more second.
    /// </summary>
    private IEnumerator WaitIdle()
    {
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
        yield return StartCoroutine(WaitLookForward(0.25f));
        yield return GameConfig.WaitForSeconds1;
    }
    /// <summary>
    /// Tracks the target for one second, then plays the animation. Its event launches the volley,
    /// and waitAtk1 covers the animation plus the volley spacing.
    /// </summary>
    private IEnumerator Attack1()
    {
        yield return StartCoroutine(LookTarget(1f));

        miniBossAnimation.SetAttack1State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy3Attack);
        currentAttack = AttackAction.Attack1;
        yield return waitAtk1;
        // Reset before idling so that later events do not fire again.
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }
    private IEnumerator Attack2()
    {
        // Shows laser2 as a two-second aiming warning before the shot.
        yield return StartCoroutine(LaserLookTarget(laser2, 2));

        miniBossAnimation.SetAttack2State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy3Attack);
        currentAttack = AttackAction.Attack2;
        yield return waitAtk2;
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }
    private IEnumerator Attack3()
    {
        yield return StartCoroutine(LaserLookTarget(laser3, 2));

        miniBossAnimation.SetAttack3State();
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy3Attack);
        currentAttack = AttackAction.Attack3;
        yield return waitAtk3;
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }
    private IEnumerator LookTarget(float time)
    {
        var endTime = Time.time + time;
        miniBossAnimation.SetIdleState();
        while (Time.time < endTime)
        {
            LookTarget();
            yield return null;
        }
    }
    
    /// <summary>
    /// Stretches the laser along its local y to the distance from HeadGun to the offset target. The
    /// distance is measured again each frame, and only the y of point 1 is changed.
    /// </summary>
    private IEnumerator LaserLookTarget(LineRenderer laser, float time)
    {
        var endTime = Time.time + time;
        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.SetIdleState();
        laser.gameObject.SetActive(true);
        while (Time.time < endTime)
        {
            LookTarget();
            var length = (TargetTrans.position - HeadGun.position + targetOffset).magnitude;
            var laserPoint = laser.GetPosition(1);
            laserPoint.y = length;
            laser.SetPosition(1, laserPoint);
            yield return null;
        }
        laser.gameObject.SetActive(false);
    }
    /// <summary>
    /// Moves in HideTarget mode for the 0.25 s look-forward plus hideTime, then stops the motor
    /// again.
    /// </summary>
    private IEnumerator HideTarget()
    {
        motor.moveType = MiniBossMove.MoveType.HideTarget;
        motor.enabled = true;
        yield return StartCoroutine(WaitLookForward(0.25f));
        yield return waitHide;
        motor.enabled = false;
    }
    void LookTarget()
    {
        LookTarget(TargetTrans.position);
    }
    /// <summary>
    /// Faces pos, then aims the constraint at pos + targetOffset as seen from Center. The x
    /// component is mirrored when facing left, so the angle is relative to the facing side. For
    /// example, facing right with direction (0.707, 0.707), atan2 gives 45°, which is negated to
    /// −45; angle.z lerps toward −45 and the clamp stops it at −15.
    /// </summary>
    void LookTarget(Vector3 pos)
    {
        motor.UpdateFacing(pos);

        direct = pos - Center.position + targetOffset;
        direct = direct.normalized;

        // Within 0.1 on both axes the direction is meaningless, so the rotation mix is zeroed and
        // angle.z is left as it was.
        if (Mathf.Abs(pos.x - Trans.position.x) < 0.1f
            && Mathf.Abs(pos.y - Trans.position.y) < 0.1f)
        {
            MyConstraint.RotateMix = 0;
            return;
        }

        if (motor.IsFacingLeft)
        {
            angle.z = Mathf.Lerp(angle.z, -Mathf.Atan2(direct.y, -direct.x) * Mathf.Rad2Deg, Time.deltaTime * rotateSpeed);
        }
        else
        {
            angle.z = Mathf.Lerp(angle.z, -Mathf.Atan2(direct.y, direct.x) * Mathf.Rad2Deg, Time.deltaTime * rotateSpeed);
        }

        angle.z = Mathf.Clamp(angle.z, -15, 30);
        // Stores the clamped angle, converted to radians, as the constraint's rotate mix.
        MyConstraint.RotateMix = angle.z * Mathf.Deg2Rad;
    } 
    /// <summary>
    /// The look point lies 100 units ahead on the current facing and is fixed once at the start.
    /// </summary>
    private IEnumerator WaitLookForward(float time)
    {
        var endTime = Time.time + time;
        Vector3 lookPos = transform.position + (motor.IsFacingLeft ? Vector3.left : Vector3.right) * 100;
        while (Time.time < endTime)
        {
            LookTarget(lookPos);
            yield return null;

        }
    }

    /// <summary>
    /// Direction is taken once from angle.z when the event fires, so every bullet in the volley
    /// shares the same origin and heading. For example, angle.z = −15 gives an = 0.26 rad and a
    /// direction of (0.97, 0.26) facing right, with x negated when facing left.
    /// </summary>
    private IEnumerator LaunchAttack1(int amount)
    {
        var an = -angle.z * Mathf.Deg2Rad;
        Vector3 pos = HeadGun.position;
        Vector3 bulletDir = Vector3.zero;

        if (motor.IsFacingLeft)
        {
            bulletDir.x = -Mathf.Cos(an);
            bulletDir.y = Mathf.Sin(an);
        }
        else
        {
            bulletDir.x = Mathf.Cos(an);
            bulletDir.y = Mathf.Sin(an);
        }
        for (int i = 0; i < amount; i++)
        {
            EnemyBullet bullet1 = EnemyManager.Instance.SpawnMiniBoss3Bullet1().GetComponent<EnemyBullet>();
            bullet1.damage = Damage1;
            Launch(bullet1, pos, bulletDir);
            yield return waitBullet1Delay;
        }
    }
    /// <summary>
    /// Same angle-to-direction conversion as the volley, used for a single bullet.
    /// </summary>
    private void Launch(EnemyBullet bullet)
    {
        var an = -angle.z * Mathf.Deg2Rad;
        Vector3 pos = HeadGun.position;
        Vector3 bulletDir = Vector3.zero;

        if (motor.IsFacingLeft)
        {
            bulletDir.x = -Mathf.Cos(an);
            bulletDir.y = Mathf.Sin(an);
        }
        else
        {
            bulletDir.x = Mathf.Cos(an);
            bulletDir.y = Mathf.Sin(an);
        }

        Launch(bullet, pos, bulletDir);
    }
    /// <summary>
    /// Direction is unit length from cos/sin, so the velocity magnitude equals bullet.Speed; the
    /// bullet's right axis is turned to match it.
    /// </summary>
    private void Launch(EnemyBullet bullet, Vector3 position, Vector3 direction)
    {
        bullet.transform.position = position;
        bullet.transform.right = direction;
        bullet.Velocity = direction * bullet.Speed;
    }
    /// <summary>
    /// Hides both lasers as well, since death can come during a laser warning.
    /// </summary>
    public override void EnemyDie()
    {
        base.EnemyDie();
        motor.enabled = false;
        laser2.gameObject.SetActive(false);
        laser3.gameObject.SetActive(false);
        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.SetKnockdownState();
    }
}
