// Stand-in for the platform billing service behind the game's UnityIap (the Google Play / App Store
// billing that Unity IAP talks to). It knows no product prices and answers every purchase unpaid.
// Only a test's own call (ApproveNextPurchase, visible to the test assembly alone) makes it approve
// the next purchase.
using System;
using System.Runtime.CompilerServices;
using UnityEngine.Purchasing;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace Store
{
    public static class BillingService
    {
        private static bool approveNext;

        static BillingService()
        {
            UnityEngine.Engine.Resetting += () => approveNext = false;
        }

        /// <summary>The store's local price of a product; null for a product it does not know.</summary>
        public static ProductMetadata GetProductMetadata(string productId)
        {
            return null;
        }

        /// <summary>Asks the player to pay; the result says whether the purchase was paid.</summary>
        public static void Purchase(string productId, Action<bool> onResult)
        {
            bool paid = approveNext;
            approveNext = false;
            onResult(paid);
        }

        internal static void ApproveNextPurchase()
        {
            approveNext = true;
        }
    }
}
