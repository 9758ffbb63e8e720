using UnityEngine;

/// <summary>The game's flags kept between sessions (PlayerPrefs): whether the player is in a game, whether the
/// table has history not yet seen.</summary>
public static class GamePrefs
{
    public const string InGame = "GamePrefs.InGame";
    public const string HaveNewHistory = "GamePrefs.HaveNewHistory";

    public static void SetBoolValue(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static bool GetBoolValue(string key)
    {
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    /// <summary>The flags as they are now, to be saved.</summary>
    public static string GetCurrentData()
    {
        return GetBoolValue(InGame) + "," + GetBoolValue(HaveNewHistory);
    }

    public static void SaveData(string data)
    {
        PlayerPrefs.SetString("GamePrefs.Data", data);
        PlayerPrefs.Save();
    }
}
