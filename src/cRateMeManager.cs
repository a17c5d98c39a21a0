/*
 * Decides whether the rate-me popup may show and stores the player's answer in PlayerPrefs. Rating
 * blocks the popup for good and opens m_StoreURL; a later answer is stored but blocks nothing, so
 * only the every-other-round rule, kept with cGameManager's flag, limits it.
 */
using UnityEngine;

//------------------------------------------------------------------------------------
// cRateMeManager
//------------------------------------------------------------------------------------
public class cRateMeManager : MonoBehaviour
{
    //------------------------------------------------------------------------------------
    // Public Vars
    //------------------------------------------------------------------------------------
    public string m_StoreURL = string.Empty;    // the game's page in the app store.

    //------------------------------------------------------------------------------------
    // Private Vars
    //------------------------------------------------------------------------------------
    const string RATE_ME_RESPONSE_KEY = "RateMeResponse";
    /// <summary>
    /// 0, the default when the key is missing, means never answered; CanShowRateMePopup treats
    /// RESPONSE_LATER the same as 0.
    /// </summary>
    const int RESPONSE_RATED = 1;
    const int RESPONSE_LATER = 2;

    //------------------------------------------------------------------------------------
    //     Public Func
    //------------------------------------------------------------------------------------
    public bool CanShowRateMePopup()
    {
        // Never again once rated.
        if (PlayerPrefs.GetInt(RATE_ME_RESPONSE_KEY, 0) == RESPONSE_RATED)
        {
            return false;
        }

        // Not the round after it was shown; the round after that it may show again.
        cGameManager l_GameManager = cMasterManager.GetInstance().m_GameManager;
        if (l_GameManager.HasShownRateMeLastRound())
        {
            // Clearing here makes the check use up the flag: after a showing, two calls in the
            // next round return false and then true.
            l_GameManager.SetHasShownRateMeLastRound(false);
            return false;
        }
        // This method never sets the flag to true; it only reads and clears it.
        return true;
    }

    //------------------------------------------------------------------------------------
    public void PlayerResponse_DoRateMe()
    {
        PlayerPrefs.SetInt(RATE_ME_RESPONSE_KEY, RESPONSE_RATED);
        Application.OpenURL(m_StoreURL);
    }

    //------------------------------------------------------------------------------------
    public void PlayerResponse_DontRateMe()
    {
        PlayerPrefs.SetInt(RATE_ME_RESPONSE_KEY, RESPONSE_LATER);
    }
}
