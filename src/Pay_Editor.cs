/// <summary>
/// Editor payment plugin: Pay does nothing, and null or unparseable failure codes throw instead of
/// giving 0.
/// </summary>
public class Pay_Editor : AbstractPayPlugin
{
	public override void Pay(int payPointNum)
	{
	}

	public override int HandleFailedCode(string codeStr)
	{
		int result = int.Parse(codeStr);
		return result;
	}

	public override Payment.UMengPaySource GetUMengPaySource()
	{
		return Payment.UMengPaySource.USER_Editor;
	}
}
