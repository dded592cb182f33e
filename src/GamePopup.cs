using UnityEngine;

public class GamePopup : MonoBehaviour
{
    [SerializeField] private GameObject ratePopup;

    public void ShowRatePopup()
    {
        ratePopup.SetActive(true);
    }
}
