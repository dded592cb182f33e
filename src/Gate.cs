using UnityEngine;

/// <summary>
/// A gate at a wall of the playing area, closed while a level is played.
/// </summary>
public class Gate : MonoBehaviour
{
    public void ActiveGate()
    {
        gameObject.SetActive(true);
    }
}
