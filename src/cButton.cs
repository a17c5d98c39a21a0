/*
 * Dispatches UI button presses: each instance is set in the inspector to one eButton value, and
 * ButtonPressed switches on it to drive the shared managers reached through the cMasterManager
 * singleton. Most actions start a cGameManager state and then hide the page the button sat on.
 * Instances flagged to respond to the back button register with the back-button manager while
 * enabled and deregister when disabled. That manager calls BackButtonPressed, which replays the
 * same press as a tap. SetInteractable lazily caches the sibling Button component.
 */
using UnityEngine;
using UnityEngine.UI;
using ElneRex.UI;
using ElneRex.FFSocial;
using ElneRex.RemoteData;

public class cButton : MonoBehaviour, IUIBackButtonListener{

    /// <summary>
    /// The action a press performs. COUNT sits last, so its value equals the number of members
    /// before it (34); it has no case in ButtonPressed.
    /// </summary>
    public enum eButton {
        RESULTS_CONTINUE,
        RESULTS_RESTART,
        CLOSE_ADS,
        FIRST_PERSON_MODE,
        FREE_GIFT_ENTER,
        FREE_GIFT_LEAVE,
        CHARACTER_SELECT_ENTER,
        CHARACTER_SELECT_LEAVE,
        SETTINGS_SCREEN_ENTER,
        SETTINGS_SCREEN_LEAVE,
        TOGGLE_REPLAY_KIT,
        TOGGLE_SOUND_AND_SFX,
        CREDITS_SCREEN_ENTER,
        CREDITS_SCREEN_LEAVE,
        RESTORE_PURCHASES,
        NATIVE_SERVICE_LOGIN,
        LOCKER_SCREEN_ENTER,
        LOCKER_SCREEN_LEAVE,
        SHARE,
        SHOW_LEADERBOARDS,
        RATE_ME_SCREEN_OK,
        RATE_ME_SCREEN_LATER,
        ALLOW_NOTIFICATIONS_OK,
        ALLOW_NOTIFICATIONS_LATER,
        FF_MESSAGE_OK,
        FF_MESSAGE_CLOSE,
        FB_LIKE_BUTTON,
        CONTINUE_WATCHING_VIDEO_OK,
        CONTINUE_WATCHING_VIDEO_NO,
        SHARE_CHARACTER_SHARE,
        SHARE_CHARACTER_LEAVE,
        PITCH_SELECT_ENTER,
        PITCH_SELECT_LEAVE,
        VIEW_ACHIEVEMENTS,
        COUNT
    }

    public eButton m_Button;
    /// <summary>
    /// Gates both back-button paths. When false, the component never registers and
    /// BackButtonPressed does nothing. Changing it while the object is enabled leaves registration
    /// out of step, because DeregisterBackButton checks the same flag.
    /// </summary>
    public bool m_RespondToBackButton = false;
    
	/// <summary>
	/// Filled on the first SetInteractable call and reused afterwards.
	/// </summary>
	private Button m_ButtonComponent;
    

    /// <summary>
    /// Tying registration to enable and disable keeps hidden buttons out of the back-button
    /// listener set.
    /// </summary>
    void OnEnable() {
        RegisterBackButton();
    }

    void OnDisable() {
        DeregisterBackButton();
    }

    public void RegisterBackButton() {
        // When the manager is absent, registration is silently skipped rather than failing.
        if(m_RespondToBackButton && cMasterManager.GetInstance().m_BackButtonManager != null) {
            cMasterManager.GetInstance().m_BackButtonManager.RegisterBackButton(this);
        }
    }

    public void DeregisterBackButton() {
        if (m_RespondToBackButton && cMasterManager.GetInstance().m_BackButtonManager != null) {
            cMasterManager.GetInstance().m_BackButtonManager.DeRegisterBackButton(this);
        }
    }

    public bool BackButtonPressed() {
        // Returns true only when the press was acted on. A false result tells the caller this
        // button ignored the back press, either because the flag is off or because its own
        // GameObject is inactive.
        if(m_RespondToBackButton && gameObject.activeSelf) {
            ButtonPressed();
            return true;
        }
        return false;
    }
    

    public void SetInteractable(bool bInteractable) {
        // Requires a Button component on the same GameObject; the lookup happens once and is
        // cached.
        if (m_ButtonComponent == null) {
            m_ButtonComponent = GetComponent<Button>();
        }
       
        m_ButtonComponent.interactable = bInteractable;
    }

    public void ButtonPressed() {
        // The sound and the input reset run before the switch, so they still happen for cases that
        // return early or do nothing.
        cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.BUTTON_PRESS);
        
        cMasterManager.GetInstance().m_InputManager.ResetInput();

