/*
 * Checks page showing and hiding, the title-screen tap to play, each named menu button and the
 * back key, all through the Scene harness. Pages shown or hidden through the UI manager finish
 * their transition after one frame, and a page's buttons stay non-interactable until then. That is
 * why most steps are followed by a frame line before any state is read. Button clicks change the
 * game manager's state, which pages are active, saved prefs and the output log. Ad, analytics,
 * billing, URL and share calls all appear in that log as text lines that the tests search.
 */
using System.IO;
using System.Runtime.InteropServices;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PageTests
{
    [Fact]
    public void ShowKeepsTheButtonsOffUntilTheTransitionInEnds()
    {
        cUIManager l_UI = Scene.Start().m_UIMAnager;
        l_UI.ShowPage(cPage.ePage.SETTINGS_SCREEN);
        Button l_Leave = Scene.Find("SETTINGS_SCREEN_LEAVE").GetComponent<Button>();

        // Right after ShowPage the page is transitioning and its leave button is off. One frame
        // later the button is on, and the shown count is 1 for that page and 0 for a page never
        // shown.
        Assert.False(l_Leave.interactable);
        Assert.True(l_UI.IsTransitioning());
        Scene.Run("frame 1");
        Assert.True(l_Leave.interactable);
        Assert.False(l_UI.IsTransitioning());
        Assert.Equal(1, l_UI.GetPageShownCount(cPage.ePage.SETTINGS_SCREEN));
        Assert.Equal(0, l_UI.GetPageShownCount(cPage.ePage.CREDITS_SCREEN));

        // A page with no Animator has no transition, so its buttons come on at once.
        Object.DestroyImmediate(Scene.Find("CREDITS_SCREEN").GetComponent<Animator>());
        l_UI.ShowPage(cPage.ePage.CREDITS_SCREEN);
        Assert.True(Scene.Find("CREDITS_SCREEN_LEAVE").GetComponent<Button>().interactable);
    }

    [Fact]
    public void HideKeepsTheContentUntilTheTransitionOutEnds()
    {
        cUIManager l_UI = Scene.Start().m_UIMAnager;
        // HidePage disables the title buttons at once but keeps the page active until the frame
        // that ends the transition.
        l_UI.HidePage(cPage.ePage.TITLE_SCREEN);

        Assert.True(l_UI.IsPageActive(cPage.ePage.TITLE_SCREEN));
        Assert.False(Scene.Find("CHARACTER_SELECT_ENTER").GetComponent<Button>().interactable);
        Scene.Run("frame 1");
        Assert.False(l_UI.IsPageActive(cPage.ePage.TITLE_SCREEN));
    }

    [Fact]
    public void ClosingTheSettingsAndTheCharacterSelectShowsTheirInterstitials()
    {
        // With the ads page shown, leaving settings and then the character select each request an
        // interstitial under its own name.
        Scene.Start().m_UIMAnager.ShowPage(cPage.ePage.SHOW_ADS);

        string l_Output = Scene.Output("click SETTINGS_SCREEN_ENTER", "frame 1", "click SETTINGS_SCREEN_LEAVE", "frame 1",
            "click CHARACTER_SELECT_ENTER", "frame 1", "click CHARACTER_SELECT_LEAVE", "frame 1");

        Assert.Contains("_AdFramework_showInterstitial(Settings) -> 1", l_Output);
        Assert.Contains("_AdFramework_showInterstitial(CharacterSelect) -> 1", l_Output);
    }

    [Fact]
    public void ClosingTheAdsPageKeepsTheTime()
    {
        cMasterManager l_Master = Scene.Start();
        l_Master.m_UIMAnager.ShowPage(cPage.ePage.SHOW_ADS);
        Scene.Run("frame 1");
        l_Master.m_UIMAnager.HidePage(cPage.ePage.SHOW_ADS);

        // Just after HidePage the closed time is still negative. It becomes Time.time on the frame
        // that finishes the hide.
        Assert.True(l_Master.m_GameManager.m_fAdsPageClosedTime < 0.0f);
        Scene.Run("frame 1");
        Assert.Equal(Time.time, l_Master.m_GameManager.m_fAdsPageClosedTime);
    }

    [Fact]
    public void OnlyTheGameTextPageTurnsMultiTouchOn()
    {
        cUIManager l_UI = Scene.Start().m_UIMAnager;
        // Only GAME_TEXT enables multi-touch; showing another page turns it off again.
        l_UI.ShowPage(cPage.ePage.GAME_TEXT);
        Assert.True(Input.multiTouchEnabled);
        l_UI.ShowPage(cPage.ePage.CREDITS_SCREEN);
        Assert.False(Input.multiTouchEnabled);
    }
}

