using UnityEngine;

/// <summary>
/// Base of a behaviour meant to live on across scene loads (CloudData).
/// </summary>
public class SingletonFreeAlive<T> : MonoBehaviour where T : MonoBehaviour
{
}
