// Stand-in for Unity IAP's product types (UnityEngine.Purchasing): the kind of product and the
// localized price a store reports for it.
namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }
        public decimal localizedPrice { get; private set; }

        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString;
            this.localizedPrice = localizedPrice;
        }
    }
}
