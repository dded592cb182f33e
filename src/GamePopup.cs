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

    [SerializeField] private GameObject loseChoice;

    /// <summary>
    /// Shows the lose choice when the player dies in a run: revive or replay.
    /// </summary>
    public void SetLose()
    {
        gameObject.SetActive(true);
        loseChoice.SetActive(true);
    }

    /// <summary>
    /// Pays the next revive's gems, then brings the player back alive at full HP and the run goes
    /// on; refused with no revive left or too few gems.
    /// </summary>
    public void OnReviveClick()
    {
        var adventure = AdventureModeController.Instance;
        int reviveLeft = PrefData.NumberReviveLeftInAdventureMode;
        if (reviveLeft <= 0)
        {
            NotifyPage.Instance.ShowNotify("No revive left!");
            return;
        }
        int price = adventure.Data.GetReviveGem(adventure.Data.GetReviveNumber() - reviveLeft);
        if (!GameData.CheckGemToBuy(price, PageManager.Instance.UpGradePage))
        {
            return;
        }
        PrefData.UpdateGem(-price);
        Hide();
        PlayerController.Instance.IsLive = true;
        PlayerController.Instance.AddFullHp(true);
        adventure.ContinueAdvetureMode();
    }

    public void OnReplayClick()
    {
        AdventureModeController.Instance.ReplayAdvetureMode();
    }

    public void Hide()
    {
        loseChoice.SetActive(false);
        gameObject.SetActive(false);
    }

    [SerializeField] private GameObject ratePopup;

    public void ShowRatePopup()
    {
        ratePopup.SetActive(true);
    }
}
