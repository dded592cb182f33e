/*
 * Controls which special-pack entry buttons are visible and opens the matching pack in the shared
 * panel. StartShowPack sets up the panel with an optional callback, then tries the starter, daily
 * hero and shadow lady packs in that order. Each Show method opens its pack only while the
 * matching availability property is true. The starter and premium packs are available until their
 * keys are marked owned. The daily pack is available while today's pack data exists, and the
 * shadow lady pack while the special pack data reports it available. UpdateAvaiablePacksButton,
 * called after purchases, hides unavailable packs' buttons and wires the visible ones.
 */
using System;
using Sydelio.Common;
using UnityEngine;
using UnityEngine.UI;

public class SpecialPackManager : MonoBehaviour
{
    [SerializeField] private SpecialPackPanel specialPackPanel;

    [SerializeField] private Button dailyHeroPackBtn;
    [SerializeField] private Button shadowLadyPackBtn;
    [SerializeField] private Button starterPackBtn;
    [SerializeField] private Button premiumPackBtn;

    public void StartShowPack(Action callback = null)
    {
        // The panel is initialised before any pack is shown. The premium pack is not opened here,
        // only through its button.
        specialPackPanel.InitPack(callback);
        ShowStarterPack();
        ShowDailyHeroPack();
        ShowShadowLadyPack();
    }

    public void UpdateAvaiablePacksButton()
    {
        starterPackBtn.gameObject.SetActive(IsStarterPackAvailable);
        dailyHeroPackBtn.gameObject.SetActive(IsDailyPackAvailable);
        shadowLadyPackBtn.gameObject.SetActive(IsShadowLadyPackAvailable);
        premiumPackBtn.gameObject.SetActive(IsPremiumPackAvailble);

        // activeSelf reflects the SetActive calls just made. Remove-then-add keeps a single click
        // listener per button, however often this runs.
        if (premiumPackBtn.gameObject.activeSelf)
        {
            premiumPackBtn.onClick.RemoveListener(OnClickPremiumPackButton);
            premiumPackBtn.onClick.AddListener(OnClickPremiumPackButton);
        }

        if (starterPackBtn.gameObject.activeSelf)
        {
            starterPackBtn.onClick.RemoveListener(OnClickStarterPackButton);
            starterPackBtn.onClick.AddListener(OnClickStarterPackButton);
        }

        if (dailyHeroPackBtn.gameObject.activeSelf)
        {
            dailyHeroPackBtn.onClick.RemoveListener(OnClickDailyHeroPackBtn);
            dailyHeroPackBtn.onClick.AddListener(OnClickDailyHeroPackBtn);
        }

        if (shadowLadyPackBtn.gameObject.activeSelf)
        {
            shadowLadyPackBtn.onClick.RemoveListener(OnClickShadowLadyPackBtn);
            shadowLadyPackBtn.onClick.AddListener(OnClickShadowLadyPackBtn);
        }
    }

    public void ShowDailyHeroPack()
    {
        if (!IsDailyPackAvailable)
        {
            // Hides the entry button as well, so a missing daily pack also removes its button.
            Debug.Log("[SpecialPack] No available pack today!");
            dailyHeroPackBtn.gameObject.SetActive(false);
            return;
        }

        // Today's pack is fetched again and matched against three fixed keys. A key matching none
        // of them opens nothing.
        var data = GameData.Instance.SpecialPackData.GetDailyPack();

        if (data.key.Equals("com.overdrive.shadowreaperpack"))
        {
            specialPackPanel.ShowShadowReaperPack();
        }
        if (data.key.Equals("com.overdrive.lightbringerpack"))
        {
            specialPackPanel.ShowLightBringerPack();
        }
        if (data.key.Equals("com.overdrive.samuraipack"))
        {
            specialPackPanel.ShowSamuraiPack();
        }
    }

    public void ShowShadowLadyPack()
    {
        // Unlike the daily pack, an unavailable pack here leaves its button untouched;
        // UpdateAvaiablePacksButton handles visibility.
        if (IsShadowLadyPackAvailable)
        {
            specialPackPanel.ShowShadowLadyPack();
        }
    }

    public void ShowStarterPack()
    {
        if (IsStarterPackAvailable)
        {
            specialPackPanel.ShowStarterPack();
        }
    }

    public void ShowPremiumPack()
    {
        if (IsPremiumPackAvailble)
        {
            specialPackPanel.ShowPremiumPack();
        }
    }

    /// <summary>
    /// Called when user press back button on Android
    /// </summary>
    public bool OnBackButtonClick()
    {
        // The caller gets back whatever the panel reports for the back press.
        return specialPackPanel.OnBackButtonClick();
    }

    private void OnClickStarterPackButton()
    {
        // Each click handler plays the tap sound and then goes through the same availability check
        // as the matching Show method.
        SoundController.PlaySoundEffect(SoundController.Instance.TapButton);
        ShowStarterPack();
    }
    
    private void OnClickPremiumPackButton()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.TapButton);
        ShowPremiumPack();
    }

    private void OnClickDailyHeroPackBtn()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.TapButton);
        ShowDailyHeroPack();
    }

    private void OnClickShadowLadyPackBtn()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.TapButton);
        ShowShadowLadyPack();
    }

    public bool IsShadowLadyPackAvailable
    {
        get
        {
            return GameData.Instance.SpecialPackData.IsShadowLadyPackAvailable("com.overdrive.shadowladypack");
        }
    }

    public bool IsDailyPackAvailable
    {
        get
        {
            // A null result means no daily pack is offered, which hides its button and blocks
            // ShowDailyHeroPack.
            return GameData.Instance.SpecialPackData.GetDailyPack() != null;
        }
    }

    public bool IsStarterPackAvailable
    {
        get
        {
            // StarterPackItem also marks this key owned when its countdown reports done, which
            // makes the starter pack unavailable without a purchase.
            return !PrefData.IsOwnedPack("com.overdrive.startedpack");
        }
    }

    public bool IsPremiumPackAvailble
    {
        get
        {
            // Available until the key PremiumPack is recorded as owned.
            return !PrefData.IsOwnedPack("PremiumPack");
        }
    }
}
