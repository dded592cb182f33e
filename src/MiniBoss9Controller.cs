/*
 * Runs a miniboss that lobs bombs and can leap onto the player to self-destruct. Attack loops
 * while the boss lives, using the same HP-based phases as the boomerang miniboss. Attack1 and
 * Attack2 walk into attackRange through MiniBossMove and play the attack clip. They then spawn
 * bombs one per delay along arcs that land on the ground ahead of the boss. Attack3 jumps to the
 * player when farther than one unit, plays the explode clips, spawns a damaging effect and removes
 * the boss from the wave. The waits are built in Start from the Spine clip lengths.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using Spine.Unity;

[RequireComponent(typeof(MiniBossMove))]
public class MiniBoss9Controller : MiniBossController
{
    /// <summary>
    /// Horizontal distance at which MoveToTarget stops the motor.
    /// </summary>
    public float attackRange = 6;
    [SerializeField]
    private int miniBoomCount = 5;
    [SerializeField]
    private int bigBoomCount = 3;
    /// <summary>
    /// Heights added above the ground hit point for each bomb's landing spot.
    /// </summary>
    [SerializeField]
    private float miniBoomHeight = 0.1f;
    [SerializeField]
    private float bigBoomHeight = 0.5f;
    /// <summary>
    /// Jump height for Attack3's leap; boomJumpPower is how far above the boss the bomb arc's
    /// midpoint sits, and boomJumplength is each bomb's flight time.
    /// </summary>
    [SerializeField]
    private float jumpPower = 1;
    [SerializeField]
    private float boomJumpPower = 1;
    [SerializeField]
    private float boomJumplength = 1;
    /// <summary>
    /// Spacing along x between consecutive bomb landing spots.
    /// </summary>
    [SerializeField]
    private float distanceBetweenBoom = 0.5f;
    [SerializeField]
    private float delayBetweenBoom = 0.5f;
    /// <summary>
    /// Time the looping explode clip plays before the explosion in Attack3.
    /// </summary>
    [SerializeField]
    private float explodeDelay = 1.0f;
    [SerializeField]
    private LayerMask groundLayer;

    [SerializeField, SpineAnimation]
    private string attack;
    [SerializeField, SpineAnimation]
    private string jump;
    [SerializeField, SpineAnimation]
    private string explodeStart;
    [SerializeField, SpineAnimation]
    private string explodeEnd;

    [SerializeField]
    GameObject dieEffect;

    private MiniBossMove motor;

    float jumpLength;

    WaitForSeconds waitAttack;
    WaitForSeconds waitJumpDelay;
    WaitForSeconds waitJump;
    WaitForSeconds waitExplodeStart;
    WaitForSeconds waitExplodeEnd;
    WaitForSeconds waitBoomDelay;

    public Transform boomSpawnPos;

    RaycastHit2D raycastHit;

    public override void UpdateFacing()
    {
        motor.UpdateFacing();
    }

    public override void Awake()
    {
        base.Awake();
        motor = GetComponent<MiniBossMove>();
    }

    public override void Start()
    {
        base.Start();
        jumpLength = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, jump);
        float explodeStartLeng = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, explodeStart);

        float attackLeng = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, attack);

        waitAttack = new WaitForSeconds(attackLeng);

        // Splits the jump clip 30/70 into the wait before take-off and the tween time, e.g. a 1 s
        // clip gives 0.3 s and then a 0.7 s jump.
        waitJumpDelay = new WaitForSeconds(jumpLength * 0.3f);
        waitJump = new WaitForSeconds(jumpLength * 0.7f);
        waitExplodeStart = new WaitForSeconds(explodeStartLeng);
        waitExplodeEnd = new WaitForSeconds(explodeDelay);
        waitBoomDelay = new WaitForSeconds(delayBetweenBoom);

        // The motor is enabled only by WaitMove and MoveToTarget.
        motor.enabled = false;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        motor.enabled = false;
    }

    public override IEnumerator Attack()
    {
        while (IsLive)
        {
            // At half HP or more a cycle is idle, Attack1 or Attack2, idle or move, then another
            // of those two, with HP rechecked between steps; below half it is idle or move
            // followed by any of the three attacks.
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
        miniBossAnimation.SetIdleState();
        yield return GameConfig.WaitForSeconds1;
    }

    private IEnumerator WaitMove()
    {
        // Random movement for the fixed wait, then back to idle.
        motor.moveType = MiniBossMove.MoveType.Random;
        motor.enabled = true;
        yield return GameConfig.WaitForSeconds2;
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack1()
    {
        motor.UpdateFacing();

        yield return StartCoroutine(MoveToTarget());

        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.Ani.AnimationName = attack;
        yield return waitAttack;

        // Bombs land starting three units ahead of the boss in the direction it faces.
        Vector3 startPos = transform.position + (motor.IsFacingLeft ? Vector3.left : Vector3.right) * 3;

        for (int i = 0; i < miniBoomCount; i++)
        {
            var boom = EnemyManager.Instance.SpawnMiniBoss9MiniBoom().GetComponent<EnemyBoom>();
            boom.damage = Damage1;
            boom.transform.position = boomSpawnPos.position;
            Vector3 targetPos = startPos;
            // Example: facing right at x = 0 with distanceBetweenBoom 0.5 and five bombs, the
            // landing x values are 3, 3.5, 4, 4.5 and 5.
            targetPos.x += motor.IsFacingLeft ? -i * distanceBetweenBoom : i * distanceBetweenBoom;

            // Casts down 50 units from 10 above the spot, so ground below or somewhat above the
            // boss is found; on a miss the bomb lands at the boss's height.
            raycastHit = Physics2D.Raycast(targetPos + Vector3.up * 10, Vector2.down, 50, groundLayer);
            if(raycastHit.collider != null)
            {
                targetPos.y = raycastHit.point.y + miniBoomHeight;
            }
            // The path midpoint sits halfway in x between spawn and landing and boomJumpPower
            // above startPos; the CatmullRom path curves through it.
            Vector3 center = new Vector3((boom.transform.position.x + targetPos.x) / 2, startPos.y + boomJumpPower, targetPos.z);

            var tween = boom.transform.DOPath(new[]
            {
                boom.transform.position, center, targetPos
            }, boomJumplength, PathType.CatmullRom);
            // Kills the tween once the bomb starts destroying in flight; Kill(false) skips
            // OnComplete, so StartBumpBump is not called for it.
            tween.OnUpdate(() =>
            {
                if (boom.IsDestroying)
                {
                    tween.Kill(false);
                }
            });
            tween.OnComplete(() =>
            {
                boom.StartBumpBump();
            });

            // Spawns are spaced by delayBetweenBoom; the coroutine ends after the last delay, not
            // after the bombs land.
            yield return waitBoomDelay;
        }

        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack2()
    {
        motor.UpdateFacing();
        yield return StartCoroutine(MoveToTarget());

        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.Ani.AnimationName = attack;
        yield return waitAttack;

        Vector3 startPos = transform.position + (motor.IsFacingLeft ? Vector3.left : Vector3.right) * 3;

        for (int i = 0; i < bigBoomCount; i++)
        {
            var boom = EnemyManager.Instance.SpawnMiniBoss9BigBoom().GetComponent<EnemyBoom>();
            boom.damage = Damage2;
            boom.transform.position = boomSpawnPos.position;
            Vector3 targetPos = startPos;
            targetPos.x += motor.IsFacingLeft ? -i * distanceBetweenBoom : i * distanceBetweenBoom;

            raycastHit = Physics2D.Raycast(targetPos + Vector3.up * 10, Vector2.down, 50, groundLayer);
            if (raycastHit.collider != null)
            {
                targetPos.y = raycastHit.point.y + bigBoomHeight;
            }
            Vector3 center = new Vector3((boom.transform.position.x + targetPos.x) / 2, startPos.y + boomJumpPower, targetPos.z);

            var tween = boom.transform.DOPath(new[]
            {
                boom.transform.position, center, targetPos
            }, boomJumplength, PathType.CatmullRom);
            tween.OnUpdate(() =>
            {
                if (boom.IsDestroying)
                {
                    tween.Kill(false);
                }
            });
            tween.OnComplete(() =>
            {
                boom.StartBumpBump();
            });

            yield return waitBoomDelay;
        }
    }

    private IEnumerator Attack3()
    {
        motor.UpdateFacing();

        // Within one unit of the target the boss skips moving and jumping and explodes in place.
        if (Mathf.Abs(transform.position.x - TargetTrans.position.x) > 1)
        {
            yield return StartCoroutine(MoveToTarget());

            miniBossAnimation.Ani.loop = false;
            miniBossAnimation.Ani.AnimationName = jump;
            // The clip's lead-in plays before take-off; the jump takes the rest of the clip.
            yield return waitJumpDelay;
            // The target position is read at take-off, so the jump does not follow later player
            // movement.
            Vector3 target = TargetTrans.position;

            transform.DOJump(target, jumpPower, 1, jumpLength * 0.7f);
            yield return waitJump;
        }

        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.Ani.AnimationName = explodeStart;
        yield return waitExplodeStart;

        // The explode clip loops.
        miniBossAnimation.Ani.loop = true;
        miniBossAnimation.Ani.AnimationName = explodeEnd;
        yield return waitExplodeEnd;
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy5Attack);
        Explosive();

        miniBossAnimation.SetIdleState();
    }

    private IEnumerator MoveToTarget()
    {
        // Distance is read before the loop, so a boss already within attackRange turns the motor
        // on and off in the same frame.
        float distance = Mathf.Abs(transform.position.x - TargetTrans.position.x);
        UnityEngine.Random.Range(-1f, 0f);
        motor.moveType = MiniBossMove.MoveType.FollowTarget;
        motor.enabled = true;
        motor.UpdateFacing();

        while (distance > attackRange)
        {
            distance = Mathf.Abs(transform.position.x - TargetTrans.position.x);
            yield return null;
        }

        motor.enabled = false;
    }

    private void Explosive()
    {
        // The effect spawned from dieEffect is an EnemyBullet whose damage equals the player's
        // current HP value.
        var effect = EffectManager.Instance.Spawner.Spawn(dieEffect).GetComponent<EnemyBullet>();
        effect.Velocity = Vector3.zero;
        effect.transform.position = transform.position;
        effect.damage = PlayerController.Instance.PlayerHp;
        // A pooled boss goes back to the spawner and any other is destroyed; either way the wave
        // count drops by one and the kill count rises by one.
        if (EnemyManager.Instance.EnemySpawner.IsSpawned(transform))
        {
            GameController.NumberOfEnermyOfWave--;
            GameController.NumEnemiesKilled++;
            EnemyManager.Instance.EnemySpawner.Despawn(transform);
        }
        else
        {
            GameController.NumberOfEnermyOfWave--;
            GameController.NumEnemiesKilled++;
            Destroy(gameObject);
        }
    }

    public override void EnemyDie()
    {
        base.EnemyDie();
        motor.enabled = false;
        miniBossAnimation.SetIdleState();
    }
}
