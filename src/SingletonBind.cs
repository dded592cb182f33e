using UnityEngine;

/// <summary>A scene singleton: Instance is bound when the object wakes.</summary>
public class SingletonBind<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = this as T;
    }
}
