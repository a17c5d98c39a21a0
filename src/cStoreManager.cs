/*
 * Keeps a list of store items set in the inspector and answers name and price lookups from it,
 * while balances, purchases and restores go to the Soomla store. Awake grants one unit of each
 * item without a price whose balance is zero, and FindItem is the shared lookup for the name and
 * cost methods.
 */
using UnityEngine;
using Soomla.Store;

//------------------------------------------------------------------------------------
// cStoreManager
//------------------------------------------------------------------------------------
public class cStoreManager : MonoBehaviour
{
    /// <summary>
    /// Serializable so Unity can show and save m_Items in the inspector.
    /// </summary>
    [System.Serializable]
    public class cStoreItem
    {
        public string m_ID;
        public string m_Name;
        public string m_Price;      // empty for a free good.
    }

    //------------------------------------------------------------------------------------
    // Public Vars
    //------------------------------------------------------------------------------------
    public cStoreItem[] m_Items;

    //------------------------------------------------------------------------------------
    //     Public Func
    //------------------------------------------------------------------------------------
    void Awake()
    {
        // A free good is given once, on the first start.
        for (int i = 0; i < m_Items.Length; ++i)
        {
            // The grant repeats on any start where the balance is back at 0, and a null price
            // counts as free just like an empty one.
            if (string.IsNullOrEmpty(m_Items[i].m_Price) && StoreInventory.GetItemBalance(m_Items[i].m_ID) == 0)
            {
                StoreInventory.GiveItem(m_Items[i].m_ID, 1);
            }
        }
    }

    //------------------------------------------------------------------------------------
    public int GetItemBalance(string itemID)
    {
        return StoreInventory.GetItemBalance(itemID);
    }

    //------------------------------------------------------------------------------------
    public string GetItemName(string itemID)
    {
        cStoreItem l_Item = FindItem(itemID);
        // An unknown id gives an empty name.
        return l_Item != null ? l_Item.m_Name : string.Empty;
    }

    //------------------------------------------------------------------------------------
    public string GetItemCost(string itemID, string fallbackCost)
    {
        cStoreItem l_Item = FindItem(itemID);
        // Example: an item priced "0.99" gives "0.99"; an unknown id, or one with an empty price,
        // gives fallbackCost.
        return l_Item != null && !string.IsNullOrEmpty(l_Item.m_Price) ? l_Item.m_Price : fallbackCost;
    }

    //------------------------------------------------------------------------------------
    public void PurchaseItem(string itemID, System.Action<bool> onAnswer)
    {
        // Paid with money through billing; onAnswer gets whether the item was bought.
        StoreInventory.BuyItem(itemID, onAnswer);
    }

    //------------------------------------------------------------------------------------
    public void RestorePurchases()
    {
        SoomlaStore.RestoreTransactions();
    }

    //------------------------------------------------------------------------------------
    //     Private
    //------------------------------------------------------------------------------------
    cStoreItem FindItem(string itemID)
    {
        // Array.Find returns the first match or null, so with duplicate ids the first entry wins.
        return System.Array.Find(m_Items, i => i.m_ID == itemID);
    }
}
