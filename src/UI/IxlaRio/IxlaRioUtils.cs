using System.Globalization;

/// <summary>How the domino pages write amounts.</summary>
public static class IxlaRioUtils
{
    /// <summary>An amount shortened with K or M past a thousand, with at most the given decimals: 1500 is "1.5K".</summary>
    public static string IxlaRioFormatMoney2(long money, int decimals)
    {
        // The K and M limits test the unrounded amount, so 999999 with one decimal prints "1000K",
        // not "1M". Below 1000 no decimals are shown.
        string format = "0." + new string('#', decimals);
        if (System.Math.Abs(money) >= 1000000)
        {
            return (money / 1000000.0).ToString(format, CultureInfo.InvariantCulture) + "M";
        }
        if (System.Math.Abs(money) >= 1000)
        {
            return (money / 1000.0).ToString(format, CultureInfo.InvariantCulture) + "K";
        }
        return money.ToString(CultureInfo.InvariantCulture);
    }
}
