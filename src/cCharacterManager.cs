/*
 * Keeps the playable characters, which one is equipped, and the title screen's model of it. Start
 * restores the equipped character from PlayerPrefs, refreshes every unlock flag from the store's
 * item balances and builds the model. A purchase sets a waiting flag; the store's callback clears
 * it, recounts unlocks, updates the select screen that asked and opens the share page. Equipping
 * checks the store balance again and saves the ID.
 */
using UnityEngine;

//------------------------------------------------------------------------------------
// cCharacterManager
//------------------------------------------------------------------------------------
public class cCharacterManager : MonoBehaviour
{
    [System.Serializable]
    public class cCharacterItem
    {
        /// <summary>
        /// Matched against the store's item IDs, and saved under EquippedCharacter when the
        /// character is equipped.
        /// </summary>
        public string m_SoomlaID;
        public GameObject m_CharacterPrefab;
        public Color[] m_TeamColours;
        public Color m_SkinColour;
        public Color m_HairColour;
        // Scales the character's growth when it is nearest the centre of the select screen.
        public float m_CharacterSelectMultiplier = 1.0f;
        /// <summary>
        /// Not saved; Start and every successful purchase set it from the store balance.
        /// </summary>
        public bool m_Unlocked = false;
    }

    //------------------------------------------------------------------------------------
    // Public Vars
    //------------------------------------------------------------------------------------
    public cCharacterItem[] m_Characters;
    public cCharacterItem m_EquippedCharacter;
    public Transform m_CharacterModelParent;    // the title screen's model is made under this.

    //------------------------------------------------------------------------------------
    // Private Vars
    //------------------------------------------------------------------------------------
    const string EQUIPPED_CHARACTER_KEY = "EquippedCharacter";

    /// <summary>
    /// The current title-screen model, which each UpdateCharacterModel call destroys and replaces.
    /// </summary>
    GameObject m_CharacterModel = null;
    bool m_bWaitingForPurchase = false;
    bool m_bInCharacterScreen = false;
    /// <summary>
    /// The select screen that started the pending purchase; the store's callback updates it.
    /// </summary>
    cCharacterSelectScreen m_PurchaseScreen = null;

    //------------------------------------------------------------------------------------
    //     Public Func
    //------------------------------------------------------------------------------------
    void Start()
    {
        // The saved character, or the first one.
        m_EquippedCharacter = FindCharacter(PlayerPrefs.GetString(EQUIPPED_CHARACTER_KEY, string.Empty)) ?? m_Characters[0];
        // The first entry is the fallback when the saved ID matches no character. Unlock flags are
        // read from the store before the model is built.
        RecalculateNumUnlockedCharacters();
        UpdateCharacterModel();
    }

    //------------------------------------------------------------------------------------
    public void RecalculateNumUnlockedCharacters()
    {
        // A character is unlocked while the store holds it.
        for (int i = 0; i < m_Characters.Length; ++i)
        {
            // A balance of 1 or more unlocks the character and 0 locks it again, so after this
            // call each flag mirrors the store.
            m_Characters[i].m_Unlocked = cMasterManager.GetInstance().m_StoreManager.GetItemBalance(m_Characters[i].m_SoomlaID) > 0;
        }
    }

    //------------------------------------------------------------------------------------
    public void EnterCharacterScreen()
    {
        m_bInCharacterScreen = true;
    }

    //------------------------------------------------------------------------------------
    public void ShowInterstitalOnExitCharacterSelectScreen()
    {
        // One interstitial for each visit of the screen.
        if (m_bInCharacterScreen)
        {
            // Cleared before the ad is requested, so leaving the screen twice shows one
            // interstitial until EnterCharacterScreen is called again.
            m_bInCharacterScreen = false;
            AdFrameworkManager.GetInstance().ShowInterstitial("CharacterSelect");
        }
    }

    //------------------------------------------------------------------------------------
    public void PurchaseCharacter(string soomlaID, cCharacterSelectScreen screen)
    {
        // A second purchase while one is pending is ignored, not queued.
        if (m_bWaitingForPurchase)
        {
            return;
        }

        // The store answers later; until then leaving the screen or restarting is refused.
        m_bWaitingForPurchase = true;
        m_PurchaseScreen = screen;
        // The lambda keeps the ID, so the callback knows which character was bought.
        cMasterManager.GetInstance().m_StoreManager.PurchaseItem(soomlaID, bSuccess => OnPurchaseComplete(soomlaID, bSuccess));
    }

    //------------------------------------------------------------------------------------
    public bool IsWaitingForPurchaseToComplete()
    {
        return m_bWaitingForPurchase;
    }

    //------------------------------------------------------------------------------------
    public void EquipCharacter(string soomlaID)
    {
        cCharacterItem l_Character = FindCharacter(soomlaID);
        // Equipping needs both a known ID and a store balance above 0; otherwise the equipped
        // character and the saved key are left unchanged.
        if (l_Character == null || cMasterManager.GetInstance().m_StoreManager.GetItemBalance(soomlaID) <= 0)
        {
            Debug.Log("Character not owned, not equipped: " + soomlaID);
            return;
        }

        m_EquippedCharacter = l_Character;
        // Only the choice and its saved key change here; the title model is rebuilt only when
        // UpdateCharacterModel runs.
        PlayerPrefs.SetString(EQUIPPED_CHARACTER_KEY, soomlaID);
    }

    //------------------------------------------------------------------------------------
    public void UpdateCharacterModel()
    {
        // The title screen's model is remade from the equipped character.
        if (m_CharacterModel)
        {
            Destroy(m_CharacterModel);
        }

        m_CharacterModel = Instantiate(m_EquippedCharacter.m_CharacterPrefab);
        m_CharacterModel.transform.SetParent(m_CharacterModelParent, false);

        cCharacterColours l_CharacterColours = m_CharacterModel.GetComponent<cCharacterColours>();
        // A prefab without cCharacterColours or cCharacterNumbers keeps its own look; the two
        // components are applied independently.
        if (l_CharacterColours != null)
        {
            l_CharacterColours.UpdateColours(m_EquippedCharacter.m_TeamColours, m_EquippedCharacter.m_SkinColour, m_EquippedCharacter.m_HairColour);
        }

        cCharacterNumbers l_Numbers = m_CharacterModel.GetComponent<cCharacterNumbers>();
        if (l_Numbers)
        {
            l_Numbers.SetupMainCharacter(true);
        }
    }

    //------------------------------------------------------------------------------------
    //     Private
    //------------------------------------------------------------------------------------
    void OnPurchaseComplete(string soomlaID, bool bSuccess)
    {
        // The flag is cleared on failure too, so the player can try again after a cancelled
        // purchase.
        m_bWaitingForPurchase = false;
        if (!bSuccess)
        {
            Debug.Log("Character purchase cancelled: " + soomlaID);
            return;
        }

        RecalculateNumUnlockedCharacters();
        // The select screen that asked marks the character as owned before the share page is
        // shown.
        m_PurchaseScreen.RefreshElement(soomlaID, true);
        m_PurchaseScreen.OnCharacterUnlocked();
        cMasterManager.GetInstance().m_UIMAnager.ShowPage(cPage.ePage.SHARE_CHARACTER_UNLOCK);
    }

    //------------------------------------------------------------------------------------
    cCharacterItem FindCharacter(string soomlaID)
    {
        return System.Array.Find(m_Characters, c => c.m_SoomlaID == soomlaID);
    }
}
