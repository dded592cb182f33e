/*
 * Serves as the scene-wide entry point for creating and clearing pooled enemies and projectiles.
 * Awake publishes the instance through a static field and binds two SpawnPool components on the
 * same object. Each spawn method hands one serialized prefab to one of those pools and returns the
 * spawned Transform. SpawnMiniBoss11Children, SpawnEnemy and SpawnBoss use the enemy pool, and the
 * other spawn methods use the bullet pool.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class EnemyManager : MonoBehaviour {
    /// <summary>
    /// The last instance to run Awake is the one stored here, and callers need that Awake to have
    /// run first.
    /// </summary>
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
    [SerializeField]
    Transform _miniBoss3Bullet1;
    [SerializeField]
    Transform _miniBoss3Bullet2;
    [SerializeField]
    Transform _miniBoss3Bullet3;
    [SerializeField]
    Transform _miniBoss5BumpLine;
    [SerializeField]
    Transform _miniBoss8Bullet;
    [SerializeField]
    Transform _miniBoss9MiniBoom;
    [SerializeField]
    Transform _miniBoss9BigBoom;
    [SerializeField]
    Transform _miniBoss12BigRocket;
    [SerializeField]
    Transform _miniBoss12MiniRocket;
    [SerializeField]
    Transform _miniBoss13Weapond;
    [SerializeField]
    Transform _miniBoss11Children;

    [Header("Enemies Prefab")]
    public List<Transform> Enemies;

    [Header("Boss Prefab")]
    public List<Transform> Boss;

    void Awake() {
        Instance = this;
        // Relies on component order: the first SpawnPool becomes the enemy pool and the second the
        // bullet pool. With fewer than two, this throws IndexOutOfRangeException, and any
        // Inspector values in these fields are overwritten.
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

    public Transform SpawnMiniBoss3Bullet1() {
		return BulletSpawner.Spawn(_miniBoss3Bullet1);
	}

    public Transform SpawnMiniBoss3Bullet2() {
		return BulletSpawner.Spawn(_miniBoss3Bullet2);
	}

    public Transform SpawnMiniBoss3Bullet3() {
		return BulletSpawner.Spawn(_miniBoss3Bullet3);
	}

    public Transform SpawnMiniBoss5BumpLine() {
		return BulletSpawner.Spawn(_miniBoss5BumpLine);
	}

    public Transform SpawnMiniBoss8Bullet() {
		return BulletSpawner.Spawn(_miniBoss8Bullet);
	}

    public Transform SpawnMiniBoss9MiniBoom() {
		return BulletSpawner.Spawn(_miniBoss9MiniBoom);
	}

    public Transform SpawnMiniBoss9BigBoom() {
		return BulletSpawner.Spawn(_miniBoss9BigBoom);
	}

    public Transform SpawnMiniBoss12BigRocket() {
		return BulletSpawner.Spawn(_miniBoss12BigRocket);
	}

    public Transform SpawnMiniBoss12MiniRocket() {
		return BulletSpawner.Spawn(_miniBoss12MiniRocket);
	}

    public Transform SpawnMiniBoss13Weapond() {
		return BulletSpawner.Spawn(_miniBoss13Weapond);
	}

    /// <summary>
    /// Mini boss 11's children are enemies, so they come from the enemy pool.
    /// </summary>
    public Transform SpawnMiniBoss11Children() {
        return EnemySpawner.Spawn(_miniBoss11Children);
    }

    /// <summary>
    /// type indexes Enemies directly, so a value outside 0..Count-1 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public Transform SpawnEnemy(int type) {
        return EnemySpawner.Spawn(Enemies[type]);
    }

    /// <summary>
    /// Same indexing rule as SpawnEnemy, against the Boss list.
    /// </summary>
    public Transform SpawnBoss(int type) {
        return EnemySpawner.Spawn(Boss[type]);
    }

    /// <summary>
    /// Also clears mini boss 11's children, since they share this pool.
    /// </summary>
    public void DespawnAllEnemies() {
        EnemySpawner.DespawnAll();
    }

    public void DespawnAllBullets() {
        BulletSpawner.DespawnAll();
    }
}
