/*
 * Holds per-session state for the game (token, user id, online flag, platform, config and asset
 * bundle data) and shows localized notices through the message box and tips UIs. Init starts the
 * other managers and then picks the package-name list that matches the app identifier. The
 * package-name queries read that list afterwards. ishavepkegName has no null check, so it expects
 * Init to have selected a list first.
 */
using UnityEngine;
using System;

public partial class GameManager : LMMonoSingleton<GameManager>
{

    private PlatformBase mPlatform;
    private JosnConfigData mConfigData;
    private AssetBundleJson mABJson;

    /// <summary>
    /// Row of package names chosen by getPkgInfo. It is read by allPkgNames, AllpkgNames,
    /// ishavepkegName and havegame.
    /// </summary>
    private string[] m_StrpakDefineNmae;
    string[] m_Strpak;
    private string AccesssToken = string.Empty;//本机token
    private int UserId = 2;//服务器用户登陆返回的userid用来来区分是哪个用户,不是0就表示已经登陆了
    private bool mCangoOnline = true;
    public bool mFirstLogin;

    public enum MsgType
    {
        enType_Box = 0,
        enType_Tip = 1,
    }

    /// <summary>
    /// LocManager is initialized before anything that calls tran. getPkgInfo runs last, so the
    /// package list is set by the time Init returns.
    /// </summary>
    public void Init()
    {
        LocManager.GetInstance().Init();
        LoginManager.GetInstance().Init();
        LobbyManager.GetInstance().Init();
        getPkgInfo();
    }
   
    /// <summary>
    /// Checks four identifier tables in a fixed order, and the first match wins. The matching index
    /// selects a row of the paired allPkgNames table. For example, an identifier equal to
    /// ConStant2.PkgBaseNames[3] selects ConStant2.allPkgNames[3].
    /// </summary>
    void getPkgInfo()
    {
        string key = Application.identifier;//包名
        for (int i = 0; i < ConStant.PkgBaseNames.Length; i++)
        {
            if ((ConStant.PkgBaseNames[i]).CompareTo(key) == 0)
            {
                   getPkegName(i, ConStant.allPkgNames);
                return;
            }
        }
        #region 加载短包
        // Short-package identifiers index into the same allPkgNames table as their long
        // counterparts.
        for (int i = 0; i < ConStant.PkgBaseNames_s.Length; i++)
        {
            if ((ConStant.PkgBaseNames_s[i]).CompareTo(key) == 0)
            {
                getPkegName(i, ConStant.allPkgNames);
                return;
            }
        }
        for (int i = 0; i < ConStant2.PkgBaseNames.Length; i++)
        {
            if ((ConStant2.PkgBaseNames[i]).CompareTo(key) == 0)
            {
                getPkegName(i, ConStant2.allPkgNames);
                return;
            }
        }
        for (int i = 0; i < ConStant2.PkgBaseNames2_s.Length; i++)
        {
            if ((ConStant2.PkgBaseNames2_s[i]).CompareTo(key) == 0)
            {
                getPkegName(i, ConStant2.allPkgNames);
                return;
            }
        }
        #endregion
        // With no match, row 0 of ConStant2.allPkgNames is used.
        getPkegName(0, ConStant2.allPkgNames);
    }

    /// <summary>
    /// Stores the row array itself, so the manager and the table share one array instance.
    /// </summary>
    void getPkegName(int index,string[][] ap)
    {
        m_StrpakDefineNmae = ap[index];
    }

