using UnityEngine;

/// <summary>The Texas table's reach to the player's account and the profile page a seat's head opens.</summary>
public static class UIGame4Manager
{
    /// <summary>The player's own id.</summary>
    public static string GetUserData()
    {
        return LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
    }

    /// <summary>The profile page when it is open (a tap on one's own head puts it away), else null.</summary>
    public static GameObject SetUserWindowPage()
    {
        return GameObject.Find("UIRoot/" + System.IO.Path.GetFileName(UIManager.Game4ProfileUI));
    }

    /// <summary>The profile page opened for a player of the table.</summary>
    public static GameObject GetUserWindow(string userId, bool isSelf)
    {
        return UIManager.OpenUI(UIManager.Game4ProfileUI, false);
    }
}
