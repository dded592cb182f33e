/*
 * Shows a badge with a count from two sources: the claimable daily-quest count, read on each
 * enable, and achievement counts pushed through the ItemAchievement event. Whichever update runs
 * last sets the displayed number.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonNotify : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so the last instance to wake overwrites it.
    /// </summary>
    public static ButtonNotify Ins;
    public GameObject NotifyObj;
    public Text TxtNumber;

    private void Awake()
    {
        Ins = this;
    }

    private void OnEnable()
    {
        CheckNotifi();
    }

    public void CheckNotifi()
    {
        if (!DailyQuestStatitic.Instance)
        {

            return;
        }
        int claimableCount = DailyQuestStatitic.Instance.CheckClamp();

        TxtNumber.text = claimableCount.ToString();
        if (claimableCount > 0)
        { 
            NotifyObj.SetActive(true);
        }
        else
        {
            
            NotifyObj.SetActive(false);
        }
    }
    void Start()
    {
        ItemAchievement.OnCheckNumberAchievement += UpdateState;
    }
    void OnDestroy()
    {
        ItemAchievement.OnCheckNumberAchievement -= UpdateState;
    }
    /// <summary>
    /// Unlike CheckNotifi, the text changes only for a positive count, so a zero leaves the old
    /// number behind the hidden badge.
    /// </summary>
    public void UpdateState(int NumberAchievement)
    {
        if (NumberAchievement > 0)
        {
            NotifyObj.SetActive(true);
            TxtNumber.text = NumberAchievement.ToString();
        }
        else
        {
            NotifyObj.SetActive(false);
        }

    }
}
