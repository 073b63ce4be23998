// Stand-in for the platform billing store: it lists products with prices and answers every purchase unpaid; only a test may make it answer paid or mark a product bought.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        // The store's catalog: product id -> localized price.
        static readonly Dictionary<string, string> ms_prices = new Dictionary<string, string>
        {
            { "event_package_1", "$1.99" },
            { "event_package_2", "$4.99" },
            { "remove_ads", "$2.99" },
        };

        static readonly List<string> ms_bought = new List<string>();
        static bool ms_paidForTest;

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

        // The purchase's receipt, or null when it was not paid: unless a test set it paid, it is
        // cancelled and nothing is charged.
        public static string Purchase(string productId)
        {
            if (false == ms_paidForTest)
            {
                EngineHost.Print("billing", "purchase cancelled: " + productId + " (stand-in store, unpaid)");
                return null;
            }
            SetBoughtForTest(productId);
            string receipt = productId + "." + Guid.NewGuid().ToString("N");
            EngineHost.Print("billing", "purchase paid: " + productId + " receipt " + receipt);
            return receipt;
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

        // For tests only: the next purchases are paid (or unpaid again).
        public static void SetPaidForTest(bool paid)
        {
            ms_paidForTest = paid;
        }
    }
}
