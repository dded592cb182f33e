using UnityEngine;

/// <summary>
/// A loop hit box: every frame the player stays inside it, its enemy gets trigger index -1
/// (continuous contact).
/// </summary>
public class EnemyLoopCollisionTrigger : MonoBehaviour
{
	[SerializeField]
	private Enemy Controller;

	private void OnTriggerEnter2D(Collider2D col)
	{
		OnTriggerStay2D(col);
	}

	private void OnTriggerStay2D(Collider2D col)
	{
		if (col.CompareTag(GameTag.PlayerTag))
		{
			Controller.TriggerEnter(-1, base.transform);
		}
	}
}
