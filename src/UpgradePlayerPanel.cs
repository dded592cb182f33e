/*
 * Shows one owned player's HP and damage upgrade levels and sells the next level of each.
 * ShowPlayerInfo must run before any upgrade click, because it loads the player data every other
 * method reads. A click prices the next level and charges soul or gem. It then counts the
 * achievement, upgrades the player, redraws that row, announces any newly unlocked combo and logs
 * an analytics event. Two stored flags drive a one-time guided order: HP first, then damage. Focus
 * highlights and dimmed groups show the player which button to press, and SetButtonState opens
 * that guide.
 */
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;

public class UpgradePlayerPanel : MonoBehaviour
{
    [SerializeField] private Text txtName;
    [SerializeField] private Text txtPriceDam;
    [SerializeField] private Text txtPriceHp;

    [SerializeField] private Image hpCurencycon;
    [SerializeField] private Image damageCurencyIcon;

    [SerializeField] private Button btnUpgradeDam;
    [SerializeField] private Button btnUpgradeHp;


    [SerializeField] private Image iconView;

    [SerializeField] private GameObject hpMaxLabel;
    [SerializeField] private GameObject damageMaxLabel;

    [SerializeField] private CanvasGroup groupUpgradeDamage;
    [SerializeField] private CanvasGroup groupUpgradeHp;

    [SerializeField] private GameObject focusHp;
    [SerializeField] private GameObject focusDamage;

    [SerializeField] private Animation animFocusHp;
    [SerializeField] private Animation animFocusDamage;

    [SerializeField] private GameObject panelUpgrade;

    [Header("Combo")]
    [SerializeField] private NewComboNotify _newCombo;

    [SerializeField] private ViewComboControl _viewComboControl;

    [Header("Progress")]
    [SerializeField] private Image[] progressHPBar1;
    [SerializeField] private Image[] progressHPBar2;
    [SerializeField] private Image[] progressDamageBar1;
    [SerializeField] private Image[] progressDamageBar2;
    [SerializeField] private Color[] levelColors;

    /// <summary>
    /// Shared by both rows and overwritten by whichever row was priced last; each click recomputes
    /// it before charging.
    /// </summary>
    private int _upgradePrice;
    /// <summary>
    /// Null until ShowPlayerInfo runs.
    /// </summary>
    private PlayerData currentData;

    // Use this for initialization
    void Start()
    {
        // The combo viewer starts hidden, and the upgrade listeners are added once here.
        _viewComboControl.gameObject.SetActive(false);

        btnUpgradeDam.onClick.AddListener(OnClickUpgradeDamage);
        btnUpgradeHp.onClick.AddListener(OnClickUpgradeHp);
    }

    public void SetFocus(bool focus)
    {
        panelUpgrade.SetActive(false);
        focusDamage.SetActive(false);
        focusHp.SetActive(false);
        animFocusHp.gameObject.SetActive(false);
        animFocusDamage.gameObject.SetActive(false);
    }

    public void SetButtonState(bool finishHp)
    {
        // When HP is not finished, damage is locked and dimmed, and the guide panel and HP focus
        // animation point at the HP button. Otherwise only HP is re-enabled.
        if (!finishHp)
        {
            btnUpgradeDam.interactable = false;
            groupUpgradeDamage.alpha = 0.5f;
            panelUpgrade.SetActive(true);
            focusHp.SetActive(true);
            animFocusHp.Play();
        }
        else
        {
            btnUpgradeHp.interactable = true;
        }
    }

    public void SetUpgradeDamageState(bool enable)
    {
        btnUpgradeDam.interactable = enable;
    }

    public void SetUpgradeHPState(bool enable)
    {
        btnUpgradeHp.interactable = enable;
    }

    public void ShowPlayerInfo(int index)
    {
        // The owned player, weapon name and select icon are all looked up by the same index.
        currentData = GameData.Instance.GetOwnedPlayer(index);

        txtName.text = I2.Loc.LocalizationManager.GetTranslation(SingletonFree<GameResources>.Instance.ShopData.Weapons[index].Name);
        iconView.sprite = GameData.Instance.PlayerSelectIcons[index];
        ShowHpLevelInfo();
        ShowDamageLevelInfo();
    }

