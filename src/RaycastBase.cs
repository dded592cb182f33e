using UnityEngine;

public class RaycastBase : MonoBehaviour
{
}
