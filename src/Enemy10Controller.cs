using UnityEngine;

public class Enemy10Controller : Enemy
{
    /// <summary>
    /// The player entered attack trigger triggerIndex: 0 is the first attack, any other the second.
    /// </summary>
    public void TriggerEnter(int triggerIndex, Collider2D player)
    {
        PlayerController.Instance.TakeDamFromEnemy(triggerIndex == 0 ? Damage1 : Damage2);
    }
}
