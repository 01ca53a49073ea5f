/*
 * Handles in-game purchases in two ways: spending coins kept in PlayerPrefs, or buying a pay point
 * through Payment. Both entry points store the caller's delegate, pay point and data in static
 * fields and may show a confirm dialog, and the dialog handlers later read those fields, so only
 * one purchase can be pending and a new call replaces the earlier one. When coins fall short, the
 * coin path picks a charge pack, buys it through Payment, credits it and retries the deduction.
 * RMB purchases pass Payment's result straight to the caller's delegate.
 */
using UnityEngine;

public class PayConstant
{
    public const string VAL_RESULT_SUCCESS = "success";
    
    private static string PREFAB_OBJPAY_PATH = "Prefabs/UI/ObjPay";

    public static int[] SIGN_IN_COIN_ARRAY = new int[]{300,600,1000,1500,3000,5000,10000};
    private static int costCoins = 0;
    private static int payPointNum = 0;
    private static PayDelegate payDelegate;
    private static int callbackData = 0;
    public delegate void PayDelegate(bool success, int code, int data);

	/// <summary>
	/// Pay point numbers for Payment.Pay. Some names are aliases that share a value, for example
	/// UNLOCK_CAR_01 and UNLOCK_CAR_R8 are both 6. CHARGE_01 to CHARGE_03 match charges[0] to
	/// charges[2] by value minus one.
	/// </summary>
	public enum PayPointNum{
		CHARGE_01						=	1	,
		CHARGE_02						=	2                    ,	
		CHARGE_03						=	3                    ,	
		CHARGE_BIG						=	4                    ,	

		UNLOCK_LEVEL_ALL				=	5                    ,	

		UNLOCK_CAR_01					=	6	                 ,	
		UNLOCK_CAR_R8					=	6  			               ,	
		UNLOCK_CAR_02					=	7                    ,	
		UNLOCK_CAR_F458				    =	7        			,	
		UNLOCK_CAR_03					=	8                    ,	
		UNLOCK_CAR_LP570			    =	8        			,	
		UNLOCK_CAR_NUSTAND			    =	9        			,	
		UNLOCK_CAR_AGERA			    =	10       			,	

		REGISTER						=	11                   ,	

		UNLOCK_COLOR1					=	12                   ,	
		UNLOCK_COLOR2					=	13                   ,	
		NEWER_PACKAGE					=	14                   ,	
		UNLOCK_PAINT_ALL                =   15
	}

    public struct ChargeInfo
    {
        public int coins;
        public int discount;
        public float rmb;
        public ChargeInfo(int coins, float rmb, int discount)
        {
            this.coins = coins;
            this.discount = discount;
            this.rmb = rmb;
        }
    }

    /// <summary>
    /// Indexed by pay point minus one. The coin top-up search looks only at the first Length - 1
    /// entries, so it never picks the last entry.
    /// </summary>
    public static readonly ChargeInfo[] charges = new ChargeInfo[]
    {
        new ChargeInfo(50000,9.99f,0),
        new ChargeInfo(200000,19.99f,0),
        new ChargeInfo(500000,49.99f,0),
        new ChargeInfo(1000,0f,0)
    };

    public static string payWayStr
    {
        get
        {
            return Payment.PayWayFormat;
        }
    }
    public static int payWay
    {
        get
        {
            return PlatformUtil.GetPayWay();
        }
    }
    public static string GetPayChannel()
    {
        return PlatformUtil.GetMainChannelId();
    }

    public static string GetPayChannelMM() 
    { 
        return PlatformUtil.GetMainChannelId();
    }

    public static void RestoreMyPurchases()
    {
    }

	public static bool needShowAlert {
		get { return Payment.PayPlugin.ShowConfirmDialog();}
	}

