using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class EnemyManager : MonoBehaviour {
    public static EnemyManager Instance;

    public SpawnPool EnemySpawner;
    public SpawnPool BulletSpawner;
    public GameObject EnemyHpBar;
    public GameObject MarkEnemy;

    [Header("Bullets Enemy")]
    [SerializeField]
    Transform _enemy3Bullet;
    [SerializeField]
    Transform _enemy4Bullet;

    [Header("Enemies Prefab")]
    public List<Transform> Enemies;

    [Header("Boss Prefab")]
    public List<Transform> Boss;

    /// <summary>
    /// Expects at least two SpawnPool components on this object: the first pools enemies, the
    /// second pools bullets.
    /// </summary>
    void Awake() {
        Instance = this;
        var pools = GetComponents<SpawnPool>();
        EnemySpawner = pools[0];
        BulletSpawner = pools[1];
    }

    public Transform SpawnBullet3() {
		return BulletSpawner.Spawn(_enemy3Bullet);
	}

    public Transform SpawnBullet4() {
		return BulletSpawner.Spawn(_enemy4Bullet);
	}

    /// <summary>
    /// The type is a plain index into Enemies; a value outside the list throws.
    /// </summary>
    public Transform SpawnEnemy(int type) {
        return EnemySpawner.Spawn(Enemies[type]);
    }

    /// <summary>
    /// Bosses spawn from the enemy pool, so DespawnAllEnemies also removes them.
    /// </summary>
    public Transform SpawnBoss(int type) {
        return EnemySpawner.Spawn(Boss[type]);
    }

    public void DespawnAllEnemies() {
        EnemySpawner.DespawnAll();
    }

    public void DespawnAllBullets() {
        BulletSpawner.DespawnAll();
    }
}
