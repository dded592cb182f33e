/*
 * Only stores a BossController reference in the Boss field.
 */
using UnityEngine;

public class BossTrigger : MonoBehaviour
{
	public BossController Boss;
}
