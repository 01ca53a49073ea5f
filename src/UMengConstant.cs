/*
 * Collects the event ids, event values and online-config keys used for analytics. Its static
 * methods forward analytics calls, online-config lookups and device or build queries to
 * PlatformUtil, usually unchanged. The one exception is GetOnlineDemoTime, which parses a config
 * string into a date. Callers in the game use only this class, so the platform layer can change
 * behind it.
 */
using System;

public class UMengConstant
{
    public const string EVENT_ID_LEVEL_UNLOCK_BY_COIN = "LevelUnlockByCoin";
    public const string EVENT_ID_PAY = "Pay";
    public const string EVENT_ID_STEP = "Step";
    /// <summary>
    /// Step values start with a two-digit number, so sorted reports list them in the order of the
    /// game flow.
    /// </summary>
    public const string VAL_STEP_START = "00-Start";//游戏开始
    public const string VAL_STEP_IDLE = "01-Idle";//游戏闲置
    public const string VAL_STEP_CLICK_SCENE = "02-Click_Scene";//点击场景按钮
    public const string VAL_STEP_INTO_SCENE = "03-Into_Scene";//进入场景面板
    /// <summary>
    /// The step values ending in an underscore read as prefixes that take a suffix.
    /// </summary>
    public const string VAL_STEP_INTO_SCENE_TIME = "04-Into_Scene_";//场景面板耗时大小值
    public const string VAL_STEP_CLICK_CAR = "05-Click_Car";//点击车辆按钮
    public const string VAL_STEP_INTO_CAR = "06-Into_Car";//进入车辆面板
    public const string VAL_STEP_INTO_CAR_TIME = "07-Into_Car_";//车辆面板耗时大小值
    public const string VAL_STEP_CLICK_CAR_UP = "08-Click_CarUp";//点击车辆升级按钮
    public const string VAL_STEP_INTO_CAR_UP = "09-Into_CarUp";//进入车辆升级面板
    public const string VAL_STEP_CLICK_START = "10-Click_Start";//点击开始比赛按钮
    public const string VAL_STEP_INTO_START = "11-Into_Start";//进入开始比赛面板
    public const string VAL_STEP_INTO_START_TIME = "12-Into_Start_";//进入开始比赛面板耗时大小值
    public const string VAL_STEP_INTO_RACE = "13-Into_Race";//进入比赛界面
    public const string VAL_STEP_INTO_GUIDE = "14-Into_Guide";//进入引导
    public const string VAL_STEP_CLICK_GUIDE = "15-Click_Guide";//点击引导
    public const string VAL_STEP_END_GUIDE = "16-End_Guide";//结束引导
    public const string VAL_STEP_END_RACE = "17-End_Race";//结束比赛界面
    public const string EVENT_ID_PASS = "Pass";
    /// <summary>
    /// Visit values below are labels for this event id, passed as the second argument of onEvent.
    /// </summary>
    public const string EVENT_ID_VISIT = "Visit";
    public const string VAL_VISIT_ABOUT = "About";//访问关于
    public const string VAL_VISIT_HELP = "Help";//访问帮助
    public const string VAL_VISIT_EXIT = "Exit";//访问跳出
    public const string VAL_VISIT_SETUP = "Setup";//点击设置
    public const string VAL_VISIT_GARAGE = "Garage";//访问车库
    public const string VAL_VISIT_PERSON = "Person";//访问看板娘子
    public const string VAL_VISIT_HEAD = "Head";//点击头像
    public const string VAL_VISIT_NAME = "Name";//点击名称
    public const string VAL_VISIT_SHOP = "Shop";//访问商店
    public const string VAL_VISIT_RACE_MODE_1 = "RaceMode1";//普通比赛
    public const string VAL_VISIT_RACE_MODE_2 = "RaceMode2";//隐藏系列
    public const string VAL_VISIT_N2O = "N2";
    public const string VAL_VISIT_COIN_BUY = "CoinBuy";//使用金币购买
    public const string VAL_VISIT_COIN2SANLIN = "CoinToMits";//使用金币转换圣麟鸡
    public const string VAL_VISIT_COIN2BUGA = "CoinToBuga";//使用金币转换布加迪鸟
    public const string VAL_VISIT_COLOR = "Color";//喷漆换色次数
    public const string EVENT_ID_CAR_USE = "CarUse";
    public const string EVENT_ID_CARUP = "CarUp";
    public const string EVENT_ID_DRIVE = "Drive";
    public const string EVENT_ID_HEAD = "Head";
    public const string EVENT_ID_FPS = "FPS";
    public const string EVENT_ID_CHECK_IN = "CheckIn";
    public const string EVENT_ID_COLOR = "Color";
    //----------umeng后台设置的在线参数。--------//
    public const string ONLINE_CONFIG_REGISTER_LEVEL = "register_level";
    public const string ONLINE_CONFIG_SWITCH_DEMO = "switch_demo";

