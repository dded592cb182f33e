using UnityEngine;

/// <summary>
/// The zone selection page; it holds the special-pack entry buttons.
/// </summary>
public class ZonePage : MonoBehaviour
{
    public SpecialPackManager SpecialPackManager;
}
