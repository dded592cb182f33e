using UnityEngine;

public class GamePopup : MonoBehaviour
{
    public void SetComplete()
    {
        gameObject.SetActive(true);
    }
}
