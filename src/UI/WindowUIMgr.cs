using UnityEngine;

/// <summary>The pages a game opens from its prefabs (UGUIHelper's page prefabs): each is a page of UIManager under
/// the prefab's name, so opening it again brings the open one to the top.</summary>
public static class WindowUIMgr
{
    public static GameObject OpenPage(GameObject prefab)
    {
        return UIManager.OpenUI("UI/" + prefab.name, false);
    }

    public static void Close(string name)
    {
        UIManager.CloseUI("UI/" + name);
    }

    /// <summary>The name of the page opened last that is still open.</summary>
    public static string GetTopPageName()
    {
        string top = UIManager.GetStackTopUiName();
        return top.Substring(top.LastIndexOf('/') + 1);
    }
}
