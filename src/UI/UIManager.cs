using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The page manager: opens a page from its prefab under Resources (its path is the page's name) on the UI
/// root, keeps the open pages in the order they were opened, and closes them.
/// </summary>
public static class UIManager
{
    public const string LoginUI = "UI/UILoginPage";
    public const string InputNameUI = "UI/UIInputNamePage";
    public const string LobbyUI = "UI/UILobby";
    public const string ProfileUI = "UI/UIProfilePage";
    public const string SettingUI = "UI/UISettingPage";
    public const string MailUI = "UI/UISendMailPage";
    public const string JackpotUI = "UI/UIJackpotPage";
    public const string QuickSeatUI = "UI/UIQuickSeatPage";
    public const string NetworkUI = "UI/UINetworkPage";
    public const string BonusUI = "UI/UIBonusPage";
    public const string StoreUI = "UI/UIStorePage";
    public const string TakeCoinUI = "UI/UITakeCoinPage";
    public const string RouletteRoomUI = "UI/UIRoomCasinoRoulettePage";
    public const string Game7TableUI = "UI/UIGame7Root";
    public const string Game13TableUI = "UI/UIGame13Root";
    public const string JokerRoomUI = "UI/UIRoomFivePage";
    public const string Room25UI = "UI/UIRoom25Page";
    public const string Game30HistoryUI = "UI/UIGame30HistoryPage";
    public const string Game30TableUI = "UI/UIGame30Root";
    public const string Game30GambleUI = "UI/UIGame30Gamble";
    public const string Big2RoomUI = "UI/UIBig2RoomPage";
    public const string Big2RuleUI = "UI/UIBig2RulePage";
    public const string Game14TableUI = "UI/UIGame14Root";
    public const string Game14BuyInUI = "UI/UIGame14BuyIn";
    public const string Game14ProfileUI = "UI/Game14ProfilePage";
    public const string Game14OptionsUI = "UI/UIGame14Options";
    public const string Game4RoomUI = "UI/UIRoomPage";
    public const string Game4TableUI = "UI/UIGame4Root";
    public const string Game4HistoryUI = "UI/UIHistoryPage";
    public const string Game4JackpotUI = "UI/UIGame4JackpotPage";
    public const string Game4ProfileUI = "UI/UIGame4ProfilePage";
    public const string Game21TableUI = "UI/UIGame21Root";
    public const string LotteryUI = "UI/UILotteryLiveInit";
    public const string Game40TableUI = "UI/UIGame40Root";
    public const string LotteryDetailsUI = "UI/UILotteryDetailsPage";
    public const string SevenRoomUI = "UI/UIRoomSevenPage";
    public const string Game6TableUI = "UI/UIGame6Root";
    public const string DominoHallUI = "UI/UIIxlaRioHallPage";
    public const string DominoTableUI = "UI/RootForIxlaRio";
    public const string SlotMachineUI = "UI/UIRoomSlotMachine";
    public const string RoomDragonNewUI = "UI/UIRoomDragonNewPage";
    public const string Game17TableUI = "UI/UIGame17NewRoot";
    public const string Game17RuleUI = "UI/UIGame17NewRulePage";
    public const string Game17GambleUI = "UI/UIGame17NewGamble";
    public const string Game17SelectDragonUI = "UI/UIGame17NewChoiceDragonPage";
    public const string Game8RuleUI = "UI/UIGame8Rule";
    public const string Game10RuleUI = "UI/UIGame10Rule";
    public const string BankUI = "UI/UIBankPage";
    public const string BankVerticalUI = "UI/UIBankPageForVertical";
    public const string BankSideUI = "UI/UIBankSidePage";
    public const string BankGartaroUI = "UI/UIBankGartaroPageForVertical";
    public const string BankRecordUI = "UI/UIBankRecordPage";
    public const string RegisterUI = "UI/UIRegisterPage";
    public const string UI_LOADING = "UI/UILoadingPage";
    public const string WaitingUI = "UI/UIWaitTipsPage";
    public const string AnnouncementUI = "UI/UIAnnouncementPage";
    public const string UrlAdsUI = "UI/UIUrlAds";
    public const string NotificationTopTipsUI = "UI/NotificationTopTipsPage";

    static readonly List<KeyValuePair<string, GameObject>> mOpenPages = new List<KeyValuePair<string, GameObject>>();
    static GameObject mUIRoot;

    public static string GetTipsUI()
    {
        return "UI/UITipsPage";
    }

    public static string GetMessageBoxUI()
    {
        return "UI/UIMessageBoxPage";
    }

    /// <summary>The bank page the rule flag chooses: the one that shows the bank's rules first, or the plain one.</summary>
    public static string GetBankPageResPath()
    {
        return LoginManager.IsBankRequireRule ? BankVerticalUI : BankUI;
    }

    public static Transform GetUIRoot()
    {
        if (mUIRoot == null)
        {
            mUIRoot = new GameObject("UIRoot", typeof(Canvas), typeof(CanvasScaler));
            Object.DontDestroyOnLoad(mUIRoot);
        }
        return mUIRoot.transform;
    }

    /// <summary>Opens the page (or brings the open one to the top) and returns it; null when there is no such prefab.</summary>
    public static GameObject OpenUI(string resPath, bool isAsync)
    {
        GameObject page = Find(resPath);
        if (page != null)
        {
            mOpenPages.RemoveAll(p => p.Key == resPath);
        }
        else
        {
            GameObject prefab = Resources.Load<GameObject>(resPath);
            if (prefab == null)
            {
                Debug.LogError("no page " + resPath);
                return null;
            }
            page = Object.Instantiate(prefab, GetUIRoot(), false);
            page.name = prefab.name;
        }
        mOpenPages.Add(new KeyValuePair<string, GameObject>(resPath, page));
        page.transform.SetAsLastSibling();
        page.SetActive(true);
        return page;
    }

    public static void CloseUI(string resPath)
    {
        GameObject page = Find(resPath);
        mOpenPages.RemoveAll(p => p.Key == resPath);
        if (page != null)
        {
            Object.Destroy(page);
        }
    }

    public static void CloseAllUI()
    {
        foreach (KeyValuePair<string, GameObject> page in mOpenPages.ToArray())
        {
            CloseUI(page.Key);
        }
    }

    /// <summary>The page opened last that is still open.</summary>
    public static string GetStackTopUiName()
    {
        mOpenPages.RemoveAll(p => p.Value == null);
        return mOpenPages.Count > 0 ? mOpenPages[mOpenPages.Count - 1].Key : string.Empty;
    }

    static GameObject Find(string resPath)
    {
        foreach (KeyValuePair<string, GameObject> page in mOpenPages)
        {
            if (page.Key == resPath && page.Value != null)
            {
                return page.Value;
            }
        }
        return null;
    }
}
