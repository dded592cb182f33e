/*
 * Shows one purchasable pack and runs its purchase. Init must run first, because every other
 * member reads Data. Init stores the pack, wires the close and buy buttons, and fills in the
 * prices and the buy-button state. A buy click passes OnPurchaseSuccess and OnPurchaseFailure to
 * the store service as callbacks. Subclasses override the success handler to grant rewards and
 * then call the base version. The base version records ownership of non-consumables, locks the
 * button, refreshes the zone page's pack buttons and shows a notice.
 */
using Sydelio.Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Special pack item.
/// Each item represent one special pack data line.
/// </summary>
public class SpecialPackItem<T> : MonoBehaviour where T : BasePackData
{
    [SerializeField]
    private Image mainBg;

    [SerializeField]
    private Text priceOriginText;

    [SerializeField]
    private Text priceText;

    [SerializeField]
    private Text savePercentText;

    [SerializeField]
    private Button buyButton;

    [SerializeField]
    private Button closeButton;

    /// <summary>
    /// Set only by Init with a non-null pack, and null until then.
    /// </summary>
    public T Data { get; private set; }

    #region Public
    /// <summary>
    /// Init the specified pack.
    /// </summary>
    /// <param name="data">Pack.</param>
    public void Init(T data, UnityEngine.Events.UnityAction closeCallback)
    {
        if (data == null)
        {
            Debug.LogError("[PackItem] Init fall! null data");
            // A null pack leaves the buttons and texts unchanged.
            return;
        }

        this.Data = data;

        if (closeButton)
        {
            closeButton.onClick.AddListener(closeCallback);
        }

        // Consumables can always be bought. One-time packs get a buy listener only while not
        // owned; remove then add keeps one buy listener however often Init runs.
        if (data.productType == ProductType.Consumable || !PrefData.IsOwnedPack(data.key))
        {
            buyButton.onClick.RemoveListener(OnClickBuyButton);
            buyButton.onClick.AddListener(OnClickBuyButton);
        }
        else
        {
            // An owned one-time pack gets no buy listener, so clicks do nothing even before
            // UpdateBuyButtonState disables the button.
            buyButton.onClick.RemoveAllListeners();
        }

        UpdateUIInfo();
        UpdateBuyButtonState();
    }
    #endregion

    #region Private
    private void UpdateUIInfo()
    {
        var originMeta = MonoService<UnityIap>.Instance.GetLocalPrice(Data.keyOrigin, (decimal)Data.priceOrigin, "$", "USD");
        // Each price comes from the store service, with the pack's configured price, a "$" symbol
        // and the "USD" code passed alongside.
        var meta = MonoService<UnityIap>.Instance.GetLocalPrice(Data.key, (decimal)Data.price, "$", "USD");
        priceOriginText.text = originMeta.localizedPriceString;
        priceText.text = meta.localizedPriceString;
        // The saving is truncated to an int. Example: an original price of 9.99 and a price of
        // 4.99 give (1 - 4.99/9.99) * 100 = 50.05, shown as 50. An original price of 0 shows 0
        // instead of dividing by zero.
        var percent = originMeta.localizedPrice > 0 ? (int) ((1 - meta.localizedPrice / originMeta.localizedPrice) * 100) : 0;
        savePercentText.text = string.Format("{0} %", percent);
    }

    private void UpdateBuyButtonState()
    {
        // Only non-consumables can become owned, so consumable packs never reach this lock and
        // stay buyable.
        if (Data.productType == ProductType.NonConsumable && PrefData.IsOwnedPack(Data.key))
        {
            buyButton.interactable = false;
            buyButton.onClick.RemoveAllListeners();
            // The label is the first Text found under the button. Without one, only the listener
            // and the interactable state change.
            var text = buyButton.GetComponentInChildren<Text>();
            if (text != null)
            {
                text.text = "Owned";
            }
        }
    }

    private void OnClickBuyButton()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.TapButton);

        MonoService<UnityIap>.Instance.Buy(Data.key, OnPurchaseSuccess, OnPurchaseFailure);
    }
    
    protected virtual void OnPurchaseSuccess()
    {
        if (Data.productType == ProductType.NonConsumable)
        {
            // Ownership is stored before the button refresh so that UpdateBuyButtonState sees the
            // pack as owned and locks it.
            PrefData.SetOwnedPack(Data.key);
            UpdateBuyButtonState();
        }

        // Lets the manager hide entry buttons of packs that are no longer available after this
        // purchase.
        PageManager.Instance.ZonePage.SpecialPackManager.UpdateAvaiablePacksButton();
        NotifyPage.Instance.ShowNotify("Successfully");
    }

    protected virtual void OnPurchaseFailure()
    {

    }
    #endregion
}
