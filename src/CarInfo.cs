/*
 * Holds one car's catalogue data: preview prefab and names, torque and power curve figures, three
 * upgradeable stats, unlock thresholds, prices and paint choice. The full constructor works out
 * maximum speed, acceleration and controllability as base plus saved upgrade level times step,
 * reading each level from PlayerPrefs under a key built from the car's object name. The copy
 * constructor takes those computed values as they are and does not read PlayerPrefs again.
 * CarPaintList must be assigned through its property before either SetCarPaint overload is called,
 * because no constructor fills it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 车辆信息
/// </summary>
public class CarInfo
{
    // 车辆名称
    private string nameObj;
    // 3D预览车辆的Prefab
    private GameObject carShowPrefab;
    // 车辆中文
    private string nameCN;
    // 车辆英文
    private string nameEN;

    // 扭矩——最小转速
    private float minRPM;
    // 扭矩——最大转速
    private float maxRPM;
    // 扭矩——最大
    private float maxTorque;
    // 扭矩——响应速度
    private float torqueRPM;

    // 功率——最大
    private float maxPower;
    // 功率——响应速度
    private float powerRPM;

    // 最大速度——基础
    private float maxSpeedBase;
    // 最大速度——级差
    private float maxSpeedStep;
    // 最大速度
    private float maxSpeed;

    // 加速性能——基础
    private float accelerationBase;
    // 加速性能——级差
    private float accelerationStep;
    // 加速性能
    private float acceleration;

    // 操控性能——基础
    private float controllabilityBase;
    // 操控性能——级差
    private float controllabilityStep;
    // 操控性能
    private float controllability;

    /// <summary>
    /// 硬币解锁关卡数1
    /// </summary>
    private int[] coin2Level = new int[4];

    /// <summary>
    /// 是否锁定
    /// </summary>
    private bool locked;

    /// <summary>
    /// 购买所需金币数
    /// </summary>
    private int moneyCoin;

    /// <summary>
    /// 购买所需RMB数
    /// </summary>
    private int moneyRMB;

    /// <summary>
    /// 限时减价点编号
    /// </summary>
    private int payPointNum = -1;

    /// <summary>
    /// 车辆介绍图片名称
    /// </summary>
    private string carImg;

    /// <summary>
    /// 车漆名称
    /// </summary>
    private string carPaint;

    /// <summary>
    /// 车漆名称列表
    /// </summary>
    private List<string> carPaintList;

    /// <summary>
    /// 无参构造方法
    /// </summary>
    public CarInfo()
    {
    }

    /// <summary>
    /// 复制构造方法
    /// </summary>
    public CarInfo(CarInfo info)
    {
        // Fields are read through the source's properties. carPaint, carPaintList and payPointNum
        // are not copied, so the new object starts with null paint and paint list and payPointNum
        // -1 until they are set.
        this.nameObj = info.NameObj;
        this.carShowPrefab = info.CarShowPrefab;
        this.nameCN = info.NameCN;
        this.nameEN = info.NameEN;

        this.minRPM = info.MinRPM;
        this.maxRPM = info.MaxRPM;
        this.maxTorque = info.MaxTorque;
        this.torqueRPM = info.TorqueRPM;

        this.maxPower = info.MaxPower;
        this.powerRPM = info.PowerRPM;

        this.maxSpeedBase = info.MaxSpeedBase;
        this.maxSpeedStep = info.MaxSpeedStep;
        // Derived stats are copied as values, so the copy keeps the source's upgrade levels as
        // they were at copy time, even if PlayerPrefs changes later.
        this.maxSpeed = info.MaxSpeed;

        this.accelerationBase = info.AccelerationBase;
        this.accelerationStep = info.AccelerationStep;
        this.acceleration = info.Acceleration;
        
        this.controllabilityBase = info.ControllabilityBase;
        this.controllabilityStep = info.ControllabilityStep;
        this.controllability = info.Controllability;
        
        // Only the array reference is copied, so both objects share one four-element array and a
        // change to an element through either is seen by both.
        this.coin2Level = info.Coin2Level;

        this.locked = info.Locked;
        this.moneyCoin = info.MoneyCoin;
        this.moneyRMB = info.MoneyRMB;
        carImg = info.CarImg;
    }

    /// <summary>
    /// 全参构造方法
    /// </summary>
    public CarInfo(
        string nameObjNew,
        GameObject carShowPrefabNew,
        string nameCNNew,
        string nameENNew,

        // 扭矩
        float minRPMNew,
        float maxRPMNew,
        float maxTorqueNew,
        float torqueRPMNew,

        // 功率
        float maxPowerNew,
        float powerRPMNew,

        // 最大速度
        float maxSpeedBaseNew,
        float maxSpeedStepNew,

        // 加速性能
        float accelerationBaseNew,
        float accelerationStepNew,

        // 操控性能
        float controllabilityBaseNew,
        float controllabilityStepNew,

        // 硬币解锁关卡
        int coin2Level1New,
        int coin2Level2New,
        int coin2Level3New,
        int coin2Level4New,

        // 是否锁定
        bool lockedNew,

        // 所需
        int moneyCoinNew,
        int moneyRMBNew,

        // 车辆介绍图片
        string carImgNew)
    {
        // nameObj must be assigned before the stat lines below, because each PlayerPrefs key is
        // built from it.
        this.nameObj = nameObjNew;
        this.carShowPrefab = carShowPrefabNew;
        this.nameCN = nameCNNew;
        this.nameEN = nameENNew;

        this.minRPM = minRPMNew;
        this.maxRPM = maxRPMNew;
        this.maxTorque = maxTorqueNew;
        this.torqueRPM = torqueRPMNew;

        this.maxPower = maxPowerNew;
        this.powerRPM = powerRPMNew;

        this.maxSpeedBase = maxSpeedBaseNew;
        this.maxSpeedStep = maxSpeedStepNew;
		// Example: base 200, step 5 and a stored level of 3 give 200 + 3 × 5 = 215; with no stored
		// level the default 0 leaves maxSpeed equal to the base.
		this.maxSpeed = this.maxSpeedBase + PlayerPrefs.GetInt(Constant.GetKeyMaxSpeedLevel(nameObj), 0) * this.maxSpeedStep;

        this.accelerationBase = accelerationBaseNew;
        this.accelerationStep = accelerationStepNew;
        // Same base plus level times step rule as maximum speed, using the acceleration level key.
        this.acceleration = this.accelerationBase + PlayerPrefs.GetInt(Constant.GetKeyAccelerationLevel(nameObj), 0) * this.accelerationStep;

        this.controllabilityBase = controllabilityBaseNew;
        this.controllabilityStep = controllabilityStepNew;
        // Same rule again, using the controllability level key.
        this.controllability = this.controllabilityBase + PlayerPrefs.GetInt(Constant.GetKeyControllabilityLevel(nameObj), 0) * this.controllabilityStep;

        // The four unlock values fill the four-slot array in parameter order, indices 0 to 3.
        this.coin2Level[0] = coin2Level1New;
        this.coin2Level[1] = coin2Level2New;
        this.coin2Level[2] = coin2Level3New;
        this.coin2Level[3] = coin2Level4New;

        this.locked = lockedNew;
        this.moneyCoin = moneyCoinNew;
        this.moneyRMB = moneyRMBNew;
        carImg = carImgNew;
    }

    /// <summary>
    /// 获取预览显示车辆的名称
    /// </summary>
    public static string GetNameObj2Show(string nameObj)
    {
        // Example: "Car1" becomes "Car1_SHOW", the name used for the preview object.
        return nameObj + "_SHOW";
    }

    /// <summary>
    /// 获取游戏用车辆的名称
    /// </summary>
    public static string GetNameObj2Play(string nameObj)
    {
        // The play object uses the car name unchanged.
        return nameObj;
    }

    /// <summary>
    /// 随机设置车漆
    /// </summary>
    public void SetCarPaint()
    {
        // 先从存储中获取
        string lastCarPaint = PlayerPrefs.GetString(Constant.GetKeyCarPaintIndex(nameObj));
        // A stored non-empty paint name wins. Otherwise the first list entry is used, so
        // carPaintList must be non-null and non-empty or the indexing below throws.
        if (!string.IsNullOrEmpty(lastCarPaint))
        {
            carPaint = lastCarPaint;
            return;
        }

        // 设置为第一个车漆
        carPaint = this.carPaintList[0];
    }

    /// <summary>
    /// 设置车漆
    /// </summary>
    public void SetCarPaint(int index)
    {
        // index must lie within carPaintList or this throws. This overload writes nothing to
        // PlayerPrefs.
        this.carPaint = carPaintList[index];
    }

    // Getter和Setter方法
    public string NameObj
    {
        get { return nameObj; }
        set { nameObj = value; }
    }

    public GameObject CarShowPrefab
    {
        get { return carShowPrefab; }
        set { carShowPrefab = value; }
    }

    public string NameCN
    {
        get { return nameCN; }
        set { nameCN = value; }
    }

    public string NameEN
    {
        get { return nameEN; }
        set { nameEN = value; }
    }

    public float MinRPM
    {
        get { return minRPM; }
        set { minRPM = value; }
    }

    public float MaxRPM
    {
        get { return maxRPM; }
        set { maxRPM = value; }
    }

    public float MaxTorque
    {
        get { return maxTorque; }
        set { maxTorque = value; }
    }

    public float TorqueRPM
    {
        get { return torqueRPM; }
        set { torqueRPM = value; }
    }

    public float MaxPower
    {
        get { return maxPower; }
        set { maxPower = value; }
    }

    public float PowerRPM
    {
        get { return powerRPM; }
        set { powerRPM = value; }
    }

    public float MaxSpeedBase
    {
        get { return maxSpeedBase; }
        set { maxSpeedBase = value; }
    }

    public float MaxSpeedStep
    {
        get { return maxSpeedStep; }
        set { maxSpeedStep = value; }
    }

    /// <summary>
    /// Setting this does not touch MaxSpeedBase or MaxSpeedStep. The value is not recomputed from
    /// them after construction.
    /// </summary>
    public float MaxSpeed
    {
        get { return maxSpeed; }
        set { maxSpeed = value; }
    }

    public float AccelerationBase
    {
        get { return accelerationBase; }
        set { accelerationBase = value; }
    }

    public float AccelerationStep
    {
        get { return accelerationStep; }
        set { accelerationStep = value; }
    }

    public float Acceleration
    {
        get { return acceleration; }
        set { acceleration = value; }
    }

    public float ControllabilityBase
    {
        get { return controllabilityBase; }
        set { controllabilityBase = value; }
    }

    public float ControllabilityStep
    {
        get { return controllabilityStep; }
        set { controllabilityStep = value; }
    }

    /// <summary>
    /// Returns the live array itself, so callers that change its elements change this car's unlock
    /// thresholds.
    /// </summary>
    public int[] Coin2Level
    {
        get { return coin2Level; }
        set { coin2Level = value; }
    }

    public float Controllability
    {
        get { return controllability; }
        set { controllability = value; }
    }

    public bool Locked
    {
        get { return locked; }
        set { locked = value; }
    }

    public int MoneyCoin
    {
        get { return moneyCoin; }
        set { moneyCoin = value; }
    }

    public int MoneyRMB
    {
        get { return moneyRMB; }
        set { moneyRMB = value; }
    }

    public string CarImg
    {
        get { return carImg; }
        set { carImg = value; }
    }

    public string CarPaint
    {
        get { return carPaint; }
        set { carPaint = value; }
    }

    /// <summary>
    /// No constructor assigns this. Set it before calling SetCarPaint.
    /// </summary>
    public List<string> CarPaintList
    {
        get { return carPaintList; }
        set { carPaintList = value; }
    }

    /// <summary>
    /// Stays -1 unless set here, because neither constructor assigns it.
    /// </summary>
    public int PayPointNum
    {
        get { return payPointNum; }
        set { payPointNum = value; }
    }
}
