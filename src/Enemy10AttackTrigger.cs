/*
 * Passes player-tagged 2D trigger entries, with this trigger's index, to the Enemy10Controller.
 */
using UnityEngine;

public class Enemy10AttackTrigger : MonoBehaviour
{
	public Enemy10Controller Controller;

	public int TriggerIndex;

	public void OnTriggerEnter2D(Collider2D collider2)
	{
		if (collider2.tag == GameTag.PlayerTag)
		{
			Controller.TriggerEnter(TriggerIndex, collider2);
		}
	}
}
