/// <summary>
/// Holds fixed tables of string identifiers for several purchase channels, all static, plus a pair
/// of conversions between one-based buy IDs and zero-based pay point positions. The two conversions
/// are exact inverses, so a round trip returns the starting value.
/// </summary>
public class PaymentSettings
{
    /// <summary>
    /// Placeholder kept in a slot that has no identifier, so the later entries keep their
    /// positions.
    /// </summary>
    public const string NA = "NA";

    public static string[] PayPointInfo_MM =
    {
		"30000818994914", 
		"30000818994916", 
		"30000818994929",
		"30000818994917",
		"30000818994918",
		"30000818994919",
		"30000818994920",
		"30000818994921",
		"30000818994922",
		"30000818994923",
		"30000818994909",
		"30000818994924",
		"30000818994925",
		"30000818994926",
		"30000818994928"
    };
	/// <summary>
	/// Declared as a two-dimensional array of 15 rows by one column, so each value is read with a
	/// second index of 0.
	/// </summary>
	public static string[,] PayPointInfo_CU =
    {
        {"001"},
        {"003"},
        {"015"},
        {"004"},
        {"005"},
        {"006"},
        {"007"},
        {"008"},
        {"010"},
        {"011"},
        {"009"},
        {"012"},
        {"013"},
        {"014"},
        {"016"}
    };
    public static string[] PayPointInfo_GP =
    {
        "com.fast.racing.car.traffic.city.speed.coins1",
        "com.fast.racing.car.traffic.city.speed.coins2",
        "com.fast.racing.car.traffic.city.speed.coins3",
        NA,
        NA,
        "com.fast.racing.car.traffic.city.speed.r8",
        NA,
        "com.racing.car.traffic.city.speed.lp570",
        "com.racing.car.traffic.city.speed.pagani",
        "com.racing.car.traffic.city.speed.agera",
        NA,
        NA,
        NA,
        NA,
        NA
    };

    /// <summary>
    /// Holds 24 entries, while the other three tables hold 15 each.
    /// </summary>
    public static string[] PayPointInfo_APPSTORE =
    {
        "com.elmetor.d2.coin1",
        "com.elmetor.d2.coin2",
        "com.elmetor.d2.coin3",
        NA,
        "com.elmetor.d2.n2o1",
        "com.elmetor.d2.n2o2",
        "com.elmetor.d2.n2o3",
        "com.elmetor.d2.psch911",
        "com.elmetor.d2.astnv8",
        "com.elmetor.d2.msrt",
        "com.elmetor.d2.ferrarila",
        "com.elmetor.d2.lambo750",
        "com.elmetor.d2.mclarenp1",
        "com.elmetor.d2.lamboven",
        "com.elmetor.d2.pagani",
        "com.elmetor.d2.konei",
        "com.elmetor.d2.pnt2",
        "com.elmetor.d2.pnt3",
        "com.elmetor.d2.pnt4",
        "com.elmetor.d2.pntall",
        "com.elmetor.d2.lykan",
        "com.elmetor.d2.shelby",
        "com.elmetor.d2.gift1",
        "com.elmetor.d2.gift2"
    };

    public static int GetPayPointFromBuyID (int buyId)
    {
        // Shifts down by one with no range check: buy ID 1 gives 0, and buy ID 0 gives -1.
        return buyId - 1;
    }

    public static int GetBuyIDFromPayPoint (int pointId)
    {
        return pointId + 1;
    }
}
