/*
 * Checks the ad, analytics and remote-data scripts from outside by starting the scene, running an
 * action or scripted commands (send, frame, click, pause, quit) and asserting on the text
 * Scene.Output returns. In that text each plugin call shows as a prefixed entry-point line,
 * sometimes followed by its answer after an arrow. Answers the scripts return are asserted
 * directly too. Tests that change the interstitial block time set it back to 0 before they end.
 */
using System.Text.RegularExpressions;
using ElneRex.RemoteData;
using UnityEngine;
using Xunit;

public class AdFrameworkInterfaceTests
{
    [Fact]
    public void TheFirstInstanceLinksTheCoreAndInitsThePluginASecondDestroysItself()
    {
        // The three lines must appear together and in this order: clientAwake, the plugin init
        // with the Android ids, then the callback registration naming Master as the receiver.
        Assert.Contains("[FatAppTrunk] clientAwake\n[UnityAdFramework] _AdFramework_init(AdFramework, android-fyber-app-id, android-fyber-token, android-admob-iap-unit)\n" +
            "[UnityAdFramework] _AdFramework_setRewardCallbacks(Master, RewardQueuedCallBack, RewardGivenCallBack, SetPaymentMade, AdvertHasAudioCallBack)",
            Scene.Output(() => Scene.Start()));

        GameObject l_Second = new GameObject("Second");
        // The object is active, so AddComponent sends Awake at once and the captured output covers
        // the second instance's whole start-up.
        Assert.DoesNotContain("_AdFramework_init", Scene.Output(() => l_Second.AddComponent<AdFrameworkInterface>()));
        // A destroyed GameObject converts to false, so this passes only if the second instance
        // destroyed its whole object and not just its own component.
        Assert.False(l_Second);
        Assert.Same(Scene.Find("AdFramework").GetComponent<AdFrameworkInterface>(), AdFrameworkInterface.GetInstance());
    }

    [Fact]
    public void PauseReachesTheCoreAndQuitKillsThePluginThenTheCore()
    {
        Scene.Start();
        Assert.Contains("[FatAppTrunk] clientPause True", Scene.Output("pause"));
        // Both lines sit in one expected string, so kill must come directly before clientDestroy.
        Assert.Contains("[UnityAdFramework] _AdFramework_kill()\n[FatAppTrunk] clientDestroy", Scene.Output("quit"));
    }

