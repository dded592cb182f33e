/*
 * Runs a mini boss with three attacks: a teleport behind the target followed by a strike, a summon
 * of extra enemies, and a dash to the arena edge and back. The attack loop matches the other mini
 * bosses, but the boss only idles between attacks and never walks around at random. Spine events
 * drive the hits: atk1 and atk3 turn on triggers, and atk2 starts SpawnEnemy. SpawnEnemy and
 * CanAttack2 share the childs array, so a new summon is refused while any earlier summoned enemy
 * is still active.
 */
using System.Collections;
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;
using Spine;
using Random = System.Random;

[RequireComponent(typeof(MiniBossMove))]
public class MiniBoss6Controller : MiniBossController
{
    [SerializeField] private SkeletonGhost skeletonGhost;
    [SerializeField][SpineAnimation] private string jumpIn;
    [SerializeField][SpineAnimation] private string jumpOut;
    [SerializeField][SpineEvent] private string atk1Event;
    [SerializeField][SpineEvent] private string atk2Event;
    [SerializeField][SpineEvent] private string atk3Event;
    [SerializeField] private EnemyType spawnEnemyType;
    [SerializeField] private int spawnEnemyCount = 2;
    [SerializeField] private float spawnEnemyDelay = 1.0f;
    public float teleportDistance = 2;
    public float dashSpeed = 10;
    public GameObject TriggerAttack1;
    public GameObject TriggerAttack3;
    [SerializeField] private GameObject shield;

    private WaitForSeconds waitAtk1;
    private WaitForSeconds waitAtk2;
    private WaitForSeconds waitAtk3;
    private WaitForSeconds waitJumpIn;
    private WaitForSeconds waitJumpOut;
    private WaitForSeconds waitSpawnDelay;
    
    private MiniBossMove motor;
    private MeshRenderer render;
    private GameObject[] childs;
    
    
    public override void Awake()
    {
        base.Awake();
        motor = GetComponent<MiniBossMove>();
        // This is the Spine skeleton's renderer, turned off to hide the boss between jumping out
        // and jumping in.
        render = miniBossAnimation.Ani.GetComponent<MeshRenderer>();
    }

    public override void UpdateFacing()
    {
        motor.UpdateFacing();
    }
    
