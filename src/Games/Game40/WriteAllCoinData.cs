using System.Globalization;
using UnityEngine.UI;

/// <summary>How the lottery pages write odds and the draw's country: odds come from the server in ten-thousandths
/// (19500 is 1.95); a draw's country by its number.</summary>
public static class WriteAllCoinData
{
    /// <summary>Writes the odds (in ten-thousandths) to the text: 1.95, 3000, -0.5.</summary>
    public static void SetStringToTextShow(Text text, int odds)
    {
        text.text = (odds / 10000f).ToString("0.####", CultureInfo.InvariantCulture);
    }

    /// <summary>The name of the draw of a country (countryType 1-6).</summary>
    public static string TurnType(int countryType)
    {
        switch (countryType)
        {
            case 1: return "SINGAPORE";
            case 2: return "MALAYSIA";
            case 3: return "HONGKONG";
            case 4: return "INDONESIA";
            case 5: return "INDONESIA";
            case 6: return "CHINA";
            default: return string.Empty;
        }
    }
}
