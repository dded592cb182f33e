/*
 * Acts as a short-lived hit window: on 2D trigger entry it reports its index and transform to the
 * BossController.
 */
using UnityEngine;

public class BossCollisionTrigger : MonoBehaviour
{
	[SerializeField]
	private int _triggerIndex;

	[SerializeField]
	private BossController Controller;

	private float startTime;

	private void OnTriggerEnter2D(Collider2D col)
	{
		Controller.TriggerEnter(_triggerIndex, base.transform);
	}

	private void OnEnable()
	{
		// Each enable restarts the 0.1-second lifetime that Update checks before deactivating.
		startTime = Time.time;
	}

	private void Update()
	{
		if (Time.time - startTime > 0.1f)
		{
			base.gameObject.SetActive(value: false);
		}
	}
}