public class TapToPlayTests
{
    [Fact]
    public void ATapAwayFromTheButtonsStartsTheGameAndOneOnAButtonDoesNot()
    {
        cMasterManager l_Master = Scene.Start();
        // A tap at 120,160 lands on a title button and leaves the state at the menu, while the tap
        // at 540,960 starts the game.
        Scene.Run("tap 120 160");
        Assert.Equal(cGameManager.eState.TITLE_SCREEN_MENU, l_Master.m_GameManager.m_State);
        Scene.Run("tap 540 960");
        Assert.Equal(cGameManager.eState.TITLE_SCREEN_GAME_START, l_Master.m_GameManager.m_State);
    }

    [Theory]
    [InlineData(cPage.ePage.SHARE_CHARACTER_UNLOCK, 1)]
    [InlineData(cPage.ePage.CHARACTER_SELECT, 1)]
    [InlineData(cPage.ePage.RESULTS_SCREEN_FAILED, 1)]
    [InlineData(cPage.ePage.FREE_GIFT_SCREEN, 1)]
    [InlineData(cPage.ePage.CREDITS_SCREEN, 0)]
    public void AnOpenOverlayOrATransitionBlocksIt(cPage.ePage ePage, int nFrames)
    {
        cMasterManager l_Master = Scene.Start();
        l_Master.m_UIMAnager.ShowPage(ePage);
        for (int i = 0; i < nFrames; ++i)
        {
            Scene.Run("frame 1");
        }
        Scene.Run("tap 540 960");
        Assert.Equal(cGameManager.eState.TITLE_SCREEN_MENU, l_Master.m_GameManager.m_State);
    }

    [Fact]
    public void TapsAreIgnoredOutsideTheTitleMenu()
    {
        cMasterManager l_Master = Scene.Start();
        // Outside the title menu the tap is ignored and the state is unchanged.
        Scene.Run("send Master StartState PITCH_SELECT_DISPLAY", "frame 1", "tap 540 960");
        Assert.Equal(cGameManager.eState.PITCH_SELECT_DISPLAY, l_Master.m_GameManager.m_State);
    }
}

public class ButtonTests
{
    /// <summary>
    /// Runs the given lines and then one frame, so any transition they start has ended before the
    /// test acts.
    /// </summary>
    static cMasterManager Pages(params string[] lines)
    {
        cMasterManager l_Master = Scene.Start();
        Scene.Run(lines);
        Scene.Run("frame 1");
        return l_Master;
    }

    static bool Active(cPage.ePage ePage)
    {
        return cMasterManager.GetInstance().m_UIMAnager.IsPageActive(ePage);
    }

    static cGameManager.eState State()
    {
        return cMasterManager.GetInstance().m_GameManager.m_State;
    }

    [Fact]
    public void APressPlaysTheButtonSoundAndDropsItsTouch()
    {
        Pages("click SETTINGS_SCREEN_ENTER", "frame 1");
        // RESTORE_PURCHASES plays the button sound and logs a restore of zero purchases. The press
        // does not also count as a tap, so the game is not started.
        string l_Output = Scene.Output("click RESTORE_PURCHASES");

        Assert.Contains("Sounds plays BUTTON_PRESS", l_Output);
        Assert.Contains("[Billing] restore: 0 purchase(s)", l_Output);
        Assert.Equal(cGameManager.eState.TITLE_SCREEN_MENU, State());
    }