        switch (m_Button) {
            case eButton.RESULTS_CONTINUE:
                break;
            case eButton.RESULTS_RESTART:
                // A pending character purchase blocks the restart. By this point the press sound
                // has already played.
                if(cMasterManager.GetInstance().m_CharacterManager.IsWaitingForPurchaseToComplete()) {
                    return;
                }
                // Counts the retry, then resets the "StageComplete" interstitial counter before
                // moving on.
                cMasterManager.GetInstance().m_PlayerSave.IncreaseRunStat(cSaveDataComponent_Player.eStats.RETRIES, 1);
                AdFrameworkInterface.GetInstance().ResetInterstitialShownCounter("StageComplete", true);

                // The rate-me popup takes priority; its OK and LATER buttons later continue to
                // SHOWING_ADS, the same state this else branch reaches directly.
                if (cMasterManager.GetInstance().m_RateMeManager.CanShowRateMePopup()) {
                    cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.RATE_ME_SCREEN);
                } else {
                    cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.SHOWING_ADS);
                }
                
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.RESULTS_SCREEN_FAILED);
                break;
            case eButton.CLOSE_ADS:
                // Acts only when the ad framework reports itself inactive; otherwise the press has
                // no effect beyond the sound.
                if(AdFrameworkInterface.GetInstance().IsActive() == false) {
                    cMasterManager.GetInstance().m_AnalyticsManager.LogAdvertRemovalScreen(cAnalyticsManager.eAdvertRemoval.Enable);

                    // A mid-game ads popup resumes the run, and any other state returns to the
                    // title menu. Both paths hide SHOW_ADS, then show the "Retry" interstitial.
                    if (cMasterManager.GetInstance().m_GameManager.m_State == cGameManager.eState.SHOWING_ADS_MID_GAME) {
                        cMasterManager.GetInstance().m_GameManager.ContinueGameAfterAdsPopupMidGame();
                        cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.SHOW_ADS);
                    } else {
                        cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
                        cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.SHOW_ADS);
                    }
                    AdFrameworkManager.GetInstance().ShowInterstitial("Retry");
                }
                break;
            case eButton.FIRST_PERSON_MODE:
                cMasterManager.GetInstance().m_CameraManager.ToggleFirstPersonMode();
                break;
            case eButton.FREE_GIFT_ENTER:
                cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.FREE_GIFT_DISPLAY);
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.TITLE_SCREEN);
                break;

            case eButton.FREE_GIFT_LEAVE:
                // A balance of 3 or more "currency_keys" sends the player to the locker screen
                // without hiding FREE_GIFT_SCREEN here. For example, 3 keys goes to the locker
                // screen, while 2 keys goes to the title menu and hides the gift page.
                if (cMasterManager.GetInstance().m_StoreManager.GetItemBalance("currency_keys") >= 3) {
                    cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.LOCKER_SCREEN_DISPLAY_TITLE_SCREEN);
                } else {
                    cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
                    cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.FREE_GIFT_SCREEN);
                }
                break;

            case eButton.CHARACTER_SELECT_ENTER:
                cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.CHARACTER_SELECT_DISPLAY);
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.TITLE_SCREEN);
                break;

            case eButton.CHARACTER_SELECT_LEAVE:
                // As with restart, leaving is refused while a character purchase is pending, so
                // the player stays on the select screen.
                if (cMasterManager.GetInstance().m_CharacterManager.IsWaitingForPurchaseToComplete()) {
                    return;
                }
                // The model is refreshed before returning to the title, so the title screen shows
                // the current selection.
                cMasterManager.GetInstance().m_CharacterManager.UpdateCharacterModel();
                cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.CHARACTER_SELECT);
                break;

            case eButton.PITCH_SELECT_ENTER:
                cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.PITCH_SELECT_DISPLAY);
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.TITLE_SCREEN);
                break;

            case eButton.PITCH_SELECT_LEAVE:
                // Refreshes the pitch model before the state change, mirroring the
                // character-select exit.
                cMasterManager.GetInstance().m_PitchManager.UpdatePitchModel();
                cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.PITCH_SELECT);
                break;

            case eButton.SETTINGS_SCREEN_ENTER:
                // Settings and credits only show or hide a page without starting a state, so they
                // layer over whatever state is running.
                cMasterManager.GetInstance().m_UIMAnager.ShowPage(cPage.ePage.SETTINGS_SCREEN);
                break;

            case eButton.SETTINGS_SCREEN_LEAVE:
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.SETTINGS_SCREEN);
                break;

            case eButton.TOGGLE_REPLAY_KIT:
                // Does nothing where replay recording is unavailable. When the stored setting is
                // currently on and a recording is running, the recording is stopped before the
                // setting is flipped off.
                if(ElneRex.FatApp.GetInstance().IsReplayKitAvailable()) {
                    bool hasEnabledReplayKit = cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_ENABLED_REPLAYKIT);
                    if(hasEnabledReplayKit && ElneRex.FatApp.GetInstance().IsReplayKitRecording()) {
                        ElneRex.FatApp.GetInstance().ReplayKitStopRecording();
                    }
                    cMasterManager.GetInstance().m_PlayerSave.GetSaveData().SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_ENABLED_REPLAYKIT, !hasEnabledReplayKit);
                }
                break;

            case eButton.TOGGLE_SOUND_AND_SFX:
                // One stored flag drives both music and sounds, and the old value is what gets
                // passed to the audio toggles. Example: if the flag was true (muted), it is stored
                // as false, and both toggles receive true, turning audio back on.
                bool hasDisabledMusic = cMasterManager.GetInstance().m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_MUSIC);
                cMasterManager.GetInstance().m_PlayerSave.GetSaveData().SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_DISBLED_MUSIC, !hasDisabledMusic);
                cAudioManager.GetInstance().ToggleMusicGlobal(hasDisabledMusic);
                cAudioManager.GetInstance().ToggleSoundsGlobal(hasDisabledMusic);
                break;

            case eButton.CREDITS_SCREEN_ENTER:
                cMasterManager.GetInstance().m_UIMAnager.ShowPage(cPage.ePage.CREDITS_SCREEN);
                break;

            case eButton.CREDITS_SCREEN_LEAVE:
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.CREDITS_SCREEN);
                break;

            case eButton.RESTORE_PURCHASES:
                cMasterManager.GetInstance().m_StoreManager.RestorePurchases();
                break;

            case eButton.NATIVE_SERVICE_LOGIN:
                // On Android this button toggles between logging in and logging out. Elsewhere it
                // authenticates when logged out and not busy, and shows achievements when logged
                // in. It does nothing while busy and logged out.
                if(Application.platform == RuntimePlatform.Android) {
                    if (cNativeSocial.Agent.IsLoggedIn() == true) {
                        cNativeSocial.Agent.DoLogOutButtonAction();
                    } else {
                        cNativeSocial.Agent.DoLogInButtonAction();
                    }
                } else {
                    if (cNativeSocial.Agent.IsLoggedIn() == false && cNativeSocial.Agent.IsBusy() == false) {
                        cGameCenterManager.GetInstance().Authenticate();
                    } else if (cNativeSocial.Agent.IsLoggedIn() == true) {
                        cNativeSocial.Agent.ShowAchievements();
                    }
                }
                break;

            case eButton.VIEW_ACHIEVEMENTS:
                // Differs from NATIVE_SERVICE_LOGIN only on Android. There a logged-in player sees
                // achievements instead of being logged out.
                if (Application.platform == RuntimePlatform.Android) {
                    if (cNativeSocial.Agent.IsLoggedIn() == true) {
                        cNativeSocial.Agent.ShowAchievements();
                    } else {
                        cNativeSocial.Agent.DoLogInButtonAction();
                    }
                } else {
                    if (cNativeSocial.Agent.IsLoggedIn() == false && cNativeSocial.Agent.IsBusy() == false) {
                        cGameCenterManager.GetInstance().Authenticate();
                    } else if (cNativeSocial.Agent.IsLoggedIn() == true) {
                        cNativeSocial.Agent.ShowAchievements();
                    }
                }
                break;

            case eButton.LOCKER_SCREEN_ENTER:
                break;

            case eButton.LOCKER_SCREEN_LEAVE:
                // The locker screen returns to the results screen when it was opened mid-game and
                // to the title menu otherwise. LOCKER_SCREEN is hidden in both cases.
                if(cMasterManager.GetInstance().m_GameManager.m_State == cGameManager.eState.LOCKER_SCREEN_DISPLAY_MID_GAME) {
                    cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.RESULTS_SCREEN_SUCCESS);
                } else {
                    cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
                }
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.LOCKER_SCREEN);
                break;

            case eButton.SHOW_LEADERBOARDS:
                // "Main" is the leaderboard identifier passed to the native social agent.
                cNativeSocial.Agent.ShowLeaderboard("Main");
                break;

            case eButton.ALLOW_NOTIFICATIONS_LATER:
                // Both notification answers lead to the title menu. The only difference between
                // them is which response is reported to the notification manager.
                cMasterManager.GetInstance().m_NotificationManager.PlayerResponse_DenyNotifications();
                cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN);
                break;

            case eButton.ALLOW_NOTIFICATIONS_OK:
                cMasterManager.GetInstance().m_NotificationManager.PlayerResponse_AllowNotifications();
                cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN);
                break;

            case eButton.RATE_ME_SCREEN_LATER:
                // Marking rate-me as shown last round happens for both answers, before the
                // response is recorded and the flow continues to SHOWING_ADS.
                cMasterManager.GetInstance().m_GameManager.SetHasShownRateMeLastRound(true);
                cMasterManager.GetInstance().m_RateMeManager.PlayerResponse_DontRateMe();
                cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.SHOWING_ADS);
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.RATE_ME_SCREEN);
                break;

            case eButton.RATE_ME_SCREEN_OK:
                cMasterManager.GetInstance().m_GameManager.SetHasShownRateMeLastRound(true);
                cMasterManager.GetInstance().m_RateMeManager.PlayerResponse_DoRateMe();
                cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.SHOWING_ADS);
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.RATE_ME_SCREEN);
                break;

            case eButton.FF_MESSAGE_CLOSE:
                cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.FF_MESSAGE_SCREEN);
                break;

            case eButton.FF_MESSAGE_OK:
                string elneRexTitle = string.Empty;
                string elneRexText = string.Empty;
                string elneRexLink = string.Empty;
                // The title and text are fetched alongside the link. Only a non-empty link is
                // opened, and the title menu follows whether or not a link existed.
                cRemoteDataManager.GetInstance().GetFFMessageContents(out elneRexTitle, out elneRexText, out elneRexLink);

                if (string.IsNullOrEmpty(elneRexLink) == false) {
                    Application.OpenURL(elneRexLink);
                }

                cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.FF_MESSAGE_SCREEN);
                break;

            case eButton.FB_LIKE_BUTTON:
                // The setting is stored as soon as the button is pressed. Nothing here waits for
                // or checks what happens on the opened page.
                cMasterManager.GetInstance().m_PlayerSave.GetSaveData().SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_LIKED_FB_PAGE, true);
                Application.OpenURL("https://www.facebook.com/examplestudiopage");
                break;

            case eButton.CONTINUE_WATCHING_VIDEO_OK:
                break;

            case eButton.CONTINUE_WATCHING_VIDEO_NO:
                // Declining the video continue logs Stop_Run and ends the run on the failed
                // results screen.
                cMasterManager.GetInstance().m_AnalyticsManager.LogContinueRunScreen(cAnalyticsManager.eContinueRun.Stop_Run);
                cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.RESULTS_SCREEN_FAILED);
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.CONTINUE_WITH_VIDEO);
                break;

            case eButton.SHARE:
                // Both share buttons pass their own eButton value to the screenshot helper, which
                // must be a component on the UI camera's GameObject.
                cMasterManager.GetInstance().m_UIMAnager.m_UICamera.GetComponent<cScreenShotHelper>().TakeScreenshot(eButton.SHARE);
                break;

            case eButton.SHARE_CHARACTER_SHARE:
                cMasterManager.GetInstance().m_UIMAnager.m_UICamera.GetComponent<cScreenShotHelper>().TakeScreenshot(eButton.SHARE_CHARACTER_SHARE);
                break;

            case eButton.SHARE_CHARACTER_LEAVE:
                // The character model is refreshed first, then the current state picks one of
                // three exits. Mid-game locker goes to the results success screen.
                // RESULTS_SCREEN_FAILED keeps its state and the pages beneath. Any other state
                // returns to the title menu.
                bool shouldHideCharacterSelect = false;
                cMasterManager.GetInstance().m_CharacterManager.UpdateCharacterModel();

                if (cMasterManager.GetInstance().m_GameManager.m_State == cGameManager.eState.LOCKER_SCREEN_DISPLAY_MID_GAME) {
                    cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.RESULTS_SCREEN_SUCCESS);
                    shouldHideCharacterSelect = true;
                } else if (cMasterManager.GetInstance().m_GameManager.m_State == cGameManager.eState.RESULTS_SCREEN_FAILED) {
                    shouldHideCharacterSelect = false;
                } else {
                    cMasterManager.GetInstance().m_GameManager.StartState(cGameManager.eState.TITLE_SCREEN_MENU);
                    shouldHideCharacterSelect = true;
                }
                // SHARE_CHARACTER_UNLOCK is always hidden. CHARACTER_SELECT and LOCKER_SCREEN are
                // hidden too except in the failed-results case, so that screen stays intact behind
                // the closed share page.
                cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.SHARE_CHARACTER_UNLOCK);

                if (shouldHideCharacterSelect) {
                    cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.CHARACTER_SELECT);
                    cMasterManager.GetInstance().m_UIMAnager.HidePage(cPage.ePage.LOCKER_SCREEN);
                }
                break;
        }
    }
}
