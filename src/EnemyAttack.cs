/*
 * Empty component; its attribute makes Unity add an EnemyAnimation alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(EnemyAnimation))]
public class EnemyAttack : MonoBehaviour
{
}
