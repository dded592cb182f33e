/*
 * Shows one day's slot on the daily login page as claimed, selectable or hidden. Awake hides the
 * selection box, Start subscribes to the page's static events and reads the saved progress to set
 * the first look, and later reward and countdown events change only the slot whose Id matches.
 * OnDestroy removes both handlers.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ItemDailyLogin : MonoBehaviour
{
    public Image ImgClamp;

    public Image ImgIcon;

    public GameObject ImgSelect;

    public GameObject ImgHidden;

    public GameObject BoxSelect;

    public Text TxtNumber;

    public Text TxtDay;

    public TypeItems TypeItem;

    public int Id = 1;

    private void Awake()
    {
        SettingInit();
    }

    void Start()
    {
        RegisterEvent();
        CheckDayReward();
    }

    void RegisterEvent()
    {
        DailyLoginPage.RewardEvent += RewardEvent;
        DailyLoginPage.CompleteTimeCountDownEvent += CompleteTimeCountDownEvent;
    }

    void SettingInit()
    {
        BoxSelect.SetActive(false);
        ImgHidden.SetActive(true);
    }

    void CheckDayReward()
    {
        // The page is looked up only for its claim button state, used in the second check below.
        DailyLoginPage dailyLoginPage = FindObjectOfType<DailyLoginPage>();

        // Id is 1-based, so Id 1 reads ReceivedDate[0].
        if (DailyLoginPage.SaveDayDaily.ReceivedDate[Id - 1])
        {
            ImgClamp.gameObject.SetActive(true);
        }

        // The selection box is shown only for the current reward day, while the page's claim
        // button is enabled and that day is not yet received.
        if (Id == DailyLoginPage.SaveDayDaily.DayReward && dailyLoginPage.BtnClamp.interactable && !DailyLoginPage.SaveDayDaily.ReceivedDate[Id - 1])
        {
            BoxSelect.SetActive(true);
            ImgHidden.SetActive(false);
        }
    }

    /// <summary>
    /// A finished countdown carries the day number; only the slot with that Id becomes selectable.
    /// </summary>
    void CompleteTimeCountDownEvent(int id)
    {
        if (Id == id)
        {
            BoxSelect.SetActive(true);
            ImgHidden.SetActive(false);
        }
    }

    /// <summary>
    /// Marks the matching day as claimed: the clamp image is shown and the slot goes back to hidden
    /// with no selection.
    /// </summary>
    void RewardEvent(int index)
    {
        if (Id == index)
        {
            ImgClamp.gameObject.SetActive(true);
            ImgHidden.SetActive(true);
            BoxSelect.SetActive(false);
        }
    }

    void OnDestroy()
    {
        // The events are static, so without removing the handlers they would still call into this
        // destroyed object.
        DailyLoginPage.RewardEvent -= RewardEvent;
        DailyLoginPage.CompleteTimeCountDownEvent -= CompleteTimeCountDownEvent;
    }
}
