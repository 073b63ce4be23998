// Stand-in for the platform billing store: it lists products with prices and answers every purchase unpaid; only a test may mark a product bought.
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
    public static class StoreStandIn
    {
        // The store's catalog: product id -> localized price.
        static readonly Dictionary<string, string> ms_prices = new Dictionary<string, string>
        {
            { "event_package_1", "$1.99" },
            { "event_package_2", "$4.99" },
            { "remove_ads", "$2.99" },
        };

        static readonly List<string> ms_bought = new List<string>();

        // Null for a product the store does not sell.
        public static string GetPrice(string productId)
        {
            string price;
            return ms_prices.TryGetValue(productId, out price) ? price : null;
        }

        public static bool IsBought(string productId)
        {
            return ms_bought.Contains(productId);
        }

        // Always unpaid: the purchase is cancelled and nothing is charged. Returns whether it was paid.
        public static bool Purchase(string productId)
        {
            EngineHost.Print("billing", "purchase cancelled: " + productId + " (stand-in store, unpaid)");
            return false;
        }

        // The products the account owns.
        public static List<string> Restore()
        {
            EngineHost.Print("billing", "restore: " + (ms_bought.Count == 0 ? "nothing bought" : string.Join(", ", ms_bought)));
            return new List<string>(ms_bought);
        }

        // For tests only: mark a product bought (or not).
        public static void SetBoughtForTest(string productId, bool bought = true)
        {
            ms_bought.Remove(productId);
            if (bought)
                ms_bought.Add(productId);
        }
    }
}
