using UnityEngine;

/// <summary>
/// The network layer's overlay "scenes" (the network lock, the tips): pages of the page manager.
/// </summary>
public static class __SceneManager
{
    public const string kNetworkLockStr = UIManager.UI_LOADING;

    public static GameObject ExecuteLoadScene(string name, bool isAsync)
    {
        return UIManager.OpenUI(name, isAsync);
    }

    public static void ExecuteDestroyScene(string name)
    {
        UIManager.CloseUI(name);
    }

    public static string _NowSceneName()
    {
        return UIManager.GetStackTopUiName();
    }

    public static string _GetTipsSceneName()
    {
        return UIManager.GetTipsUI();
    }
}
