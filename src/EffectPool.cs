/*
 * Sends a pooled object back to its SpawnPool once LiveTime seconds have passed since it was last
 * enabled, finding that pool through the manager that matches PoolType.
 */
using UnityEngine;
using PathologicalGames;

public class EffectPool : MonoBehaviour {

    public PoolType PoolType;
	public SpawnPool Spawner;
	[SerializeField] private float LiveTime;
	[SerializeField] private bool IsSetParent;

	private float startTime;
	private bool destroyed;

	/// <summary>
	/// Runs on each respawn, so a reused instance gets a fresh lifetime.
	/// </summary>
	void OnEnable () {
		startTime	= Time.time;
		destroyed 	= false;
	}

	void Start(){
        // If PoolType matches neither case, Spawner keeps its inspector value.
        if (PoolType == PoolType.Effect)
            Spawner = EffectManager.Instance.Spawner;
        else if (PoolType == PoolType.PlayerBullet)
            Spawner = PlayerBulletManager.Instance.Spawner;

		if (IsSetParent)
			transform.SetParent (Spawner.transform);
	}

	void Update () {
		if (Time.time - startTime >= LiveTime)
			DestroySelf ();
	}

	private void DestroySelf(){
		// Stops a second despawn if Update runs again first.
		if (!destroyed) {
			Spawner.Despawn (transform);
			destroyed = true;
		}
	}


}