    [Fact]
    public void EveryCallReachesItsEntryPointAndReturnsThePluginsAnswer()
    {
        Scene.Start();
        AdFrameworkInterface l_Ads = AdFrameworkInterface.GetInstance();
        // All calls run in one capture; the loop below checks each entry point by substring, so
        // their order in the output does not matter.
        string l_Output = Scene.Output(() =>
        {
            Assert.True(l_Ads.ShowOfferWall("Wall") && l_Ads.CanShowOfferWall("Wall") && l_Ads.ShowBanner("Title"));
            Assert.True(l_Ads.ShowRewardedVideo("Video", "exact_gems") && l_Ads.CanShowRewardedVideo("Video"));
            Assert.True(l_Ads.ShowInterstitial("Results") && l_Ads.CanShowInterstitial("Results"));
            // Adding the answers keeps this to one assert; it checks that the total is 0, not
            // which getter answered what.
            Assert.Equal(0, l_Ads.GetInterstitialAvailableTime("Results") + l_Ads.GetRewardedVideoAvailableTime("Video"));
            Assert.Equal(0, l_Ads.GetInterstitialsRemaining("Results") + l_Ads.GetRewardedVideosRemaining("Video") + l_Ads.GetInterstitialSkipCount("Results"));
            // 1234 is the exact_gems amount the scene starts with; a currency with no amount, as
            // in the next line, gives 0.
            Assert.Equal(1234, l_Ads.GetRewardForNonPremiumCurrency("exact_gems"));
            Assert.Equal(0, l_Ads.GetRewardForNonPremiumCurrency("currency_gems"));
            Assert.False(l_Ads.IsActive());
            l_Ads.EnableVideoLogMessages(true);
            l_Ads.EnableOfferWallVCSCheck(true, 2.5f);
            l_Ads.SetAdBannerTransitionTimes(0.5f, 0.25f);
            l_Ads.HideBanner();
            l_Ads.SetDeviceOrientation(true);
            l_Ads.SetPaymentMade(7);
            l_Ads.SetPlayBillingResolution(3);
            l_Ads.SetOtherBillingResolution(4);
            l_Ads.ResetInterstitialShownCounter("Results", false);
            l_Ads.SetInterstitialBlockTime(45);
            Assert.Equal(45, l_Ads.GetInterstitialBlockTime());
            l_Ads.SetInterstitialBlockTime(0);
            // The call is sent by name to the AdFramework object, as the plugin would, and must
            // end in drainMessageQueue().
            Scene.Run("send AdFramework DrainMessageQueue");
        });
        foreach (string l_Call in new[] { "showOfferWall(Wall)", "canShowOfferWall(Wall)", "showAdBanner(Title)", "showRewardedVideo(Video, exact_gems)",
            "canShowRewardedVideo(Video)", "showInterstitial(Results)", "canShowInterstitial(Results)", "getInterstitialAvailableTime(Results)",
            "getRewardedVideoAvailableTime(Video)", "getInterstitialsRemaining(Results)", "getRewardedVideosRemaining(Video)", "getInterstitialSkipCount(Results)",
            "enableVideoLogMessages(1)", "enableOfferWallVCSCheck(1, 2.5)", "setBannerTransitionTimes(0.5, 0.25)", "hideAdBanner()", "setDeviceOrientation(1)",
            "paymentMade(7)", "iap_ad_playBillingResolution(3)", "iap_ad_otherResolution(4)", "resetInterstitialShownCounter(Results, 0)", "drainMessageQueue()" })
        {
            // Arguments must match their logged form exactly: true as 1, false as 0, floats as 2.5
            // and 0.25.
            Assert.Contains("_AdFramework_" + l_Call, l_Output);
        }
    }
}

public class AdFrameworkManagerTests
{
    [Fact]
    public void StartPushesTheSettingsAndNewDataForThatSetPushesItAgain()
    {
        // The settings JSON reaches setNewData unchanged when the scene starts.
        Assert.Contains("_AdFramework_setNewData(" + Host.AD_SETTINGS + ")", Scene.Output(() => Scene.Start()));

        string l_New = "{\"ads\":{\"nonpremium\":{\"exact_gems\":50}}}";
        // The command names the data set, AdSettings, then its new JSON; the new amount, 50, is
        // then what the reward lookup returns.
        Assert.Contains("_AdFramework_setNewData(" + l_New + ")", Scene.Output("send Master OnRemoteDataReceived AdSettings " + l_New));
        Assert.Equal(50, AdFrameworkInterface.GetInstance().GetRewardForNonPremiumCurrency("exact_gems"));
        // Data for any other set, here FFMessage, is not pushed to the plugin.
        Assert.DoesNotContain("setNewData", Scene.Output("send Master OnRemoteDataReceived FFMessage {}"));
    }

    [Fact]
    public void WithoutADataSetNameOrARemoteDataManagerNothingIsRegistered()
    {
        // Each case changes the scene after BuildScene and before "frame 1", the first frame, in
        // which the stub engine sends Start.
        Host.BuildScene();
        Scene.Find("Master").GetComponent<AdFrameworkManager>().m_RemoteDataName = string.Empty;
        Assert.DoesNotContain("setNewData", Scene.Output("frame 1"));

        Host.BuildScene();
        Object.Destroy(Scene.Find("Master").GetComponent<cRemoteDataManager>());
        Assert.DoesNotContain("setNewData", Scene.Output("frame 1"));
    }

