/// <summary>
/// The device side that PlatformUtil.Instance stands for: system calls, the pay SDK and UMeng
/// analytics. PlatformAndroid calls the Java plugin; PlatformEditor answers in the editor.
/// </summary>
public interface PlatformInterface
{
	string Sys_GetModel();
	string Sys_GetVersionName();
	string Sys_GetIMSI();
	void Sys_CopyText(string text);
	void Sys_Comment();
	void Sys_CallPhone(string number);

	int Pay_GetActivePluginID();
	bool Pay_SetActivePlugin(int id);
	void Pay_Order(string arg1, string arg2, string arg3, string arg4);
	bool Pay_getSettingMoreGames();
	void Pay_ShowMoreGames();
	bool Pay_Exit();
	string Pay_GetUMengChannelID();
	string Pay_GetUMengMainChannelID();
	string Pay_GetWMChannelID();
	void Pay_Log(string tag, string msg);

	void UMeng_OnEvent(string eventId, string label);
	void UMeng_ShowFeedBack();
	void UMeng_StartLevel(string level);
	void UMeng_FailLevel(string level);
	void UMeng_FinishLevel(string level);
	void UMeng_Pay(double money, double coin, int source);
	void UMeng_Pay(double money, string item, int number, double price, int source);
	void UMeng_Buy(string item, int number, double price);
	void UMeng_Use(string item, int number, double price);
	void UMeng_Bonus(string item, int num, double price, int trigger);
	void UMeng_FlushData();
	string UMeng_GetConfigParams(string key);
	void UMeng_SetPlayerLevel(int level);
}
