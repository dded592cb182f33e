using UnityEngine;

public class GamePopup : MonoBehaviour
{
    /// <summary>
    /// Keeps the run's score as the best score when it beats the saved one.
    /// </summary>
    public static void CheckBestScore()
    {
        if (GameController.Score > PlayerPrefs.GetInt("BestScore"))
        {
            PlayerPrefs.SetInt("BestScore", GameController.Score);
        }
    }

    /// <summary>
    /// Shows the complete popup at the end of a chapter.
    /// </summary>
    public void SetComplete()
    {
        CheckBestScore();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    [SerializeField] private GameObject ratePopup;

    public void ShowRatePopup()
    {
        ratePopup.SetActive(true);
    }
}
