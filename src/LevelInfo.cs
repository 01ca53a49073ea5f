/*
 * Holds one race level's settings as a plain data object, filled either through its property
 * setters or all at once by the long constructor, which also spreads the place rewards over six
 * slots and parses the background colour. Some getters derive their value instead of reading a
 * field: RoadImg from MapId, PlayModeName from PlayModeIndex, and ConditionPass and Condition from
 * the medal thresholds combined with the mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelInfo
{
    private String id = null;         //短码
    private String seq = null;        //顺序
    private String belong = null;     //所属场景
    private String nameLevel = null;  //关卡名
    private String mapName = null;    //地图名称
    private String mapId = null;      //地图ID
    private String mapImg = null;     //地图图片ID
    private string roadImg = null;     //迷你地图ID
    private int difficulty = 0;         //难度
    private int playModeIndex;         //比赛模式类型
    private String playModeName = null;  //比赛模式名
    /*---奖牌条件---*/
    private int conditionGold = 0;          //金牌条件，返回值<0不生效
    private int conditionSilver = 0;        //银牌条件，返回值<0不生效
    private int conditionCopper = 0;        //铜牌条件，返回值<0不生效 
    //通关条件
    private int conditionPass = 0;
    //描述
    private String condition = null;       //描述
    private bool isDirectionPositive;//方向
    private int round;                  //赛道圈数
    /*---锁定车---*/
    private bool isCarLimit = false;        //是否限制使用车辆（如为false则无视carId的描述）
    private String carId = null;            //限制使用的车辆名，目前不需要考虑多辆车的情况
    //胜利奖励---第2版 以名次替代发放---第3版 离开页面马上发放
    private int[] reward2ResultArray = new int[6];        //金币奖励
    //刷新纪录额奖励
    private int reward2NewRecord = 0;
    //玩家数量
    private int playerCount = 0;       //参赛者数量
    //入场券
    private int wagerCoin = 0;         //入场券价格（比赛开始前扣除）
    //选关页面参数
    private Color bgColor;        //背景颜色
    //锁关
    private bool locked = false;
    //锁关是否固定为锁住
    private bool lockLink = false;
    //关卡解锁金币数
    private int moneyCoin = 0;
    //关卡解锁人民币数
    private float moneyRMB = 0;
    //选关页面英雄位置
    private int positionHero;
    //玩家参赛车辆list
    private List<RaceConfig.VehicleInfo> playerList;

    /// <summary>
    /// Leaves every field at its initializer: the reward array holds six zeros, PlayerList is null
    /// and BgColor is the default Color until a setter assigns them.
    /// </summary>
    public LevelInfo()
    {

    }

    /** 构造函数 */
    public LevelInfo(String idNew, String belongNew, String nameLevelNew, String mapNameNew, String mapIdNew, String mapImgNew, int difficultyNew, int playModeIndexNew, int conditionGoldNew, int conditionSilverNew, int conditionCopperNew, bool isDirectionPositiveNew, int roundNew, bool isCarLimitNew, String carIdNew, int coin2FirstNew, int coin2SecondNew, int coin2ThirdNew, int coin2GeneralNew, int reward2NewRecordNew, int playerCountNew, bool lockedNew, bool lockLinkNew, int moneyCoinNew, float moneyRMBNew, int positionHeroNew, List<RaceConfig.VehicleInfo> playerListNew,int wagerCoinNew,String bgColorNew)
    {
        // Seq is not among the arguments, so it stays null until its setter is called.
        id = idNew;
        belong = belongNew;
        nameLevel = nameLevelNew;
        mapName = mapNameNew;
        mapId = mapIdNew;
        mapImg = mapImgNew;
        difficulty = difficultyNew;
        playModeIndex = playModeIndexNew;
        conditionGold = conditionGoldNew;
        conditionSilver = conditionSilverNew;
        conditionCopper = conditionCopperNew;
        isDirectionPositive = isDirectionPositiveNew;
        round = roundNew;
        isCarLimit = isCarLimitNew;
        carId = carIdNew;
        // The first three slots hold the rewards for first, second and third place, and slots 3 to
        // 5 all receive the general reward, so coins 500, 300, 200 and 100 give {500, 300, 200,
        // 100, 100, 100}.
        reward2ResultArray[0] = coin2FirstNew;
        reward2ResultArray[1] = coin2SecondNew;
        reward2ResultArray[2] = coin2ThirdNew;
        reward2ResultArray[3] = coin2GeneralNew;
        reward2ResultArray[4] = coin2GeneralNew;
        reward2ResultArray[5] = coin2GeneralNew; 
        reward2NewRecord = reward2NewRecordNew;
        playerCount = playerCountNew;
        locked = lockedNew;
        lockLink = lockLinkNew;
        moneyCoin = moneyCoinNew;
        moneyRMB = moneyRMBNew;
        positionHero = positionHeroNew;
        playerList = playerListNew;
        wagerCoin = wagerCoinNew;
        // The colour string is expected as three underscore-separated 0–255 components, each
        // divided by 255 to fit Unity's 0–1 range, so "255_128_0" gives (1, about 0.502, 0) with
        // alpha 1. Fewer than three parts throws IndexOutOfRangeException, a non-numeric part
        // throws FormatException, and a null string throws before parsing.
        String[] bgColorArray=bgColorNew.Split('_');
        bgColor = new Color((float)double.Parse(bgColorArray[0])/255, 
                            (float)double.Parse(bgColorArray[1])/255, 
                            (float)double.Parse(bgColorArray[2])/255);
    }

    public String Id
    {
        get { return id; }
        set { id = value; }
    }
    public String Seq
    {
        get { return seq; }
        set { seq = value; }
    }
    public String Belong
    {
        get { return belong; }
        set { belong = value; }
    }
    public String NameLevel
    {
        get { return nameLevel; }
        set { nameLevel = value; }
    }
    public String MapName
    {
        get { return mapName; }
        set { mapName = value; }
    }

    /// <summary>
    /// Combines the map name, direction and lap count, so MapName "Desert" with a positive
    /// direction and Round 3 reads "Desert（positive、3lap）".
    /// </summary>
    public String MapNameFull
    {
        get { return MapName + (IsDirectionPositive ? "（positive、" : "（negative、") + Round + "lap）"; }
    }

    public String MapId
    {
        get { return mapId; }
        set { mapId = value; }
    }

    public String MapImg
    {
        get { return mapImg; }
        set { mapImg = value; }
    }

    public String RoadImg
    {
        get
        {
            if(MapId.Equals("S01"))
            {
                return "img_mapLine_3";
            }
            else if (MapId.Equals("S02"))
            {
                return "img_mapLine_1";
            }
            else if (MapId.Equals("S03"))
            {
                return "img_mapLine_2";
            }else if (MapId.Equals("S04"))
            {
                return "img_mapLine_4";
            }else if (MapId.Equals("S05"))
            {
                return "img_mapLine_5";
            }
            return string.Empty;
        }
        set
        {
            roadImg = value;
        }
    }

    public int Difficulty
    {
        get { return difficulty; }
        set { difficulty = value; }
    }

    public int Round
    {
        get { return round; }
        set { round = value; }
    }

    public bool IsCarLimit
    {
        get { return isCarLimit; }
        set { isCarLimit = value; }
    }

    public String CarId
    {
        get { return carId; }
        set { carId = value; }
    }

    public int PlayModeIndex
    {
        get { return playModeIndex; }
        set { playModeIndex = value; }
    }

    public String PlayModeName
    {
        get
        {
            // Indexes 1 to 5 map to fixed display names; 0 or any other value yields an empty
            // string.
            switch (PlayModeIndex)
            {
                case 1:
                    {
                        return "Ranking Race";
                    }
                case 2:
                    {
                        return "Time Race";
                    }
                case 3:
                    {
                        return "Out Race";
                    }
                case 4:
                    {
                        return "Drift Race";
                    }
                case 5:
                    {
                        return "Kill Race";
                    }
                default:
                    {
                        return string.Empty;
                    }
            }
        }
        set { playModeName = value; }
    }

    public int ConditionGold
    {
        get { return conditionGold; }
        set { conditionGold = value; }
    }

    public int ConditionSilver
    {
        get { return conditionSilver; }
        set { conditionSilver = value; }
    }

    public int ConditionCopper
    {
        get { return conditionCopper; }
        set { conditionCopper = value; }
    }

    public int ConditionPass
    {
        get 
        { 
            // Picks the lowest medal tier that has a positive threshold, checking copper, then
            // silver, then gold; with copper 0, silver 3 and gold 1 it returns 3, and it returns 0
            // when no threshold is positive.
            if (ConditionCopper > 0)
            {
                return ConditionCopper; 
            }else if(ConditionSilver > 0)
            {
                return ConditionSilver;
            }else if (ConditionGold > 0)
            {
                return ConditionGold;
            }else
            {
                return 0;
            }
        }
        set { conditionPass = value; }
    }

    public String GetConditionShow(int condition)
    {
        // Only ranking mode (1) and time mode (2) have a display form: ranking gives "No." plus
        // the number, time goes through Utils.convertTime2String, and every other mode gives an
        // empty string.
        switch (PlayModeIndex)
        {
            case 1:
                {
                    return "No." + condition +"";
                }
            case 2:
                {
                    return Utils.convertTime2String(condition);
                }
            default:
            {
                return string.Empty;
            }
        }
    }

    public String Condition
    {
        get
        {
            String playMode = PlayModeName;
            // Falls back from copper to silver to gold like ConditionPass, but any value at or
            // below zero moves on and the gold value is used even when it too is not positive, so
            // all three at 0 give 0 and all three at -1 give -1.
            int condition = ConditionCopper;
            if(condition <= 0)
            {
                condition = ConditionSilver;
                if (condition <= 0)
                {
                    condition = ConditionGold;
                }
            }
            // Only modes 1 and 2 append the threshold in brackets; other modes show just the mode
            // name, which is empty for an unknown index.
            switch (PlayModeIndex)
            {
                case 1:
                    {
                        return playMode + "（ago" + condition + "）";
                    }
                case 2:
                    {
                        return playMode + "（" + Utils.convertTime2String(condition) + "reach）";
                    }
                default:
                    {
                        return playMode;
                    }
            }
        }
    }

    public bool IsDirectionPositive
    {
        get { return isDirectionPositive; }
        set { isDirectionPositive = value; }
    }

    public bool Locked
    {
        get { return locked; }
        set { locked = value; }
    }


    public bool LockLink
    {
        get { return lockLink; }
        set { lockLink = value; }
    }

    public int MoneyCoin
    {
        get { return moneyCoin; }
        set { moneyCoin = value; }
    }

    public float MoneyRMB
    {
        get { return moneyRMB; }
        set { moneyRMB = value; }
    }
    
    /// <summary>
    /// Returns the array itself, so a caller that changes an element changes this level's rewards.
    /// </summary>
    public int[] Reward2ResultArray{
        get { return reward2ResultArray; }
        set { reward2ResultArray = value; }
    }

    public int Reward2NewRecord
    {
        get { return reward2NewRecord; }
        set { reward2NewRecord = value; }
    }

    public int PlayerCount
    {
        get { return playerCount; }
        set { playerCount = value; }
    }

    public int WagerCoin
    {
        get { return wagerCoin; }
        set { wagerCoin = value; }
    }

    public Color BgColor
    {
        get { return bgColor; }
        set { bgColor = value; }
    }

    /// <summary>
    /// Stores and returns the list reference, so changes made to the list are seen by every holder
    /// of it.
    /// </summary>
    public List<RaceConfig.VehicleInfo> PlayerList
    {
        get { return playerList; }
        set { playerList = value; }
    }

    public int PositionHero
    {
        get { return positionHero; }
        set { positionHero = value; }
    }

}
