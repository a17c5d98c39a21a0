using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ElneRex.RemoteData;

/// <summary>
/// Singleton game-side layer over AdFrameworkInterface. It pushes remote settings to the plugin,
/// takes the reward callbacks and gates interstitials behind game state.
/// </summary>
public class AdFrameworkManager : MonoBehaviour
{
	public string m_RemoteDataName = string.Empty;
	private cRemoteData m_RemoteData;
	
	private static AdFrameworkManager m_Instance = null;
	
	private string m_QueuedString;
	private bool m_AdHasAudio;
	
	/// <summary>
	/// Holds one entry per currency, and a later reward for the same currency overwrites the
	/// earlier amount.
	/// </summary>
	private IDictionary<string, int> m_Rewards = new Dictionary<string, int>();
	
	/// <summary>
	/// Must be assigned in the inspector, because every forwarding method dereferences it without a
	/// null check.
	/// </summary>
	public AdFrameworkInterface m_AdNetworkInterface;
	
	private void Awake()
	{
		if(m_Instance == null)
		{
			m_Instance = this;
			DontDestroyOnLoad(this.gameObject);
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
	
	public static AdFrameworkManager GetInstance()
	{
		return m_Instance;
	}

	// Use this for initialization
	void Start ()
	{
		LinkRemoteData();
	}
	
	/// <summary>
	/// Not called anywhere in the code shown; it sends a fixed sample settings JSON.
	/// </summary>
	private void TestFakeData()
	{
		const string testJson = "{\"ads\":{\"locations\":[\"Startup\",\"Results\"],\"networks\":[\"fyber\",\"chartboost\"], \"premium\":[\"currency_gems\", \"currency_microfilms\"],\"nonpremium\":{\"exact_gems\":1234,\"exact_microfilms\":2}, \"adsstart\":0,\"adstimer\":10,\"noadspaid\":1}}";
		m_AdNetworkInterface.SetNewData(testJson);
	}
	
	private void SetupReward(string currency, int amount)
	{
		m_Rewards[currency] = amount;
	}
	
	/// <summary>
	/// Returns 0 for a currency that has never been rewarded.
	/// </summary>
	public int GetLastReward(string currency)
	{
		int amount = 0;
		m_Rewards.TryGetValue(currency, out amount);
		return amount;
	}
	
	private void LinkRemoteData()
	{
		// Both a non-empty data set name and an existing remote data manager are needed; otherwise
		// m_RemoteData stays null and nothing is registered.
		if(m_RemoteDataName.Length > 0 && cRemoteDataManager.GetInstance())
		{
			m_RemoteData = cRemoteDataManager.GetInstance().GetRemoteDataSetWithName(m_RemoteDataName);
		}
		
		//Register for the callback when processed
		if(m_RemoteData != null)
		{
			Debug.Log("Registering for remote data callback");
			// The handler subscribes to a static event and is never removed, so it stays
			// subscribed for the life of the app.
			cRemoteData.OnRemoteDataProcessed += OnRemoteDataProcessed;
			//Do this now as well - just in case!
			UpdateAdFrameworkWithNewData();
		}
	}

	public void OnRemoteDataProcessed(cRemoteData remoteData, string crcName)
	{
		// Data sets with other names are ignored, and only an exact, case-sensitive name match
		// triggers an update.
		if(string.Compare(crcName, this.m_RemoteDataName) == 0)
		{
			Debug.Log("Received callback as remote data has been processed - update the adFramework!");
			UpdateAdFrameworkWithNewData();
		}
	}
	
	private void UpdateAdFrameworkWithNewData()
	{
		if(m_RemoteData != null)
		{
			m_AdNetworkInterface.SetNewData(m_RemoteData.GetJsonString());
		}
	}
	
	public void RewardQueuedCallBack(string message)
	{
		m_QueuedString = message;
	}
	
	public void RewardGivenCallBack(string message)
	{
		Debug.Log("AdFramework - reward given callback - message: " + message);
		
		//Parse the message to see what they were actually given - iOS was"Currency: Gems, Amount: 25000", Android is "{"currency":"exact_gems","amount":"12"}"
		//We're going to store this away
		//Find the first quote after the first colon, which opens the currency's value
		int firstQuote = message.IndexOf("\"", message.IndexOf(":") + 1);
		// This holds the length of the quoted text plus one, not a position. For
		// {"currency":"exact_gems",...} the quote is at 12, the next at 23, giving 11, and
		// Substring(13, 10) gives "exact_gems".
		int secondQuote = message.IndexOf("\"", firstQuote + 1) - firstQuote;
		
		string currency = string.Empty;
		
		try
		{
			// A message with no quotes makes firstQuote -1, which can throw here, and then the
			// method returns early.
			currency = message.Substring(firstQuote + 1, secondQuote - 1);
		}
		catch
		{
			Debug.LogWarning ("AdFramework - parsing currency string - substring failed.");
			return;
		}
		
		//Find the last `:` and the `}` and parse in between
		int lastColon = message.LastIndexOf(":");
		// Again this is a length plus one. The amount spans from the last colon to the first
		// closing brace, and its quotes are trimmed.
		int lastCurly = message.IndexOf("}") - lastColon;
		
		string amount = string.Empty;
		
		try
		{
			// For the iOS text form with no brace, lastCurly is negative, Substring throws and no
			// reward is stored.
			amount = message.Substring(lastColon + 1, lastCurly - 1).Trim('"');
		}
		catch
		{
			Debug.LogWarning ("AdFramework - parsing amount string - substring failed.");
			return;
		}
		
		double numAmount = 0;
		
		// A non-numeric amount fails to parse and no reward is stored, but the queued state below is
		// still cleared.
		if(double.TryParse(amount, out numAmount))
		{
			//Store it away
			Debug.Log("AdFramework - reward - currency = " + currency + " amount = " + amount);
			// The cast truncates toward zero, so 12.9 is stored as 12.
			SetupReward(currency, (int)numAmount);
		}
		else
		{
			Debug.LogWarning ("AdFramework - parsing reward string - amount not a double.");
		}
			
		
		// These run whenever the amount parse is reached, but not after either early return.
		m_QueuedString = null;
		m_AdHasAudio = false;
	}
	
	public void AdvertHasAudioCallBack(string message)
	{
		// Only the exact string "1" means the advert has audio; any other value means it does not.
		m_AdHasAudio = message == "1";
	}
	
	public bool DoesAdvertHaveAudio()
	{
		return m_AdHasAudio;
	}
	
	public string GetQueuedString()
	{
		return m_QueuedString;
	}
	
	public bool CanShowInterstitial(string location)
	{
		return m_AdNetworkInterface.CanShowInterstitial(location);
	}
	
	public bool ShowInterstitial(string location)
	{
		if(cMasterManager.GetInstance().ShouldShowAdverts())
		{
			// The ad is shown if the SHOW_ADS page has been seen at least once, or if the plugin
			// reports a non-zero skip count for this location.
			if(cMasterManager.GetInstance().m_UIMAnager.GetPageShownCount(cPage.ePage.SHOW_ADS) > 0 || AdFrameworkInterface.GetInstance().GetInterstitialSkipCount(location) != 0)
			{
				Debug.Log("AdFramework - Show Interstitial started");
				return m_AdNetworkInterface.ShowInterstitial(location);
			}
			else
			{
				Debug.Log("AdFramework - Show Interstitial failed - block ads popup not shown yet");
			}
		}
		else
		{
			Debug.Log("AdFramework - Show Interstitial failed - interstitials currently blocked");
		}
		
		return false;
	}
	
	public bool ShowRewardedVideo(string location, string strCurrency)
	{
		return m_AdNetworkInterface.ShowRewardedVideo(location, strCurrency);
	}
	
	public bool CanShowRewardedVideo(string location)
	{
		return m_AdNetworkInterface.CanShowRewardedVideo(location);
	}
	
	public bool IsActive()
	{
		return m_AdNetworkInterface.IsActive();
	}
	
	public void SetPaymentMade()
	{
		// Always sends 1 as the payment value.
		m_AdNetworkInterface.SetPaymentMade(1);
	}
}
