using System.Globalization;

/// <summary>How amounts of coins are written on the pages.</summary>
public static class NumberFormat
{
    /// <summary>Coins with a thousands separator: 1234567 is "1,234,567".</summary>
    public static string CoinFormat(long coin)
    {
        return coin.ToString("#,0", CultureInfo.InvariantCulture);
    }
}
