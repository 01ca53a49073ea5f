/*
 * App Store payment plugin that orders by index into the App Store pay-point table and maps
 * failure code strings to integers, remapping one code.
 */
using System;

public class PayIOS_Appstore : AbstractPayPlugin
{
	public enum ErrorCodeEnum
	{
		Unknown,
		ClientInvalid,
		PaymentCancelled,
		PaymentInvalid,
		PaymentNotAllowed,
		StoreProductNotAvailable
	}

	public override void Pay(int payPointNum)
	{
		PlatformInterface instance = PlatformUtil.Instance;
		string[] payPointInfo_APPSTORE = PaymentSettings.PayPointInfo_APPSTORE;
		instance.Pay_Order(payPointInfo_APPSTORE[payPointNum], string.Empty, string.Empty, string.Empty);
	}

	public override int HandleFailedCode(string codeStr)
	{
		int result = 0;
		if (string.IsNullOrEmpty(codeStr))
		{
			return result;
		}
		try
		{
			int num = int.Parse(codeStr);
			// With default enum numbering, 2 equals (int)ErrorCodeEnum.PaymentCancelled. Only 2
			// becomes -100000000, so "3" stays 3 and unparseable text gives 0.
			if (num == 2)
			{
				return -100000000;
			}
			return num;
		}
		catch (Exception)
		{
		}
		return result;
	}

	public override Payment.UMengPaySource GetUMengPaySource()
	{
		return Payment.UMengPaySource.AppStore;
	}
}
