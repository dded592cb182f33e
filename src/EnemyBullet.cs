using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An enemy's projectile: flies by its velocity, hurts the player it touches and goes back to its
/// pool when it hits or when its life time is over.
/// </summary>
public class EnemyBullet : MonoBehaviour
{
    public float damage;
    public float Speed = 5;
    public Vector3 Velocity;
    public bool AutoDisable = true;
    [SerializeField] private float liveTime = 5;
    public bool onceTrigger = true;
    public bool disableOnTrigger = true;

    /// <summary>
    /// Time at which an auto-disabling bullet is collected.
    /// </summary>
    [System.NonSerialized] public float disableTime;
    public bool Collected { get; private set; }

    /// <summary>
    /// Colliders already hit during this flight.
    /// </summary>
    protected readonly List<Collider2D> triggers = new List<Collider2D>();

    protected virtual void OnEnable()
    {
        Collected = false;
        triggers.Clear();
        disableTime = Time.time + liveTime;
    }

    protected virtual void Update()
    {
        if (AutoDisable && Time.time > disableTime)
        {
            Collect();
            return;
        }
        transform.position += Velocity * Time.deltaTime;
    }

    protected virtual void OnTriggerEnter2D(Collider2D collider2D)
    {
        if (onceTrigger && triggers.Contains(collider2D))
            return;
        if (collider2D.tag.Equals(GameTag.PlayerTag))
        {
            PlayerController.Instance.TakeDamFromEnemy(GetDamage());
            if (onceTrigger)
                triggers.Add(collider2D);
            if (disableOnTrigger)
                Collect();
        }
    }

    public virtual float GetDamage()
    {
        return damage;
    }

    /// <summary>
    /// Returns the bullet to the pool that spawned it, or hides it if no pool did.
    /// </summary>
    public virtual void Collect()
    {
        Collected = true;
        if (EnemyManager.Instance.BulletSpawner.IsSpawned(transform))
            EnemyManager.Instance.BulletSpawner.Despawn(transform);
        else if (EffectManager.Instance.Spawner.IsSpawned(transform))
            EffectManager.Instance.Spawner.Despawn(transform);
        else
            gameObject.SetActive(false);
    }
}