    [Fact]
    public void TheQueuedStringAndTheAudioFlagLastUntilARewardIsGiven()
    {
        Scene.Start();
        AdFrameworkManager l_Manager = AdFrameworkManager.GetInstance();
        // The queued string and the audio flag are read back before and after a reward, to show
        // that only RewardGivenCallBack clears them.
        Scene.Run("send Master RewardQueuedCallBack video-1", "send Master AdvertHasAudioCallBack 1");
        Assert.Equal("video-1", l_Manager.GetQueuedString());
        Assert.True(l_Manager.DoesAdvertHaveAudio());
        Assert.Equal(0, l_Manager.GetLastReward("exact_gems"));

        // The amount arrives as a JSON string, "12", and is stored as the whole number 12.
        Scene.Run("send Master RewardGivenCallBack {\"currency\":\"exact_gems\",\"amount\":\"12\"}");
        Assert.Equal(12, l_Manager.GetLastReward("exact_gems"));
        Assert.Null(l_Manager.GetQueuedString());
        Assert.False(l_Manager.DoesAdvertHaveAudio());
        // After the reset, "yes" does not set the audio flag again.
        Scene.Run("send Master AdvertHasAudioCallBack yes");
        Assert.False(l_Manager.DoesAdvertHaveAudio());
    }

    [Theory]
    [InlineData("{\"currency\":\"exact_gems\",\"amount\":\"12.9\"}", 12, "reward - currency = exact_gems amount = 12.9")]
    [InlineData("Currency: Gems, Amount: 25000", 0, "Warning: AdFramework - parsing currency string - substring failed.")]
    [InlineData("{\"currency\":\"exact_gems\",\"amount\":\"lots\"}", 0, "Warning: AdFramework - parsing reward string - amount not a double.")]
    public void ARewardMessageStoresAWholeAmountOrNothing(string message, int nAmount, string log)
    {
        Scene.Start();
        Assert.Contains(log, Scene.Output("send Master RewardGivenCallBack " + message));
        Assert.Equal(nAmount, AdFrameworkManager.GetInstance().GetLastReward("exact_gems"));
    }

    [Fact]
    public void AnInterstitialWaitsForTheAdsPageToHaveBeenShown()
    {
        cMasterManager l_Master = Scene.Start();
        // Before the SHOW_ADS page has been shown the manager refuses without calling the plugin.
        Assert.Contains("failed - block ads popup not shown yet", Scene.Output(() => Assert.False(AdFrameworkManager.GetInstance().ShowInterstitial("Results"))));
        l_Master.m_UIMAnager.ShowPage(cPage.ePage.SHOW_ADS);
        Assert.Contains("_AdFramework_showInterstitial(Results) -> 1", Scene.Output(() => Assert.True(AdFrameworkManager.GetInstance().ShowInterstitial("Results"))));
    }

    [Fact]
    public void InterstitialsAreBlockedForTheBlockTimeAfterTheAdsPageClosed()
    {
        cMasterManager l_Master = Scene.Start();
        AdFrameworkInterface.GetInstance().SetInterstitialBlockTime(1);
        // Closing the ads page starts the one-unit block, so an interstitial right after it fails.
        Scene.Run("send Master StartState SHOWING_ADS", "frame 1", "click CLOSE_ADS", "frame 1");
        Assert.Contains("failed - interstitials currently blocked", Scene.Output(() => Assert.False(AdFrameworkManager.GetInstance().ShowInterstitial("Results"))));
        // After 31 more frames the block has run out and adverts are allowed again.
        Scene.Run("frame 31");
        Assert.True(l_Master.ShouldShowAdverts());
        AdFrameworkInterface.GetInstance().SetInterstitialBlockTime(0);
    }