    public static void PayWithCoin(string msg, int coin, PayDelegate callback, int data)
    {
        payDelegate = callback;
        costCoins = coin;
        callbackData = data;
        // A null msg skips the dialog and goes straight to the balance check.
        if (msg != null)
            EventListen2DialogAlert.ShowDialog(msg, PayWithCoinDialogConfirmed, PayWithCoinDialogCanceled);
        else
        {
            //return result directly
            PayWithCoinDialogConfirmed(null);
        }
    }
    /// <summary>
    /// The coin balance is stored under the PlayerPrefs key coin_count and reads as 0 if unset.
    /// Every read and write goes straight to PlayerPrefs.
    /// </summary>
    public static int CoinBank//金币储蓄处
    {
        get
        {
            return PlayerPrefs.GetInt("coin_count", 0);
        }
        set
        {
            PlayerPrefs.SetInt("coin_count", value);
        }
    }
    public static int AddCoin2Bank(int coin)
    {
        int bank = CoinBank;
        bank += coin;
        CoinBank = bank;
        return bank;
    }
    /// <summary>
    /// Runs after the user confirms, or directly when no message was given. It reads costCoins,
    /// payDelegate and callbackData as set by PayWithCoin.
    /// </summary>
    static void PayWithCoinDialogConfirmed(GameObject btn)
    {
        int bank = CoinBank;
        if (bank >= costCoins)
        {
            CoinBank = bank - costCoins;
            payDelegate(true, 0, callbackData);
        }
        else
        {
            string str = null;
            // Defaults to pack 3 when none of the first three packs covers the cost. Example: with
            // bank 10000 and cost 100000, adding 50000 falls short but adding 200000 covers it, so
            // payPointNum becomes 2.
            payPointNum = 3;
            for (int i = 0; i < charges.Length - 1; i++)
            {
                if (bank + charges[i].coins >= costCoins)
                {
                    payPointNum = 1 + i;
                    break;
                }
            }
            str = "Coins is not enough，get [ffee64]" + charges[payPointNum - 1].coins + " coins[-] to complete operation？";

            EventListen2DialogAlert.ShowDialog(str, CoinNotEnoughDialogConfirmed, CoinNotEnoughDialogCanceled);
        }
    }
    static void PayWithCoinDialogCanceled(GameObject btn)
    {
        payDelegate(false, 0, callbackData);
    }

#region result

    /// <summary>
    /// On success it credits the pack chosen in PayWithCoinDialogConfirmed and reruns that method.
    /// The rerun now deducts costCoins, or offers another pack if the balance is still short.
    /// </summary>
    public static void PayWithCoinResultCallback(bool isSuccess, int code)
    {
        Debug.Log("PayWithCoinResultCallback:" + isSuccess);
        if (isSuccess)
        {
            int temp = payPointNum - 1;
            int bank = AddCoin2Bank(charges[temp].coins);
            PayWithCoinDialogConfirmed(null);
        }
    }

    static void CoinNotEnoughDialogConfirmed(GameObject btn)
    {
        CreateObjPay();
        // Buys the charge pack selected by the shortfall search, not a pack chosen by the caller.
        Payment.Pay(payPointNum, PayWithCoinResultCallback, 0);
    }
    static void CoinNotEnoughDialogCanceled(GameObject btn)
    {
        payDelegate(false, 0, callbackData);
    }
    

    public static void PayWithRmbResultCallback(bool isSuccess, int code)
    {
        Debug.Log("PayWithRmbResultCallback");
        // Forwards the platform's success flag and code unchanged, together with the data stored
        // by PayWithRMB.
        payDelegate(isSuccess, code, callbackData);
    }
    static void PayWithRmbDialogConfirmed(GameObject btn)
    {
        CreateObjPay();
        Payment.Pay(payPointNum, PayWithRmbResultCallback, 0);
    }
    static void PayWithRmbDialogCanceled(GameObject btn)
    {
        payDelegate(false, 0, callbackData);
    }
#endregion

    public static void PayWithRMB(string msg, int payPoint, PayDelegate callback, int data)
    {
        Debug.Log("PayWithRMB == "+ payPoint);
        // Uses the default button labels "OK" and "cancel".
        PayWithRMB(msg, "OK", "cancel", payPoint, callback, data) ;;
    }
    public static void PayWithRMB(string msg, string btn1, string btn2, int payPoint, PayDelegate callback, int data)
    {
        // These are stored before the dialog opens because the confirm and cancel handlers take no
        // arguments and read these statics instead.
        payPointNum = payPoint;
        payDelegate = callback;
        callbackData = data;
        if (msg != null)
		{
            EventListen2DialogAlert.ShowDialog(msg, btn1, PayWithRmbDialogConfirmed, btn2, PayWithRmbDialogCanceled);
		}
        else
        {
            //return result directly
            PayWithRmbDialogConfirmed(null);
        }
    }

    private static void CreateObjPay()
    {
        // Makes sure an ObjPay object exists before Payment.Pay runs. It is looked up by tag and
        // only loaded from Resources and instantiated when none is found.
        GameObject objPay = GameObject.FindGameObjectWithTag("ObjPay");
        if (objPay == null)
        {
            GameObject prefab = Resources.Load(PREFAB_OBJPAY_PATH, typeof(GameObject)) as GameObject;
            objPay = GameObject.Instantiate(prefab) as GameObject;
            objPay.name = "ObjPay";
        }
    }

}
