/*
 * Android implementation of the platform interface. It forwards each call to a static method on a
 * Java class through Unity's AndroidJavaClass, passing arguments as an object array and reading
 * results with the generic CallStatic. Device queries go to one utility class, payment and channel
 * queries to a pay manager class, analytics to an analytics class, and the push-launch check to
 * the Unity activity class. Four class handles are created when the type is first initialized. The
 * fifth is created only on the first MM_OnEvent call that passes the plugin-ID check. Methods with
 * empty bodies have no effect on this platform.
 */
using UnityEngine;

public class PlatformAndroid : PlatformInterface
{
	/// <summary>
	/// Static initializers run when PlatformAndroid is first used, so each of these Java class
	/// lookups happens once and is shared by every instance.
	/// </summary>
	private static AndroidJavaClass UMeng = new AndroidJavaClass("com.om.umeng.UMeng");

	/// <summary>
	/// Stays null until MM_OnEvent first needs it.
	/// </summary>
	private static AndroidJavaClass UData;

	private static AndroidJavaClass PluginUtils = new AndroidJavaClass("com.omp.utils.PluginUtils");

	private static AndroidJavaClass PayManager = new AndroidJavaClass("com.omp.common.PayManager");

	private static AndroidJavaClass UnityActivity = new AndroidJavaClass("com.omp.support.unity.OMMainActivityUnity3D");

	public string Sys_GetModel()
	{
		return PlatformAndroid.PluginUtils.CallStatic<string>("getModel", new object[0]);
	}

	public string Sys_GetVersionName()
	{
		return PlatformAndroid.PluginUtils.CallStatic<string>("getVersionName", new object[0]);
	}

	public string Sys_GetIMSI()
	{
		return PlatformAndroid.PluginUtils.CallStatic<string>("getIMSI", new object[0]);
	}

	public string Sys_GetIMEI()
	{
		return PlatformAndroid.PluginUtils.CallStatic<string>("getIMEI", new object[0]);
	}

	public string Sys_GetMAC()
	{
		return PlatformAndroid.PluginUtils.CallStatic<string>("getLocalMacAddress", new object[0]);
	}

	public string Sys_GetGSM()
	{
		return PlatformAndroid.PluginUtils.CallStatic<string>("getBaseband", new object[0]);
	}

	public string Sys_GetPhoneNumber()
	{
		return PlatformAndroid.PluginUtils.CallStatic<string>("getPhoneNumber", new object[0]);
	}

	public void Sys_CopyText(string text)
	{
		PlatformAndroid.PluginUtils.CallStatic("copyText", new object[]
		{
			text
		});
	}

	public void Sys_CallPhone(string number)
	{
		PlatformAndroid.PluginUtils.CallStatic("callPhone", new object[]
		{
			number
		});
	}

	public void Sys_ShowTextEditor(int maxLength)
	{
		// maxLength is boxed as an int, so the Java method is looked up with an integer parameter.
		PlatformAndroid.PluginUtils.CallStatic("inputDialog", new object[]
		{
			maxLength
		});
	}

	public void Sys_Comment()
	{
		Debug.Log("Not Implemented for Android");
	}

	/// <summary>
	/// No vibration is requested on Android, so the call returns at once.
	/// </summary>
	public void Sys_Vibrate(int ms)
	{
	}

	public long Sys_ElapsedRealTime()
	{
		// The value is logged before it is returned, so each call writes one console line.
		long num = PlatformAndroid.PluginUtils.CallStatic<long>("ElapsedRealTime", new object[0]);
		Debug.Log("ElapsedRealTime:" + num);
		return num;
	}

	public bool Sys_CheckAppInstalled(string packageName)
	{
		return PlatformAndroid.PluginUtils.CallStatic<bool>("isAppInstalled", new object[]
		{
			packageName
		});
	}

	public string Sys_GetSign()
	{
		return PlatformAndroid.PluginUtils.CallStatic<string>("getSign", new object[0]);
	}

	/// <summary>
	/// The push setters up to Push_Signin have no effect here. Only Push_LaunchedFromPush reaches
	/// Java.
	/// </summary>
	public void Push_SetUserName(string name)
	{
	}

	public void Push_SetArchiveIndex(int index)
	{
	}

	public void Push_SetNeedPush(bool needPush)
	{
	}

	public void Push_SetSigninType(string type)
	{
	}

	public void Push_SetSigninCount(int count)
	{
	}

	public void Push_Signin()
	{
	}

	public bool Push_LaunchedFromPush()
	{
		bool flag = PlatformAndroid.UnityActivity.CallStatic<bool>("isLaunchedFromPush", new object[0]);
		Debug.Log("LaunchedFromPush : " + flag);
		return flag;
	}

	public int Pay_GetPluginID()
	{
		return PlatformAndroid.PayManager.CallStatic<int>("getPluginID", new object[0]);
	}

	public int Pay_GetActivePluginID()
	{
		return PlatformAndroid.PayManager.CallStatic<int>("getActivePluginID", new object[0]);
	}

	public bool Pay_SetActivePlugin(int id)
	{
		return PlatformAndroid.PayManager.CallStatic<bool>("setActivePlugin", new object[]
		{
			id
		});
	}

	/// <summary>
	/// The defaults let callers pass only arg1. All four strings are always sent, so the Java pay
	/// method receives empty strings for omitted values. The pay plugins pass a pay-point entry as
	/// arg1.
	/// </summary>
	public void Pay_Order(string arg1, string arg2 = "", string arg3 = "", string arg4 = "")
	{
		PlatformAndroid.PayManager.CallStatic("pay", new object[]
		{
			arg1,
			arg2,
			arg3,
			arg4
		});
	}