    /**
     * 获得后台设定的注册用户关卡
     */
    public static string GetOnlineRegisterLevel()
    {
        return GetConfigParams(ONLINE_CONFIG_REGISTER_LEVEL, true);
    }

    public static DateTime? GetOnlineDemoTime()
    {
        // The value is expected as year, month and day joined by underscores. Null or empty text
        // gives null.
        string time = GetConfigParams(ONLINE_CONFIG_SWITCH_DEMO, true);
        if (!string.IsNullOrEmpty(time))
        {
            // Parts beyond the third are ignored.
            string[] dates = time.Split('_');
            int year = 0;
            int month = 0;
            int day = 0;
            // Fewer than three parts or a non-numeric part throws inside the try, so the method
            // returns null instead of a date.
            try
            {
                year = int.Parse(dates[0]);
                month = int.Parse(dates[1]);
                day = int.Parse(dates[2]);
            }
            catch (Exception)
            {
                return null;
            }
            return new DateTime(year, month, day);
        }
        return null;
    }

    /**
     * 获得参数值
     */
    public static string GetConfigParams(string key, bool appendChannel)
    {
        // The appendChannel flag is passed through to the platform layer unchanged.
        return PlatformUtil.GetConfigParams(key, appendChannel);
    }

    /**
     * 计数事件
     */
    public static void onEvent(string eventId)
    {
        PlatformUtil.OnEvent(eventId, null);
    }

    /**
     * 计数事件
     */
    public static void onEvent(string eventId, string label)
    {
        PlatformUtil.OnEvent(eventId, label);
    }

    public static void onEvent(string eventId, int label)
    {
        // The number is sent as its decimal text, so this overload lands under the same label type
        // as the string one.
        PlatformUtil.OnEvent(eventId, label.ToString());
    }

    public static void onEventCalculate(string eventId, string value)
    {
    }
    /**
     * 计算事件
     */
    public static void onEventCalculate(string eventId, string[] keys, string[] vals)
    {
    }

    /**
     * 有道关卡开始，不需要时记得调用FinishLevel接口
     * 谷歌：开始level
     */
    public static void StartLevel(string level)
    {
        PlatformUtil.StartLevel(level);
    }

    /**
     * 有道关卡失败
     * 谷歌：level失败
     */
    public static void FailLevel(string level)
    {
        PlatformUtil.FailLevel(level);
    }

    /**
     * 有道关卡结束，与StartLvel(level)配对使用
     * 谷歌：level完成
     */
    public static void FinishLevel(string level)
    {
        PlatformUtil.FinishLevel(level);
    }

    /**
     * 付费
     * 谷歌：记录现金，记录金币
     */
    public static void Pay(double money, double coin)
    {
        // This overload records cash and coins; the next one records cash for a bought item with
        // its count and unit price.
        PlatformUtil.Pay(money, coin);
    }

    /**
     * 付费
     * 谷歌：记录现金，记录金币
     */
    public static void Pay(double money, string item, int number, double price)
    {
        PlatformUtil.Pay(money, item, number, price);
    }

    /**
     * 购买
     * 谷歌：记录金币
     */
    public static void Buy(string item, int number, double price)
    {
        // Buy and Use record items with a count and unit price but no cash amount.
        PlatformUtil.Buy(item, number, price);
    }

    /**
     * 使用物品
     * 谷歌：记录金币
     */
    public static void Use(string item, int number, double price)
    {
        PlatformUtil.Use(item, number, price);
    }

    public static void Resume()
    {
        // In this code, the pause dialog calls Pause when it is created and Resume from every one
        // of its buttons.
        PlatformUtil.Resume();
    }

    public static void Pause()
    {
        PlatformUtil.Pause();
    }

    public static void FlushData()
    {
        // Forwards to the platform layer with no arguments and no result.
        PlatformUtil.FlushData();
    }

    /**
     * 谷歌：打开反馈
     */
    public static void FeedBack()
    {
        PlatformUtil.ShowFeedBack();
    }

    /**
     * 返回机型信息
     */
    public static string GetModel()
    {
        // GetModel and GetPhoneModel call separate platform methods, so their results may differ.
        return PlatformUtil.GetModel();
    }

    /**
     * 返回机型信息
     */
    public static string GetPhoneModel()
    {
        return PlatformUtil.GetPhoneModel();
    }

    public static string GetPhoneNumber()
    {
        return "1234567890";
    }

    public static string GetVersionName()
    {
        return PlatformUtil.GetVersionName();
    }

    public static string GetIMSI()
    {
        return PlatformUtil.GetIMSI();
    }


    /**
     * 查看更多（CT接口）。
     */
    public static void ShowMoreGames4CT()
    {
        // This method and Exit4CT forward to the platform's more-games and extra-exit calls.
        PlatformUtil.ShowMoreGames();
    }

    /**
     * 退出游戏（CT接口）。
     */
    public static void Exit4CT()
    {
        PlatformUtil.ExitExtra();
    }
}
