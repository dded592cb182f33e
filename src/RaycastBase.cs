/*
 * A component whose only state is whether it faces left.
 */
using UnityEngine;

public class RaycastBase : MonoBehaviour
{
    public bool IsFacingLeft;
}