	public bool Pay_getSettingMoreGames()
	{
		return PlatformAndroid.PayManager.CallStatic<bool>("getSettingMoreGames", new object[0]);
	}

	public bool Pay_getSettingSDKExit()
	{
		return PlatformAndroid.PayManager.CallStatic<bool>("getSettingSDKExit", new object[0]);
	}

	public void Pay_ShowMoreGames()
	{
		PlatformAndroid.PayManager.CallStatic("showMoreGames", new object[0]);
	}

	public bool Pay_Exit()
	{
		return PlatformAndroid.PayManager.CallStatic<bool>("onApplicationExit", new object[0]);
	}

	public string Pay_GetUMengMainChannelID()
	{
		return PlatformAndroid.PayManager.CallStatic<string>("getUMengMainChannelID", new object[0]);
	}

	public string Pay_GetUMengChannelID()
	{
		return PlatformAndroid.PayManager.CallStatic<string>("getUMengChannelID", new object[0]);
	}

	public void Pay_Log(string tag, string msg)
	{
		PlatformAndroid.PayManager.CallStatic("log", new object[]
		{
			tag,
			msg
		});
	}

	public bool Pay_PostLog()
	{
		return PlatformAndroid.PayManager.CallStatic<bool>("postLog", new object[0]);
	}

	/// <summary>
	/// Restoring purchases has no effect on Android.
	/// </summary>
	public void Pay_RestorePurchases()
	{
	}

	public string Pay_GetWMChannelID()
	{
		return PlatformAndroid.PayManager.CallStatic<string>("GetWMChannelID", new object[0]);
	}

	public void Pay_OnGamePause()
	{
	}

	public string Pay_GetMissOrder()
	{
		return PlatformAndroid.PayManager.CallStatic<string>("GetMissOrder", new object[0]);
	}

	public string Pay_GetProductInfo()
	{
		return PlatformAndroid.PayManager.CallStatic<string>("GetProductInfo", new object[0]);
	}

	public void MM_OnEvent(string eventId, string label)
	{
		// Pay_GetPluginID is a Java call made on every event, and only bit 0 is tested. An ID of 3
		// (binary 11) or 1 sends the event, while 2 or 0 skips it.
		if ((this.Pay_GetPluginID() & 1) > 0)
		{
			// The class is created on the first qualifying event and then reused. When bit 0 is
			// clear, the lookup never happens.
			if (PlatformAndroid.UData == null)
			{
				PlatformAndroid.UData = new AndroidJavaClass("com.omp.mm.UData");
			}
			PlatformAndroid.UData.CallStatic("onEvent", new object[]
			{
				eventId,
				label
			});
		}
	}

	public void UMeng_OnEvent(string eventId, string label)
	{
		PlatformAndroid.UMeng.CallStatic("onEvent", new object[]
		{
			eventId,
			label
		});
	}

	/// <summary>
	/// No feedback screen is opened on Android.
	/// </summary>
	public void UMeng_ShowFeedBack()
	{
	}

	public void UMeng_StartLevel(string level)
	{
		PlatformAndroid.UMeng.CallStatic("startLevel", new object[]
		{
			level
		});
	}

	public void UMeng_FailLevel(string level)
	{
		PlatformAndroid.UMeng.CallStatic("failLevel", new object[]
		{
			level
		});
	}

	public void UMeng_FinishLevel(string level)
	{
		PlatformAndroid.UMeng.CallStatic("finishLevel", new object[]
		{
			level
		});
	}

	/// <summary>
	/// The Java pay overloads are told apart by argument count and types. This one sends money,
	/// coin and the numeric source.
	/// </summary>
	public void UMeng_Pay(double money, double coin, int source)
	{
		PlatformAndroid.UMeng.CallStatic("pay", new object[]
		{
			money,
			coin,
			source
		});
	}

	/// <summary>
	/// The five-argument form adds item name, count and unit price. PlatformUtil supplies source
	/// from Payment.GetPaySource().
	/// </summary>
	public void UMeng_Pay(double money, string item, int number, double price, int source)
	{
		PlatformAndroid.UMeng.CallStatic("pay", new object[]
		{
			money,
			item,
			number,
			price,
			source
		});
	}

	public void UMeng_Buy(string item, int number, double price)
	{
		PlatformAndroid.UMeng.CallStatic("buy", new object[]
		{
			item,
			number,
			price
		});
	}

	public void UMeng_Use(string item, int number, double price)
	{
		PlatformAndroid.UMeng.CallStatic("use", new object[]
		{
			item,
			number,
			price
		});
	}

	public void UMeng_Bonus(string item, int num, double price, int trigger)
	{
		PlatformAndroid.UMeng.CallStatic("bonus", new object[]
		{
			item,
			num,
			price,
			trigger
		});
	}

	public void UMeng_FlushData()
	{
		PlatformAndroid.UMeng.CallStatic("flush", new object[0]);
	}

	/// <summary>
	/// The Java method's result is returned as it is, with no fallback.
	/// PlatformUtil.GetConfigParams builds the key, optionally adding the channel.
	/// </summary>
	public string UMeng_GetConfigParams(string key)
	{
		return PlatformAndroid.UMeng.CallStatic<string>("getConfigParams", new object[]
		{
			key
		});
	}

	public void UMeng_SetPlayerLevel(int level)
	{
		PlatformAndroid.UMeng.CallStatic("setPlayerLevel", new object[]
		{
			level
		});
	}
}
