/*
 * Static payment front end. Pay turns a buy ID into a pay point, stores the caller's callback and
 * start time, and passes the pay point to a plugin chosen from the pay way that the platform
 * reports. The plugin reports back through CallPayResult, which clears the stored callback and
 * then runs it. IsPaying is true while a callback is stored. CancelPay forces a failure result,
 * but not within five seconds of the last Pay.
 */
using UnityEngine;

public class Payment
{
	public enum PayWayEnum
	{
		/// <summary>
		/// Of these values, CreatePayPlugin matches only FR (zero) and AP; every other value,
		/// including combined bits, gets the default plugin.
		/// </summary>
		FR = 0,
		MM = 1 << 0,
		CU = 1 << 1,
		CT = 1 << 2,
		CM = 1 << 3,
		SK = 1 << 4,
		DL = 1 << 5,
		QH = 1 << 6,
		BD = 1 << 7,
		AL = 1 << 8,
		WX = 1 << 9,
		XM = 1 << 10,
		AZ = 1 << 11,
		OP = 1 << 12,
		UC = 1 << 13,
		PL = 1 << 14,
		VV = 1 << 15,
		GN = 1 << 16,
		GG = 1 << 17,
		PY = 1 << 18,
		IN = 1 << 19,
		AP = 1 << 30,
	}

	public static int CurrentPayPoint { get { return currentPayPoint; } }
	public static PayResultDelegate CurrentCallBack { get { return currentCallback; } }

	public static int CurrentPayWay
	{
		get
		{
			// The platform is asked again on every read, and the answer is stored in payWay, which
			// PayPlugin then reads.
			payWay = PlatformUtil.GetPayWay();
			return payWay;
		}
	}

	public static UMengPaySource GetPaySource()
	{
		return PayPlugin.GetUMengPaySource();
	}

	/// <summary>
	/// Null until CreatePayPlugin first runs. After that it holds the enum member name, or the
	/// number as text if no member matches; for example, 3 gives "3".
	/// </summary>
	public static string PayWayFormat { get { return channelName; } }

	public static AbstractPayPlugin PayPlugin
	{
		get
		{
			// Reading CurrentPayWay refreshes payWay. A new plugin is then built for that value
			// and cached until the platform reports a different one.
			if (currentPayPluginID != CurrentPayWay || payPlugin == null)
			{
				payPlugin = CreatePayPlugin(payWay);
				currentPayPluginID = payWay;
			}
			return payPlugin;
		}
	}

	public static bool IsChinaTelecom()
	{
		return CurrentPayWay == (int)PayWayEnum.CT;
	}

	public enum UMengPaySource
	{
		AppStore = 1,
		Alipay = 2,
		NetBank = 3,
		CaiFuTong = 4,
		MM = 5,
		CU = 6,
		CT = 7,
		Paypal = 8,
		Source20 = 20,
		USER_Editor = 21,
		USER_Free = 22,
		USER_Qihoo = 23,
		USER_CM = 24,
		USER_ZYF = 25,
		USER_KY = 26,
		USER_XIAOMI = 27,
		USER_ANZHI = 28,
		USER_OPPO = 29,
		USER_INTOUCH = 30
	}

	public const string TAG = "Payment";
	public const string VAL_RESULT_SUCCESS = "success";
	public const int PAY_LIMITED_IN24HOURS = 1000;
	private static int currentPayPluginID;
	static AbstractPayPlugin payPlugin = null;
	static int currentPayPoint = 0;
	static PayResultDelegate currentCallback;
	static int payWay = 0;
	static string channelName;
	private static bool bIsSuccess;
	private static int mCode;

	static AbstractPayPlugin CreatePayPlugin(int payWay)
	{
		PayWayEnum paywayEnum = (PayWayEnum)payWay;
		channelName = paywayEnum.ToString();
		Debug.Log("CREATE PLUGIN:" + payWay + "=" + channelName);
		switch(paywayEnum)
		{
		default:
			return new Pay_Editor();
		case PayWayEnum.FR:
			return new PayAnd_FREE();
		case PayWayEnum.AP:
			return new PayIOS_Appstore();
		}
	}
    

	public static void Pay(int buyId, PayResultDelegate callback, int? data)
	{		
		// Any pending callback is replaced by this one.
		currentPayPoint = PaymentSettings.GetPayPointFromBuyID(buyId);		
		currentCallback = callback;
		// Recorded so that CancelPay refuses to cancel within five seconds of this call.
		lastPaytime = Time.realtimeSinceStartup;
		PayPlugin.Pay(currentPayPoint);
	}
	private static string wmChannelID;
	public static string GetWMChannelID()
	{
		// Only a non-null answer is cached, so a null answer is asked for again on the next call.
		if(wmChannelID == null)
		{
			wmChannelID = PlatformUtil.Instance.Pay_GetWMChannelID();
		}
		return wmChannelID;
	}
	/// <summary>
	/// 由Plugin调用,回调支付结果
	/// </summary>
	/// <param name="isSuccess">Is success.</param>
	public static void CallPayResult(bool isSuccess, int code)
	{
		// Resetting to zero lets CancelPay proceed once more than five seconds have passed since
		// startup.
		lastPaytime = 0;
		// The callback is cleared before it runs, so IsPaying is false inside it and a Pay started
		// from it keeps its new callback. A result with no purchase pending is dropped.
		var cb = currentCallback;
		currentCallback = null;
		if (cb != null)
		{
			cb(isSuccess, code);
		}
	}

	static float lastPaytime = 0f;

	public static bool SetActivePlugin(int id)
	{
		return PlatformUtil.Instance.Pay_SetActivePlugin(id);
	}

	public static bool NeedShowConfirmDialog()
	{
		return PayPlugin.ShowConfirmDialog();
	}

	public static void Log(string tag, string msg)
	{
		PlatformUtil.Instance.Pay_Log(tag, msg);
	}

	public delegate void PayResultDelegate(bool isSuccess, int code);
    
    public static bool HasRMBPayPoint(int shopinfoID)
    {
        int payPoint = PaymentSettings.GetPayPointFromBuyID(shopinfoID);
        // Negative pay points are rejected before the plugin is asked; zero is passed on.
        return payPoint >= 0 && PayPlugin.IsValidPayPoint(payPoint);
    }

	public static bool IsPaying()
	{
		return currentCallback != null;
	}

	public static bool CancelPay()
	{
        float now = Time.realtimeSinceStartup;
        // Example: Pay at 10.0s and CancelPay at 13.5s gives 3.5, which is less than 5, so nothing
        // is reported and the method returns false.
        if (now - lastPaytime < 5)
        {
            Log(TAG, "pay in 5sec");
            return false;
        }
        if (currentCallback != null)
        {
            Log(TAG, "callback is not null");
            // The method returns true whether or not a payment was pending.
            CallPayResult(false, -100000000);
        }
        return true;
	}
}
