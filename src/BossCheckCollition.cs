/*
 * Passes each 2D trigger entry to the assigned BossController's CheckCollition.
 */
using UnityEngine;

public class BossCheckCollition : MonoBehaviour
{
	public BossController Controller;

	public void OnTriggerEnter2D(Collider2D coll)
	{
		Controller.CheckCollition(coll);
	}
}
