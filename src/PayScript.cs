/*
 * Receives the payment result string and forwards success or failure, with an amount, to
 * Payment.CallPayResult; Awake caches the object tagged UIRoot in a static field shared by all
 * instances.
 */
using UnityEngine;

public class PayScript : MonoBehaviour {

    private static GameObject uiRoot;
	
	
	// Use this for initialization
	void Awake () {
		uiRoot = GameObject.FindGameObjectWithTag ("UIRoot");
	}

    public void onPayResult(string result)
    {
        int moneyObtained = 0;
        if (result.StartsWith("success"))
        {
            if (result.Contains("#"))
            {
                // Everything after the first '#' must parse as an integer, so "success#500"
                // reports 500 and a non-numeric suffix throws FormatException.
                string moneyObtainedStr = result.Substring(result.IndexOf('#') + 1);
                moneyObtained = int.Parse(moneyObtainedStr);
            }
            Payment.CallPayResult(true, moneyObtained);
        }
        else
        {
            if (result.Contains("#"))
            {
                string moneyObtainedStr = result.Substring(result.IndexOf('#') + 1);
                // On failure the suffix is handed to the plugin, whose return value becomes the
                // reported amount.
                moneyObtained = Payment.PayPlugin.HandleFailedCode(moneyObtainedStr);
            }
            Payment.CallPayResult(false, moneyObtained);
        }
    }

	private void onPayResultImp(string result)
    {
		if (result.StartsWith("success"))
        {
			Payment.CallPayResult(true, 0);
		}
        else
        {
			Payment.CallPayResult(false, 0);
		}
	}
}
