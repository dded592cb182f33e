/*
 * Keeps prefab references for effects and one shared SpawnPool, and publishes itself through the
 * static Instance so other scripts can spawn from that pool. Instance exists only after Awake has
 * run, and EffectPool reads it in Start. SpawnAppearEffectEnemy picks a prefab by enemy type,
 * spawns it from the pool and then moves it to the given point.
 */
using UnityEngine;
using PathologicalGames;

public class EffectManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it is null until then; if a second manager wakes, it replaces the first.
	/// </summary>
	public static EffectManager Instance;
	public SpawnPool Spawner;
	public GameObject HoiMau;
	[Header("EnemyEffect effects")]
	[Tooltip("Die for e1,2,3")]
	public GameObject EDieEffect1;
	[Tooltip("Die for e4")]
	public GameObject EDieEffect2;
	[Tooltip("Die for e5")]
	public GameObject EDieEffect3;
	[Tooltip("Die for boss")]
	public GameObject BDieEffect;
	[Tooltip("Effect Hit")]
	public GameObject EnemyTakeHit;
	[Header("Box effects")]
	public GameObject BreakBoxEffect;
    [Header("Spawn Effect")]
	public GameObject SpawnEnemy1;
	public GameObject SpawnEnemy2;
	public GameObject SpawnBoss;
	[Header("Attack Effect")]
	public GameObject StartSkillEffect;
	public GameObject EndSkillEffect;
	public GameObject PlayerDie;
    public GameObject DashEffect;
	public GameObject DashTrigger;
    public GameObject JumpFx;
	[Space(20)]
	public GameObject Player1Ulti;
	[Space(20)]
	public GameObject Player2SkillLoop;
	[Space(20)]
	public GameObject Player3SkillLoop;
	public GameObject Player3HoldXLoop;
	[Space(20)]
	public GameObject Player4XXDBullet;
	[Space(20)]
	public GameObject Player5HoldXLoop; 
	[Header("Boss effects")]
	public GameObject jumpIn;
	public GameObject jumpOut;
	public GameObject miniBoss1Wave;
	public GameObject miniBoss2BumpLine;
	public GameObject miniBoss5Tornado;
	public GameObject miniBoss13Laser;
	
	/// <summary>
	/// Holds the most recent spawn and is shared between calls, so it is only meaningful straight
	/// after SpawnAppearEffectEnemy sets it.
	/// </summary>
	private Transform effect;

	void Awake () {
		Instance = this;
	}

    public void DespawnAll()
    {
        // Returns every instance spawned from this pool, not just effects started here.
        Spawner.DespawnAll();
    }

	public void SpawnAppearEffectEnemy(EnemyType type, Vector3 position){
		// Only Enemy4 uses SpawnEnemy2; every other type falls back to SpawnEnemy1.
		if (type == EnemyType.Enemy4)
			effect = Spawner.Spawn (SpawnEnemy2);
		else
			effect = Spawner.Spawn (SpawnEnemy1);

		effect.position = position;
	}

}
