using System.Collections.Generic;
using UnityEngine;

/// <summary>The pages a game opens from its prefabs (UGUIHelper's page prefabs): each opens once under the UI root,
/// named like its prefab (opening it again brings the open one to the top), and closes by that name.</summary>
public static class WindowUIMgr
{
    static readonly List<GameObject> mPages = new List<GameObject>();

    public static GameObject OpenPage(GameObject prefab)
    {
        mPages.RemoveAll(p => p == null);
        GameObject page = mPages.Find(p => p.name == prefab.name);
        if (page == null)
        {
            page = Object.Instantiate(prefab, UIManager.GetUIRoot(), false);
            page.name = prefab.name;
        }
        mPages.Remove(page);
        mPages.Add(page);
        page.transform.SetAsLastSibling();
        page.SetActive(true);
        return page;
    }

    public static void Close(string name)
    {
        mPages.RemoveAll(p => p == null);
        GameObject page = mPages.Find(p => p.name == name);
        if (page != null)
        {
            mPages.Remove(page);
            Object.Destroy(page);
        }
    }

    /// <summary>The name of the page opened last that is still open.</summary>
    public static string GetTopPageName()
    {
        mPages.RemoveAll(p => p == null);
        return mPages.Count > 0 ? mPages[mPages.Count - 1].name : string.Empty;
    }
}
