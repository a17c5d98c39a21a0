// Stand-in for the store SDK and the device's billing (neither is here): balances are kept in
// memory; a purchase with money goes to billing, which answers on the next frame. Billing answers
// unpaid (cancelled) unless a test's own call sets BillingAnswersPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
    public static class StoreInventory
    {
        internal static Dictionary<string, int> ms_Balances = new Dictionary<string, int>();

        public static int GetItemBalance(string itemId)
        {
            int l_nBalance;
            return ms_Balances.TryGetValue(itemId, out l_nBalance) ? l_nBalance : 0;
        }

        public static void GiveItem(string itemId, int amount)
        {
            ms_Balances[itemId] = GetItemBalance(itemId) + amount;
        }

        // onAnswer gets true when billing took the payment and the item was given.
        public static void BuyItem(string itemId, Action<bool> onAnswer)
        {
            Console.WriteLine("[Billing] purchase " + itemId);
            EngineHost.ms_NextFrame.Enqueue(() =>
            {
                bool l_bPaid = SoomlaStore.BillingAnswersPaid;
                Console.WriteLine("[Billing] " + itemId + (l_bPaid ? " paid" : " cancelled"));
                if (l_bPaid)
                {
                    SoomlaStore.ms_Paid.Add(itemId);
                    GiveItem(itemId, 1);
                }
                onAnswer(l_bPaid);
            });
        }
    }

    public static class SoomlaStore
    {
        // What the billing account has paid for, which a restore gives back.
        internal static HashSet<string> ms_Paid = new HashSet<string>();

        public static bool BillingAnswersPaid { get; set; }

        public static void RefreshInventory()
        {
            Console.WriteLine("[Store] refresh inventory");
        }

        public static void RestoreTransactions()
        {
            Console.WriteLine("[Billing] restore: " + ms_Paid.Count + " purchase(s)");
            foreach (string itemId in ms_Paid)
            {
                if (StoreInventory.GetItemBalance(itemId) == 0)
                {
                    StoreInventory.GiveItem(itemId, 1);
                }
            }
        }
    }
}
