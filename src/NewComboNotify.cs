using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The notice shown when a hero reaches a new combo level.
/// </summary>
public class NewComboNotify : MonoBehaviour
{
    [SerializeField] private Text txtCombo;

    public void ViewNewCombo(int comboLevel)
    {
        txtCombo.text = "New combo " + comboLevel;
        gameObject.SetActive(true);
    }
}