    [Fact]
    public void RestartCountsARetryAndShowsTheRateMePopupThenTheAdsPage()
    {
        Pages("send Master StartState RESULTS_SCREEN_FAILED");
        // The first restart saves RETRIES as 1, resets the StageComplete interstitial counter,
        // hides the failed results and opens the rate me popup.
        string l_Output = Scene.Output("click RESULTS_RESTART", "frame 1");

        Assert.Equal(1, PlayerPrefs.GetInt("RETRIES"));
        Assert.Contains("_AdFramework_resetInterstitialShownCounter(StageComplete, 1)", l_Output);
        Assert.Equal(cGameManager.eState.RATE_ME_SCREEN, State());
        Assert.False(Active(cPage.ePage.RESULTS_SCREEN_FAILED));

        // After Later, a second restart goes to the ads instead of the popup and raises RETRIES to
        // 2.
        Scene.Run("click RATE_ME_SCREEN_LATER", "frame 1", "send Master StartState RESULTS_SCREEN_FAILED", "frame 1", "click RESULTS_RESTART");
        Assert.Equal(cGameManager.eState.SHOWING_ADS, State());
        Assert.Equal(2, PlayerPrefs.GetInt("RETRIES"));
    }

    [Fact]
    public void RestartIsRefusedWhileAPurchaseIsPending()
    {
        cMasterManager l_Master = Pages("click CHARACTER_SELECT_ENTER", "click RightButton", "frame 30");
        l_Master.m_UIMAnager.ShowPage(cPage.ePage.RESULTS_SCREEN_FAILED);
        // PurchaseCharacter and ButtonPressed are called with no frame between them, so the
        // purchase is still pending. The restart is refused: no retry is counted and the state
        // stays at the character select.
        Scene.Find("Carousel").GetComponent<cCharacterSelectScreen>().PurchaseCharacter();
        Scene.Find("RESULTS_RESTART").GetComponent<cButton>().ButtonPressed();

        Assert.Equal(0, PlayerPrefs.GetInt("RETRIES"));
        Assert.Equal(cGameManager.eState.CHARACTER_SELECT_DISPLAY, State());
    }

    [Fact]
    public void ClosingTheAdsMidGameGoesBackToTheRun()
    {
        Pages("tap 540 960", "send Master StartState SHOWING_ADS_MID_GAME");
        // Closing the ads mid game returns to the started run, logs the advert removal event and
        // requests the Retry interstitial.
        string l_Output = Scene.Output("click CLOSE_ADS", "frame 1");

        Assert.Equal(cGameManager.eState.TITLE_SCREEN_GAME_START, State());
        Assert.False(Active(cPage.ePage.SHOW_ADS));
        Assert.Contains("_Analytics_logEvent(Advert Removal Screen, Enable)", l_Output);
        Assert.Contains("_AdFramework_showInterstitial(Retry) -> 1", l_Output);
    }

    /// <summary>
    /// Native test hook that the next test sets to 1 and back to 0 around a CLOSE_ADS click.
    /// </summary>
    [DllImport("UnityAdFramework")] static extern void _AdFramework_test_setActive(int active);

    [Fact]
    public void ClosingTheAdsFromTheResultsGoesToTheTitleMenuUnlessAnAdIsOnScreen()
    {
        Pages("send Master StartState SHOWING_ADS");
        // While the hook is set, CLOSE_ADS is ignored: the state stays SHOWING_ADS and no advert
        // removal event is logged. After the hook is cleared, a second click goes to the title
        // menu and hides the ads page.
        _AdFramework_test_setActive(1);
        string l_Output = Scene.Output("click CLOSE_ADS", "frame 1");
        _AdFramework_test_setActive(0);
        Assert.Equal(cGameManager.eState.SHOWING_ADS, State());
        Assert.DoesNotContain("Advert Removal Screen", l_Output);

        Scene.Run("click CLOSE_ADS", "frame 1");
        Assert.Equal(cGameManager.eState.TITLE_SCREEN_MENU, State());
        Assert.False(Active(cPage.ePage.SHOW_ADS));
    }

