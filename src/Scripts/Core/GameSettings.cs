using System;
using System.Collections.Generic;

/// <summary>The PlayerPrefs keys of the login page and the language.</summary>
public static class PrefsTag
{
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
    public static readonly string[][] allPkgNames = { new[] { "4", "5", "6", "7", "13", "14", "17", "21", "30", "40" } };
}

public static class ConStant2
{
    public static readonly string[] PkgBaseNames = { "com.CalriTia.THGameLive" };
    public static readonly string[] PkgBaseNames2_s = new string[0];
    public static readonly string[][] allPkgNames = ConStant.allPkgNames;
}

/// <summary>Events sent across pages.</summary>
public enum EventID
{
    ResetUGUILoc,
}

/// <summary>Sends an event to the pages that listen for it.</summary>
public class GlobalEventNotify : LMMonoSingleton<GlobalEventNotify>
{
    readonly Dictionary<EventID, Action<object>> mListeners = new Dictionary<EventID, Action<object>>();

    public void AddEvent(EventID id, Action<object> listener)
    {
        Action<object> current;
        mListeners.TryGetValue(id, out current);
        mListeners[id] = current + listener;
    }

    public void NotifyEvent(EventID id, object data)
    {
        Action<object> listeners;
        if (mListeners.TryGetValue(id, out listeners) && listeners != null)
        {
            listeners(data);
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