    /// <summary>
    /// Null, empty or "0" returns empty. A numeric string such as "12" returns GetText((LocKey)12).
    /// Any other text, such as "abc", comes back unchanged.
    /// </summary>
    public static string tran(String str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return string.Empty;
        }
        string neecTran = string.Empty;
        if (!str.Equals("0"))
        {
            int re = 0;
            if (int.TryParse(str, out re))
            {
                neecTran = LocManager.GetInstance().GetText((LocKey)re);
            }
            else
            {
                neecTran = str;
            }
        }
        return neecTran;
    }

    #region on Msg

    /// <summary>
    /// Closes any open message box before opening a new one, so only one box is shown. Its OK
    /// button calls _tips, which closes it.
    /// </summary>
    private static void _fun(string title, string msg)
    {
        UIManager.CloseUI(UIManager.GetMessageBoxUI());
        GameObject obj = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
        if (obj != null)
        {
            UIMessageBoxPage messagePage = obj.GetComponent<UIMessageBoxPage>();
            if (messagePage != null)
            {
                messagePage.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, title, msg, _tips);
            }
        }
    }

    static void _tips(MessageButtonType id)
    {
        UIManager.CloseUI(UIManager.GetMessageBoxUI());
    }


    /// <summary>
    /// Opens the tips page with 1.0f as its second argument. This method does not close an earlier
    /// tips page; the public tran does that only when tips is on top of the UI stack.
    /// </summary>
    static void _funTips(string tips)
    {
        GameObject obj = UIManager.OpenUI(UIManager.GetTipsUI(), false);
        if (obj != null)
        {

            UITipsPage tipsPage = obj.GetComponent<UITipsPage>();
            if (tipsPage != null)
            {
                tipsPage.OpenTipsPage(tips, 1.0f);

            }


        }
    }
    #endregion

    public JosnConfigData mConfigData1
    {
        get { return mConfigData; }
        set { mConfigData = value; }
    }

    public bool FirstLogin
    {
        get { return mFirstLogin; }
        set { mFirstLogin = value; }
    }

    public AssetBundleJson apkABJson
    {
        get { return mABJson; }
        set { mABJson = value; }
    }

    public string UUID
    {
        get { return AccesssToken; }
        set { AccesssToken = value; }
    }

    public int UserId1
    {
        get { return UserId; }
        set { UserId = value; }
    }

    public string[] allPkgNames
    {
        get { return m_StrpakDefineNmae; }
    }

    public bool canOnline
    {
        get { return mCangoOnline; }
        set { mCangoOnline = value; }
    }

    public PlatformBase curPlatform
    {
        get { return mPlatform; }
        set { mPlatform = value; }
    }


    /// <summary>
    /// Linear search over the selected list, logging the result before returning it.
    /// </summary>
    internal bool ishavepkegName(string key)
    {
        bool havekye = false;
        for (int i = 0; i < m_StrpakDefineNmae.Length; i++)
        {
            if (m_StrpakDefineNmae[i].CompareTo(key) == 0)
            {
                havekye = true;
                break;
            }
        }
        Debug.Log("----------------have game --------" + havekye);
        return havekye;
    }

    internal string[] AllpkgNames
    {
        get { return m_StrpakDefineNmae; }
    }

    /// <summary>
    /// Same search as ishavepkegName, but it returns false when no list has been selected.
    /// </summary>
    internal bool havegame(string asd)
    {
        string[] curpakgNmae = allPkgNames;
        bool bis = false;
        if (curpakgNmae != null)
        {
            for (int i = 0; i < curpakgNmae.Length; i++)
            {
                if (curpakgNmae[i].Equals(asd))
                {
                    bis = true;
                    break;
                }
            }
        }
        return bis;
    }

    /// <summary>
    /// First closes the message box or tips page if that kind of UI is on top of the stack. It then
    /// resolves tips the way tran(String) does and shows the result as a box with the notice title,
    /// or as a tip.
    /// </summary>
    public static void tran(string tips, MsgType keyID, string itemName = "")
    {
        switch (keyID)
        {
            case MsgType.enType_Box:
                if (UIManager.GetStackTopUiName().CompareTo(UIManager.GetMessageBoxUI()) == 0)
                {
                    UIManager.CloseUI(UIManager.GetMessageBoxUI());
                }
                break;
            case MsgType.enType_Tip:
                if (UIManager.GetStackTopUiName().CompareTo(UIManager.GetTipsUI()) == 0)
                {
                    UIManager.CloseUI(UIManager.GetTipsUI());
                }
                break;
            default:
                break;
        }
        string title = LocManager.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE);
        string message = string.Empty;
        if (tips != "0")
        {
            int re = 0;
            if (int.TryParse(tips, out re))
            {
                message = LocManager.GetInstance().GetText((LocKey)re);
            }
            else
            {
                message = tips;
            }
        }


        // The item name is prefixed with no separator: itemName "Sword" and tips "abc" give
        // "Swordabc". With tips "0", the message is just the item name.
        if (!string.IsNullOrEmpty(itemName))
        {
            message = itemName + message;
        }
        switch (keyID)
        {
            case MsgType.enType_Box:
                _fun(title, message);
                break;
            case MsgType.enType_Tip:
                _funTips(message);
                break;
            default:
                break;
        }


    }
}