    [Fact]
    public void FirstPersonModeSwitchesTheCamera()
    {
        cMasterManager l_Master = Pages("tap 540 960");
        // First person mode turns the main camera off and the first person camera on.
        Scene.Run("click FIRST_PERSON_MODE");
        Assert.False(l_Master.m_CameraManager.m_MainCamera.activeSelf);
        Assert.True(l_Master.m_CameraManager.m_FirstPersonCamera.activeSelf);
    }

    [Theory]
    [InlineData(3, cGameManager.eState.LOCKER_SCREEN_DISPLAY_TITLE_SCREEN, true)]
    [InlineData(2, cGameManager.eState.TITLE_SCREEN_MENU, false)]
    public void TheFreeGiftLeadsToTheLockerWithThreeKeys(int nKeys, cGameManager.eState eNext, bool bGiftStays)
    {
        // Opening the free gift hides the title page.
        Pages("click FREE_GIFT_ENTER");
        Assert.Equal(cGameManager.eState.FREE_GIFT_DISPLAY, State());
        Assert.False(Active(cPage.ePage.TITLE_SCREEN));

        // Three keys take the leave click to the title-screen locker and keep the gift page
        // active. Two keys return to the title menu and close it.
        StoreInventory.GiveItem("currency_keys", nKeys);
        Scene.Run("click FREE_GIFT_LEAVE", "frame 1");
        Assert.Equal(eNext, State());
        Assert.Equal(bGiftStays, Active(cPage.ePage.FREE_GIFT_SCREEN));
    }

    [Fact]
    public void LeavingTheCharacterSelectIsRefusedWhileAPurchaseIsPending()
    {
        Pages("click CHARACTER_SELECT_ENTER", "click RightButton", "frame 30");
        // The leave press during the pending purchase is refused. After a frame the purchase is
        // settled, and the click leaves to the title menu.
        Scene.Find("Carousel").GetComponent<cCharacterSelectScreen>().PurchaseCharacter();
        Scene.Find("CHARACTER_SELECT_LEAVE").GetComponent<cButton>().ButtonPressed();
        Assert.Equal(cGameManager.eState.CHARACTER_SELECT_DISPLAY, State());

        Scene.Run("frame 1", "click CHARACTER_SELECT_LEAVE", "frame 1");
        Assert.Equal(cGameManager.eState.TITLE_SCREEN_MENU, State());
        Assert.False(Active(cPage.ePage.CHARACTER_SELECT));
    }

    [Fact]
    public void ThePitchSelectUpdatesThePitchModel()
    {
        cMasterManager l_Master = Pages("click PITCH_SELECT_ENTER");
        Assert.Equal(cGameManager.eState.PITCH_SELECT_DISPLAY, State());
        // The pitch index is written to prefs before leaving, and leaving applies it: model 1 is
        // shown and model 0 hidden.
        PlayerPrefs.SetInt("EquippedPitch", 1);
        Scene.Run("click PITCH_SELECT_LEAVE", "frame 1");

        Assert.Equal(cGameManager.eState.TITLE_SCREEN_MENU, State());
        Assert.False(l_Master.m_PitchManager.m_PitchModels[0].activeSelf);
        Assert.True(l_Master.m_PitchManager.m_PitchModels[1].activeSelf);
    }

    [Fact]
    public void TheSettingsAndCreditsOpenAndClose()
    {
        // Credits opens over settings. Closing both in turn, each given a frame, leaves neither
        // active.
        Pages("click SETTINGS_SCREEN_ENTER", "frame 1", "click CREDITS_SCREEN_ENTER");
        Assert.True(Active(cPage.ePage.CREDITS_SCREEN));
        Scene.Run("frame 1", "click CREDITS_SCREEN_LEAVE", "frame 1", "click SETTINGS_SCREEN_LEAVE", "frame 1");
        Assert.False(Active(cPage.ePage.CREDITS_SCREEN));
        Assert.False(Active(cPage.ePage.SETTINGS_SCREEN));
    }

