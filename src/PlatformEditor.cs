/*
 * Platform interface implementation for the Unity editor. Device queries return fixed strings,
 * payment and analytics calls write their arguments to the Unity console, and most setters do
 * nothing. These fixed returns shape the PlatformUtil helpers: zero plugin IDs, false feature
 * switches, a null config lookup and "editor" as the channel ID.
 */
using UnityEngine;

public class PlatformEditor : PlatformInterface
{
	public string Sys_GetModel()
	{
		// This value is ten characters long, so PlatformUtil.GetDefaultHeroName shortens it to
		// "simula.." while GetPhoneModel returns it whole.
		return "simulator2";
	}

	public string Sys_GetVersionName()
	{
		// The value is non-empty, so PlatformUtil.GetVersionName returns it instead of its
		// "1.0.00" fallback.
		return "1.0.01";
	}

	public string Sys_GetIMSI()
	{
		return "23123133123";
	}

	public string Sys_GetIMEI()
	{
		return "afadsfadf";
	}

	public string Sys_GetMAC()
	{
		return "adfasdf";
	}

	public string Sys_GetGSM()
	{
		return "342234523";
	}

	public string Sys_GetPhoneNumber()
	{
		// Unlike the other device values, the phone number is empty, so callers that test for
		// empty text take their empty path.
		return string.Empty;
	}

	public void Sys_CopyText(string text)
	{
		// TextEditor is used to reach the system clipboard: the content is set, OnFocus selects
		// all of it, and Copy copies the selection. Without the OnFocus step, nothing would be
		// selected to copy.
		TextEditor textEditor = new TextEditor();
		textEditor.content = new GUIContent(text);
		textEditor.OnFocus();
		textEditor.Copy();
	}

	public void Sys_Comment()
	{
		Debug.Log("Comment");
	}

	public void Sys_Vibrate(int ms)
	{
	}

	public void Sys_CallPhone(string number)
	{
		Debug.Log("CallPhone : " + number);
	}

	public void Sys_ShowTextEditor(int maxLength)
	{
	}

	public long Sys_ElapsedRealTime()
	{
		// Always 0, so any elapsed-time difference taken from it is 0.
		return 0L;
	}

	public bool Sys_CheckAppInstalled(string packageName)
	{
		return false;
	}

	public string Sys_GetSign()
	{
		return "9db7e7148ed7653e1a8d4dd50a3f2b39";
	}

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
		return false;
	}

	/// <summary>
	/// 0 has bit 0 clear. The Android MM_OnEvent would skip this ID, but this class's MM_OnEvent
	/// logs every event.
	/// </summary>
	public int Pay_GetPluginID()
	{
		return 0;
	}

	public int Pay_GetActivePluginID()
	{
		return 0;
	}

	public bool Pay_SetActivePlugin(int id)
	{
		return false;
	}

	public bool Pay_getSettingMoreGames()
	{
		Debug.Log("NeedShowMoreGames");
		return false;
	}

	public void Pay_ShowMoreGames()
	{
		Debug.Log("ShowMoreGames");
	}

	public bool Pay_getSettingSDKExit()
	{
		return false;
	}

	public bool Pay_Exit()
	{
		Debug.Log("Exit");
		return false;
	}

	public string Pay_GetUMengChannelID()
	{
		// "editor" lacks the "MM_" prefix, so PlatformUtil.IsUCChannel returns false. Config keys
		// built with appendChannel end in "#editor".
		return "editor";
	}

	public string Pay_GetUMengMainChannelID()
	{
		return "editor";
	}

	public void Pay_Order(string arg1, string arg2, string arg3, string arg4)
	{
		// Only a console line is written, and no order is placed.
		Debug.Log("NeedShowMoreGames");
	}

	public void Pay_Log(string tag, string msg)
	{
		// Tag and message are joined with no separator, so "Pay" and "ok" log "Payok".
		Debug.Log(tag + msg);
	}

	public bool Pay_PostLog()
	{
		Debug.Log("Pay_PostLog");
		return false;
	}

	public void Pay_RestorePurchases()
	{
	}

	public string Pay_GetWMChannelID()
	{
		return "1111";
	}

	public void Pay_OnGamePause()
	{
	}

	public string Pay_GetMissOrder()
	{
		return string.Empty;
	}

	public string Pay_GetProductInfo()
	{
		return string.Empty;
	}

	public void MM_OnEvent(string eventId, string label)
	{
		Debug.Log(string.Concat(new string[]
		{
			"MM_OnEvent - eventId : ",
			eventId,
			"; label : ",
			label
		}));
	}

	public void UMeng_OnEvent(string eventId, string label)
	{
		Debug.Log(string.Concat(new string[]
		{
			"onEvent - eventId : ",
			eventId,
			"; label : ",
			label
		}));
	}

	public void UMeng_ShowFeedBack()
	{
		Debug.Log("FeedBack");
	}

	public void UMeng_StartLevel(string level)
	{
		Debug.Log("StartLevel - level : " + level);
	}

	public void UMeng_FailLevel(string level)
	{
		Debug.Log("FailLevel - level : " + level);
	}

	public void UMeng_FinishLevel(string level)
	{
		Debug.Log("FinishLevel - level : " + level);
	}

	public void UMeng_Pay(double money, double coin, int source)
	{
		// string.Concat over objects formats each number with ToString. Money 6, coin 60 and
		// source 1 log "Pay - money : 6; coin : 60; source : 1".
		Debug.Log(string.Concat(new object[]
		{
			"Pay - money : ",
			money,
			"; coin : ",
			coin,
			"; source : ",
			source
		}));
	}

	public void UMeng_Pay(double money, string item, int number, double price, int source)
	{
		Debug.Log(string.Concat(new object[]
		{
			"Pay - money : ",
			money,
			"; item : ",
			item,
			"; number : ",
			number,
			"; price : ",
			price,
			"; source : ",
			source
		}));
	}

	public void UMeng_Buy(string item, int number, double price)
	{
		Debug.Log(string.Concat(new object[]
		{
			"Buy - item : ",
			item,
			"; number : ",
			number,
			"; price : ",
			price
		}));
	}

	public void UMeng_Use(string item, int number, double price)
	{
		Debug.Log(string.Concat(new object[]
		{
			"Use - item : ",
			item,
			"; number : ",
			number,
			"; price : ",
			price
		}));
	}

	public void UMeng_Bonus(string item, int num, double price, int trigger)
	{
		Debug.Log(string.Concat(new object[]
		{
			"Bonus - item : ",
			item,
			"; num : ",
			num,
			"; price : ",
			price,
			"; trigger : ",
			trigger
		}));
	}

	public void UMeng_FlushData()
	{
		Debug.Log("FlushData");
	}

	public string UMeng_GetConfigParams(string key)
	{
		// Returns null, not an empty string. PlatformUtil.GetConfigParams passes it through, so
		// its callers see null.
		return null;
	}

	public void UMeng_SetPlayerLevel(int level)
	{
		Debug.Log("setPlayerLevel:" + level);
	}
}
