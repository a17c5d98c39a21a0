/*
 * Wraps one UI page whose first child holds the content that is shown and hidden. Awake registers
 * the page with the UI manager under m_Page, hides the content and collects its buttons. Show and
 * Hide switch the content and, when an Animator exists, fire the TransitionIn or TransitionOut
 * trigger. Buttons stay non-interactable until TransitionInComplete runs, and animated content is
 * deactivated only in TransitionOutComplete, so the end of each animation has to call these.
 * IsInTransition reports the flags these methods set.
 */
using UnityEngine;

//------------------------------------------------------------------------------------
// cPage
//------------------------------------------------------------------------------------
public class cPage : MonoBehaviour
{
    /// <summary>
    /// Values run from 0 in declaration order, so inserting or reordering members changes the
    /// numbers behind every later member, including serialized m_Page fields.
    /// </summary>
    public enum ePage
    {
        TITLE_SCREEN = 0,
        RESULTS_SCREEN_SUCCESS,
        RESULTS_SCREEN_FAILED,
        SHOW_ADS,
        LOCKER_SCREEN,
        FREE_GIFT_SCREEN,
        RATE_ME_SCREEN,
        ALLOW_NOTIFICATIONS_SCREEN,
        GAME_TEXT,
        CHARACTER_SELECT,
        SETTINGS_SCREEN,
        CREDITS_SCREEN,
        FF_MESSAGE_SCREEN,
        CONTINUE_WITH_VIDEO,
        TUTORIAL_MOVE,
        SHARE_CHARACTER_UNLOCK,
        TUTORIAL_KICK,
        TUTORIAL_LOCKERS,
        PITCH_SELECT,
        PITCH_UNLOCKED,
        VIDEO_LOADING,
    }

    //------------------------------------------------------------------------------------
    // Public Vars
    //------------------------------------------------------------------------------------
    public ePage m_Page;    // A unique ID for this page.


    //------------------------------------------------------------------------------------
    // Private Vars
    //------------------------------------------------------------------------------------
    GameObject m_PageObject = null;
    Animator m_Animator = null;
    bool m_bIsTransitioningIN = false;
    bool m_bIsTransitioningOUT = false;

    /// <summary>
    /// Counts each Show that gets past its early return.
    /// </summary>
    int m_nShownCount = 0;

    cButton[] m_Buttons;



    //------------------------------------------------------------------------------------
    //     Public Func
    //------------------------------------------------------------------------------------
    void Awake()
    {
        // With no master manager the page is neither registered nor set up, and m_PageObject stays
        // null.
        if(cMasterManager.GetInstance() == null)
        {
            return;
        }

        cMasterManager.GetInstance().m_UIMAnager.RegisterPage(m_Page, this);

        // the uielement that gets enabled and disabled.
        m_PageObject = this.transform.GetChild(0).gameObject;

        // animator.
        m_Animator = GetComponent<Animator>();
        if(m_Animator)
        {
            // Kept disabled until a transition is needed; TransitionOutComplete disables it again.
            m_Animator.enabled = false;
        }

        // Includes inactive children, since the content is deactivated just after.
        m_Buttons = GetComponentsInChildren<cButton> (true);
        m_PageObject.SetActive(false);
    }

    //------------------------------------------------------------------------------------
    public void Show()
    {
        // Does nothing when already visible, unless a transition out is running, in which case the
        // page transitions back in.
        if (m_PageObject.activeSelf && !m_bIsTransitioningOUT )
        {
            return;
        }

        m_PageObject.SetActive(true);

        // disable buttons during transition.
        for (int i = 0; i < m_Buttons.Length; ++i)
        {
            // Buttons stay disabled until the animation calls TransitionInComplete. A page with no
            // Animator has no transition and re-enables them straight away below.
            m_Buttons[i].SetInteractable(false);
        }

        if (m_Animator)
        {
            m_Animator.enabled = true;
            m_Animator.SetTrigger("TransitionIn");
            m_bIsTransitioningIN = true;
            m_bIsTransitioningOUT = false;
        }
        else
        {
            // no animator to transition in so just enable the buttons.
            TransitionInComplete();
        }

        m_nShownCount++;

        // Multi-touch is on only while the GAME_TEXT page is shown; showing any other page turns
        // it off.
        if (m_Page == ePage.GAME_TEXT)
            Input.multiTouchEnabled = true;
        else
            Input.multiTouchEnabled = false;
    }

    //------------------------------------------------------------------------------------
    public void Hide()
    {
        // Does nothing when already hidden. Animated content stays active until
        // TransitionOutComplete runs.
        if (m_PageObject.activeSelf == false)
        {
            return;
        }

        // disable buttons during transition.
        for (int i=0; i<m_Buttons.Length; ++i)
        {
            m_Buttons[i].SetInteractable(false);
        }

        if (m_Animator)
        {
            m_Animator.enabled = true;
            m_Animator.SetTrigger("TransitionOut");
            m_bIsTransitioningOUT = true;
        }
        else
        {
            // no animator to transition out so just hide.
            m_PageObject.SetActive(false);
        }

        // Clears the in-flag so IsInTransition does not report a transition in that Hide has cut
        // short.
        m_bIsTransitioningIN = false;
    }

    //------------------------------------------------------------------------------------
    public void TransitionInComplete()
    {
        m_bIsTransitioningIN = false;

        // enable buttons.
        if(m_Buttons != null)
        {
            for (int i = 0; i < m_Buttons.Length; ++i)
            {
                if (m_Buttons[i] != null)
                {
                    m_Buttons[i].SetInteractable(true);
                }
            }
        }
    }

    //------------------------------------------------------------------------------------
    public void TransitionOutComplete()
    {
        if (m_Animator)
        {
            m_Animator.enabled = false;
        }
        m_bIsTransitioningOUT = false;

        // Side effects that run after the page has left: interstitials for character select and
        // settings, and the ads page records when it closed.
        switch (m_Page)
        {
            case ePage.CHARACTER_SELECT:
                cMasterManager.GetInstance().m_CharacterManager.ShowInterstitalOnExitCharacterSelectScreen();
                break;

            case ePage.SETTINGS_SCREEN:
                AdFrameworkManager.GetInstance().ShowInterstitial("Settings");
                break;
            
            case ePage.SHOW_ADS:
                cMasterManager.GetInstance().m_GameManager.SetAdsPageClosedTime();
                break;
        }

        // The null check covers a page whose Awake returned early.
        if (m_PageObject)
        {
            m_PageObject.SetActive(false);
        }
    }

    //------------------------------------------------------------------------------------
    public bool IsInTransition()
    {
        return m_bIsTransitioningIN || m_bIsTransitioningOUT;
    }

    //------------------------------------------------------------------------------------
    public bool IsPageActive()
    {
        if (m_PageObject)
        {
            return m_PageObject.activeSelf;
        }

        return false;
    }

    //------------------------------------------------------------------------------------
    public int GetShownCount()
    {
        return m_nShownCount;
    }

    //------------------------------------------------------------------------------------
    public Animator GetAnimator()
    {
        return m_Animator;
    }
}