    [Fact]
    public void ReplayKitFlipsTheSettingAndStopsARunningRecording()
    {
        // The first toggle enables the ReplayKit setting. Toggling again while a recording runs
        // stops the recording and clears the setting.
        cMasterManager l_Master = Pages("click SETTINGS_SCREEN_ENTER", "frame 1", "click TOGGLE_REPLAY_KIT");
        Assert.True(l_Master.m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_ENABLED_REPLAYKIT));

        ElneRex.FatApp.GetInstance().ReplayKitStartRecording();
        Scene.Run("click TOGGLE_REPLAY_KIT");
        Assert.False(ElneRex.FatApp.GetInstance().IsReplayKitRecording());
        Assert.False(l_Master.m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_ENABLED_REPLAYKIT));
    }

    [Fact]
    public void TheSoundToggleDrivesMusicAndSoundsTwice()
    {
        Pages("click SETTINGS_SCREEN_ENTER", "frame 1");
        AudioSource l_Music = Scene.Find("Music").GetComponent<AudioSource>(), l_Steps = Scene.Find("Player").GetComponent<AudioSource>();
        l_Steps.Play();

        // The first toggle turns audio off and stops both the music and the player's source. The
        // second press plays no button sound, then turns audio on and resumes both.
        Scene.Run("click TOGGLE_SOUND_AND_SFX");
        Assert.False(cAudioManager.GetInstance().IsAudioEnabled());
        Assert.False(l_Music.isPlaying);
        Assert.False(l_Steps.isPlaying);
        Assert.DoesNotContain("BUTTON_PRESS", Scene.Output("click TOGGLE_SOUND_AND_SFX"));
        Assert.True(cAudioManager.GetInstance().IsAudioEnabled());
        Assert.True(l_Music.isPlaying);
        Assert.True(l_Steps.isPlaying);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "NATIVE_SERVICE_LOGIN", "log in", "log out")]
    [InlineData(RuntimePlatform.Android, "VIEW_ACHIEVEMENTS", "log in", "show achievements")]
    [InlineData(RuntimePlatform.IPhonePlayer, "NATIVE_SERVICE_LOGIN", "[GameCenter] authenticate", "show achievements")]
    public void TheSignInButtonsLogInThenAct(RuntimePlatform ePlatform, string button, string first, string second)
    {
        Pages();
        // The platform is set after Pages, so only the clicks see it. On Android the first click
        // logs in, and a second logs out or shows achievements. On iPhone the first click
        // authenticates and the second shows achievements.
        Application.platform = ePlatform;
        Assert.Contains(first, Scene.Output("click " + button));
        Assert.Contains(second, Scene.Output("click " + button));
    }

    [Theory]
    [InlineData(cGameManager.eState.LOCKER_SCREEN_DISPLAY_MID_GAME, cGameManager.eState.RESULTS_SCREEN_SUCCESS)]
    [InlineData(cGameManager.eState.LOCKER_SCREEN_DISPLAY_TITLE_SCREEN, cGameManager.eState.TITLE_SCREEN_MENU)]
    public void LeavingTheLockerGoesToTheResultsMidGameElseToTheTitle(cGameManager.eState eFrom, cGameManager.eState eTo)
    {
        // Leaving the mid-game locker goes to the success results; leaving the title-screen locker
        // returns to the title menu.
        Pages("send Master StartState " + eFrom);
        Scene.Run("click LOCKER_SCREEN_LEAVE", "frame 1");
        Assert.Equal(eTo, State());
        Assert.False(Active(cPage.ePage.LOCKER_SCREEN));
    }

    [Fact]
    public void TheLeaderboardButtonShowsTheMainBoard()
    {
        Pages();
        // The leaderboard button asks for the board named Main.
        Assert.Contains("show leaderboard Main", Scene.Output("click SHOW_LEADERBOARDS"));
    }

    [Theory]
    [InlineData("ALLOW_NOTIFICATIONS_OK", 1)]
    [InlineData("ALLOW_NOTIFICATIONS_LATER", 0)]
    public void TheNotificationAnswerIsSaved(string button, int nAnswer)
    {
        Pages("send Master ShowPage ALLOW_NOTIFICATIONS_SCREEN");
        Scene.Run("click " + button, "frame 1");
        // The answer is saved as 1 for OK and 0 for Later. The -1 default makes a missing key fail
        // both cases.
        Assert.Equal(nAnswer, PlayerPrefs.GetInt("AllowNotifications", -1));
        Assert.False(Active(cPage.ePage.ALLOW_NOTIFICATIONS_SCREEN));
        Assert.Equal(cGameManager.eState.TITLE_SCREEN_MENU, State());
    }

    [Fact]
    public void RatingOpensTheStorePageAndThePopupNeverShowsAgain()
    {
        cMasterManager l_Master = Pages("send Master StartState RATE_ME_SCREEN");
        // Rating opens a market store link and moves on to the ads; both later popup checks fail.
        Assert.Contains("OpenURL market://", Scene.Output("click RATE_ME_SCREEN_OK"));
        Assert.Equal(cGameManager.eState.SHOWING_ADS, State());
        Assert.False(l_Master.m_RateMeManager.CanShowRateMePopup());
        Assert.False(l_Master.m_RateMeManager.CanShowRateMePopup());
    }

    [Fact]
    public void LaterSkipsOneRoundOnly()
    {
        cMasterManager l_Master = Pages("send Master StartState RATE_ME_SCREEN");
        // Later refuses only the next check, and the check after it allows the popup again.
        Scene.Run("click RATE_ME_SCREEN_LATER");
        Assert.False(l_Master.m_RateMeManager.CanShowRateMePopup());
        Assert.True(l_Master.m_RateMeManager.CanShowRateMePopup());
    }

    [Fact]
    public void TheFFMessageOpensItsLinkOrOnlyCloses()
    {
        Pages("send Master ShowPage FF_MESSAGE_SCREEN");
        // With the default message, OK opens its link. After remote data replaces it with a
        // message that has only a title and text, OK just closes the page.
        Assert.Contains("OpenURL https://example.com/news", Scene.Output("click FF_MESSAGE_OK", "frame 1"));
        Assert.False(Active(cPage.ePage.FF_MESSAGE_SCREEN));

        Scene.Run("send Master OnRemoteDataReceived FFMessage {\"title\":\"t\",\"text\":\"x\"}", "send Master ShowPage FF_MESSAGE_SCREEN", "frame 1");
        Assert.DoesNotContain("OpenURL", Scene.Output("click FF_MESSAGE_OK", "frame 1"));
        Assert.False(Active(cPage.ePage.FF_MESSAGE_SCREEN));
    }

    [Fact]
    public void TheFFMessageCloses()
    {
        Pages("send Master ShowPage FF_MESSAGE_SCREEN");
        // The back key closes the message and leaves the state at the title menu.
        Scene.Run("back", "frame 1");
        Assert.False(Active(cPage.ePage.FF_MESSAGE_SCREEN));
        Assert.Equal(cGameManager.eState.TITLE_SCREEN_MENU, State());
    }

    [Fact]
    public void TheLikeButtonSavesTheSettingAndOpensThePage()
    {
        cMasterManager l_Master = Pages("click SETTINGS_SCREEN_ENTER", "frame 1");
        // The like button opens the page link and saves PLAYER_HAS_LIKED_FB_PAGE.
        Assert.Contains("OpenURL https://www.facebook.com/", Scene.Output("click FB_LIKE_BUTTON"));
        Assert.True(l_Master.m_PlayerSave.GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_HAS_LIKED_FB_PAGE));
    }

    [Fact]
    public void StoppingTheRunLogsItAndShowsTheFailedResults()
    {
        Pages("send Master ShowPage CONTINUE_WITH_VIDEO");
        // Declining to continue logs the Stop_Run event, moves to the failed results and hides the
        // continue page.
        Assert.Contains("_Analytics_logEvent(Continue Run Screen, Stop_Run)", Scene.Output("click CONTINUE_WATCHING_VIDEO_NO", "frame 1"));
        Assert.Equal(cGameManager.eState.RESULTS_SCREEN_FAILED, State());
        Assert.False(Active(cPage.ePage.CONTINUE_WITH_VIDEO));
    }

    [Theory]
    [InlineData("send Master StartState RESULTS_SCREEN_FAILED", "SHARE", "share.png")]
    [InlineData("send Master ShowPage SHARE_CHARACTER_UNLOCK", "SHARE_CHARACTER_SHARE", "share_character_share.png")]
    public void SharingHandsAScreenshotToTheShareSheet(string open, string button, string file)
    {
        Pages(open);
        string l_Path = Path.Combine(Application.persistentDataPath, file);
        // The screenshot is deleted first, so its existence afterwards shows the click wrote it,
        // and the share line carries its full path under persistentDataPath.
        File.Delete(l_Path);
        Assert.Contains("[FatApp] share " + l_Path, Scene.Output("click " + button));
        Assert.True(File.Exists(l_Path));
    }

    [Theory]
    [InlineData(cGameManager.eState.LOCKER_SCREEN_DISPLAY_MID_GAME, cGameManager.eState.RESULTS_SCREEN_SUCCESS, false)]
    [InlineData(cGameManager.eState.RESULTS_SCREEN_FAILED, cGameManager.eState.RESULTS_SCREEN_FAILED, true)]
    [InlineData(cGameManager.eState.CHARACTER_SELECT_DISPLAY, cGameManager.eState.TITLE_SCREEN_MENU, false)]
    public void LeavingTheCharacterShareDependsOnWhereItCameFrom(cGameManager.eState eFrom, cGameManager.eState eTo, bool bOthersStay)
    {
        // From the mid-game locker, leaving goes to the success results and closes both the locker
        // and the character select. From the failed results, that page stays active. From the
        // character select, the state returns to the title menu with that page closed.
        Pages("send Master StartState " + eFrom, "send Master ShowPage SHARE_CHARACTER_UNLOCK");
        Scene.Run("click SHARE_CHARACTER_LEAVE", "frame 1");
        Assert.Equal(eTo, State());
        Assert.False(Active(cPage.ePage.SHARE_CHARACTER_UNLOCK));
        Assert.Equal(bOthersStay, Active(eFrom == cGameManager.eState.RESULTS_SCREEN_FAILED ? cPage.ePage.RESULTS_SCREEN_FAILED : cPage.ePage.LOCKER_SCREEN) || Active(cPage.ePage.CHARACTER_SELECT));
    }
}

public class BackKeyTests
{
    [Fact]
    public void TheNewestShownButtonTakesTheBackKey()
    {
        cMasterManager l_Master = Scene.Start();
        // With credits opened over settings, back closes only credits, the newest shown page, and
        // leaves settings active.
        Scene.Run("click SETTINGS_SCREEN_ENTER", "frame 1", "click CREDITS_SCREEN_ENTER", "frame 1", "back", "frame 1");
        Assert.False(l_Master.m_UIMAnager.IsPageActive(cPage.ePage.CREDITS_SCREEN));
        Assert.True(l_Master.m_UIMAnager.IsPageActive(cPage.ePage.SETTINGS_SCREEN));
    }

    [Fact]
    public void AButtonOnAHiddenPageDoesNotTakeIt()
    {
        Scene.Start();
        // Once settings has closed, back finds no button on a shown page, so no button sound
        // plays.
        Scene.Run("click SETTINGS_SCREEN_ENTER", "frame 1", "click SETTINGS_SCREEN_LEAVE", "frame 1");
        Assert.DoesNotContain("BUTTON_PRESS", Scene.Output("back"));
    }
}
