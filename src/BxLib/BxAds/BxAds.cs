/*
 * Bridges Unity game code to an Android Java plugin class for ads, prompts, sharing, leaderboards,
 * consent and remote properties, mostly through static calls on that class. One instance survives
 * scene loads and is reached through GetInstance. Requests that expect an answer pass this
 * object's name and a handler method name; the plugin's reply arrives later as a string, is parsed
 * to bool, and goes either to one stored callback or to every registered IBXListener. Only one
 * callback is kept per kind of request, so a new request replaces one still waiting.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace BxLib.BxAds
{
/// <summary>
/// Must sit on a GameObject named BxAds, since every asynchronous request tells the plugin to
/// answer that object by name.
/// </summary>
public class BxAds : MonoBehaviour 
{
	/// <summary>
	/// Set by the first Awake and never cleared, so GetInstance returns null until some instance
	/// has woken.
	/// </summary>
	private static BxAds s_instance;
	[SerializeField]
	private bool m_debug = false;
	public bool Debugging
	{
		get{return m_debug;}
		set{m_debug = value;}
	}
	/// <summary>
	/// Receives the Yes/No answer of the latest Prompt; a second Prompt before the reply overwrites
	/// it.
	/// </summary>
	private System.Action<bool> m_promptCallback;
	/// <summary>
	/// Set by OnExitGameCallback and invoked by OnExitResult with the plugin's answer.
	/// </summary>
	private System.Action<bool> _onCloseCallback;
	/// <summary>
	/// Shared by OnWin and OnLose, so whichever was called last gets the result from
	/// OnWinLoseResult.
	/// </summary>
	private System.Action<bool> _onShowAds;
	private bool _isAdShowing;
	/// <summary>
	/// Receivers of the parameterless win, lose, load, exit and rewarded-ad events.
	/// </summary>
	private System.Collections.Generic.List<IBXListener> m_listeners = new System.Collections.Generic.List<IBXListener>();

	public static BxAds GetInstance()
	{
		return s_instance;
	}

	public void AddListener(IBXListener listener)
	{
		// Skipping listeners already present keeps each one notified once per event.
		if (!m_listeners.Contains(listener))
			m_listeners.Add(listener);
	}

	public void RemoveListener(IBXListener listener)
	{
		m_listeners.Remove(listener);
	}

	private void NotifyListeners(System.Action<IBXListener> aNotify)
	{
		// Iterating a snapshot lets a listener add or remove listeners during its own notification
		// without breaking the enumeration.
		foreach (IBXListener listener in m_listeners.ToArray())
			aNotify(listener);
	}
	
	private void Awake () 
	{
		// The first instance becomes the singleton; any later one destroys its whole GameObject,
		// other components included.
		if(s_instance == null)
		{
			s_instance = this;
			// Keeps the singleton and its pending callbacks alive across scene changes, so plugin
			// replies still find the object.
			DontDestroyOnLoad(gameObject);
			Initialize();
		}
		else
		{
			Destroy(gameObject);
		}
	}

	private void Initialize()
	{
		_isAdShowing = true;
		
		// Every bridge method repeats this lookup of the current activity and its application
		// context before calling the plugin class.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");

		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		
		if (Debugging) {
			Debug.Log("ANDROID BxAds.Initialize()");
		}
	}

	public void EnterGame()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	          AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");

		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		
		// Tells the plugin gameplay has begun; ExitGame sends the matching ExitInGame.
		pluginClass.CallStatic("EnterInGame");
	}

	public void ExitGame()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	          AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		pluginClass.CallStatic("ExitInGame");
	}

	/*
	 * Return true if the banner is showing
	 */
		
	public bool IsBannerShowing()
	{
		bool result = false;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	          AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// The plugin decides the answer; the false set above only shows the declared default.
		result = pluginClass.CallStatic<bool>("IsBannerShowing");
		return result;
	}

	public void OnWin(System.Action<bool> aCallback)
	{
		// Store the callback first so a reply arriving soon after the call still finds it.
		_onShowAds = aCallback;
		_isAdShowing = true;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	          AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// The last two strings name the object and handler the plugin answers, so renaming
		// OnWinLoseResult breaks the reply.
		pluginClass.CallStatic("OnWin", 1, 1, "BxAds", "OnWinLoseResult");
	}
	public void OnLose(System.Action<bool> aCallback)
	{
		_onShowAds = aCallback;
		_isAdShowing = true;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	          AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// Lose maps to the plugin's OnDie method and shares the same result handler as a win.
		pluginClass.CallStatic("OnDie", 1, 1, "BxAds", "OnWinLoseResult");
	}

	public void OnWin()
	{
		// Overload that ignores the plugin's result and tells every listener the win ad closed.
		OnWin(aResult => NotifyListeners(l => l.onAdWinClosed()));
	}

	public void OnLose(bool fromPause)
	{
		// Listeners are told the lose ad closed whatever result the plugin returns.
		OnLose(aResult => NotifyListeners(l => l.onAdLoseClosed()));
	}

	public void OnWinLoseResult(string aParam)
	{
		if (_onShowAds != null) {
			// bool.Parse accepts True or False in any letter case and throws on anything else;
			// with no stored callback the reply is dropped.
			_onShowAds(bool.Parse(aParam));
		}
	}
	
	/*
	 * In-Game Methods
	 */
	
	public void OnLoaded(bool testMode = false)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	          AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");

		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// Forwards the test flag and names OnLoadedResult as the handler for the plugin's reply.
		pluginClass.CallStatic("OnLoaded", testMode, "BxAds", "OnLoadedResult");
	}

	private void OnLoadedResult(string aParam)
	{
		// The reply text is ignored; arrival alone means loading finished, and all listeners hear
		// it.
		NotifyListeners(l => l.onAdLoadClosed());
	}
	
	public void SetBannerPosition(int position)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	          AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");

		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// The integer goes to the plugin unchanged; its meaning is set on the Java side.
		pluginClass.CallStatic("SetBannerPosition", position);
		
	}
	
	public void OnEndTurn()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	          AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");

		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// End of a turn is reported to the plugin as a generic custom event.
		pluginClass.CallStatic("OnCustomEvent");
	}

	public void OnExitGameCallback(System.Action<bool> aCallback)
	{
		// Replaces any earlier exit callback before asking the plugin to show its exit flow.
		_onCloseCallback = aCallback;

		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");

		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		pluginClass.CallStatic("OnapplicationExitCallback", "BxAds", "OnExitResult");
	}

	public void OnExitResult(string aParam)
	{
		if (_onCloseCallback != null) {
			_onCloseCallback(bool.Parse(aParam));
		}
	}

	public void OnExitGame()
	{
		// Listeners are told only when the plugin answers true; a false answer leaves the game
		// running with no event.
		OnExitGameCallback(aExit => { if (aExit) NotifyListeners(l => l.onAdExitClosed()); });
	}
	
	public void OnMoreGames()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
	          AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");

		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		pluginClass.CallStatic("OnMoreGames");
	}

	public void OnPurchaseCompleted()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// After a purchase the plugin is told to turn ads off.
		pluginClass.CallStatic("SetAdsEnabled", false);
	}

	public void OnRate(string url)
	{
		// Opens the given address directly through Unity, without the plugin.
		Application.OpenURL(url);
	}

	public void OnShare(string title, string msg)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// The store link to share comes from the plugin's market_url property, with a built-in
		// fallback if the plugin has none.
		pluginClass.CallStatic("Share",title,msg,BxAds.GetInstance().GetStringProperty("market_url","https://play.google.com/store/apps/details?id=com.examplestudio.racinggame"));
	}

	public void Prompt(string title, string msg, System.Action<bool> callback)
	{
		// Only one prompt can await an answer at a time; OnPromptResult passes the parsed choice
		// to this callback.
		m_promptCallback = callback;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		pluginClass.CallStatic("ShowMsgWithCB",title,msg,"BxAds","OnPromptResult");

	}
	private void OnPromptResult( string param  )
	{
		if( m_promptCallback != null )
			m_promptCallback(bool.Parse(param));
	}

	public void ShowGooglePlus()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		pluginClass.CallStatic("ShowGooglePlusOne");
	}

	public void HideGooglePlus()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		pluginClass.CallStatic("HideGooglePlusOne");
	}

	public void GPGLogin()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// Starts the plugin's Google Play services sign-in; IsGPGAuthenticated can be polled
		// afterwards.
		pluginClass.CallStatic("InitGooglePlayServices");
	}
	
	public bool IsGPGAuthenticated()
	{
		bool result = false;
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// Connection state comes straight from the plugin on each call; nothing is cached here.
		result = pluginClass.CallStatic<bool>("IsGooglePlayServicesConnected");
		return result;
	}
	
	public void GPGShowLeaderboard(string id)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		pluginClass.CallStatic("ShowLeaderboard", id);
	}
	
	public void GPGShowLeaderboards()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		pluginClass.CallStatic("ShowLeaderboards");
	}

	public void GPGReportScore(long score, string id)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// The plugin takes the leaderboard id first and the score second, the reverse of this
		// method's parameters.
		pluginClass.CallStatic("SubmitScore", id , score);
	}

	/// <summary>
	/// Returns true without asking the plugin.
	/// </summary>
	public bool ShowRate()
	{
		bool result = true;
		return result;
	}

	public int GetIntProperty( string property, int defaultValue  )
	{
		int result = defaultValue;
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// The default is sent along, and the plugin decides what to return when the property is
		// missing.
		result = pluginClass.CallStatic<int>("GetIntProperty",property,defaultValue);
		return result;
	}
	
	public string GetStringProperty( string property ,string defaultValue )
	{
		string result = defaultValue;
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject _context = _activity.Call<AndroidJavaObject>("getApplicationContext");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// Same pattern as GetIntProperty: the plugin receives the default and its result replaces
		// it.
		result = pluginClass.CallStatic<string>("GetStringProperty",property,defaultValue);
		return result;
	}

	public bool IsRewardedAdAvailableToShow()
	{
		// Unlike the methods above, this group calls the plugin class without first looking up the
		// activity.
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		return pluginClass.CallStatic<bool>("IsRewardedAdAvailable");
	}

	public void SetAdReward(int reward)
	{
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// Sets the reward amount on the plugin side before a rewarded ad is shown.
		pluginClass.CallStatic("SetAdReward", reward);
	}

	public void ShowRewardedAd()
	{
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// The result arrives later through OnRewardedResult, not as a return value.
		pluginClass.CallStatic("ShowRewardedAd", "BxAds", "OnRewardedResult");
	}

	private void OnRewardedResult(string aParam)
	{
		// Parsed once so every listener gets the same flag, for example false when the ad was
		// closed early.
		bool rewarded = bool.Parse(aParam);
		NotifyListeners(l => l.onAdRewardedClosed(rewarded));
	}

	public bool isConsentAccepted()
	{
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// Consent state is stored by the plugin; this reads it fresh each time.
		return pluginClass.CallStatic<bool>("IsConsentAccepted");
	}

	public void saveConsentAccepted(bool accepted)
	{
		AndroidJavaClass pluginClass = new AndroidJavaClass("com.bridadex.BxAds");
		// Persists the player's choice on the plugin side, where isConsentAccepted reads it back.
		pluginClass.CallStatic("SaveConsentAccepted", accepted);
	}
}
}
