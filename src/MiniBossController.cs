/*
 * Serves as the base class for minibosses. BuildStat loads scaled stats from GameData by
 * MiniBossType and level. RunAppearAnimation shows the boss idle before the base appearance, and
 * HitDam adds a hit effect. DelayRemoveBoss removes the boss and updates score, wave counts and
 * the boss HP bar. Subclasses drive their attacks with the static bags and currentAttack.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(MiniBossAnimation))]
public abstract class MiniBossController : BossController
{
    public MiniBossType MiniBossType;
    public float Damage3 { get; protected set; }

    /// <summary>
    /// Static, so minibosses of every type draw from the same three bags.
    /// </summary>
    protected static readonly ShuffleBag<bool> idleMove = new ShuffleBag<bool>(new[] { true, false });
    protected static readonly ShuffleBag<int> attack12 = new ShuffleBag<int>(new[] { 1, 2 });
    protected static readonly ShuffleBag<int> attack123 = new ShuffleBag<int>(new[] { 1, 2, 3 });

    protected AttackAction currentAttack;

    protected MiniBossAnimation miniBossAnimation;

    public override void Awake()
    {
        base.Awake();
        // Null if AniControl is not a MiniBossAnimation; subclasses use this field directly.
        miniBossAnimation = AniControl as MiniBossAnimation;
    }

    public override IEnumerator RunAppearAnimation()
    {
        UpdateFacing();
        AniControl.SetIdleState();
        yield return GameConfig.WaitForSeconds3;
        GamePage.IsBossUpdate = true;
        yield return base.RunAppearAnimation();
    }

    public override void BuildStat(int levelIndex = 0, float scale = 1)
    {
        // The MiniBossType cast to int indexes MiniBosses, and levelIndex indexes that type's Data
        // list; both must be in range. Example: Hp 1000 at scale 1.5 gives MaxHP 1500, and Score
        // 101 × 1.5 = 151.5 truncates to 151.
        var data = SingletonBind<GameData>.Instance.MiniBossData.MiniBosses[(int)MiniBossType].Data[levelIndex];
        MaxHP = data.Hp * scale;
        Armor = data.Armor * scale;
        CritRate = data.Crit * scale;
        Damage1 = data.Damage1 * scale;
        Damage2 = data.Damage2 * scale;
        Damage3 = data.Damage3 * scale;
        DropSoul = data.DropSoul * scale;
        Knockdown_P = data.Knockdown_P * scale;
        Knockdown_H = data.Knockdown_H * scale;
        Score = (int)(data.Score * scale);
        Soul_V1 = data.Soul_V1 * scale;
        Soul_V2 = data.Soul_V2 * scale;
        Soul_X1 = data.Soul_X1 * scale;
        Soul_X2 = data.Soul_X2 * scale;
        // Called last so CurrentHp starts at the newly scaled MaxHP.
        ResetHP();
    }

    public void ResetHP()
    {
        CurrentHp = MaxHP;
    }

    public override void HitDam(float dam, bool backDam)
    {
        base.HitDam(dam, backDam);
        // Checked after base.HitDam runs, so the effect shows only if the boss is still alive and
        // hittable afterwards.
        if (CanHitDam && IsLive)
        {
            EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.EnemyTakeHit).transform.position = transform.position;
        }
    }

    public override void DelayRemoveBoss()
    {
        // Removal happens only while the object is active; the sound, score, effect, counter and
        // HP bar updates below run either way.
        if (gameObject.activeInHierarchy)
        {
            if (EnemyManager.Instance.EnemySpawner.IsSpawned(transform))
            {
                EnemyManager.Instance.EnemySpawner.Despawn(transform);
            }
            else
            {
                Destroy(gameObject);
            }
        }
        SoundController.PlaySoundEffect(SoundController.Instance.BossDie);
        GameController.Score += 100;
        EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.BDieEffect).transform.position = transform.position;
        GameController.NumberOfEnermyOfWave--;
        GameController.NumEnemiesKilled++;
        GamePage.IsBossUpdate = false;
        PageManager.Instance.GamePage.BossHp.SetActive(false);
        // In story mode every non-boss enemy of the current scene is killed as well.
        if (GameController.PlayMode == PlayMode.Story)
        {
            foreach (Enemy en in SceneInforObj.CurScene.Enemies)
            {
                if (en != null && en.GetComponent<BossController>() == null)
                {
                    en.KillEnemy();
                }
            }
        }
    }

    void SetEnable(bool enabled)
    {
        foreach (var mb in GetComponents<MonoBehaviour>())
        {
            mb.enabled = enabled;
        }
    }
}
