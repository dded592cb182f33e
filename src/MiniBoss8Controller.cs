/*
 * Runs a miniboss that throws boomerangs. Attack loops while the boss lives and picks idle, move
 * and attack coroutines by remaining HP. Each attack coroutine sets currentAttack and the flight
 * values, then plays the start clip. A Spine event from that clip reaches State_Event, which
 * spawns boomerangs through LaunchPrimaryBoomerang according to currentAttack. Each boomerang
 * tweens to half a unit inside the map edge it faces and back, then returns to its pool. Attack2
 * also places a copy of the boss across the target; the copy throws the other way and is hidden
 * once its boomerang comes back.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using Spine.Unity;

[RequireComponent(typeof(MiniBossMove))]
public class MiniBoss8Controller : MiniBossController
{
    /// <summary>
    /// Horizontal speed in world units per second; each flight leg lasts its distance divided by
    /// this value.
    /// </summary>
    [SerializeField]
    float boomerangSpeed;
    [SerializeField]
    private GameObject secondBoomerang;
    [SerializeField]
    private Transform atkPos;
    /// <summary>
    /// Second skeleton used only by Attack2; it is unparented while in use and parented back in
    /// DeactivateCopy.
    /// </summary>
    [SerializeField]
    private MiniBossAnimation myCopy;
    [SerializeField]
    private Transform atkPosCopy;

    [SerializeField, SpineAnimation]
    private string startAtkAnim;
    [SerializeField, SpineAnimation]
    private string endAtkAnim;

    private float startAtkLeng;
    private float endAtkLeng;

    WaitForSeconds waitStartAtk;
    WaitForSeconds waitEndAtk;

    protected MiniBossMove motor;

    /// <summary>
    /// Distance to the facing map edge and the time of one leg, written by each attack before its
    /// start clip so the coroutine's wait matches the flight.
    /// </summary>
    float moveX;
    float moveTime;

    float moveXOfCopy;
    float moveTimeOfCopy;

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
        // Depends on miniBossAnimation, which the base Awake assigns.
        startAtkLeng = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, startAtkAnim);
        endAtkLeng = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, endAtkAnim);

        waitStartAtk = new WaitForSeconds(startAtkLeng);
        waitEndAtk = new WaitForSeconds(endAtkLeng);

        // Every Spine event on the boss skeleton reaches State_Event; events while currentAttack
        // is None spawn nothing.
        miniBossAnimation.Ani.state.Event += State_Event;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // The copy and the motor stay off until Attack2 or WaitMove turns them on.
        myCopy.gameObject.SetActive(false);
        motor.enabled = false;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Unity's null check skips the copy once it has been destroyed.
        if (myCopy)
        {
            myCopy.gameObject.SetActive(false);
        }
    }

    private void State_Event(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        switch (currentAttack)
        {
            case AttackAction.Attack1:
                LaunchPrimaryBoomerang(atkPos.position, motor.IsFacingLeft, moveX, moveTime);
                break;
            case AttackAction.Attack2:
                LaunchPrimaryBoomerang(atkPos.position, motor.IsFacingLeft, moveX, moveTime);
                // The copy's boomerang leaves from atkPosCopy in the opposite direction, and its
                // return starts DeactivateCopy.
                LaunchPrimaryBoomerang(atkPosCopy.position, !motor.IsFacingLeft, moveXOfCopy, moveTimeOfCopy, () =>
                {
                    StartCoroutine(DeactivateCopy());
                });
                break;
            case AttackAction.Attack3:
                LaunchPrimaryBoomerang(atkPos.position, motor.IsFacingLeft, moveX, moveTime);
                break;
        }
    }

    public override IEnumerator Attack()
    {
        while (IsLive)
        {
            // At half HP or more a cycle is idle, Attack1 or Attack2, idle or move, then another
            // of those two, with HP rechecked between steps so a drop below half cuts the cycle
            // short. Below half, each cycle is idle or move followed by any of the three attacks.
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

    private IEnumerator RandomIdleMove()
    {
        // idleMove, attack12 and attack123 are static, so every miniboss instance draws from the
        // same bags.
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
        // The motor runs only for this fixed wait, using the HideTarget move type.
        motor.moveType = MiniBossMove.MoveType.HideTarget;
        motor.enabled = true;
        miniBossAnimation.SetRunState();
        yield return GameConfig.WaitForSeconds2;
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack1()
    {
        motor.UpdateFacing();

        currentAttack = AttackAction.Attack1;

        // Example: facing left with LimitLeft at x = -10 and atkPos at x = 2, the edge point is
        // -9.5 and moveX = 11.5; at boomerangSpeed 5, moveTime = 2.3.
        moveX = Mathf.Abs((motor.IsFacingLeft ? (MapManager.Instance.LimitLeft.position.x + 0.5f) : MapManager.Instance.LimitRight.position.x - 0.5f) - atkPos.position.x);
        moveTime = moveX / boomerangSpeed;

        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.Ani.AnimationName = startAtkAnim;
        yield return waitStartAtk;

        // A boomerang is out for 2 × moveTime; this waits that long less 30% of the start clip,
        // e.g. 2.3 s legs and a 1 s clip give 4.3 s before the end clip.
        yield return new WaitForSeconds(moveTime * 2 - startAtkLeng * 0.3f);

        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.Ani.AnimationName = endAtkAnim;
        yield return waitEndAtk;

        currentAttack = AttackAction.None;

        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack2()
    {
        motor.UpdateFacing();

        currentAttack = AttackAction.Attack2;

        Vector3 pos = transform.position;
        float distnce = TargetTrans.position.x - pos.x;
        // Places the copy as far past the target as the target is from the boss: boss at x = 0 and
        // target at x = 3 give x = 6, clamped to half a unit inside the map limits.
        float targetX = Mathf.Clamp(pos.x + distnce * 2f, MapManager.Instance.LimitLeft.position.x + 0.5f, MapManager.Instance.LimitRight.position.x - 0.5f);

        myCopy.gameObject.SetActive(true);
        // Unparenting keeps the copy still while the boss moves.
        myCopy.transform.SetParent(null);
        myCopy.transform.position = new Vector3(targetX, pos.y, pos.z);
        myCopy.transform.localScale = Vector3.one;
        Vector3 aniScale = myCopy.Ani.transform.localScale;
        // Forces the copy skeleton's x scale positive when the boss faces left and negative when
        // it faces right, keeping its magnitude.
        if ((motor.IsFacingLeft && aniScale.x < 0) || (!motor.IsFacingLeft && aniScale.x > 0))
        {
            aniScale.x *= -1;
        }
        myCopy.Ani.transform.localScale = aniScale;


        moveX = Mathf.Abs((motor.IsFacingLeft ? (MapManager.Instance.LimitLeft.position.x + 0.5f) : MapManager.Instance.LimitRight.position.x - 0.5f) - atkPos.position.x);
        moveTime = moveX / boomerangSpeed;

        // Measured toward the edge opposite the boss's facing, matching the copy's reversed throw
        // in State_Event.
        moveXOfCopy = Mathf.Abs((!motor.IsFacingLeft ? (MapManager.Instance.LimitLeft.position.x + 0.5f) : MapManager.Instance.LimitRight.position.x - 0.5f) - atkPosCopy.position.x);
        moveTimeOfCopy = moveXOfCopy / boomerangSpeed;

        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.Ani.AnimationName = startAtkAnim;
        myCopy.Ani.loop = false;
        myCopy.Ani.AnimationName = startAtkAnim;
        yield return waitStartAtk;

        yield return new WaitForSeconds(moveTime * 2 - startAtkLeng * 0.3f);

        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.Ani.AnimationName = endAtkAnim;
        yield return waitEndAtk;

        currentAttack = AttackAction.None;

        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack3()
    {
        motor.UpdateFacing();

        currentAttack = AttackAction.Attack3;

        // The second boomerang object is shown only during the first start clip.
        secondBoomerang.SetActive(true);

        moveX = Mathf.Abs((motor.IsFacingLeft ? (MapManager.Instance.LimitLeft.position.x + 0.5f) : MapManager.Instance.LimitRight.position.x - 0.5f) - atkPos.position.x);
        moveTime = moveX / boomerangSpeed;

        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.Ani.AnimationName = startAtkAnim;
        yield return waitStartAtk;

        miniBossAnimation.SetIdleState();
        secondBoomerang.SetActive(false);

        // The start clip plays again during the flight wait; any event it raises while
        // currentAttack is Attack3 launches another boomerang.
        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.Ani.AnimationName = startAtkAnim;
        yield return new WaitForSeconds(moveTime * 2 - startAtkLeng * 0.3f);

        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.Ani.AnimationName = endAtkAnim;
        yield return waitEndAtk;

        miniBossAnimation.SetIdleState();
        // When the start clip is longer than the end clip, the difference is waited out before the
        // second end clip, e.g. 1.2 s and 0.8 s give a 0.4 s pause.
        if (startAtkLeng > endAtkLeng)
        {
            yield return new WaitForSeconds(startAtkLeng - endAtkLeng);
        }

        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.Ani.AnimationName = endAtkAnim;
        yield return waitEndAtk;

        currentAttack = AttackAction.None;

        miniBossAnimation.SetIdleState();
    }

    private IEnumerator DeactivateCopy()
    {
        myCopy.Ani.loop = false;
        myCopy.Ani.AnimationName = endAtkAnim;

        yield return waitEndAtk;

        myCopy.gameObject.SetActive(false);
        // Parented back under the boss so it moves with it until the next Attack2.
        myCopy.transform.SetParent(transform);
    }

    private void LaunchPrimaryBoomerang(Vector3 pos, bool isFacingLeft, float moveX, float moveTime, Action completed = null)
    {
        var primaryBoomerang = EnemyManager.Instance.SpawnMiniBoss8Bullet().GetComponent<EnemyBullet>();
        primaryBoomerang.damage = Damage1;
        primaryBoomerang.gameObject.SetActive(true);
        primaryBoomerang.transform.position = pos;
        primaryBoomerang.transform.localScale = isFacingLeft ? new Vector3(-1, 1, 1) : new Vector3(1, 1, 1);
        // moveX and moveTime are recomputed here from pos and isFacingLeft, so the tween always
        // reaches half a unit inside the map edge in that direction.
        moveX = Mathf.Abs((isFacingLeft ? (MapManager.Instance.LimitLeft.position.x + 0.5f) : MapManager.Instance.LimitRight.position.x - 0.5f) - pos.x);
        moveTime = moveX / boomerangSpeed;
        // A relative yoyo with two loops moves out by moveX and back to pos, taking 2 × moveTime;
        // on completion the bullet is collected and the optional callback runs.
        primaryBoomerang.transform.DOMoveX(isFacingLeft ? -moveX : moveX, moveTime).SetLoops(2, LoopType.Yoyo).SetRelative().OnComplete(() =>
        {
            primaryBoomerang.Collect();
            if (completed != null)
            {
                completed();
            }
        });
    }

    public override void EnemyDie()
    {
        base.EnemyDie();
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }

}
