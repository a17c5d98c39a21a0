/*
 * Holds the game's current screen state and turns each state change into UI page calls on the UI
 * manager reached through cMasterManager. StartState records the new state and shows its page,
 * hiding the title page only when the game starts. Entering the mid-game ads state first saves the
 * state it interrupts, which ContinueGameAfterAdsPopupMidGame restores without touching any page.
 * Two other values here are read elsewhere: the rate-me flag, which cRateMeManager reads and
 * clears, and the ads-page-closed time, which cMasterManager.ShouldShowAdverts compares with the
 * ad block time.
 */
using UnityEngine;

//------------------------------------------------------------------------------------
// cGameManager
//------------------------------------------------------------------------------------
public class cGameManager : MonoBehaviour
{
    /// <summary>
    /// Some states share one page: both ads states show SHOW_ADS and both locker states show
    /// LOCKER_SCREEN, so only m_State tells where such a page was opened from.
    /// </summary>
    public enum eState
    {
        TITLE_SCREEN_MENU = 0,
        TITLE_SCREEN_GAME_START,
        SHOWING_ADS,
        SHOWING_ADS_MID_GAME,
        CHARACTER_SELECT_DISPLAY,
        PITCH_SELECT_DISPLAY,
        FREE_GIFT_DISPLAY,
        LOCKER_SCREEN_DISPLAY_TITLE_SCREEN,
        LOCKER_SCREEN_DISPLAY_MID_GAME,
        RATE_ME_SCREEN,
        RESULTS_SCREEN_SUCCESS,
        RESULTS_SCREEN_FAILED,
    }

    //------------------------------------------------------------------------------------
    // Public Vars
    //------------------------------------------------------------------------------------
    public eState m_State;

    // Time.time when the ads page last finished closing; below zero until it has.
    public float m_fAdsPageClosedTime = -1.0f;

    //------------------------------------------------------------------------------------
    // Private Vars
    //------------------------------------------------------------------------------------
    eState m_StateBeforeAdsPopup;
    /// <summary>
    /// Set through SetHasShownRateMeLastRound; cRateMeManager.CanShowRateMePopup resets it to false
    /// when it finds it true.
    /// </summary>
    bool m_bHasShownRateMeLastRound = false;

    //------------------------------------------------------------------------------------
    //     Public Func
    //------------------------------------------------------------------------------------
    void Start()
    {
        // Unity runs every Awake in the scene before any Start, so by now cMasterManager.Awake has
        // set the instance and the UI manager reference that StartState uses.
        StartState(eState.TITLE_SCREEN_MENU);
    }

    //------------------------------------------------------------------------------------
    public void StartState(eState state)
    {
        if (state == eState.SHOWING_ADS_MID_GAME)
        {
            // Saved before m_State is overwritten below; for example, entering the mid-game ads
            // state from RESULTS_SCREEN_FAILED saves RESULTS_SCREEN_FAILED.
            m_StateBeforeAdsPopup = m_State;
        }
        m_State = state;

        cUIManager l_UIManager = cMasterManager.GetInstance().m_UIMAnager;
        // Each case only shows the page for the new state; apart from the title page at game
        // start, nothing here hides the page being left.
        switch (state)
        {
            case eState.TITLE_SCREEN_MENU:
                l_UIManager.ShowPage(cPage.ePage.TITLE_SCREEN);
                break;

            case eState.TITLE_SCREEN_GAME_START:
                l_UIManager.HidePage(cPage.ePage.TITLE_SCREEN);
                l_UIManager.ShowPage(cPage.ePage.GAME_TEXT);
                break;

            case eState.SHOWING_ADS:
            case eState.SHOWING_ADS_MID_GAME:
                l_UIManager.ShowPage(cPage.ePage.SHOW_ADS);
                break;

            case eState.CHARACTER_SELECT_DISPLAY:
                l_UIManager.ShowPage(cPage.ePage.CHARACTER_SELECT);
                break;

            case eState.PITCH_SELECT_DISPLAY:
                l_UIManager.ShowPage(cPage.ePage.PITCH_SELECT);
                break;

            case eState.FREE_GIFT_DISPLAY:
                l_UIManager.ShowPage(cPage.ePage.FREE_GIFT_SCREEN);
                break;

            case eState.LOCKER_SCREEN_DISPLAY_TITLE_SCREEN:
            case eState.LOCKER_SCREEN_DISPLAY_MID_GAME:
                l_UIManager.ShowPage(cPage.ePage.LOCKER_SCREEN);
                break;

            case eState.RATE_ME_SCREEN:
                l_UIManager.ShowPage(cPage.ePage.RATE_ME_SCREEN);
                break;

            case eState.RESULTS_SCREEN_SUCCESS:
                l_UIManager.ShowPage(cPage.ePage.RESULTS_SCREEN_SUCCESS);
                break;

            case eState.RESULTS_SCREEN_FAILED:
                l_UIManager.ShowPage(cPage.ePage.RESULTS_SCREEN_FAILED);
                break;
        }
    }

    //------------------------------------------------------------------------------------
    public void ContinueGameAfterAdsPopupMidGame()
    {
        // The run goes on in the state it had when the popup opened.
        m_State = m_StateBeforeAdsPopup;
    }

    //------------------------------------------------------------------------------------
    public void SetHasShownRateMeLastRound(bool bShown)
    {
        m_bHasShownRateMeLastRound = bShown;
    }

    //------------------------------------------------------------------------------------
    public bool HasShownRateMeLastRound()
    {
        return m_bHasShownRateMeLastRound;
    }

    //------------------------------------------------------------------------------------
    public void SetAdsPageClosedTime()
    {
        // Time.time is seconds since the game started, so any value stored here is zero or more
        // and ends the below-zero case in ShouldShowAdverts.
        m_fAdsPageClosedTime = Time.time;
    }
}