    private void ShowDamageLevelInfo(bool showRatePopup = false)
    {
        int currentDamageLevel = currentData.CurrentDamageLevel;
        // A level of -1 leaves the whole damage row untouched.
        if (currentDamageLevel == -1)
        {
            return;
        }

        ShowProgressBar(currentDamageLevel, progressDamageBar1, progressDamageBar2);

        // Levels stop at 50. Below that, the next level's price is shown, with currency 0 shown as
        // soul and any other value as gem. At 50 the button gives way to the max label, and
        // reaching it from a click opens the rate popup.
        if (currentDamageLevel < 50)
        {
            PlayerLevelInfo levelInfo = currentData.GetLevel(currentDamageLevel + 1);
            damageCurencyIcon.sprite = (levelInfo.Currency == 0) ? GameData.Instance.SpriteCache.Soul : GameData.Instance.SpriteCache.Gem;
            _upgradePrice = levelInfo.Price;
            txtPriceDam.text = _upgradePrice.ToString();
            btnUpgradeDam.gameObject.SetActive(true);
            damageMaxLabel.SetActive(false);
        }
        else
        {
            damageMaxLabel.SetActive(true);
            btnUpgradeDam.gameObject.SetActive(false);
            if (showRatePopup)
            {
                PageManager.Instance.GamePopup.ShowRatePopup();
            }
        }
    }

    private void ShowHpLevelInfo(bool showRatePopup = false)
    {
        int currentHPLevel = currentData.CurrentHPLevel;
        if (currentHPLevel == -1)
        {
            return;
        }

        ShowProgressBar(currentHPLevel, progressHPBar1, progressHPBar2);

        // HP uses the same cap and pricing, but reaching its max never opens the rate popup.
        if (currentHPLevel < 50)
        {
            PlayerLevelInfo levelInfo = currentData.GetLevel(currentHPLevel + 1);
            hpCurencycon.sprite = (levelInfo.Currency == 0) ? GameData.Instance.SpriteCache.Soul : GameData.Instance.SpriteCache.Gem;
            _upgradePrice = levelInfo.Price;
            txtPriceHp.text = _upgradePrice.ToString();
            btnUpgradeHp.gameObject.SetActive(true);
            hpMaxLabel.SetActive(false);
        }
        else
        {
            btnUpgradeHp.gameObject.SetActive(false);
            hpMaxLabel.SetActive(true);
        }
    }

    private void ShowProgressBar(int levelIdx, Image[] progress1, Image[] progress2)
    {
        // Splits a level into tens and units using integer division. Level 23 gives bigLevel 1 +
        // 22/10 = 3 and smallLevel 1 + 22%10 = 3. Level 10 gives 1 and 10, and level 50 gives 5
        // and 10. Level 0 gives bigLevel 1 and smallLevel 0, because -1/10 is 0 and -1%10 is -1.
        int bigLevel = 1 + (levelIdx - 1) / 10;
        for (int i = 0; i < progress2.Length; i++)
        {
            // The first bigLevel segments take their colour from levelColors by position; the rest
            // take the dark colour.
            Color color = (i < bigLevel) ? levelColors[i] : new Color(0, 0, 0, 100);
            progress2[i].color = color;
            if (i == 0)
            {
                // Only the first segment also tints its first child Image.
                progress2[i].transform.GetChild(0).GetComponent<Image>().color = color;
            }
        }

        int smallLevel = 1 + (levelIdx - 1) % 10;
        for (int i = 0; i < progress1.Length; i++)
        {
            Color color = (i < smallLevel) ? Color.white : new Color(0, 0, 0, 100);
            progress1[i].color = color;
        }
    }

