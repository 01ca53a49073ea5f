/*
 * Starts orders from the GP pay-point table through the platform layer and turns failure code
 * strings into integers, falling back to 0.
 */
using System;

public class PayAnd_FREE : AbstractPayPlugin
{
	public override void Pay(int payPointNum)
	{
		PlatformInterface instance = PlatformUtil.Instance;
		string[] payPointInfo_GP = PaymentSettings.PayPointInfo_GP;
		instance.Pay_Order(payPointInfo_GP[payPointNum], string.Empty, string.Empty, string.Empty);
	}

	public override int HandleFailedCode(string codeStr)
	{
		// Null, empty, non-numeric or out-of-range text gives 0, while "42" gives 42.
		int result = 0;
		if (!string.IsNullOrEmpty(codeStr))
		{
			try
			{
				int num = int.Parse(codeStr);
				return num;
			}
			catch (Exception)
			{
			}
		}
		return result;
	}

	public override Payment.UMengPaySource GetUMengPaySource()
	{
		return Payment.UMengPaySource.USER_Free;
	}
}
