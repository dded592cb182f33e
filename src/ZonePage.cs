using UnityEngine;

/// <summary>
/// The zone selection page; it holds the special-pack entry buttons.
/// </summary>
public class ZonePage : MonoBehaviour
{
    public SpecialPackManager SpecialPackManager;

    /// <summary>
    /// Each time the page opens it sets up the pack entry buttons and shows the available packs.
    /// </summary>
    private void OnEnable()
    {
        SpecialPackManager.UpdateAvaiablePacksButton();
        SpecialPackManager.StartShowPack();
    }
}
