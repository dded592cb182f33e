using UnityEngine;

/// <summary>
/// Attaching this component has no effect, because Start is empty and nothing here disables the
/// object.
/// </summary>
public class DisableWhenIos : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }
}
