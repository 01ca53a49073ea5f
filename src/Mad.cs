/*
 * Keeps one persistent ad manager that initializes a fixed set of ad plugins and routes banner,
 * interstitial and video requests to them. Awake keeps the first instance across scene loads and
 * destroys later copies, then Init picks out the plugin whose Id is PLUGIN_ADMOB and initializes
 * every plugin. Interstitial requests go to the first plugin, in array order, that reports one
 * ready. Video requests start from an offset based on the frame number, so calls on different
 * frames begin with different plugins. It also shows Android toasts and opens store pages.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Mad : MonoBehaviour
{
	public const int PLUGIN_ADMOB = 1;
	public const int PLUGIN_UNITYADS = 2;
	public const int PLUGIN_VUNGLE = 3;
	public const int PLUGIN_CHARTBOOST = 4;
	public static Mad Instance;
	public static string URL_GP = "https://play.google.com/store/apps/details?id=";
	public static string packageName = "com.fast.racing.car.traffic.city.speed";
	public static string otherApp = "com.syrizo.thegirl";
	public static int REWARDED_COINS_COUNT = 500;
	public static int REWARDED_COINS_RATEUS = 10000;


	/// <summary>
	/// Array order matters: banners always use element 0, and interstitial lookups prefer earlier
	/// entries.
	/// </summary>
	private MadPlugin[] pluginArrary = new MadPlugin[4]{new PluginChartBoost (),new PluginUnityAds(), new PluginNewAdmob (), new PluginVungle ()};
	public PluginNewAdmob pluginAdmob;
	// Use this for initialization
	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);
			Init ();
		} else {
			Destroy (gameObject);
		}
	}

	public void Init ()
	{
		// Array.Find gives null when no plugin has this id, leaving pluginAdmob null.
		pluginAdmob = (PluginNewAdmob)System.Array.Find (pluginArrary, p => p.Id () == PLUGIN_ADMOB);
		InitAll ();
	}

	public void InitAll ()
	{
		for (int i = 0; i < pluginArrary.Length; i++) {
			pluginArrary [i].Init ();
		}
	}

	public void ShowBanner (AdSize size, int position)
	{
		// Banner calls go only to the first array entry, whatever the other plugins report.
		pluginArrary [0].ShowBanner (size, position);
	}

	public void HideBanner ()
	{
		pluginArrary [0].HideBanner ();
	}
	//Interstitial
	public bool HasInterstitial() {
		foreach (MadPlugin plgin in pluginArrary) {
			if (plgin.HasInterstitial()) {
				return true;
			}
		}            
		return false;
	}

	/// <summary>
	/// If no plugin reports a ready interstitial, nothing is shown and the handler is not passed
	/// on.
	/// </summary>
	public void ShowInterstitial(MadEventHandler handler) {
		int length = pluginArrary.Length;
		for (int i = 0; i < length; i++) {
			int index = i;
			if (pluginArrary [index].HasInterstitial ()) {
				pluginArrary [index].ShowInterstitial (handler);
				return;
			}
		}
	}

	public bool HasInterstitialGift() {
		foreach (var plgin in pluginArrary) {
			if (plgin.HasInterstitialGift()) {
				return true;
			}
		}            
		return false;
	}

	public void ShowInterstitialGift(MadEventHandler handler) {
		int length = pluginArrary.Length;
		for (int i = 0; i < length; i++) {
			int index = i;
			if (pluginArrary [index].HasInterstitialGift()) {
				pluginArrary [index].ShowInterstitialGift (handler);
				return;
			}
		}
	}
	//video
	public void ShowVideo(MadEventHandler handler)	{
		int length = pluginArrary.Length;
		int frameCount = Time.frameCount;
		for (int i = 0; i < length; i++) {
			// With 4 plugins at frame 10, plugins are tried in the order 2, 3, 0, 1.
			int index = (frameCount+i) % length;
			Debug.Log("ShowVideo ==================="+frameCount + " =  " + index);
			if (pluginArrary [index].HasVideo ()) {
				pluginArrary [index].ShowVideo (handler);
				return;
			}
		}
	}

	public bool HasVideo() {
		foreach (MadPlugin plgin in pluginArrary) {
			if (plgin.HasVideo ()) {
				return true;
			}
		}
		return false;
	}
	public void ShowToast(string _str)
	{
		AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = up.CallStatic<AndroidJavaObject> ("currentActivity"); 
		AndroidJavaClass toast = new AndroidJavaClass ("android.widget.Toast");
		AndroidJavaObject context = jo.Call<AndroidJavaObject>("getApplicationContext");
		// The toast is created and shown inside a runnable posted with runOnUiThread on the
		// current activity.
		jo.Call("runOnUiThread", new AndroidJavaRunnable(() => 
			{
				toast.CallStatic<AndroidJavaObject> ("makeText", context, _str, toast.GetStatic<int>("LENGTH_LONG")).Call("show");

			}));			
	}

	public static void RateUS ()
	{
		Debug.Log ("RateUS ========== " + packageName);
		// The store address is the URL_GP prefix followed by this app's package name.
		Application.OpenURL (URL_GP + packageName);
	}

	public static void MoreApp ()
	{
		Debug.Log ("MoreApp ========== " + otherApp);
		Application.OpenURL (URL_GP + otherApp); 
	}
}
