using UnityEngine;

/// <summary>
/// A singleton that needs no scene object: Instance finds or creates it and keeps it alive across
/// scene loads.
/// </summary>
public class SingletonFreeAlive<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null) _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
}
