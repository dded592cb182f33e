/*
 * Shows a message panel with one text line; the last Awake run sets the static Instance that
 * callers use.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotifyPage : MonoBehaviour
{
    public static NotifyPage Instance;

    public Text TxtMessage;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowNotify(string message)
    {
        TxtMessage.text = message;
        gameObject.SetActive(true);
    }
}
