/*
 * Bridges Unity scripts to a native ad library through P/Invoke, exposing interstitials, rewarded
 * videos, offer walls, banners and billing hooks as instance methods that each forward straight to
 * one extern entry point. The first instance to wake becomes the static singleton and persists
 * across scenes. It initialises the native side with its object name and configured IDs, then
 * registers the callback object and function names. Later instances destroy themselves before
 * touching native code. The quit handler shuts the native library down before the shared core
 * library.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class AdFrameworkInterface : MonoBehaviour
{
	// the name of the dll where the interface functions can be found
	private const string FRAMEWORK_DLL = "UnityAdFramework";
	
	public string m_IOS_FyberAppID = string.Empty;
	public string m_IOS_FyberToken = string.Empty;
	
	/// <summary>
	/// These three values reach native code only once, as arguments to the init call in Awake, so
	/// changing them at run time has no effect.
	/// </summary>
	public string m_Android_FyberAppID = string.Empty;
	public string m_Android_FyberToken = string.Empty;
	public string m_Android_AdMobIAPUnitID = string.Empty;
	
	////The call back info
	public string m_RewardCallbackObject = string.Empty;
	/// <summary>
	/// The object name and the four function names go to native code once, right after init in
	/// Awake. AdFrameworkManager's RewardQueuedCallBack, RewardGivenCallBack and
	/// AdvertHasAudioCallBack each take one string and store what it carries.
	/// </summary>
	public string m_RewardQueuedFunction = string.Empty;
	public string m_RewardGivenFunction = string.Empty;
	public string m_AdvertPurchaseFunction = string.Empty;
	public string m_AdvertHasAudioFunction = string.Empty;
	
	/// <summary>
	/// Set only by the first Awake and never cleared in this class, so GetInstance returns null
	/// until that Awake has run.
	/// </summary>
	private static AdFrameworkInterface ms_Instance = null;
	
	private void Awake()
	{
		// Only the instance that becomes the singleton reaches the native calls. clientAwake runs
		// before the instance is stored, and the callback names are registered only after init.
		if(ms_Instance == null)
		{
			//Link to FlatCore
		    FatAppTrunkInterface.clientAwake();
		    
			ms_Instance = this;
			DontDestroyOnLoad(this.gameObject);
			
			//And initialise the native code
			_AdFramework_init(gameObject.name, m_Android_FyberAppID, m_Android_FyberToken, m_Android_AdMobIAPUnitID);
			//Setup the callbacks
			_AdFramework_setRewardCallbacks(m_RewardCallbackObject, m_RewardQueuedFunction, m_RewardGivenFunction, m_AdvertPurchaseFunction, m_AdvertHasAudioFunction);
		}
		else
		{
			// Self-destruct if there's an existing instance.
			// Not only is this more efficient, it prevents DontDestroyOnLoad objects
			// from causing errors on scene transitions by duplicating singletons
			// that reference scene objects.
			DestroyImmediate(this.gameObject);
		}
	}
	
	/// <summary>
	/// Pause and resume are forwarded only to FatAppTrunkInterface; the native ad library gets no
	/// call from here.
	/// </summary>
	public void OnApplicationPause(bool pauseStatus)
	{
        FatAppTrunkInterface.clientPause(pauseStatus);
	}
	
	/// <summary>
	/// The ad library is killed first and the shared core library destroyed after it, the reverse
	/// of the order used in Awake.
	/// </summary>
	public void OnApplicationQuit()
	{
		//Kill the ad framework
		_AdFramework_kill();
		
		//Kill the FlatCore lib
		FatAppTrunkInterface.clientDestroy();
	}
	
	/// <summary>
	/// Returns the static field as is; AdFrameworkManager.ShowInterstitial reads skip counts
	/// through it.
	/// </summary>
	public static AdFrameworkInterface GetInstance()
	{
		return ms_Instance;
	}
	
	/// <summary>
	/// The string argument is ignored and the method only asks the native side to drain its queue.
	/// Being private, it can be reached only from inside this class or by Unity's name-based
	/// messaging.
	/// </summary>
	private void DrainMessageQueue(string param)
	{
		_AdFramework_drainMessageQueue();
	}
	
	/// <summary>
	/// Takes a JSON string. AdFrameworkManager passes its remote data set's JSON here at start and
	/// each time that set is reported as processed.
	/// </summary>
	public void SetNewData(string strData)
	{
		_AdFramework_setNewData(strData);
	}
	
	/// <summary>
	/// Each Show and CanShow wrapper returns the native boolean unchanged and keeps no managed
	/// state, so repeated calls all reach native code.
	/// </summary>
	public bool ShowOfferWall(string strLocation)
	{
		return _AdFramework_showOfferWall(strLocation);
	}
	
	public bool ShowRewardedVideo(string strLocation, string strCurrency)
	{
		return _AdFramework_showRewardedVideo(strLocation, strCurrency);
	}
	
	public bool ShowInterstitial(string strLocation)
	{
		return _AdFramework_showInterstitial(strLocation);
	}
	
	public bool CanShowOfferWall(string strLocation)
	{
		return _AdFramework_canShowOfferWall(strLocation);
	}
	
	public bool CanShowRewardedVideo(string strLocation)
	{
		return _AdFramework_canShowRewardedVideo(strLocation);
	}
	
	public bool CanShowInterstitial(string strLocation)
	{
		return _AdFramework_canShowInterstitial(strLocation);
	}
	
	public void EnableVideoLogMessages(bool bEnable)
	{
		_AdFramework_enableVideoLogMessages(bEnable);
	}
	
	public void EnableOfferWallVCSCheck(bool bEnable, float fSetTickTimer)
	{
		_AdFramework_enableOfferWallVCSCheck(bEnable, fSetTickTimer);
	}
	
	/// <summary>
	/// These getters return whatever int the native side reports for the given location, with no
	/// caching or conversion.
	/// </summary>
	public int GetInterstitialAvailableTime(string strLocation)
	{
		return _AdFramework_getInterstitialAvailableTime(strLocation);
	}
	
	public int GetRewardedVideoAvailableTime(string strLocation)
	{
		return _AdFramework_getRewardedVideoAvailableTime(strLocation);
	}
	
	public int GetInterstitialsRemaining(string strLocation)
	{
		return _AdFramework_getInterstitialsRemaining(strLocation);
	}
	
	public int GetRewardedVideosRemaining(string strLocation)
	{
		return _AdFramework_getRewardedVideosRemaining(strLocation);
	}
	
	public int GetRewardForNonPremiumCurrency(string strCurrency)
	{
		return _AdFramework_getRewardForNonPremiumCurrency(strCurrency);
	}
	
	/// <summary>
	/// The native declaration names these showDuration and hideDuration, matched by position.
	/// </summary>
	public void SetAdBannerTransitionTimes(float transitionInTime, float transitionOutTime)
	{
		_AdFramework_setBannerTransitionTimes(transitionInTime, transitionOutTime);
	}
	
	public bool ShowBanner(string strLocation)
	{
		return _AdFramework_showAdBanner(strLocation);
	}
	
	public void HideBanner()
	{
		_AdFramework_hideAdBanner();
	}
	
	public void SetDeviceOrientation(bool bPortrait)
	{
		_AdFramework_setDeviceOrientation(bPortrait);
	}
	
	public bool IsActive()
	{
		return _AdFramework_isActive();
	}
	
	/// <summary>
	/// AdFrameworkManager.SetPaymentMade always sends 1 here.
	/// </summary>
	public void SetPaymentMade(int nValue)
	{
		_AdFramework_paymentMade(nValue);
	}
	
	/// <summary>
	/// Both billing setters pass the integer code through untouched, so its meaning is decided by
	/// native code.
	/// </summary>
	public void SetPlayBillingResolution(int billingResponseCode)
	{
		_AdFramework_iap_ad_playBillingResolution(billingResponseCode);
	}
	
	public void SetOtherBillingResolution(int resolution)
	{
		_AdFramework_iap_ad_otherResolution(resolution);
	}
	
	public void SetInterstitialBlockTime(int nSeconds)
	{
		_AdFramework_setInterstitialBlockTime(nSeconds);
	}
	public int GetInterstitialBlockTime()
	{
		return _AdFramework_getInterstitialBlockTime();
	}
	
	/// <summary>
	/// AdFrameworkManager.ShowInterstitial treats any nonzero result as leave to show an
	/// interstitial even before the SHOW_ADS page has been shown once.
	/// </summary>
	public int GetInterstitialSkipCount(string strLocation)
	{
		return _AdFramework_getInterstitialSkipCount(strLocation);
	}
	
	public void ResetInterstitialShownCounter(string strLocation, bool bUseRemoteOffset)
	{
		_AdFramework_resetInterstitialShownCounter(strLocation, bUseRemoteOffset);
	}
	
	#region Dll Entry points
	
	/// <summary>
	/// Every extern names its entry point explicitly with the same text as its method name, so
	/// renaming a C# method does not change the symbol looked up. None sets CharSet, so strings use
	/// the default marshaling.
	/// </summary>
	[DllImport(FRAMEWORK_DLL, EntryPoint="_AdFramework_init")]
	private static extern void _AdFramework_init(string gameObjectName, string fyber_appId, string fyber_token, string iap_ad_unitID);

	[DllImport(FRAMEWORK_DLL, EntryPoint="_AdFramework_drainMessageQueue")]
	private static extern void _AdFramework_drainMessageQueue();
	
	[DllImport(FRAMEWORK_DLL, EntryPoint="_AdFramework_kill")]
	private static extern void _AdFramework_kill();
	
	//Reward callback methods
	[DllImport(FRAMEWORK_DLL, EntryPoint="_AdFramework_setRewardCallbacks")]
	private static extern void _AdFramework_setRewardCallbacks(string callbackClass, string callbackRewardQueuedFunction, string callbackRewardFunction, 
											string callbackPurchaseFunction, string callbackAdHasAudioFunction);
										   
	//New data
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_setNewData")]
	private static extern void _AdFramework_setNewData(string strData);
	
	//Show methods
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_showOfferWall")]
	private static extern bool _AdFramework_showOfferWall(string pszLocation);
	
	/// <summary>
	/// Extern bool values, returned or passed, use default P/Invoke marshaling as a 4-byte integer,
	/// so the native signature must use an int-sized type to match.
	/// </summary>
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_canShowOfferWall")]
	private static extern bool _AdFramework_canShowOfferWall(string pszLocation);

	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_showInterstitial")]
	private static extern bool _AdFramework_showInterstitial(string pszLocation);
	
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_canShowInterstitial")]
	private static extern bool _AdFramework_canShowInterstitial(string pszLocation);
	
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_showRewardedVideo")]
	private static extern bool _AdFramework_showRewardedVideo(string pszLocation, string pszCurrency);
	
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_canShowRewardedVideo")]
	private static extern bool _AdFramework_canShowRewardedVideo(string pszLocation);
	//Extra
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_enableVideoLogMessages")]
	private static extern void _AdFramework_enableVideoLogMessages(bool bEnable);
	
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_enableOfferWallVCSCheck")]
	private static extern void _AdFramework_enableOfferWallVCSCheck(bool bEnable, float fSetTickTimer);

	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_getInterstitialAvailableTime")]
	private static extern int _AdFramework_getInterstitialAvailableTime(string pszLocation);
	
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_getRewardedVideoAvailableTime")]
	private static extern int _AdFramework_getRewardedVideoAvailableTime(string pszLocation);

	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_getInterstitialsRemaining")]
	private static extern int _AdFramework_getInterstitialsRemaining(string pszLocation);

	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_getRewardedVideosRemaining")]
	private static extern int _AdFramework_getRewardedVideosRemaining(string pszLocation);

	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_getRewardForNonPremiumCurrency")]
	private static extern int _AdFramework_getRewardForNonPremiumCurrency(string pszCurrency);
	
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_setBannerTransitionTimes")]
	private static extern void _AdFramework_setBannerTransitionTimes(float showDuration, float hideDuration);
	
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_showAdBanner")]
	private static extern bool _AdFramework_showAdBanner(string pszLocation);
	
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_hideAdBanner")]
	private static extern void _AdFramework_hideAdBanner();
	
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_setDeviceOrientation")]
	private static extern void _AdFramework_setDeviceOrientation(bool bPortrait);
	
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_isActive")]
	private static extern bool _AdFramework_isActive();
	
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_paymentMade")]
	private static extern void _AdFramework_paymentMade(int nValue);
	
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_iap_ad_playBillingResolution")]
	private static extern void _AdFramework_iap_ad_playBillingResolution(int billingResponseCode);

	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_iap_ad_otherResolution")]
	private static extern void _AdFramework_iap_ad_otherResolution(int resolution);

	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_setInterstitialBlockTime")]
	private static extern void _AdFramework_setInterstitialBlockTime(int nSeconds);

	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_getInterstitialBlockTime")]
	private static extern int _AdFramework_getInterstitialBlockTime();
	
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_getInterstitialSkipCount")]
	private static extern int _AdFramework_getInterstitialSkipCount(string pszLocation);
	
	[DllImport (FRAMEWORK_DLL, EntryPoint="_AdFramework_resetInterstitialShownCounter")]
	private static extern void _AdFramework_resetInterstitialShownCounter(string pszLocation, bool bUseRemoteOffset);
	#endregion
}