    private void OnClickUpgradeDamage()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.TapButton);

        int currentDamageLevel = currentData.CurrentDamageLevel;
        int currentComboLevel = currentData.CurrentComboLevel;
        // Price and currency are read again from the next level at click time.
        PlayerLevelInfo levelInfo = currentData.GetLevel(currentDamageLevel + 1);
        _upgradePrice = levelInfo.Price;
        if (levelInfo.Currency == 0)
        {
            // If the player cannot pay, nothing is charged, counted or upgraded.
            if (!GameData.CheckSoulToBuy(_upgradePrice, PageManager.Instance.UpGradePage))
            {
                return;
            }
            PrefData.UpdateSoul(-_upgradePrice);
        }
        else
        {
            if (!GameData.CheckGemToBuy(_upgradePrice, PageManager.Instance.UpGradePage))
            {
                return;
            }
            PrefData.UpdateGem(-_upgradePrice);
        }

        // Update achievement PowerLevling
        GameData.SaveAchievement.PowerLevling++;
        GameData.SaveSetAchievement();

        // Mở tiếp btn Hp
        if (!PrefData.FinisUpgradeDamage)
        {
            // Runs on the first damage purchase only: both buttons are enabled, the guide and
            // focus are closed, and both groups return to full opacity. The flag keeps this from
            // running again.
            btnUpgradeHp.interactable = true;
            btnUpgradeDam.interactable = true;
            panelUpgrade.SetActive(false);
            focusDamage.SetActive(false);

            groupUpgradeHp.alpha = 1;
            groupUpgradeDamage.alpha = 1;

            focusDamage.SetActive(false);

            PrefData.FinisUpgradeDamage = true;
        }

        // Currency is taken before the upgrade. The combo level captured earlier lets the notice
        // detect a combo unlocked by this upgrade.
        currentData.UpgradeDamage();

        ShowDamageLevelInfo(true);
        ShowNewComboNotify(currentComboLevel, true);

        // Re-read after upgrading so the event logs the new level.
        currentDamageLevel = currentData.CurrentDamageLevel;
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSelectContent,
            new Parameter(
                FirebaseAnalytics.ParameterItemId, "player" + currentData.ID),
            new Parameter(
                FirebaseAnalytics.ParameterItemName, "damage"),
            new Parameter(
                "level", currentDamageLevel));
    }

    private void OnClickUpgradeHp()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.TapButton);

        int currentHPLevel = currentData.CurrentHPLevel;
        int currentComboLevel = currentData.CurrentComboLevel;
        PlayerLevelInfo levelInfo = currentData.GetLevel(currentHPLevel + 1);
        _upgradePrice = levelInfo.Price;
        if (levelInfo.Currency == 0)
        {
            if (!GameData.CheckSoulToBuy(_upgradePrice, PageManager.Instance.UpGradePage))
            {
                return;
            }
            PrefData.UpdateSoul(-_upgradePrice);
        }
        else
        {
            if (!GameData.CheckGemToBuy(_upgradePrice, PageManager.Instance.UpGradePage))
            {
                return;
            }
            PrefData.UpdateGem(-_upgradePrice);
        }

        // Update achievement PowerLeveling
        GameData.SaveAchievement.PowerLevling++;
        GameData.SaveSetAchievement();

        // Mở tiếp btn Damage
        if (!PrefData.FinisUpgradeHp)
        {
            // Runs on the first HP purchase only: HP is locked and dimmed and focus moves to
            // damage, steering the guide to damage next.
            btnUpgradeDam.interactable = true;
            btnUpgradeHp.interactable = false;
            groupUpgradeHp.alpha = 0.5f;
            groupUpgradeDamage.alpha = 1;
            focusDamage.SetActive(true);
            focusHp.SetActive(false);
            animFocusDamage.Play();
            PrefData.FinisUpgradeHp = true;
        }

        // The upgrade runs after payment, so a failed check never changes the level.
        currentData.UpgradeHp();

        ShowHpLevelInfo(true);
        ShowNewComboNotify(currentComboLevel, true);

        currentHPLevel = currentData.CurrentHPLevel;
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSelectContent,
            new Parameter(
                FirebaseAnalytics.ParameterItemId, "player" + currentData.ID),
            new Parameter(
                FirebaseAnalytics.ParameterItemName, "hp"),
            new Parameter(
                "level", currentHPLevel));
    }

    private void ShowNewComboNotify(int oldComboLevel, bool showRatePopup = false)
    {
        int currentCombo = currentData.CurrentComboLevel;
        // A notice appears only when the combo level rose above the value captured before the
        // upgrade.
        if (currentCombo > oldComboLevel)
        {
            _newCombo.ViewNewCombo(currentCombo);
        }
    }

    public void OnButtonViewComboClick()
    {
        // Hides the coin display, then shows combos up to the current combo level.
        PageManager.Instance.NumberCoinObj.SetActive(false);
        _viewComboControl.SetCombos(currentData.CurrentComboLevel);
    }
}
