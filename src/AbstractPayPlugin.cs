/// <summary>
/// A payment channel. Payment creates the plugin for the platform's pay way and sends each order
/// through it.
/// </summary>
public abstract class AbstractPayPlugin
{
	/// <summary>
	/// Orders the pay point (an index into the channel's pay point table); the result comes back
	/// through Payment.CallPayResult.
	/// </summary>
	public abstract void Pay(int payPointNum);

	/// <summary>
	/// Turns the channel's failure code into the game's code.
	/// </summary>
	public abstract int HandleFailedCode(string codeStr);

	public abstract Payment.UMengPaySource GetUMengPaySource();

	/// <summary>
	/// True: the screens ask the player before paying.
	/// </summary>
	public bool ShowConfirmDialog()
	{
		return true;
	}

	public bool IsValidPayPoint(int payPoint)
	{
		return payPoint >= 0;
	}
}
