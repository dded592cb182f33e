using System.Collections;
using UnityEngine;

public class EnemySpear : EnemyBullet
{
    public bool stun = false;

    public float stunTime = 1.0f;

    protected override void OnTriggerEnter2D(Collider2D collider2D)
    {
        // With onceTrigger each collider is hit only once per flight.
        if (onceTrigger && triggers.Contains(collider2D))
        {
            return;
        }
        if (collider2D.tag.Equals(GameTag.PlayerTag))
        {
            // A dashing player is not hit and the spear is not consumed.
            if (PlayerController.Instance.State.IsDashing) return;
            PlayerController.Instance.TakeDamFromEnemy(damage, true);

            // Coroutine runs on the player so it continues after the spear is pooled.
            if (stun)
                PlayerController.Instance.StartCoroutine(
                    Stun(PlayerController.Instance, stunTime));

            if (disableOnTrigger) Collect();
        }
        else if (collider2D.tag.Equals(GameTag.TowerTag))
        {
            DefenseModeController.Instance.CurTower.TakeDam(damage);
            if (disableOnTrigger) Collect();
        }

        if (onceTrigger)
        {
            triggers.Add(collider2D);
        }
    }

    IEnumerator Stun(PlayerController playerController, float time)
    {
        float passedTime = 0f;

        playerController.StopAttack();
        playerController.StopRun();
        playerController.StopSkill();
        playerController.StopXXHXSkill();

        // Only the scripts that are on now; one already off, before or by a stun still running,
        // is not turned back on by this one.
        var components = System.Array.FindAll(playerController.GetComponents<MonoBehaviour>(), m => m.enabled);
        // Overlapping stuns hold the player until the one that ends last.
        playerController.StunEndTime = Mathf.Max(playerController.StunEndTime, Time.time + time);

        // Turns off every script on the player, including the one running this coroutine's host,
        // so input and movement stop for the stun.
        SetEnable(components, false);

        // Counts scaled time, so the stun lasts longer in wall time when time scale is lowered.
        while (passedTime < time)
        {
            passedTime += Time.deltaTime;
            yield return null;
        }
        while (Time.time < playerController.StunEndTime)
            yield return null;

        // Re-enables the scripts this stun turned off.
        SetEnable(components, true);
    }

    private void SetEnable(MonoBehaviour[] monoBehaviours, bool enabled)
    {
        foreach (var monoBehaviour in monoBehaviours)
        {
            monoBehaviour.enabled = enabled;
        }
    }
}
