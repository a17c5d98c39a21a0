/*
 * Forwards analytics events from Unity scripts to a native library through P/Invoke, with general,
 * begin/end and service-specific variants. Awake calls FatAppTrunkInterface.clientAwake, then the
 * native init with the configured IDs. It then sets a flag that every logging method checks, so
 * events sent before that Awake are dropped with an error log. Unlike the ad interface there is no
 * singleton guard, so each instance's Awake initialises the native side again.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class AnalyticsInterface : MonoBehaviour
{
	// the name of the dll where the interface functions can be found
	private const string FRAMEWORK_DLL = "UnityAnalytics";
	
	public string m_IOS_Dev_FlurryAppID = string.Empty;
	public string m_IOS_Dev_CountlyServer = string.Empty;
	public string m_IOS_Dev_CountlyAppKey = string.Empty;
	
	public string m_ANDROID_Dev_FlurryAppID = string.Empty;
	public string m_ANDROID_Dev_CountlyServer = string.Empty;
	public string m_ANDROID_Dev_CountlyAppKey = string.Empty;
	
	public string m_IOS_FlurryAppID = string.Empty;
	public string m_IOS_CountlyServer = string.Empty;
	public string m_IOS_CountlyAppKey = string.Empty;
	
	public string m_ANDROID_FlurryAppID = string.Empty;
	public string m_ANDROID_CountlyServer = string.Empty;
	public string m_ANDROID_CountlyAppKey = string.Empty;
	
	/// <summary>
	/// Set only in Awake after init returns, and never reset, not even on quit.
	/// </summary>
	private bool m_Initialised = false;

	// Use this for initialization
	void Awake ()
	{	
		//Link to FlatCore
		FatAppTrunkInterface.clientAwake();
		
		_Analytics_init(m_ANDROID_FlurryAppID, m_ANDROID_CountlyServer, m_ANDROID_CountlyAppKey);
		m_Initialised = true;
	}
	
	public void OnApplicationPause(bool pauseStatus)
	{
        FatAppTrunkInterface.clientPause(pauseStatus);
	}
	
	/// <summary>
	/// Only the shared core library is torn down on quit; no native analytics shutdown call is
	/// declared.
	/// </summary>
	public void OnApplicationQuit()
	{
		//kill the FlatCore lib
		FatAppTrunkInterface.clientDestroy();
	}
	
	/// <summary>
	/// For a normal call the params array always exists, empty when no extra arguments are given,
	/// so args.Length is the number of strings sent. An explicit null for args would throw on
	/// .Length before any native call.
	/// </summary>
	public void LogEvent(string eventName, params string[] args)
	{
		if(m_Initialised)
		{
			_Analytics_logEvent(args.Length, eventName, args);
		}
		else
		{
			Debug.LogError("Event '" + eventName + "' occured before Analytics Framework is initialised.");
		}
	}
	
	public void LogEventBegin(string eventName, params string[] args)
	{
		if(m_Initialised)
		{
			_Analytics_logEventBegin(args.Length, eventName, args);
		}
		else
		{
			Debug.LogError("Event '" + eventName + "' occured before Analytics Framework is initialised.");
		}
	}
	
	public void LogEventEnd(string eventName, params string[] args)
	{
		if(m_Initialised)
		{
			_Analytics_logEventEnd(args.Length, eventName, args);
		}
		else
		{
			Debug.LogError("Event '" + eventName + "' occured before Analytics Framework is initialised.");
		}
	}
	
	public void LogEventFlurry(string eventName, params string[] args)
	{
		if(m_Initialised)
		{
			_Analytics_logEventFlurry(args.Length, eventName, args);
		}
		else
		{
			Debug.LogError("Event '" + eventName + "' occured before Analytics Framework is initialised.");
		}
	}
	
	public void LogEventFlurryBegin(string eventName, params string[] args)
	{
		if(m_Initialised)
		{
			_Analytics_logEventFlurryBegin(args.Length, eventName, args);
		}
		else
		{
			Debug.LogError("Event '" + eventName + "' occured before Analytics Framework is initialised.");
		}
	}
	
	public void LogEventFlurryEnd(string eventName, params string[] args)
	{
		if(m_Initialised)
		{
			_Analytics_logEventFlurryEnd(args.Length, eventName, args);
		}
		else
		{
			Debug.LogError("Event '" + eventName + "' occured before Analytics Framework is initialised.");
		}
	}
	
	/// <summary>
	/// Count and sum are placed after the event name in the native call, while the string count
	/// still comes first.
	/// </summary>
	public void LogEventCountly(string eventName, int count, double sum, params string[] args)
	{
		if(m_Initialised)
		{
			_Analytics_logEventCountly(args.Length, eventName, count, sum, args);
		}
		else
		{
			Debug.LogError("Event '" + eventName + "' occured before Analytics Framework is initialised.");
		}
	}
	
	
	
	#region Dll Entry points
	
	[DllImport(FRAMEWORK_DLL, EntryPoint="_Analytics_init")]
	private static extern void _Analytics_init(string flurry_appID, string countly_server, string countly_appID);

	/// <summary>
	/// [In] marshals the string array to native code in one direction only. nArgs carries its
	/// length, since the native side receives only a pointer with no length of its own.
	/// </summary>
	[DllImport(FRAMEWORK_DLL, EntryPoint="_Analytics_logEvent")]
	private static extern void _Analytics_logEvent(int nArgs, string eventName, [In]string[] args);
	
	[DllImport(FRAMEWORK_DLL, EntryPoint="_Analytics_logEventBegin")]
	private static extern void _Analytics_logEventBegin(int nArgs, string eventName, [In]string[] args);
	
	[DllImport(FRAMEWORK_DLL, EntryPoint="_Analytics_logEventEnd")]
	private static extern void _Analytics_logEventEnd(int nArgs, string eventName, [In]string[] args);
	
	[DllImport(FRAMEWORK_DLL, EntryPoint="_Analytics_logEventFlurry")]
	private static extern void _Analytics_logEventFlurry(int nArgs, string eventName, [In]string[] args);

	[DllImport(FRAMEWORK_DLL, EntryPoint="_Analytics_logEventFlurryBegin")]
	private static extern void _Analytics_logEventFlurryBegin(int nArgs, string eventName, [In]string[] args);
	
	[DllImport(FRAMEWORK_DLL, EntryPoint="_Analytics_logEventFlurryEnd")]
	private static extern void _Analytics_logEventFlurryEnd(int nArgs, string eventName, [In]string[] args);

	[DllImport(FRAMEWORK_DLL, EntryPoint="_Analytics_logEventCountly")]
	private static extern void _Analytics_logEventCountly(int nArgs, string eventName, int nCount, double dSum, [In]string[] args);
	
	#endregion
}
