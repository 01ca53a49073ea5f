/*
 * Turns a shop purchase into a call on PayConstant: each Buy method chooses coin payment when the
 * item has a positive coin price and real-money payment otherwise, builds an alert text only while
 * PayConstant.needShowAlert is set, and passes the caller's callback through. The remaining
 * methods read and write unlock and selection state in PlayerPrefs under keys built by Constant or
 * a fixed key.
 */
using UnityEngine;

public class PayLogic {

    public static void BuyCar(CarInfo info, PayConstant.PayDelegate callback, int showIndex)
    {

        int moneyCoin = info.MoneyCoin;
        string paymsg = null;
        // A positive coin price always wins; only a price of zero or less sends the car to
        // real-money payment with its own pay point, and that branch leaves the alert text null.
        if (info.MoneyCoin > 0)
        {
            if (PayConstant.needShowAlert)
            {
                paymsg = "buy" + info.NameCN + " " + info.NameEN + " cost [ffee64]" + info.MoneyCoin + " coins[-]，Continue ？";
            }
            PayConstant.PayWithCoin(paymsg, info.MoneyCoin, callback, showIndex);
        }
        else
        {
            PayConstant.PayWithRMB(paymsg, info.PayPointNum, callback, showIndex);
        }
    }

    /** 购买车漆 */
    public static void BuyPaint(CarPaintInfo selectCarPaint, PayConstant.PayDelegate callback)
    {
        string paymsg = null;
        if (selectCarPaint.MoneyCoin > 0)
        {
            if (PayConstant.needShowAlert)
            {
                paymsg = "Purchase to pay [ffee64]" + selectCarPaint.MoneyCoin + " coins[-]，Do you want to buy？";
            }
            PayConstant.PayWithCoin(paymsg, selectCarPaint.MoneyCoin, callback, 0);
        }
        else
        {
            if (PayConstant.needShowAlert)
            {
                paymsg = "Purchase to pay [ffee64]" + selectCarPaint.MoneyRMB + "$[-]，click OK  to continue";
            }
            PayConstant.PayWithRMB(paymsg, selectCarPaint.PayPointNUm, callback, 0);
        }
    }

    /** 购买关卡 */
    public static void BuyLevel(LevelInfo info, PayConstant.PayDelegate callback)
    {
        string paymsg = null;
        if (info.MoneyCoin > 0)
        {
            UMengConstant.onEvent("LevelUnlockByCoin", info.Id + "_Unlock");
            if (PayConstant.needShowAlert)
            {
                paymsg = "Unlock pay [ffee64]" + info.MoneyCoin + " coins[-]，Do you want to buy？";
            }
            PayConstant.PayWithCoin(paymsg, info.MoneyCoin, callback, 0);
        }
        else
        {
            if (PayConstant.needShowAlert)
            {
                paymsg = "Unlock all the levels，Levels unlocked，only buy [ffee64]" + info.MoneyRMB + "$[-]，click OK  to continue";
            }
            // The real-money branch uses pay point 5 whatever the level, and MoneyRMB only appears
            // in the alert text.
            PayConstant.PayWithRMB(paymsg, 5, callback, 0);
        }
    }

    /** 购买钻石 */
    public static void BuyCharge(int payPoint, PayConstant.PayDelegate callback)
    {
        // Pay points are 1-based while PayConstant.charges is indexed from 0, so pay point 1 reads
        // charges[0] and a pay point of 0 gives index -1. The bundle's coin count is passed as the
        // last argument.
        int index = payPoint - 1;
        PayConstant.ChargeInfo info = PayConstant.charges[index];
        string paymsg = null;
        if (PayConstant.needShowAlert)
        {
            paymsg = "coins [ffee64]" + info.coins + "[-]，only buy[ffee64]" + info.rmb + "[-]$，click OK  to continue";
        }
        PayConstant.PayWithRMB(paymsg, payPoint, callback, info.coins);
    }


    /** 买布加迪打折 */
    public static void BuyChargeBig(int payPoint, PayConstant.PayDelegate callback)
    {
        string carName = "BUGATTI";
        int index = payPoint - 1;
        PayConstant.ChargeInfo info = PayConstant.charges[index];
        // The offer is only made while the car keyed "BUGATTI" in RaceConfig.CarDictionary is
        // still locked; otherwise a warning dialog is shown. The charges entry supplies the price
        // text and coin count, but the payment itself always uses pay point 4.
        if (RaceConfig.CarDictionary[carName].Locked)
        {
            string paymsg = null;
            if (PayConstant.needShowAlert)
            {
                paymsg = "Buy Bugatti Send 200,000 Coins，only buy[ffee64]" + info.rmb + "[-]$，click OK  to continue";
            }
            PayConstant.PayWithRMB(paymsg, 4, callback, info.coins);
            UMengConstant.onEvent("Pay", "Rich_Buy_"+ PayConstant.payWayStr);
        }
        else
        {
            EventListen2DialogAlert.ShowDialog2Warning("Use Bugatti join in the game～");
        }
    }

    /** 根据车的名称解锁车的状态 */
    public static void UnlockCar(CarInfo info){
        // Updates the in-memory flag and persists 1 under the car's lock key, which LockStateOfCar
        // later reads.
        info.Locked = false;//解锁
        //记录车辆开锁信息
        PlayerPrefs.SetInt(Constant.GetKeyCarLocked(info.NameObj), 1);
    }
    /** 根据车的名称获取锁的的状态 */
    public static int LockStateOfCar(string name)
    {
        // Returns 1 for a car unlocked through UnlockCar and 0 when the key was never written.
        return PlayerPrefs.GetInt(Constant.GetKeyCarLocked(name), 0);
    }
    /** 获取关卡的索引 */
    public static int GetCurrentLevelIndex(string raceMode)
    {
        // Gives 0 for a mode whose index was never stored.
        return PlayerPrefs.GetInt(Constant.GetKeyLevelIndex(raceMode));
    }
    /** 存储关卡的索引 */
    public static void SetCurrentLevelIndex(string raceMode, int levelIndex)
    {
        PlayerPrefs.SetInt(Constant.GetKeyLevelIndex(raceMode), levelIndex);
    }
    /** 获取当前车的索引 */
    public static int GetCurrentCarIndex()
    {
        return PlayerPrefs.GetInt("car_index", 0);
    }
    /** 存储当前车的索引 */
    public static void SetCurrentCarIndex(int carIndex)
    {
        PlayerPrefs.SetInt("car_index", carIndex);
    }
}
