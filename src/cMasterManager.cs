/*
 * Gives every other component one static way to reach the game's managers: Awake stores this
 * instance and fetches each manager component from this same GameObject, and GetInstance hands
 * that instance out. ShouldShowAdverts combines the game manager's ads-page-closed time with the
 * ad plugin's interstitial block time.
 */
using UnityEngine;

//------------------------------------------------------------------------------------
// cMasterManager
//------------------------------------------------------------------------------------
public class cMasterManager : MonoBehaviour
{
    //------------------------------------------------------------------------------------
    // Public Vars
    //------------------------------------------------------------------------------------
    public cUIManager m_UIMAnager;
    public cGameManager m_GameManager;
    public cInputManager m_InputManager;
    public cBackButtonManager m_BackButtonManager;
    public cCharacterManager m_CharacterManager;
    public cStoreManager m_StoreManager;
    public cSaveDataComponent_Player m_PlayerSave;
    public cRateMeManager m_RateMeManager;
    public cNotificationManager m_NotificationManager;
    public cAnalyticsManager m_AnalyticsManager;
    public cCameraManager m_CameraManager;
    public cPitchManager m_PitchManager;

    //------------------------------------------------------------------------------------
    // Private Vars
    //------------------------------------------------------------------------------------
    static cMasterManager ms_Instance = null;

    //------------------------------------------------------------------------------------
    //     Public Func
    //------------------------------------------------------------------------------------
    void Awake()
    {
        // Each Awake overwrites the static, so with more than one cMasterManager the last to wake
        // is the one returned; since Unity does not fix the order of Awake calls across objects,
        // another component's Awake cannot count on this having run.
        ms_Instance = this;

        // Every manager sits on this object.
        m_UIMAnager = GetComponent<cUIManager>();
        // GetComponent returns null when the component is not on this GameObject, leaving that
        // field null.
        m_GameManager = GetComponent<cGameManager>();
        m_InputManager = GetComponent<cInputManager>();
        m_BackButtonManager = GetComponent<cBackButtonManager>();
        m_CharacterManager = GetComponent<cCharacterManager>();
        m_StoreManager = GetComponent<cStoreManager>();
        m_PlayerSave = GetComponent<cSaveDataComponent_Player>();
        m_RateMeManager = GetComponent<cRateMeManager>();
        m_NotificationManager = GetComponent<cNotificationManager>();
        m_AnalyticsManager = GetComponent<cAnalyticsManager>();
        m_CameraManager = GetComponent<cCameraManager>();
        m_PitchManager = GetComponent<cPitchManager>();
    }

    //------------------------------------------------------------------------------------
    public static cMasterManager GetInstance()
    {
        // Null until the first Awake has run.
        return ms_Instance;
    }

    //------------------------------------------------------------------------------------
    public bool ShouldShowAdverts()
    {
        // Interstitials are blocked for the ad plugin's block time (in seconds) after the ads page
        // closed; before it has ever closed nothing blocks them.
        if (m_GameManager.m_fAdsPageClosedTime < 0.0f)
        {
            return true;
        }
        // Worked example: the ads page closed at 100 s with a block time of 30 s; at 120 s, 20 >=
        // 30 is false and adverts are blocked, and from 130 s on they are allowed.
        return Time.time - m_GameManager.m_fAdsPageClosedTime >= AdFrameworkInterface.GetInstance().GetInterstitialBlockTime();
    }
}
