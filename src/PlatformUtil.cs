/*
 * Static facade over one lazily created platform implementation, wrapping device, store-menu,
 * channel and analytics calls. Every wrapper goes through Instance, which builds a PlatformAndroid
 * on first access and then reuses it. Analytics pay calls add the current pay source from Payment,
 * and config lookups can append the main channel ID to the key. The version, model and hero-name
 * helpers substitute defaults when the platform returns empty text.
 */
using System;

public class PlatformUtil
{
	/// <summary>
	/// Set by Instance and never replaced within this class.
	/// </summary>
	private static PlatformInterface platformImp;

	public static PlatformInterface Instance
	{
		get
		{
			// Created on the first read of Instance, so no platform object exists until some code
			// asks for one.
			if (PlatformUtil.platformImp == null)
			{
				PlatformUtil.platformImp = new PlatformAndroid();
			}
			return PlatformUtil.platformImp;
		}
	}

	public static string GetModel()
	{
		return PlatformUtil.Instance.Sys_GetModel();
	}

	public static string GetVersionName()
	{
		string text = PlatformUtil.Instance.Sys_GetVersionName();
		// Null or empty version text falls back to "1.0.00".
		if (!string.IsNullOrEmpty(text))
		{
			return text;
		}
		return "1.0.00";
	}

	public static string GetIMSI()
	{
		return PlatformUtil.Instance.Sys_GetIMSI();
	}

	public static void CopyText(string text)
	{
		PlatformUtil.Instance.Sys_CopyText(text);
	}

	public static void Comment()
	{
		PlatformUtil.Instance.Sys_Comment();
	}

	public static void CallPhone(string number)
	{
		PlatformUtil.Instance.Sys_CallPhone(number);
	}

	public static bool NeedShowMoreGames()
	{
		return PlatformUtil.Instance.Pay_getSettingMoreGames();
	}

	public static void ShowMoreGames()
	{
		PlatformUtil.Instance.Pay_ShowMoreGames();
	}

	public static bool ExitExtra()
	{
		return PlatformUtil.Instance.Pay_Exit();
	}

	public static void OnEvent(string eventId, string label)
	{
		PlatformUtil.Instance.UMeng_OnEvent(eventId, label);
	}

	public static void ShowFeedBack()
	{
		PlatformUtil.Instance.UMeng_ShowFeedBack();
	}

	public static void StartLevel(string level)
	{
		PlatformUtil.Instance.UMeng_StartLevel(level);
	}

	public static void FailLevel(string level)
	{
		PlatformUtil.Instance.UMeng_FailLevel(level);
	}

	public static void FinishLevel(string level)
	{
		PlatformUtil.Instance.UMeng_FinishLevel(level);
	}

	public static void SetPlayerLevel(int level)
	{
		PlatformUtil.Instance.UMeng_SetPlayerLevel(level);
	}

	public static void Pay(double money, double coin)
	{
		// The pay source enum is converted to its int value before being passed to the platform
		// call.
		PlatformUtil.Instance.UMeng_Pay(money, coin, (int)Payment.GetPaySource());
	}

	public static void Pay(double money, string item, int number, double price)
	{
		PlatformUtil.Instance.UMeng_Pay(money, item, number, price, (int)Payment.GetPaySource());
	}

	public static void Buy(string item, int number, double price)
	{
		PlatformUtil.Instance.UMeng_Buy(item, number, price);
	}

	public static void Use(string item, int number, double price)
	{
		PlatformUtil.Instance.UMeng_Use(item, number, price);
	}

	public static void Bonus(string item, int num, double price, int trigger)
	{
		PlatformUtil.Instance.UMeng_Bonus(item, num, price, trigger);
	}

	/// <summary>
	/// Resume and Pause have no effect.
	/// </summary>
	public static void Resume()
	{
	}

	public static void Pause()
	{
	}

	public static void FlushData()
	{
		PlatformUtil.Instance.UMeng_FlushData();
	}

	public static string GetConfigParams(string key, bool appendChannel)
	{
		if (appendChannel)
		{
			// The key becomes key + "#" + main channel ID. For example, "switch_demo" with channel
			// "editor" gives "switch_demo#editor".
			key = key + "#" + PlatformUtil.Instance.Pay_GetUMengMainChannelID();
		}
		return PlatformUtil.Instance.UMeng_GetConfigParams(key);
	}

	public static string GetChannelId()
	{
		return PlatformUtil.Instance.Pay_GetUMengChannelID();
	}

	public static string GetMainChannelId()
	{
		return PlatformUtil.Instance.Pay_GetUMengMainChannelID();
	}

	public static int GetPayWay()
	{
		// This uses the active plugin ID, not Pay_GetPluginID.
		return PlatformUtil.Instance.Pay_GetActivePluginID();
	}

	public static string GetDefaultHeroName()
	{
		string text = PlatformUtil.GetModel();
		if (!string.IsNullOrEmpty(text))
		{
			// Models over 8 characters become the first 6 plus "..", which is 8 characters in
			// total. "simulator2" gives "simula..", while a model of exactly 8 characters is kept
			// whole.
			if (text.Length > 8)
			{
				return text.Substring(0, 6) + "..";
			}
			return text;
		}
		// A null or empty model gives "Hero".
		return "Hero";
	}

	public static string GetPhoneModel()
	{
		string text = PlatformUtil.GetModel();
		if (!string.IsNullOrEmpty(text))
		{
			return text;
		}
		return "Simulator";
	}

	private static bool HandleOnlineSwitch(string val, bool defaultVal)
	{
		// Spaces are stripped and the value is lowercased, so " On " matches "on". Null, empty or
		// any other value returns defaultVal.
		if (!string.IsNullOrEmpty(val))
		{
			val = val.Replace(" ", string.Empty);
			val = val.ToLower();
			if (val.Equals("on"))
			{
				return true;
			}
			if (val.Equals("off"))
			{
				return false;
			}
			return defaultVal;
		}
		return defaultVal;
	}

	public static DateTime? GetOnlineDemoTime()
	{
		// The value is expected as '_'-separated integers, read in order as year, month and day.
		// Any parts after the third are ignored.
		string configParams = UMengConstant.GetConfigParams("switch_demo", true);
		if (!string.IsNullOrEmpty(configParams))
		{
			string[] array = configParams.Split(new char[]
			{
				'_'
			});
			int year = 0;
			int month = 0;
			int day = 0;
			try
			{
				// Fewer than three parts throw IndexOutOfRangeException, and non-numeric parts
				// throw FormatException. Both are caught here and give null.
				year = int.Parse(array[0]);
				month = int.Parse(array[1]);
				day = int.Parse(array[2]);
			}
			catch (Exception)
			{
				return null;
			}
			return new DateTime?(new DateTime(year, month, day));
		}
		return null;
	}

	public static bool IsUCChannel()
	{
		string mainChannelId = PlatformUtil.GetMainChannelId();
		// Only IDs with the "MM_" prefix are compared. Every array entry has that prefix, so the
		// check only skips the loop for other channels.
		if (mainChannelId.StartsWith("MM_"))
		{
			string[] uCChannelArray = PlatformConstant.UCChannelArray;
			for (int i = 0; i < uCChannelArray.Length; i++)
			{
				string a = uCChannelArray[i];
				// Matching uses string.Equals, so it is exact and case-sensitive.
				if (mainChannelId.Equals(a))
				{
					return true;
				}
			}
		}
		return false;
	}
}
