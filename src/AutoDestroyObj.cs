/*
 * Returns a pooled object to its SpawnPool once it has been enabled for longer than LiveTime
 * seconds, optionally moving it under the pool's transform on Start.
 */
using UnityEngine;

public class AutoDestroyObj : MonoBehaviour {

    public PathologicalGames.SpawnPool Spawner;
    [SerializeField]
    private float LiveTime;
    [SerializeField]
    private bool IsSetParent;

    private float startTime;
    bool destroyed;
    void OnEnable()
    {
        startTime = Time.time;
        // Reset on each enable so a reused pooled instance gets a fresh timer and can despawn
        // again.
        destroyed = false;
    }

    void Start()
    {
		if (IsSetParent)
        {
            transform.SetParent(Spawner.transform);
        }
	}
	void Update () {
        
        if (Time.time - startTime > LiveTime)
        {
            DestroySelf();
        }
	}

    void DestroySelf()
    {
        
        // Update may call this on later frames too; the flag lets only the first call despawn.
        if (!destroyed)
        {
            Spawner.Despawn(this.transform);
            destroyed = true;
        }
    }
}
