using System;
using System.Collections.Generic;

/// <summary>The PlayerPrefs keys of the login page and the language.</summary>
public static class PrefsTag
{
    /// <summary>
    /// These strings are PlayerPrefs keys. Renaming one loses what existing installs have saved
    /// under it.
    /// </summary>
    public static class StringPrefs
    {
        public const string Username = "LAST_NAME";
        public const string Password = "LAST_PSD";
        public const string Language = "LANGUAGE_ID";
    }
}

/// <summary>The PlayerPrefs keys of what the server sends with login for the login page's look.</summary>
public static class H5StringKey
{
    public const string KEY_H5LOGOBG = "H5LOGOBG";
    public const string KEY_H5ISSKIN6 = "H5ISSKIN6";
    public const int VALUE_H5LOGOBG_IS_SKIN6_YES = 1;
    public const int VALUE_H5LOGOBG_IS_SKIN6_NO = 0;
}

/// <summary>The apps built from this code (their identifiers) and the games each of them holds.</summary>
public static class ConStant
{
    public static readonly string[] PkgBaseNames = { "com.psnwer.nsp" };
    public static readonly string[] PkgBaseNames_s = new string[0];
    public static readonly string[][] allPkgNames = { new[] { "4", "5", "6", "7", "13", "14", "17", "21", "25", "30", "40" } };
}

public static class ConStant2
{
    public static readonly string[] PkgBaseNames = { "com.CalriTia.THGameLive" };
    public static readonly string[] PkgBaseNames2_s = new string[0];
    /// <summary>
    /// This is the same array object as ConStant.allPkgNames, not a copy, so a change to its rows
    /// shows through both.
    /// </summary>
    public static readonly string[][] allPkgNames = ConStant.allPkgNames;
}

/// <summary>Events sent across pages.</summary>
public enum EventType
{
    /// <summary>
    /// Members without a value count on from the one before, so
    /// QueryJackpotWinListResp..LeaveNumberGameLobby are 4..8. Values must not repeat, since
    /// listeners are keyed by the value and receive it as an int.
    /// </summary>
    ON_LOGIN_BACK,
    ResetUGUILoc,
    UpdateAccountInfo = 3,
    QueryJackpotWinListResp,
    OPEN_QUICK,
    PurchaseSuccess,
    RoomListRefresh,
    LeaveNumberGameLobby,
    UpdateCoin = 18,
    QueryBank = 20,
    InsertBank = 21,
    QueryDepositRule = 28,
    QueryBankRecord = 29,
    GameRoomBroadCast = 40,
    GameRoomRevert = 41,
    Game13RoomBroadCast = 42,
    JokerRoomList = 51,
    JokerRoomHistory = 52,
    JokerGameMessage = 53,
    JokerRoomExit = 54,
    Big2RoomList = 61,
    Big2GameMessage = 62,
    Big2RoomExit = 63,
    Big2SitFail = 64,
    Game4RoomList = 70,
    Game4GameMessage = 71,
    Game4History = 72,
    BirdsPartyGameMessage = 160,
    Game40Revert = 120,
    Game40Message = 121,
    Game40Reconnect = 122,
    Game6RoomList = 100,
    Game6ErrorBox = 101,
    Game6UpdateRoomData = 102,
    Game6ServerMessage = 103,
    Game6RoomEnter = 104,
    Game6RoomHistory = 105,
    DominoRoomList = 80,
    DominoGameMessage = 81,
    DominoHistory = 82,
    DominoJackpot = 83,
    SlotMachineGameListRet = 140,
    DragonRoomList = 141,
    Dragon5GameMessage = 142,
    /// <summary>
    /// This member is 143, one more than Dragon5GameMessage.
    /// </summary>
    AppOnFocusChange = 143,
}

/// <summary>Sends an event to the pages that listen for it; a listener gets the event's number and its data.</summary>
public class GlobalEventNotify : LMMonoSingleton<GlobalEventNotify>
{
    readonly Dictionary<EventType, Action<int, object>> mListeners = new Dictionary<EventType, Action<int, object>>();

    public void AddEvent(EventType id, Action<int, object> listener)
    {
        Action<int, object> current;
        mListeners.TryGetValue(id, out current);
        // Combining with null gives the listener itself. Adding the same listener twice makes it
        // run twice for each event.
        mListeners[id] = current + listener;
    }

    public void RemoveEvent(EventType id, Action<int, object> listener)
    {
        Action<int, object> current;
        if (mListeners.TryGetValue(id, out current))
        {
            // Removing the last listener leaves null in the dictionary, which NotifyEvent checks
            // for. Removing a listener that was never added leaves the list unchanged.
            mListeners[id] = current - listener;
        }
    }

    public void NotifyEvent(EventType id, object data)
    {
        Action<int, object> listeners;
        if (mListeners.TryGetValue(id, out listeners) && listeners != null)
        {
            // Listeners run synchronously, in the order they were added. One that throws stops
            // those after it.
            listeners((int)id, data);
        }
    }
}

/// <summary>The platform the app runs on (GameManager.curPlatform).</summary>
public class PlatformBase
{
}

/// <summary>The app's downloaded configuration (GameManager.mConfigData1).</summary>
public class JosnConfigData
{
}

/// <summary>The list of the app's asset bundles (GameManager.apkABJson).</summary>
public class AssetBundleJson
{
}

/// <summary>The games a LocManagerBase serves texts for.</summary>
public enum GameName
{
    FiveDragonNew,
}

/// <summary>An error message box: Boot quits the app when it is answered.</summary>
public class NgMsgBox
{
}
