using UnityEngine;
using UnityEngine.UI;

public class NotifyPage : MonoBehaviour
{
    public static NotifyPage Instance;
    [SerializeField] private Text txtNotify;

    void Awake()
    {
        Instance = this;
    }

    public void ShowNotify(string message)
    {
        txtNotify.text = message;
        txtNotify.gameObject.SetActive(true);
    }
}
