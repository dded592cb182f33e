using UnityEngine;

/// <summary>
/// Base of every enemy: stats from the enemy data, hits, death and the wave counters.
/// </summary>
public class Enemy : MonoBehaviour
{
    public EnemyType EType;
    /// <summary>
    /// Offset from the enemy's position where its health bar and damage numbers show.
    /// </summary>
    public Vector3 HpbarPosition;
    public Transform TargetTrans;

    public bool IsLive { get; protected set; }
    public float MaxHP { get; set; }
    public float CurrentHp { get; set; }
    public float Damage1 { get; set; }
    public float Damage2 { get; set; }

    private EnemyHpBar hpBar;

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
    }

    /// <summary>
    /// A spawned or respawned enemy comes back alive at full level 0 stats, aiming at the player.
    /// </summary>
    public virtual void OnEnable()
    {
        IsLive = true;
        TargetTrans = GameController.PlayerTrans;
        BuildStat();
    }

    /// <summary>
    /// Turns the enemy toward its target by the sign of its x scale.
    /// </summary>
    public virtual void UpdateFacing()
    {
        Vector3 scale = transform.localScale;
        scale.x = TargetTrans.position.x < transform.position.x ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
        transform.localScale = scale;
    }

    public virtual void TriggerEnter(int triggerIndex, Transform tager)
    {
    }

    public virtual void HitDam(float dam, bool backDam)
    {
        if (!IsLive)
            return;
        CurrentHp -= dam;
        if (CurrentHp <= 0)
            KillEnemy();
        ShowHp();
    }

    /// <summary>
    /// Shows the health left of a live enemy on its own bar, made from EnemyManager's prefab, at
    /// HpbarPosition.
    /// </summary>
    protected virtual void ShowHp()
    {
        if (!IsLive)
            return;
        if (hpBar == null)
            hpBar = Instantiate(EnemyManager.Instance.EnemyHpBar, transform).GetComponent<EnemyHpBar>();
        hpBar.transform.position = transform.position + HpbarPosition;
        hpBar.UpdateProgress(CurrentHp / MaxHP);
    }

    /// <summary>
    /// Kills a live enemy at once; a dead one is left alone, so it dies only once.
    /// </summary>
    public void KillEnemy()
    {
        if (!IsLive)
            return;
        CurrentHp = 0;
        IsLive = false;
        EnemyDie();
    }

    /// <summary>
    /// The enemy leaves the wave, counts as a kill and goes back to the pool it came from.
    /// </summary>
    public virtual void EnemyDie()
    {
        GameController.NumberOfEnermyOfWave--;
        GameController.NumEnemiesKilled++;
        if (EnemyManager.Instance.EnemySpawner.IsSpawned(transform))
            EnemyManager.Instance.EnemySpawner.Despawn(transform);
    }

    /// <summary>
    /// Stats of this enemy type at statLevel in the enemy data, scaled; full health.
    /// </summary>
    public virtual void BuildStat(int statLevel = 0, float statScale = 1)
    {
        var data = SingletonBind<GameData>.Instance.EnemyData.Enemies[statLevel].Data[(int)EType];
        MaxHP = data.Hp * statScale;
        Damage1 = data.Damage1 * statScale;
        Damage2 = data.Damage2 * statScale;
        CurrentHp = MaxHP;
    }
}
