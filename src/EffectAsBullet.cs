/*
 * An enemy bullet that can act as a lingering area: in damage-over-time mode it re-runs the enter
 * handler on every stay callback and scales damage by frame time, making damage a per-second rate.
 */
using UnityEngine;

public class EffectAsBullet : EnemyBullet
{
    [SerializeField] private bool damageOverTime = false;

    public override float GetDamage()
    {
        if (!this.damageOverTime)
            return base.GetDamage();
        else
            return base.GetDamage() * Time.deltaTime;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (damageOverTime) OnTriggerEnter2D(collision);
    }

    public override void Collect()
    {
        if (this.gameObject.activeInHierarchy)
        {
            EffectManager.Instance.Spawner.Despawn(this.transform);
        }
    }
}
