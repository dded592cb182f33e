using System;
using System.Globalization;
using Store;
using Sydelio.Common;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases: local prices and purchases go through the store's billing service.
/// </summary>
public class UnityIap : MonoService<UnityIap>
{
    /// <summary>
    /// The store's local price of the product, or the given price, symbol and currency when the
    /// store does not know it.
    /// </summary>
    public ProductMetadata GetLocalPrice(string key, decimal price, string symbol, string iso)
    {
        var meta = BillingService.GetProductMetadata(key);
        return meta ?? new ProductMetadata(symbol + price.ToString(CultureInfo.InvariantCulture), key, key, iso, price);
    }

    /// <summary>
    /// onSuccess runs once the purchase is paid, onFailure otherwise.
    /// </summary>
    public void Buy(string key, Action onSuccess, Action onFailure)
    {
        BillingService.Purchase(key, paid =>
        {
            if (paid) onSuccess();
            else onFailure();
        });
    }
}
