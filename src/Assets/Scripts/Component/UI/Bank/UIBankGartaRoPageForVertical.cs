/*
 * Runs a bank withdrawal and history screen whose portrait controls mirror the landscape controls
 * of the base page, so most handlers update both sets together. OpenBankPage stores the lobby flag
 * and table code and subscribes to the QueryBank and InsertBank notifications. Start then wires
 * the buttons and asks LobbyManager for bank page 2. Server replies arrive in
 * HandlerQueryBankEvent, which fills either the withdraw page (caching its balance) or the history
 * list, and hides the other page. Submitting checks a persisted click interval, validates the
 * amount against the cached balance and requests the withdrawal, and a successful result reloads a
 * tab; OnEnable and OnDisable add and remove the close and tab listeners, and OnDestroy drops the
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ClientProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIBankGartaroPageForVertical : UIBankGartaroPage
{
    /// <summary>
    /// Each portrait field below pairs with the field of the same name without the V suffix in the
    /// base page, and the handlers write both so the two layouts show the same state.
    /// </summary>
    [Header("Vertical")]
    #region 竖屏成员变量
    [SerializeField]
    private Button mBackButtonV;
    /// <summary>
    /// Matched to mBankTapArray by index: OnEnable, OnDisable and OnBtnTabs use positions from the
    /// landscape array here, so this array needs at least as many entries, and each tab's name must
    /// parse as an integer for OnBtnTabs.
    /// </summary>
    [SerializeField]
    private Button[] mBankTapArrayV;
    [SerializeField]
    private GameObject mWithdrawPageV;
    [SerializeField]
    private GameObject mHistoryPageV;
    [SerializeField]
    private Button mWithdrawSubmitV;
    [SerializeField]
    private Text mWithdrawBalanceV;
    [SerializeField]
    private InputField mWithdrawPasswordV;
    /// <summary>
    /// The parent object of this label must carry a Button: Start hooks that button to open the
    /// number pad, and HandlerInputNumber writes the chosen amount here.
    /// </summary>
    [SerializeField]
    private Text mWithdrawAmountV;
    /// <summary>
    /// Cloned once per history row; it needs children named time, depositWithdraw, amount and
    /// status, each with a Text.
    /// </summary>
    [SerializeField]
    private GameObject mHistoryItemTemplateV;
    [SerializeField]
    private GameObject mHistoryItemContentV;
    [SerializeField]
    private Button mHistoryRefreshBtnV;
    #endregion

    #region 竖屏方法

    /// <summary>
    /// Points the shared number pad's confirm callback at HandlerInputNumber before clearing and
    /// showing the pad, so the entered amount lands in both amount labels.
    /// </summary>
    private void OnInputNumber()
    {
        mInputNumPage.onInputOk = HandlerInputNumber;
        mInputNumPage.Clear();
        mInputNumPage.gameObject.SetActive(true);
    }
    #region 银行的初始化和界面切换
    /// <summary>
    /// The page request reads isLobby and tbcode, which only OpenBankPage sets, so OpenBankPage
    /// must run first for the request to carry them; page 2 is also what OnBtnTabs requests for a
    /// tab named 1 (1 + 1).
    /// </summary>
    protected override void Start()
    {
        mHistoryRefreshBtn.onClick.AddListener(OnHistoryRefresh);
        mHistoryRefreshBtnV.onClick.AddListener(OnHistoryRefresh);

        mWithdrawAmount.transform.parent.GetComponent<Button>().onClick.AddListener(OnInputNumber);
        mWithdrawAmountV.transform.parent.GetComponent<Button>().onClick.AddListener(OnInputNumber);

        mWithdrawSubmit.onClick.AddListener(OnWithdrawSubmit);
        mWithdrawSubmitV.onClick.AddListener(OnWithdrawSubmit);

        LMMonoSingleton<LobbyManager>.GetInstance().RequestBankPage(2, isLobby, tbcode);

        mInputNumPage.Init();
    }
    /// <summary>
    /// Undoes exactly what OnEnable adds. Unity runs OnDisable before OnDestroy, so both tab arrays
    /// are still set here when the object is destroyed.
    /// </summary>
    protected override void OnDisable()
    {
        Debug.LogError("removeClick");
        mBackButton.onClick.RemoveListener(OnBtnClose);
        mBackButtonV.onClick.RemoveListener(OnBtnClose);
        for (int i = 0; i < mBankTapArray.Length; ++i)
        {
            EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick -= OnBtnTabs;
            EventTriggerListener.Get(mBankTapArrayV[i].gameObject).onClick -= OnBtnTabs;
        }
    }
    /// <summary>
    /// True only on an exact length match; shorter or longer text returns false.
    /// </summary>
    private bool CheckLength(string text, int length)//判断是否是需要的长度
    {
        if (text.Length == length)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Opens the shared message box with the localized notice title and one OK button, whose
    /// handler closes the box again.
    /// </summary>
    private void ShowMessage(string message)
    {
        string key = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE);
        GameObject msgBoxObj = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
        if (msgBoxObj != null)
        {
            UIMessageBoxPage msgBox = msgBoxObj.GetComponent<UIMessageBoxPage>();
            if (msgBox != null)
            {
                msgBox.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, key, message, HandlerCloseMessageBox);
            }
        }
    }
    /// <summary>
    /// Listeners are added on each enable and removed on each disable, which keeps one subscription
    /// per button across repeated show and hide cycles.
    /// </summary>
    protected override void OnEnable()
    {
        #region //获取父节点
        // Logs each ancestor of this page up to the scene root.
        for (Transform tra = base.transform.parent; tra != null; tra = tra.parent)
        {
            Debug.LogError("parent:" + tra.name);
        }
        #endregion
        mBackButton.onClick.AddListener(OnBtnClose);
        mBackButtonV.onClick.AddListener(OnBtnClose);

        Debug.LogError("addClick");
        for (int i = 0; i < mBankTapArray.Length; ++i)//按钮点击事件
        {
            EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick += OnBtnTabs;
            EventTriggerListener.Get(mBankTapArrayV[i].gameObject).onClick += OnBtnTabs;
        }
    }
    /// <summary>
    /// 验证日期格式是否为yyyy-mm-dd
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public string CheckDateFormat(string text)
    {
        // Parsing uses the current culture, so day and month order follows the culture rather than
        // the pattern. The regex is not anchored, so a d/d/yyyy-shaped run inside longer text
        // still matches; on a match the parsed date is returned as yyyy-MM-dd, otherwise null.
        System.DateTime newDTime;
        if (System.DateTime.TryParse(text, out newDTime))
        {
            string ptn = @"(\d{1,2})/(\d{1,2})/(\d{4})";
            Regex re = new Regex(ptn);
            if (re.IsMatch(text))
            {
                return newDTime.ToString("yyyy-MM-dd");
            }
            else
            {
                return null;
            }

        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 销毁出栈，释放监听事件
    /// </summary>
	protected override void OnDestroy()
    {
        // OnDisable has already removed the button listeners by now, so clearing the references
        // here strands none; the two notification handlers registered in OpenBankPage are removed
        // below.
        mBackButton = null;
        mBackButtonV = null;
        mBankTapArray = null;
        mBankTapArrayV = null;

        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.QueryBank, HandlerQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.InsertBank, HandlerWithdrawCallBack);
    }
    /// <summary>
    /// 点击提交处理
    /// </summary>
    private void OnWithdrawSubmit()
    {
        // The throttle stamps the current time before any validation, so a rejected amount still
        // starts a new wait of m_LIntervalsTime seconds.
        if (!JudgementInterval("TIME_CLICL_WITHDRAW_GARTARO")) return;
        string err = null;
        if (! CheckString(mWithdrawAmount.text))
        {
            err = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_NOT_NULL);
        }
        else if (ConvertLong(mWithdrawAmount.text) < 0)
        {
            // Reached for text that ConvertLong turns negative, such as -5.
            err = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_MUST_NUMBER);
        }

        if(err == null)
        {
            // Compared with the balance cached by ShowWithdrawPage, so the withdraw page must have
            // been loaded first; with a balance of 1000, an amount of 1000 is sent and 1001 is
            // refused.
            long amount = ConvertLong(mWithdrawAmount.text);
            if(amount > mQueryWithdrawCache.body.balance)
            {
                err = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + " > " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_BALANCE);
            }
            else
            {
                LMMonoSingleton<LobbyManager>.GetInstance().RequestWithdraw(amount);
            }

        }

        if (err != null)
        {
            // Any validation error is shown through the tips page, with 1.0 passed as its display
            // time.
            GameObject _tips = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (_tips != null)
            {
                UITipsPage tipsPage = _tips.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    tipsPage.OpenTipsPage(err, 1.0f);
                }
            }
        }
    }
    /// <summary>
    /// 清空输入框的显示
    /// </summary>
    private void ClearInput()
    {
        // Empties balance, password and amount in both layouts; ShowWithdrawPage calls this before
        // it writes the new balance.
        mWithdrawBalance.text = string.Empty;
        mWithdrawBalanceV.text = string.Empty;
        mWithdrawPassword.text = string.Empty;
        mWithdrawPasswordV.text = string.Empty;
        mWithdrawAmount.text = string.Empty;
        mWithdrawAmountV.text = string.Empty;
    }
    /// <summary>
    /// The tab's name, not its array position, chooses the request: a tab named 1 asks for page 2.
    /// The position is looked up in the landscape array, then in the portrait array, and the tab
    /// must be in one of them. eventData is unused, so internal callers pass null.
    /// </summary>
    private void OnBtnTabs(GameObject tab, PointerEventData eventData)//选项卡切换
    {
        Debug.Log("银行切页");
        // int.Parse throws unless the tab's name is an integer.
        int i = int.Parse(tab.name);
        int index = -1;
        if (index == -1)
        {
            for (int j = 0; j < mBankTapArray.Length; ++j)
            {
                if (mBankTapArray[j].gameObject == tab)
                {
                    index = j;
                    break;
                }
            }
        }
        if (index == -1)
        {
            for (int j = 0; j < mBankTapArrayV.Length; ++j)
            {
                if (mBankTapArrayV[j].gameObject == tab)
                {
                    index = j;
                    break;
                }
            }
        }
        // Highlighting the same position in both layouts keeps the selected tab in step whichever
        // orientation was clicked.
        OnBtnClearSelect(mBankTapArray[index].gameObject);
        OnBtnClearSelect(mBankTapArrayV[index].gameObject);

        LMMonoSingleton<LobbyManager>.GetInstance().RequestBankPage(1 + i, isLobby, tbcode);
    }
    /// <summary>
    /// 清空界面上选中的选项卡
    /// </summary>
	/// <param name="select"></param>
	private void OnBtnClearSelect(GameObject select)
    {
        // Every child under the tab's parent, the selected tab included, is reset to a hidden
        // Image and black Text before the selected tab gets its Image shown and white Text. Each
        // child must have children named Image and Text, because .gameObject is read straight from
        // the Find result.
        Transform parent = select.transform.parent;

        for (int i = 0; i < parent.childCount; ++i)
        {
            GameObject img = parent.GetChild(i).Find("Image").gameObject;
            if (img != null)
            {
                img.SetActive(false);
            }
            GameObject txt = parent.GetChild(i).Find("Text").gameObject;
            if (txt != null)
            {
                Text text = txt.GetComponent<Text>();
                if (text != null)
                {
                    text.color = Color.black;
                }
            }
        }

        GameObject e = select.transform.Find("Image").gameObject;
        if (e != null)
        {
            e.SetActive(true);
        }

        GameObject f = select.transform.Find("Text").gameObject;
        if (f != null)
        {
            Text text = f.GetComponent<Text>();
            if (text != null)
            {
                text.color = Color.white;
            }
        }

    }

    /// <summary>
    /// Calls OnBtnTabs for the second tab of each layout, so one press sends two page requests,
    /// both for the page those tabs' names select.
    /// </summary>
    private void OnHistoryRefresh()
    {
        OnBtnTabs(mBankTapArray[1].gameObject, null);
        OnBtnTabs(mBankTapArrayV[1].gameObject, null);
    }
    /// <summary>
    /// Writes the pad's amount into both layouts' labels in CoinFormat form; OnWithdrawSubmit later
    /// reads it back through ConvertLong.
    /// </summary>
    private void HandlerInputNumber(long amount)
    {
        mWithdrawAmount.text = NumberFormat.CoinFormat(amount);
        mWithdrawAmountV.text = NumberFormat.CoinFormat(amount);
    }
    /// <summary>
    /// 显示查询提款界面
    /// </summary>
	/// <param name="withdraw"></param>
    private void ShowWithdrawPage(SC_CMD_QUERY_BANK_WITHDRAW withdraw)
    {
        ClearInput();
        // The cached reply supplies the balance that OnWithdrawSubmit checks amounts against, and
        // it is replaced each time a withdraw reply arrives.
        mQueryWithdrawCache = withdraw;

        mWithdrawBalance.text = NumberFormat.CoinFormat(withdraw.body.balance);
        mWithdrawBalanceV.text = NumberFormat.CoinFormat(withdraw.body.balance);

        mWithdrawPassword.text = string.Empty;
        mWithdrawPasswordV.text = string.Empty;
        mWithdrawAmount.text = string.Empty;
        mWithdrawAmountV.text = string.Empty;

        mWithdrawPage.gameObject.SetActive(true);
        mWithdrawPageV.gameObject.SetActive(true);

        mHistoryPage.gameObject.SetActive(false);
        mHistoryPageV.gameObject.SetActive(false);
    }
    /// <summary>
    /// 查询历史记录的返回处理
    /// </summary>
    /// <param name="status"></param>
	private void ShowHistoryPage(SC_CMD_QUERY_BANK_STATUS status)
    {
        // Old rows are removed first so repeated refreshes don't stack. The same number of rows is
        // then added to both containers, which ClearHistory relies on when it indexes both by the
        // landscape count.
        ClearHistory();
        GameObject tmp = null;
        for (int i = 0; i < status.body.trans.Length; ++i)
        {
            tmp = Instantiate(mHistoryItemTemplate);
            tmp.SetActive(true);
            tmp.transform.SetParent(mHistoryItemContent.transform);
            // Scale and local position are reset after reparenting, so each clone starts at unit
            // scale at the container origin whatever transform it carried over.
            tmp.transform.localScale = new Vector3(1, 1, 1);
            tmp.transform.localPosition = Vector3.zero;
            tmp.transform.Find("time").GetComponent<Text>().text = status.body.trans[i].time;
            // The trans fields map onto the row's children: ket goes to depositWithdraw and
            // nominal to amount, while time and status keep their names.
            tmp.transform.Find("depositWithdraw").GetComponent<Text>().text = status.body.trans[i].ket;
            tmp.transform.Find("amount").GetComponent<Text>().text = status.body.trans[i].nominal;
            tmp.transform.Find("status").GetComponent<Text>().text = status.body.trans[i].status;
        }

        //竖屏内容
        for (int i = 0; i < status.body.trans.Length; ++i)
        {
            tmp = Instantiate(mHistoryItemTemplateV);
            tmp.SetActive(true);
            tmp.transform.SetParent(mHistoryItemContentV.transform);
            tmp.transform.localScale = new Vector3(1, 1, 1);
            tmp.transform.localPosition = Vector3.zero;
            tmp.transform.Find("time").GetComponent<Text>().text = status.body.trans[i].time;
            tmp.transform.Find("depositWithdraw").GetComponent<Text>().text = status.body.trans[i].ket;
            tmp.transform.Find("amount").GetComponent<Text>().text = status.body.trans[i].nominal;
            tmp.transform.Find("status").GetComponent<Text>().text = status.body.trans[i].status;
        }

        // Only one of the history and withdraw pages is shown in each layout at a time.
        mWithdrawPage.gameObject.SetActive(false);
        mWithdrawPageV.gameObject.SetActive(false);

        mHistoryPage.gameObject.SetActive(true);
        mHistoryPageV.gameObject.SetActive(true);
    }
    /// <summary>
    /// 判断指定key距上次点击的时间
    /// </summary>
    /// <param name="tagKey"></param>
    /// <returns></returns>
    private bool JudgementInterval(string tagKey)
    {
        // The last accepted click is stored in PlayerPrefs under tagKey as whole seconds since the
        // Unix epoch, taken in local time, so the wait survives restarts; a missing key reads as
        // 0, so the first click passes.
        long lastTime = long.Parse(PlayerPrefs.GetString(tagKey, "0"));
        DateTime lastDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind).AddSeconds(lastTime);
        // Example: with a stored 1000, a current 1030 and m_LIntervalsTime 60, the elapsed 30 is
        // not above 60, so the click is refused; at 1061 it passes and 1061 is stored.
        // Convert.ToInt64 rounds the elapsed seconds before the comparison.
        if (Convert.ToInt64((DateTime.Now - lastDateTime).TotalSeconds) > m_LIntervalsTime)
        {
            DateTime _startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind);
            long _cerenSecond = Convert.ToInt64((DateTime.Now - _startTime).TotalSeconds);
            PlayerPrefs.SetString(tagKey, _cerenSecond.ToString());
            return true;
        }
        else
        {
            var key = "The interval between two clicks of the button is one minute.";
            GameObject msgBoxObj = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);

            if (msgBoxObj)
            {
                UIMessageBoxPage msgBox = msgBoxObj.GetComponent<UIMessageBoxPage>();
                msgBox.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, "Please wait",
                    key, (result) =>
                    {
                        UIManager.CloseUI(UIManager.GetMessageBoxUI());
                    });
            }
            return false;
        }
    }
    private void Update()
    {
    }
    /// <summary>
    /// 响应关闭按钮的点击
    /// </summary>
    private void OnBtnClose()
    {
        // Plays the click sound, closes this UI, and then tells LobbyManager that the bank page
        // closed.
        Debug.Log("关闭银行");
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.BankGartaroUI);
        LMMonoSingleton<LobbyManager>.GetInstance().CloseBankPage();
    }
    /// <summary>
    /// 把金额字符串转换成数字
    /// </summary>
    /// <param name="text"></param>
    /// <returns>text不是数字时，返回 -1</returns>
	private long ConvertLong(string text)
    {
        // Whitespace is trimmed and commas are removed before parsing, so "1,250" becomes 1250 and
        // " -5 " becomes -5.
        string res = text.Trim().Replace(",", string.Empty);
        long convertRes = -1;
        if (long.TryParse(res, out convertRes))
        {
            return convertRes;
        }
        return convertRes;
    }
    /// <summary>
    /// The waiting overlay closes for every reply. Only one part is handled per event, chosen in
    /// the order withdraw, history status, then bank main, while queryBonus and queryDeposit appear
    /// only in the log.
    /// </summary>
    protected void HandlerQueryBankEvent(int id, object data)//银行界面注册事件
    {
        UIManager.CloseUI(UIManager.WaitingUI);
        QueryBankEventParam _cs = (QueryBankEventParam)data;
        Debug.LogError("handQueryBankEvent" + (_cs.queryBonus != null) + ":" + (_cs.queryDeposit != null) + ":" + (_cs.queryWithdraw != null) + ":" + (_cs.queryStatus != null) + ":" + (_cs.queryBank != null));
        if (_cs.queryWithdraw != null)
        {
            ShowWithdrawPage(_cs.queryWithdraw);
        }
        else if (_cs.queryStatus != null)
        {
            ShowHistoryPage(_cs.queryStatus);
        }
        else if (_cs.queryBank != null)
        {
            HandlerQueryBankMain(_cs.queryBank);
        }
    }
    /// <summary>
    /// After the base handling, a successful withdrawal goes through the portrait array's second
    /// tab, which highlights that tab in both layouts and requests the page its name selects.
    /// </summary>
    protected override void HandlerWithdrawCallBack(int id, object data)
    {
        base.HandlerWithdrawCallBack(id, data);
        BankResultEventParam _cs = (BankResultEventParam)data;
        if (_cs.withdraw != null && _cs.withdraw.body.result)
        {
            OnBtnTabs(mBankTapArrayV[1].gameObject, null);           
        }
    }
    /// <summary>
    /// 银行的初始化和界面切换
    /// </summary>
    public override void OpenBankPage(bool OnlyBackShow, bool isLobby = true, string tbcode = "")
    {
        // Stores the lobby flag and table code that later page requests use. With OnlyBackShow,
        // each layout hides both tabs, their strip's background Image and the submit button,
        // leaving the back button; the notification handlers are registered in every case, and
        // OnDestroy removes them.
        this.isLobby = isLobby;
        this.tbcode = tbcode;
        if (OnlyBackShow)//仅显示银行的返回键
        {

            mBankTapArray[0].gameObject.SetActive(false);
            mBankTapArray[1].gameObject.SetActive(false);
            mBankTapArray[0].transform.parent.GetComponent<Image>().enabled = false;
            mWithdrawSubmit.gameObject.SetActive(false);


        }
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.QueryBank, HandlerQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.InsertBank, HandlerWithdrawCallBack);

        if (OnlyBackShow)
        {
            mBankTapArrayV[0].gameObject.SetActive(false);
            mBankTapArrayV[1].gameObject.SetActive(false);
            mBankTapArrayV[0].transform.parent.GetComponent<Image>().enabled = false;
            mWithdrawSubmitV.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 验证字符是否为纯数字
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    private bool IsNumber(string text)
    {
        // Anchored to the whole string, so it accepts only one or more ASCII digits and rejects
        // "", "1,250" and "-5".
        string pattern = @"^[0-9]+$";
        Regex re = new Regex(pattern);
        return re.IsMatch(text);
    }
    /// <summary>
    /// 判断字符串是否为空
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
	private bool CheckString(string text)
    {
        // Null, empty and whitespace-only text count as empty and return false.
        if (text == null)
        {
            return false;
        }
        if (text.Trim().Length < 1)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 清空历史记录
    /// </summary>
	private void ClearHistory()
    {
        // Walks backwards over the landscape child count and destroys the same index in both
        // containers. Destroy is deferred to the end of the frame, so the destroyed children stay
        // counted until then.
        for (int i = mHistoryItemContent.transform.childCount - 1; i >= 0; --i)
        {
            Destroy(mHistoryItemContent.transform.GetChild(i).gameObject);
            Destroy(mHistoryItemContentV.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// 关闭消息框
    /// </summary>
	private void HandlerCloseMessageBox(MessageButtonType result)
    {
        // Closes the box whatever button result arrives.
        UIManager.CloseUI(UIManager.GetMessageBoxUI());
    }
    /// <summary>
    /// 银行主界面数据请求接收函数
    /// </summary>
	/// <param name="query"></param>
	private void HandlerQueryBankMain(SC_CMD_QUERY_BANK query)
    {
        // Only a failed reply is acted on: the waiting overlay is closed and errmsg is shown in a
        // message box, and a successful reply needs nothing more here.
        if (!query.body.result)
        {
            UIManager.CloseUI(UIManager.WaitingUI);
            GameManager.tran(query.body.errmsg, GameManager.MsgType.enType_Box, string.Empty);
            return;
        }
    }
    #endregion
    #endregion
}