    public override void Start()
    {
        base.Start();

        // The array is created in Start, so SpawnEnemy and CanAttack2 depend on Start having run,
        // and it holds one slot per summoned enemy.
        childs = new GameObject[spawnEnemyCount];
        
        var atk1Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_01");
        var atk2Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_02");
        var atk3Length = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, "Attack_03");
        // The jump clips are named by the serialized fields, unlike the fixed attack clip names.
        var jumpInLength = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, jumpIn);
        var jumpOutLength = GameHelper.GetAnimationLeng(miniBossAnimation.Ani, jumpOut);
        
        waitAtk1 = new WaitForSeconds(atk1Length);
        waitAtk2 = new WaitForSeconds(atk2Length);
        waitAtk3 = new WaitForSeconds(atk3Length);
        waitJumpIn = new WaitForSeconds(jumpInLength);
        waitJumpOut = new WaitForSeconds(jumpOutLength);
        waitSpawnDelay = new WaitForSeconds(spawnEnemyDelay);
        
        miniBossAnimation.Ani.state.Event += StateOnEvent;
    }
    
    public override void OnEnable()
    {
        base.OnEnable();
        
        motor.enabled = false;
        // Ghosting is cleared on enable so a trail from an interrupted dash does not carry over.
        skeletonGhost.ghostingEnabled = false;
    }
    
    protected virtual void StateOnEvent(TrackEntry trackEntry, Spine.Event e)
    {
        if (e.Data.Name.Equals(atk1Event))
        {
            TriggerAttack1.SetActive(true);
        }
        else if (e.Data.Name.Equals(atk2Event))
        {
            // Enemies appear at the event's frame in the attack 2 animation rather than when the
            // attack begins.
            StartCoroutine(SpawnEnemy());
        }
        else if (e.Data.Name.Equals(atk3Event))
        {
            TriggerAttack3.SetActive(true);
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
                if(CurrentHp / MaxHP >= 0.5f)
                {
                    yield return StartCoroutine(WaitIdle());
                    if(CurrentHp / MaxHP >= 0.5f)
                    {
                        yield return StartCoroutine(RandomAttack12());
                    }
                }
            }
            else
            {
                yield return StartCoroutine(WaitIdle());
                yield return StartCoroutine(RandomAttack123());
            }
        }
    }

    /// <summary>
    /// Only indices 0 and 2 deal damage here; index 1 and any other index are ignored, because
    /// attack 2 summons enemies instead of hitting.
    /// </summary>
    public override void TriggerEnter(int triggerIndex, Transform tager)
    {
        switch (triggerIndex)
        {
            case 0:
                PlayerController.Instance.TakeDam(Damage1, false, true);
                break;
            case 2:
                PlayerController.Instance.TakeDam(Damage3, false, true);
                break;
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
    
    private IEnumerator Attack1()
    {
        yield return GameConfig.WaitForSeconds1;
        
        // The boss cannot be hit while it jumps out, and is hidden once it is out, so the player
        // cannot damage it during the teleport.
        miniBossAnimation.Ani.loop = false;
        // Looping is turned off so the jump-out clip plays once and stays on its last frame until
        // the renderer is hidden.
        miniBossAnimation.Ani.AnimationName = jumpOut;
        
        CanHitDam = false;
        shield.SetActive(false);
        yield return waitJumpOut;
        render.enabled = false;
        
        yield return GameConfig.WaitForSeconds1;
        
        var raycast = TargetTrans.GetComponent<RaycastBase>();
        // The teleport lands between teleportDistance − 1 and teleportDistance from the target, so
        // with the default 2 that is 1 to 2 units.
        var moveDis = teleportDistance + UnityEngine.Random.Range(-1f, 0);
        // The offset is opposite the target's facing, so it lands behind: if the target faces
        // left, the boss appears to its right.
        var spawnPos = TargetTrans.position + (raycast.IsFacingLeft ? Vector3.right * moveDis : Vector3.left * moveDis);
        // The clamp keeps it 0.5 inside the map limits; with the left limit at −8, a spawn x of
        // −9.3 becomes −7.5.
        spawnPos.x = Mathf.Clamp(spawnPos.x, MapManager.Instance.LimitLeft.position.x + 0.5f, MapManager.Instance.LimitRight.position.x - 0.5f);
        transform.position = spawnPos;

        render.enabled = true;
        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.Ani.AnimationName = jumpIn;
        yield return waitJumpIn;
        
        // Shield and hittability come back only after the jump-in animation, mirroring the order
        // of the jump out.
        shield.SetActive(true);
        CanHitDam = true;
        // The boss turns toward the target after landing, since its old facing may now point away.
        motor.UpdateFacing();
        miniBossAnimation.SetAttack1State();
        currentAttack = AttackAction.Attack1;
        yield return waitAtk1;
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack2()
    {
        // While a summoned enemy is still active, this ends at once, so the loop moves on without
        // attacking.
        if(!CanAttack2())
            yield break;
        
        miniBossAnimation.SetAttack2State();
        currentAttack = AttackAction.Attack2;
        yield return waitAtk2;
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
    }

    private IEnumerator Attack3()
    {
        // The boss cannot be damaged for the whole dash, until the end of this coroutine.
        CanHitDam = false;
        motor.enabled = true;

        // Looping keeps Attack_03 playing through the dash, which can outlast one play of the
        // clip.
        miniBossAnimation.Ani.loop = true;
        miniBossAnimation.SetAttack3State();
        currentAttack = AttackAction.Attack3;
        yield return waitAtk3;

        // The trigger stays on from here until the boss is back at its start, and it covers both
        // legs of the dash.
        TriggerAttack3.gameObject.SetActive(true);
        
        motor.UpdateFacing();

        var myPos = transform.position;
        var dir = motor.IsFacingLeft ? Vector3.left : Vector3.right;
        
        skeletonGhost.ghostingEnabled = true;
        // The boss dashes in a fixed direction until the motor reports no room to move further
        // that way.
        while ((motor.IsFacingLeft && motor.CanMoveLeft) || (!motor.IsFacingLeft && motor.CanMoveRight))
        {
            transform.position += dir * dashSpeed * Time.deltaTime;
            yield return null;
        }
        
        // The boss turns to face its starting point for the return leg.
        motor.UpdateFacing(myPos);
        dir = motor.IsFacingLeft ? Vector3.left : Vector3.right;

        var cachePos = transform.position;
        var dis = Mathf.Abs(myPos.x - cachePos.x);
        // The return lasts as long as the outbound dash at the same speed: 6 units at dashSpeed 10
        // gives 0.6 s, and Lerp goes from 0 toward 1 over it.
        var dashTime = dis / dashSpeed;
        float passedTime = 0;
        while (passedTime < dashTime)
        {
            transform.position = Vector3.Lerp(cachePos, myPos, passedTime / dashTime);
            passedTime += Time.deltaTime;
            yield return null;
        }
        skeletonGhost.ghostingEnabled = false;
        // The last Lerp fraction stays below 1, so the position is snapped exactly back to the
        // start. If no distance was covered, dashTime is 0 and the loop is skipped.
        transform.position = myPos;
        
        TriggerAttack3.gameObject.SetActive(false);
        
        currentAttack = AttackAction.None;
        miniBossAnimation.SetIdleState();
        CanHitDam = true;
        motor.enabled = false;
    }
    
    private IEnumerator SpawnEnemy()
    {
        for (int i = 0; i < spawnEnemyCount; i++)
        {
            var spawnEnemyTrans = EnemyManager.Instance.SpawnEnemy((int) spawnEnemyType);
            var spawnPos = transform.position;
            // Each enemy keeps the boss's y and z and gets a random x at least 1 unit inside the
            // map limits.
            spawnPos.x = UnityEngine.Random.Range(MapManager.Instance.LimitLeft.position.x + 1,
                MapManager.Instance.LimitRight.position.x - 1);
            spawnEnemyTrans.transform.position = spawnPos;
            // Each summoned enemy is added to the wave's enemy count.
            GameController.NumberOfEnermyOfWave++;
            // Slot i is overwritten on each summon, so only the latest enemies are tracked for
            // CanAttack2.
            childs[i] = spawnEnemyTrans.gameObject;
            yield return waitSpawnDelay;
        }
    }
    
    public override void EnemyDie()
    {
        base.EnemyDie();

        motor.enabled = false;
        // Looping is turned off so the knockdown clip plays once.
        miniBossAnimation.Ani.loop = false;
        miniBossAnimation.SetKnockdownState();
    }
    
    /// <summary>
    /// It returns true when every slot is empty, destroyed or inactive, which also covers the time
    /// before the first summon.
    /// </summary>
    private bool CanAttack2()
    {
        foreach (var child in childs)
        {
            if (child != null && child.activeInHierarchy)
                return false;
        }

        return true;
    }
}