    [Fact]
    public void TheOtherCallsForwardThePluginsAnswers()
    {
        Scene.Start();
        AdFrameworkManager l_Manager = AdFrameworkManager.GetInstance();
        string l_Output = Scene.Output(() =>
        {
            Assert.True(l_Manager.CanShowInterstitial("Results") && l_Manager.CanShowRewardedVideo("Video") && l_Manager.ShowRewardedVideo("Video", "exact_gems"));
            Assert.False(l_Manager.IsActive());
        });
        Assert.Contains("_AdFramework_showRewardedVideo(Video, exact_gems) -> 1", l_Output);

        // The plugin's purchase message goes to the callback object, where only the manager takes it.
        l_Output = Scene.Output("send Master SetPaymentMade 1");
        // Assert.Single fails if paymentMade appears twice or not at all; group 1 captures its
        // parenthesised argument list.
        Assert.Equal("(1)", Assert.Single(Regex.Matches(l_Output, @"_AdFramework_paymentMade(\(.*\))")).Groups[1].Value);
    }
}

public class AnalyticsTests
{
    [Fact]
    public void EveryLogCallSendsTheEventAndAllItsArguments()
    {
        Scene.Start();
        AnalyticsInterface l_Analytics = Scene.Find("Master").GetComponent<AnalyticsInterface>();
        string l_Output = Scene.Output(() =>
        {
            l_Analytics.LogEvent("Event", "a", "b");
            l_Analytics.LogEventBegin("Begin");
            l_Analytics.LogEventEnd("End", "c");
            l_Analytics.LogEventFlurry("Flurry", "d");
            l_Analytics.LogEventFlurryBegin("FlurryBegin", "e");
            l_Analytics.LogEventFlurryEnd("FlurryEnd", "f");
            l_Analytics.LogEventCountly("Countly", 3, 2.5, "g", "h");
        });
        // Countly's numbers are logged with labels, "count 3" and "sum 2.5", ahead of the string
        // arguments.
        foreach (string l_Call in new[] { "logEvent(Event, a, b)", "logEventBegin(Begin)", "logEventEnd(End, c)", "logEventFlurry(Flurry, d)",
            "logEventFlurryBegin(FlurryBegin, e)", "logEventFlurryEnd(FlurryEnd, f)", "logEventCountly(Countly, count 3, sum 2.5, g, h)" })
        {
            Assert.Contains("[UnityAnalytics] _Analytics_" + l_Call, l_Output);
        }
    }

    [Fact]
    public void AnEventBeforeInitIsRefused()
    {
        Scene.Start();
        GameObject l_Object = new GameObject("Analytics");
        // The object is made inactive before AddComponent, so Awake is never sent and the
        // component stays uninitialised.
        l_Object.SetActive(false);
        AnalyticsInterface l_Analytics = l_Object.AddComponent<AnalyticsInterface>();
        string l_Output = Scene.Output(() => l_Analytics.LogEvent("Early", "x"));
        // The event is refused with an error and never reaches the plugin.
        Assert.Contains("Error: Event 'Early' occured before Analytics Framework is initialised.", l_Output);
        Assert.DoesNotContain("_Analytics_logEvent", l_Output);
    }
}

public class RemoteDataTests
{
    [Fact]
    public void TheFFMessageIsTheTitleTextAndLinkOfItsDataSet()
    {
        Scene.Start();
        cRemoteDataManager l_RemoteData = cRemoteDataManager.GetInstance();
        string l_Title, l_Text, l_Link;
        l_RemoteData.GetFFMessageContents(out l_Title, out l_Text, out l_Link);
        // Title, text and link come from the FFMessage data set named in m_FFMessageDataName.
        Assert.Equal(("New pitch", "The beach pitch is here.", "https://example.com/news"), (l_Title, l_Text, l_Link));

        // A name with no data set behind it gives three empty strings rather than an error.
        l_RemoteData.m_FFMessageDataName = "Missing";
        l_RemoteData.GetFFMessageContents(out l_Title, out l_Text, out l_Link);
        Assert.Equal(("", "", ""), (l_Title, l_Text, l_Link));
    }
}
