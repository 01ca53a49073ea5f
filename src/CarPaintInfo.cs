/*
 * Holds one paint option for a car: its IDs, material names, two colors, prices and locked flag.
 * The constructor turns each color string of three underscore-separated 0 to 255 channel values
 * into a Unity Color.
 */
using UnityEngine;

/// <summary>
/// 车漆信息
/// </summary>
public class CarPaintInfo
{
    private string id;
    private string carId;
    private string matColor;
    private string matGlass;
    private string matImg;
    private Color color1;
    private Color color2;

    /// <summary>
    /// 限时减价点编号
    /// </summary>
    private int payPointNum = -1;

    /// <summary>
    /// 购买所需金币数
    /// </summary>
    private int moneyCoin;

    /// <summary>
    /// 购买所需RMB数
    /// </summary>
    private int moneyRMB;

    private bool locked;

    /// <summary>
    /// payPointNum is not a parameter and keeps -1 unless set through PayPointNUm.
    /// </summary>
    public CarPaintInfo(
        string idNew,
        string carIdNew,
        string matColorNew,
        string matGlassNew,
        string matImgNew,
        string color1Str,
        string color2Str,
        int moneyCoinNew,
        int moneyRMBNew,
        bool lockedNew)
    {
        this.id = idNew;

        this.carId = carIdNew;
        this.matColor = matColorNew;
        this.matGlass = matGlassNew;
        this.matImg = matImgNew;

        // "_"[0] is the char '_'. Example: "255_128_0" becomes 1, about 0.502 and 0. Alpha is 1
        // because the three-channel Color constructor is used. Fewer than three parts throws
        // IndexOutOfRangeException, and non-numeric text throws FormatException.
        string[] temps1 = color1Str.Split("_"[0]);
        this.color1 = new UnityEngine.Color(
            (float)(double.Parse(temps1[0]) / 255), 
            (float)(double.Parse(temps1[1]) / 255), 
            (float)(double.Parse(temps1[2]) / 255));

        // Parsed by the same rule as color1.
        string[] temps2 = color2Str.Split("_"[0]);
        this.color2 = new UnityEngine.Color(
            (float)(double.Parse(temps2[0]) / 255), 
            (float)(double.Parse(temps2[1]) / 255), 
            (float)(double.Parse(temps2[2]) / 255));

        this.moneyCoin = moneyCoinNew;
        this.moneyRMB = moneyRMBNew;
        this.locked = lockedNew;
    }

    // Getter和Setter方法
    public string Id
    {
        get { return id; }
        set { id = value; }
    }

    public string CarId
    {
        get { return carId; }
        set { carId = value; }
    }

    public string MatColor
    {
        get { return matColor; }
        set { matColor = value; }
    }

    public string MatGlass
    {
        get { return matGlass; }
        set { matGlass = value; }
    }

    public string MatImg
    {
        get { return matImg; }
        set { matImg = value; }
    }

    public Color Color1
    {
        get { return color1; }
        set { color1 = value; }
    }

    public Color Color2
    {
        get { return color2; }
        set { color2 = value; }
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

    public bool Locked
    {
        get { return locked; }
        set { locked = value; }
    }

    public int PayPointNUm
    {
        get { return payPointNum; }
        set { payPointNum = value; }
    }
}
