using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the special packs over each other, the last shown on top. Closing the last one open runs
/// the callback given to InitPack.
/// </summary>
public class SpecialPackPanel : MonoBehaviour
{
    [SerializeField] private StarterPackItem starterPack;
    [SerializeField] private HeroPackItem premiumPack;
    [SerializeField] private HeroPackItem shadowLadyPack;
    [SerializeField] private HeroPackItem shadowReaperPack;
    [SerializeField] private HeroPackItem lightBringerPack;
    [SerializeField] private HeroPackItem samuraiPack;

    private readonly List<GameObject> shownPacks = new List<GameObject>();
    private Action closeCallback;

    public void InitPack(Action callback)
    {
        closeCallback = callback;
        var data = GameData.Instance.SpecialPackData;
        starterPack.Init(data.StarterPack, () => ClosePack(starterPack.gameObject));
        InitHeroPack(premiumPack, data.GetPack("PremiumPack"));
        InitHeroPack(shadowLadyPack, data.GetPack("com.overdrive.shadowladypack"));
        InitHeroPack(shadowReaperPack, data.GetPack("com.overdrive.shadowreaperpack"));
        InitHeroPack(lightBringerPack, data.GetPack("com.overdrive.lightbringerpack"));
        InitHeroPack(samuraiPack, data.GetPack("com.overdrive.samuraipack"));
    }

    public void ShowStarterPack() { ShowPack(starterPack.gameObject); }
    public void ShowPremiumPack() { ShowPack(premiumPack.gameObject); }
    public void ShowShadowLadyPack() { ShowPack(shadowLadyPack.gameObject); }
    public void ShowShadowReaperPack() { ShowPack(shadowReaperPack.gameObject); }
    public void ShowLightBringerPack() { ShowPack(lightBringerPack.gameObject); }
    public void ShowSamuraiPack() { ShowPack(samuraiPack.gameObject); }

    /// <summary>
    /// Closes the pack on top; false when no pack is open.
    /// </summary>
    public bool OnBackButtonClick()
    {
        if (shownPacks.Count == 0) return false;
        ClosePack(shownPacks[shownPacks.Count - 1]);
        return true;
    }

    private void InitHeroPack(HeroPackItem item, HeroPackData data)
    {
        item.Init(data, () => ClosePack(item.gameObject));
    }

    private void ShowPack(GameObject pack)
    {
        shownPacks.Remove(pack);
        shownPacks.Add(pack);
        pack.SetActive(true);
    }

    /// <summary>
    /// A pack already closed is left alone, so a close listener added twice closes it once.
    /// </summary>
    private void ClosePack(GameObject pack)
    {
        if (!shownPacks.Remove(pack)) return;
        pack.SetActive(false);
        if (shownPacks.Count == 0 && closeCallback != null) closeCallback();
    }
}
