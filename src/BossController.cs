using System.Collections;
using UnityEngine;

/// <summary>
/// Base of bosses: appears, then runs its attack loop until it dies; after the knockdown it is
/// removed by DelayRemoveBoss.
/// </summary>
public class BossController : Enemy, IDamageable
{
    public BossType BossType;
    public EnemyAnimation AniControl;
    public Transform Center;
    public LayerMask GroundCheck;
    public LayerMask PlayerCheck;

    public bool CanHitDam { get; set; }
    public Transform Trans { get; private set; }
    public float Armor { get; set; }
    public float CritRate { get; set; }
    public float DropSoul { get; set; }
    public float Knockdown_P { get; set; }
    public float Knockdown_H { get; set; }
    public int Score { get; set; }
    public float Soul_V1 { get; set; }
    public float Soul_V2 { get; set; }
    public float Soul_X1 { get; set; }
    public float Soul_X2 { get; set; }

    private float appearTime;
    private float attackDelay;

    public override void Awake()
    {
        base.Awake();
        Trans = transform;
        if (Center == null)
            Center = Trans;
        AniControl = GetComponent<EnemyAnimation>();
    }

    public override void OnEnable()
    {
        base.OnEnable();
        CanHitDam = false;
    }

    protected virtual void OnDisable()
    {
    }

    /// <summary>
    /// Plays the appear sequence, which shows the boss bar for appearTime, waits attackDelay, then
    /// the boss can be hit and attacks until it dies.
    /// </summary>
    public void StartBoss(float appearTime, float attackDelay)
    {
        this.appearTime = appearTime;
        this.attackDelay = attackDelay;
        StartCoroutine(RunBoss());
    }

    private IEnumerator RunBoss()
    {
        yield return StartCoroutine(RunAppearAnimation());
        yield return new WaitForSeconds(attackDelay);
        CanHitDam = true;
        yield return StartCoroutine(Attack());
    }

    public virtual IEnumerator RunAppearAnimation()
    {
        var gamePage = PageManager.Instance.GamePage;
        gamePage.BossHp.SetActive(true);
        gamePage.UpdateBossHp(CurrentHp / MaxHP);
        yield return new WaitForSeconds(appearTime);
    }

    public virtual IEnumerator Attack()
    {
        yield break;
    }

    /// <summary>
    /// Damage lands only while the boss can be hit.
    /// </summary>
    public override void HitDam(float dam, bool backDam)
    {
        if (!CanHitDam)
            return;
        base.HitDam(dam, backDam);
    }

    /// <summary>
    /// A boss shows its health on the page's boss bar, not on a bar of its own.
    /// </summary>
    protected override void ShowHp()
    {
        if (GamePage.IsBossUpdate)
            PageManager.Instance.GamePage.UpdateBossHp(CurrentHp / MaxHP);
    }

    /// <summary>
    /// Flashes the skeleton red for a moment as the hit reaction.
    /// </summary>
    public void EnemyHitDamAnimation()
    {
        StartCoroutine(HitFlash());
    }

    private IEnumerator HitFlash()
    {
        var material = AniControl.Ani.GetComponent<MeshRenderer>().material;
        material.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        material.color = Color.white;
    }

    /// <summary>
    /// Touching the boss body hurts a collider on the player's layers.
    /// </summary>
    public void CheckCollition(Collider2D coll)
    {
        if (IsLive && (PlayerCheck.value & (1 << coll.gameObject.layer)) != 0)
            PlayerController.Instance.TakeDamFromEnemy(Damage1);
    }

    /// <summary>
    /// Stops the attack loop; the boss is removed after its knockdown.
    /// </summary>
    public override void EnemyDie()
    {
        CanHitDam = false;
        StopAllCoroutines();
        StartCoroutine(RemoveAfterKnockdown());
    }

    private IEnumerator RemoveAfterKnockdown()
    {
        yield return GameConfig.WaitForSeconds2;
        DelayRemoveBoss();
    }

    /// <summary>
    /// Removes the dead boss; each kind of boss does it its own way.
    /// </summary>
    public virtual void DelayRemoveBoss()
    {
    }
}
