/*
 * Runs a Unity bank dialog with tabs for deposit, withdraw and history, plus a form to bind a bank
 * account and a bonus list. OpenBankPage stores the entry context (isLobby, tbcode, in-game flag)
 * and subscribes two global events. Start then wires the buttons and asks LobbyManager for page 1,
 * so OpenBankPage has to run before the first frame for that first request to use its values.
 * Every page request goes out through LobbyManager and its reply comes back on the QueryBank
 * event, where handQueryBankEvent sends it to one page filler. Submit results come back on
 * InsertBank and are handled by handleReqEvent. Several handlers share state: the last withdraw
 * query caps the withdrawal amount, and the server's bank list sets the required account-number
 * length.
 */
using ClientProto;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SpringGUI;

/// <summary>
/// UIBankPage 银行页面
/// </summary>
public class UIBankPage : MonoBehaviour
{
    #region Attribute
    /// <summary>
    /// 返回
    /// </summary>
    [SerializeField]
    Button mBackButton;

    /// <summary>
    /// 所有账户项
    /// </summary>
    [SerializeField]
    Button[] mBankTapArray;

    /// <summary>
    /// 插入账户页面
    /// </summary>
    [SerializeField]
    GameObject mInsertBankPage;

    /// <summary>
    /// 存款奖金页面
    /// </summary>
    [SerializeField]
    GameObject mDepositBonusPage;

    /// <summary>
    /// 存款页面
    /// </summary>
    [SerializeField]
    GameObject mDepositPage;

    /// <summary>
    /// 取款页面
    /// </summary>
    [SerializeField]
    GameObject mWithdrawPage;

    /// <summary>
    /// 存储/取款历史页面
    /// </summary>
    [SerializeField]
    GameObject mHistoryPage;

    /// <summary>
    /// 输入键盘
    /// </summary>
    [SerializeField]
    UITakeCoinInputNumPage mInputNumPage;

    /***************************存款页面*****************************/

    /// <summary>
    /// 查看奖金历史
    /// </summary>
    [SerializeField]
    Button mDepositBonusBtn;

    /// <summary>
    /// 确认转账
    /// </summary>
    [SerializeField]
    Button mDepositSubmit;

    /// <summary>
    /// 你的银行名
    /// </summary>
    [SerializeField]
    Text mDepositYourBankName;

    /// <summary>
    /// 你的银行账户号
    /// </summary>
    [SerializeField]
    Text mDepositYourAccountNumber;

    /// <summary>
    /// 你的银行账户名
    /// </summary>
    [SerializeField]
    Text mDepositYourAccountName;

    /// <summary>
    /// 存款到银行名
    /// </summary>
    [SerializeField]
    Text mDepositTransToBankName;

    /// <summary>
    /// 存款到银行账户号
    /// </summary>
    [SerializeField]
    Text mDepositTransToAccountNumber;

    /// <summary>
    /// 存款到银行账户名
    /// </summary>
    [SerializeField]
    Text mDepositTransToAccountName;

    /// <summary>
    /// 存款日期
    /// </summary>
    [SerializeField]
    DatePicker mDepositDate;

    /// <summary>
    /// 存款数值
    /// </summary>
    [SerializeField]
    Text mDepositAmount;


    /***************************插入账户页面*****************************/
    /// <summary>
    /// 确认插入账户
    /// </summary>
    [SerializeField]
    Button mInsertBankSubmit;

    /// <summary>
    /// 银行名
    /// </summary>
    [SerializeField]
    UIDropDown mInsertBankName;

    /// <summary>
    /// 银行账户号
    /// </summary>
    [SerializeField]
    InputField mInsertAccountNumber;

    /// <summary>
    /// 银行账户名
    /// </summary>
    [SerializeField]
    InputField mInsertAccountName;

    /***************************取款页面*****************************/
    /// <summary>
    /// 确定取款
    /// </summary>
    [SerializeField]
    Button mWithdrawSubmit;

    /// <summary>
    /// 你的银行名
    /// </summary>
    [SerializeField]
    Text mWithdrawBankName;

    /// <summary>
    /// 你的银行账户号
    /// </summary>
    [SerializeField]
    Text mWithdrawAccountNumber;

    /// <summary>
    /// 你的银行账户名
    /// </summary>
    [SerializeField]
    Text mWithdrawAccountName;

    /// <summary>
    /// 你的余额
    /// </summary>
    [SerializeField]
    Text mWithdrawBalance;

    /// <summary>
    /// 取款密码
    /// </summary>
    [SerializeField]
    InputField mWithdrawPassword;

    /// <summary>
    /// 取款数值
    /// </summary>
    [SerializeField]
    Text mWithdrawAmount;

    /// <summary>
    /// 查询取款缓存 用于限制最大取款额
    /// </summary>
    SC_CMD_QUERY_BANK_WITHDRAW mQueryWithdrawCache;

    /***************************history page***************************/

    /// <summary>
    /// history item Template
    /// </summary>
    [SerializeField]
    GameObject mHistoryItemTemplate;

    /// <summary>
    /// history item content
    /// </summary>
    [SerializeField]
    GameObject mHistoryItemContent;

    /// <summary>
    /// refresh history page
    /// </summary>
    [SerializeField]
    Button mHistoryRefreshBtn;

    /// <summary>
    /// Close button of the bonus-history panel. The two fields below are that panel's row template
    /// and the container that OnQueryBonus fills.
    /// </summary>
    [SerializeField]
    Button mBonusClose;
    /// <summary>
    /// Template cloned once for each bonus entry. It needs children named date, amount and bonus
    /// with Text components.
    /// </summary>
    [SerializeField]
    GameObject mBonusItemTemplate;
    /// <summary>
    /// Every child of this container is destroyed by ClearBonusPage before a refill, so anything
    /// else placed under it would be removed as well.
    /// </summary>
    [SerializeField]
    GameObject mBonusItemContent;
    #endregion

    /// <summary>
    /// 在其它环境进入该页面? 如果是 需要加载的页面相对较少 
    /// 默认在大厅加载银行
    /// </summary>
    private bool m_bIsFromGameIn = false;

    /// <summary>
    /// 银行名及账户号长度列表
    /// </summary>
    private bankNameLengthInfo[] _bankNameAndLengthInfo;

    /// <summary>
    /// Lobby flag and code passed unchanged with every RequestBankPage call. OpenBankPage sets
    /// them; otherwise these defaults are used.
    /// </summary>
    private bool isLobby = true;
    private string tbcode = string.Empty;

    /// <summary>
    /// 备份存款
    /// </summary>
    string mDepositValueCache = string.Empty;

    /// <summary>
    /// 备份取款
    /// </summary>
    string mWithdrawValueCache = string.Empty;

    /// <summary>
    /// Minimum gap in seconds between two accepted submits with the same key. CountdownRequest
    /// rounds the elapsed time and needs it to be strictly greater, so 60.4 s (rounds to 60) is
    /// blocked and 60.6 s (rounds to 61) passes.
    /// </summary>
    private long m_LIntervalsTime = 60;  // define request has 60 seconds interval each time

    #region  Method

    /// <summary>
    /// 打开银行界面
    /// </summary>
    /// <param name="bIsFromGameIn">设置是否来自游戏内界面</param>
    public void OpenBankPage(bool bIsFromGameIn, bool bIsLobby = true, string strTbCode = "")
    {
        // Start reads isLobby and tbcode for its first page request, so these assignments only
        // affect that request if this method runs before Start.
        m_bIsFromGameIn = bIsFromGameIn;
        Debug.Log("<color=#00ff00> bank Open </color>" + m_bIsFromGameIn);

        isLobby = bIsLobby; tbcode = strTbCode;

        // In-game entry hides the tabs at indexes 1 and 2, turns off the tab bar's background and
        // hides the withdraw submit button, so the first tab is what stays usable.
        if (bIsFromGameIn)
        {
            mBankTapArray[1].gameObject.SetActive(false);
            mBankTapArray[2].gameObject.SetActive(false);
            // The tab bar is reached as the parent of tab 1, and its Image is disabled rather than
            // deactivating the whole bar.
            mBankTapArray[1].transform.parent.GetComponent<Image>().enabled = false;
            mWithdrawSubmit.gameObject.SetActive(false);
        }

        // QueryBank carries page-query replies and InsertBank carries insert, deposit and withdraw
        // results. Both are removed in OnDestroy.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.QueryBank, handQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.InsertBank, handleReqEvent);
    }

    /// <summary>
    /// Runs once. It wires the content buttons, requests the first page and limits what can be
    /// typed into the account-name field.
    /// </summary>
    void Start()
    {
        mHistoryRefreshBtn.onClick.AddListener(OnMHistoryRefreshBtn_onclick);
        // The amount labels are read-only Text. Tapping their parent Button opens the shared
        // number keypad instead.
        mDepositAmount.transform.parent.GetComponent<Button>().onClick.AddListener(OnMDepositAmount_onclick);
        mWithdrawAmount.transform.parent.GetComponent<Button>().onClick.AddListener(OnMWithdrawAmount_onclick);

        /***************************存款页面*****************************/
        mDepositSubmit.onClick.AddListener(OnMDepositSubmit_onclick);

        /***************************插入账户页面*****************************/
        mInsertBankSubmit.onClick.AddListener(OnMInsertBankSubmit_onclick);

        /***************************取款页面*****************************/
        mWithdrawSubmit.onClick.AddListener(OnMWithdrawSubmit_onclick);

        // Page numbers are 1-based: OnClickSwipt requests 1 + tab index, so this is the same page
        // tab 0 would request.
        LMMonoSingleton<LobbyManager>.GetInstance().RequestBankPage(1, isLobby, tbcode); //银行接口没有考虑展现形式 没考虑请求时是否全屏弹出loading遮挡
        // The keypad is initialised here once; the amount buttons then reuse it for both deposit
        // and withdraw.
        mInputNumPage.Init();

        // Each typed character goes through OnValidateInsertBankName; OnDestroy removes this
        // handler again.
        mInsertAccountName.onValidateInput += OnValidateInsertBankName;
    }

    void Update()
    {
    }

    /// <summary>
    /// on enable bank dialog
    /// </summary>
    private void OnEnable()
    {
        // Back and tab listeners are added here and removed in OnDisable, so they follow the
        // active state and each enable adds one set.
        Debug.Log("<color=#00ff00> bank enable </color> " + m_bIsFromGameIn);

        // Walks from the direct parent up to the root and logs each name.
        for (Transform tf = transform.parent; tf != null; tf = tf.parent)
        {
            Debug.LogError("parent:" + tf.name);
        }

        mBackButton.onClick.AddListener(OnMBackButton_onclick);
        Debug.LogError("addClick");

        //注册银行界面切页回调
        for (int i = 0; i < mBankTapArray.Length; i++)
        {
            // OnClickSwipt gets the tab's GameObject and parses its name as the tab index.
            EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick += OnClickSwipt;
        }
    }

    /// <summary>
    /// on disable bank dialog
    /// </summary>
    private void OnDisable()
    {
        Debug.LogError("removeClick");
        mBackButton.onClick.RemoveListener(OnMBackButton_onclick);
        //移除银行界面切页回调的 响应
        for (int i = 0; i < mBankTapArray.Length; i++)
        {
            EventTriggerListener.Get(mBankTapArray[i].gameObject).onClick -= OnClickSwipt;
        }
    }

    private void OnDestroy()
    {
        // Undo the registrations made in Start and OpenBankPage so the event hub no longer calls
        // into this destroyed page.
        mInsertAccountName.onValidateInput -= OnValidateInsertBankName;

        mBackButton = null;
        mBankTapArray = null;

        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.QueryBank, handQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.InsertBank, handleReqEvent);
    }

    /// <summary>
    /// close bank dialog
    /// </summary>
    void OnMBackButton_onclick()
    {
        Debug.Log("关闭银行");
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // Closes whatever UI is on top of the UIManager stack, not this page by name, then tells
        // LobbyManager the bank page is closed.
        UIManager.CloseUI(UIManager.GetStackTopUiName());
        LMMonoSingleton<LobbyManager>.GetInstance().CloseBankPage();
    }

    /// <summary>
    /// 银行切页
    /// </summary>
    /// <param name="go"></param>
    /// <param name="eventData"></param>
    void OnClickSwipt(GameObject go, PointerEventData eventData)
    {
        Debug.Log("银行切页");
        // Tab GameObjects must be named with plain integers; int.Parse throws on any other name.
        // Example: the tab named 2 ends up requesting page 3.
        int iIdex = int.Parse(go.name);
        Transform trParent = go.transform.parent;
        // Every sibling under the tab bar is reset: its Image child is hidden and its Text turns
        // black. Only the clicked tab is highlighted after that. Each sibling needs children named
        // Image and Text.
        for (int i = 0; i < trParent.childCount; i++)
        {

            GameObject goImage = trParent.GetChild(i).Find("Image").gameObject;
            if (goImage != null)
            {
                goImage.SetActive(false);
            }

            GameObject goText = trParent.GetChild(i).Find("Text").gameObject;
            if (goText != null)
            {
                Text text = goText.GetComponent<Text>();
                if (text != null)
                {
                    text.color = Color.black;
                }
            }
        }

        GameObject goImageSwitch = go.transform.Find("Image").gameObject;
        if (goImageSwitch != null)
        {
            goImageSwitch.SetActive(true);
        }

        GameObject goTextSwitch = go.transform.Find("Text").gameObject;
        if (goTextSwitch != null)
        {
            Text text = goTextSwitch.GetComponent<Text>();
            if (text != null)
            {
                text.color = Color.white;
            }
        }

        // eventData is never read, so handleReqEvent and the refresh button pass null to switch to
        // a tab from code.
        LMMonoSingleton<LobbyManager>.GetInstance().RequestBankPage(1 + iIdex, isLobby, tbcode);

    }

    /// <summary>
    /// on query bank event callback
    /// </summary>
    /// <param name="iCmd"></param>
    /// <param name="obj"></param>
    void handQueryBankEvent(int iCmd, object obj)
    {
        // The loading overlay is closed before dispatch. The cast below throws if the event
        // carries any other type.
        UIManager.CloseUI(UIManager.UI_LOADING);
        QueryBankEventParam rspData = (QueryBankEventParam)obj;
        Debug.LogError("handQueryBankEvent" +
            (rspData.queryBonus != null) + ":" +
            (rspData.queryDeposit != null) + ":" +
            (rspData.queryWithdraw != null) + ":" +
            (rspData.queryStatus != null) + ":" +
            (rspData.queryBank != null)
            );
        // Only the first non-null part is handled, in the order bonus, deposit, withdraw, status,
        // bank, name-length. A reply holding several parts updates one page only.
        if (rspData.queryBonus != null)
        {
            OnQueryBonus(rspData.queryBonus);
        }
        else if (rspData.queryDeposit != null)
        {
            OnQueryBankDepositSuccess(rspData.queryDeposit);
        }
        else if (rspData.queryWithdraw != null)
        {
            OnQueryBankWithdrawSuccess(rspData.queryWithdraw);
        }
        else if (rspData.queryStatus != null)
        {
            OnQueryBankStatus(rspData.queryStatus);
        }
        else if (rspData.queryBank != null)
        {
            OnQueryBankRsp(rspData.queryBank);
        }
        else if (rspData.queryNameLength != null)
        {
            OnQueryBankNameLength(rspData.queryNameLength);
        }
    }

    /// <summary>
    /// on submit button from server callback
    /// </summary>
    /// <param name="iCmd"></param>
    /// <param name="obj"></param>
    void handleReqEvent(int iCmd, object obj)
    {
        // Handles one submit result, checking insert, deposit and withdraw in that order.
        UIManager.CloseUI(UIManager.UI_LOADING);
        BankResultEventParam reqData = (BankResultEventParam)obj;
        string strShowText = string.Empty;
        Debug.LogError("insertBack:" + reqData.insertBank + ":" + reqData.deposit + ":" + reqData.withdraw);
        // Set only for a successful account insert. It picks OnBindingBankOK as the OK handler,
        // which hides the form and reloads page 1.
        bool bIsClose = false;
        if (reqData.insertBank != null)
        {
            Debug.LogError("inserBansk:" + reqData.insertBank.body.result);
            if (reqData.insertBank.body.result)
            {
                bIsClose = true;
                strShowText = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_INSERT_BANK_OK);
            }
            else
            {
                strShowText = string.Empty;
                // On failure the server's errmsg is shown through GameManager.tran. strShowText
                // stays empty, so the success box below is not opened.
                GameManager.tran(reqData.insertBank.body.errmsg, GameManager.MsgType.enType_Box, string.Empty);
            }
        }
        else if (reqData.deposit != null)
        {
            if (reqData.deposit.body.result)
            {
                strShowText = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_DOING_DEPOSIT_OK);
                // After a successful deposit the tab at index 2 is selected in code, which
                // requests page 3 so the new entry can appear.
                OnClickSwipt(mBankTapArray[2].gameObject, null);
            }
            else
            {
                strShowText = string.Empty;
                GameManager.tran(reqData.deposit.body.errmsg, GameManager.MsgType.enType_Box, string.Empty);
            }
        }
        else if (reqData.withdraw != null)
        {
            if (reqData.withdraw.body.result)
            {
                strShowText = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_DOING_WITHDRAW_OK);
                OnClickSwipt(mBankTapArray[2].gameObject, null);
            }
            else
            {
                strShowText = string.Empty;
                GameManager.tran(reqData.withdraw.body.errmsg, GameManager.MsgType.enType_Box, string.Empty);
            }
        }

        // A box opens only on success, with one of two OK handlers depending on bIsClose.
        if (!string.IsNullOrEmpty(strShowText))
        {
            var go = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
            if (go != null)
            {
                var page = go.GetComponent<UIMessageBoxPage>();
                if (page != null)
                {
                    if (bIsClose)
                    {
                        page.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE), strShowText, OnBindingBankOK);
                    }
                    else
                    {
                        page.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE), strShowText, OnCloseMessageBox);
                    }

                }
            }
        }
    }

    /// <summary>
    /// on query bank callback
    /// </summary>
    /// <param name="svr"></param>
    void OnQueryBankRsp(SC_CMD_QUERY_BANK svr)
    {
        // A failed query shows errmsg. A successful one with isShowInsertBank opens the insert
        // form and requests the bank list; otherwise nothing changes here.
        if (!svr.body.result)
        {
            UIManager.CloseUI(UIManager.UI_LOADING);

            GameManager.tran(svr.body.errmsg, GameManager.MsgType.enType_Box, string.Empty);
        }
        else if (svr.body.isShowInsertBank)
        {
            mInsertBankPage.gameObject.SetActive(true);
            LMMonoSingleton<LobbyManager>.GetInstance().RequestBankNameLength();  // 发送查询请求 下拉插入银行列表
        }
    }

    /// <summary>
    /// on query bankname and accnumberlength callback
    /// </summary>
    /// <param name="svr"></param>
    void OnQueryBankNameLength(SC_CMD_QUERY_BANK_NAME_LENGTH svr)
    {
        // On failure the top UI is closed and errmsg is shown. A missing bank array is treated the
        // same way, with a fixed message.
        if (!svr.body.result)
        {
            UIManager.CloseUI(UIManager.GetStackTopUiName());
            GameManager.tran(svr.body.errmsg, GameManager.MsgType.enType_Box, string.Empty);
        }
        else
        {
            UIManager.CloseUI(UIManager.UI_LOADING);
            if (svr.body.bank == null)
            {
                UIManager.CloseUI(UIManager.GetStackTopUiName());
                GameManager.tran("Something Error", GameManager.MsgType.enType_Box, string.Empty);
            }
            else
            {
                // Kept for OnMInsertBankSubmit, which looks up the chosen bank name here to get
                // the required account-number length.
                _bankNameAndLengthInfo = svr.body.bank;
                // Entries with empty names are skipped, so dropdown positions can differ from
                // array indexes. For that reason the submit looks banks up by name, not by
                // position.
                mInsertBankName.clearValueList();
                for (int i = 0; i < _bankNameAndLengthInfo.Length; i++)
                {
                    if (!string.IsNullOrEmpty(_bankNameAndLengthInfo[i].bankName))
                    {
                        mInsertBankName.addValue(_bankNameAndLengthInfo[i].bankName);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 存款时查看历史奖金
    /// </summary>
    void OnMDepositBonusBtn_onclick()
    {
        // Shows the bonus panel with old rows cleared. OnQueryBonus fills the rows when its reply
        // arrives.
        mDepositBonusPage.gameObject.SetActive(true);
        ClearBonusPage();
    }

    void OnMDepositAmount_onclick()
    {
        // The keypad is shared, so each opener first installs its own onInputOk callback and
        // clears the previous entry.
        mInputNumPage.onInputOk = OnMDepositAmountText_setValue;
        mInputNumPage.Clear();
        mInputNumPage.gameObject.SetActive(true);
    }
    void OnMDepositAmountText_setValue(long lValue)
    {
        // Stored already formatted. StringToLongAtoi strips commas when reading it back, so a
        // value shown as 1,000 reads back as 1000.
        mDepositAmount.text = NumberFormat.CoinFormat(lValue);
    }

    void OnMDepositSubmit_onclick()
    {
        // The rate limit runs first and records the click time when it passes. A submit that then
        // fails validation still starts the wait.
        if (!CountdownRequest("TIME_CLICL_DEPOSIT"))
        {
            return;
        }

        string strErrorRemind = null;
        //判断存款金额是否为空
        if (!CheckStringNotNull(mDepositAmount.text))
        {
            strErrorRemind = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_DEPOSIT_DEPOSITAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_NOT_NULL);
        }
        //判断存款金额是否为数字或者小于0
        else if (StringToLongAtoi(mDepositAmount.text) < 0)
        {
            strErrorRemind = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_DEPOSIT_DEPOSITAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_MUST_NUMBER);
        }
        // strErrorRemind stays null when the text is non-empty and reads as a number of 0 or more.
        if (strErrorRemind == null)
        {
            // The picker date goes through ToShortDateString and ConvertDepositDateFormat. That
            // returns a yyyy-MM-dd string only if the short date has a digits/digits/four-digits
            // shape, and null for other culture formats.
            LMMonoSingleton<LobbyManager>.GetInstance().RequestDeposit(StringToLongAtoi(mDepositAmount.text), ConvertDepositDateFormat(mDepositDate.Date.ToShortDateString()));
        }
        else
        {
            var go = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (go != null)
            {
                var page = go.GetComponent<UITipsPage>();
                if (page != null)
                {
                    page.OpenTipsPage(strErrorRemind, 1);
                }
            }
        }
    }

    /// <summary>
    /// 查询存款成功回调 更新界面
    /// </summary>
    /// <param name="svr"></param>
    void OnQueryBankDepositSuccess(SC_CMD_QUERY_BANK_DEPOSIT svr)
    {
        // Fields are cleared first, then refilled from the reply. DateTime.Parse throws if
        // svr.body.date is not a parseable date, leaving the cleared page still hidden.
        ResetPageDeposit();

        //存款页面文本更新
        mDepositYourBankName.text = svr.body.yourBank.bankName;
        mDepositYourAccountNumber.text = svr.body.yourBank.accNumber;
        mDepositYourAccountName.text = svr.body.yourBank.accName;
        mDepositTransToBankName.text = svr.body.transToBan.bankName;
        mDepositTransToAccountNumber.text = svr.body.transToBan.accNumber;
        mDepositTransToAccountName.text = svr.body.transToBan.accName;
        mDepositDate.Date = DateTime.Parse(svr.body.date);
        // The raw value is shown with ToString; amounts entered on the keypad use CoinFormat
        // instead.
        mDepositAmount.text = svr.body.depositAmount.ToString();

        //切换页面
        mWithdrawPage.gameObject.SetActive(false);
        // Each success handler sets all three content pages, so only one of deposit, withdraw and
        // history is visible.
        mDepositPage.gameObject.SetActive(true);
        mHistoryPage.gameObject.SetActive(false);
    }

    /// <summary>
    /// 重置存款页面
    /// </summary>
    void ResetPageDeposit()
    {
        mDepositYourBankName.text = string.Empty;
        mDepositYourAccountNumber.text = string.Empty;
        mDepositYourAccountName.text = string.Empty;
        mDepositTransToBankName.text = string.Empty;
        mDepositTransToAccountNumber.text = string.Empty;
        mDepositTransToAccountName.text = string.Empty;
        // The picker is reset to today rather than left empty.
        mDepositDate.Date = DateTime.Today;
        mDepositAmount.text = string.Empty;
    }

    /// <summary>
    /// insert new bank submit
    /// </summary>
    void OnMInsertBankSubmit_onclick()
    {
        Debug.Log("aaab1");
        // Checks run in this order: name empty, name letters and spaces only, number empty, number
        // digits only, then number length for the chosen bank. The first failure becomes the tip.
        string strErrorRemind = null;
        //判断姓名是否为空
        if (!CheckStringNotNull(mInsertAccountName.text))
        {
            strErrorRemind = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_NEW_ACCOUNT_NAME) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_NOT_NULL);
            Debug.Log("aaab");
        }
        //判断姓名是否全为文字
        else if (!CheckStringMustAllCharacter(mInsertAccountName.text))
        {
            strErrorRemind = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_NEW_ACCOUNT_NAME) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_MUST_CHARACTER);
            Debug.Log("aaab2");
        }
        //判断账户是否为空
        else if (!CheckStringNotNull(mInsertAccountNumber.text))
        {
            strErrorRemind = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_NEW_ACCOUNT_NUMBER) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_NOT_NULL);
            Debug.Log("aaab2");
        }
        //判断账户是否全为数字
        else if (!CheckStringAllNumber(mInsertAccountNumber.text))
        {
            strErrorRemind = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_NEW_ACCOUNT_NUMBER) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_MUST_NUMBER);
            Debug.Log("aaa3b");
        }
        else
        {

            // Returns with no tip when no bank is selected, or when the selected name is not in
            // the list.
            string strBankName = mInsertBankName.mCurText.text;
            if (string.IsNullOrEmpty(strBankName))
            {
                return;
            }

            int iIndex = -1;
            // Precondition: OnQueryBankNameLength has stored the bank list; until then the array
            // is null.
            for (int i = 0; i < _bankNameAndLengthInfo.Length; i++)
            {
                if (_bankNameAndLengthInfo[i].bankName.CompareTo(strBankName) == 0)
                {
                    iIndex = i;
                    break;
                }
            }

            if (iIndex == -1)
            {
                return;
            }

            int iBankNameLength = _bankNameAndLengthInfo[iIndex].accNumberLength;
            Debug.Log("BankLength:" + iBankNameLength + ":" + _bankNameAndLengthInfo[iIndex].bankName + ":" + mInsertAccountNumber.text + ":" + IsBankAccLengthMatch(mInsertAccountNumber.text, iBankNameLength));
            // Example: a bank with accNumberLength 10 accepts a 10-digit number and rejects 9
            // digits. The rejection tip has {BANKNAME} and {LENGTH} replaced with the bank name
            // and 10.
            if (!IsBankAccLengthMatch(mInsertAccountNumber.text, iBankNameLength))
            {
                strErrorRemind = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_INSERT_BANK_ACCNUMBER_LENGTH);
                strErrorRemind = strErrorRemind.Replace("{BANKNAME}", strBankName);
                strErrorRemind = strErrorRemind.Replace("{LENGTH}", iBankNameLength.ToString());
            }
        }

        if (strErrorRemind == null)
        {
            // The bank name is read again from the dropdown label and the number is trimmed. The
            // account name is sent exactly as typed.
            bankInfo infoBank = new bankInfo();
            infoBank.bankName = mInsertBankName.mCurText.text;
            infoBank.accNumber = mInsertAccountNumber.text.Trim();
            infoBank.accName = mInsertAccountName.text;
            LMMonoSingleton<LobbyManager>.GetInstance().RequestInsertBank(infoBank);
        }
        else
        {
            var go = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (go != null)
            {
                var page = go.GetComponent<UITipsPage>();
                if (page != null)
                {
                    page.OpenTipsPage(strErrorRemind, 1);
                }
            }
        }
    }

    void OnMWithdrawAmount_onclick()
    {
        mInputNumPage.onInputOk = OnMWithdrawAmountText_setValue;
        mInputNumPage.Clear();
        mInputNumPage.gameObject.SetActive(true);
    }
    void OnMWithdrawAmountText_setValue(long lValue)
    {
        mWithdrawAmount.text = NumberFormat.CoinFormat(lValue);
    }

    /// <summary>
    /// on withdraw bank click
    /// </summary>
    void OnMWithdrawSubmit_onclick()
    {
        // Uses its own PlayerPrefs key, so the deposit and withdraw limits are counted separately.
        if (!CountdownRequest("TIME_CLICL_WITHDRAW"))
        {
            return;
        }

        string strErrorRemind = null;
        //判断提款金额是否为空
        if (!CheckStringNotNull(mWithdrawAmount.text))
        {
            strErrorRemind = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_NOT_NULL);
        }
        //判断提款金额是否为数字或者小于0
        else if (StringToLongAtoi(mWithdrawAmount.text) < 0)
        {
            strErrorRemind = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_MUST_NUMBER);
        }

        // The amount is checked against the balance from the last withdraw query, held in
        // mQueryWithdrawCache, which must have been set. Example: balance 500 and amount 600 gives
        // the 'amount > balance' tip; amount 500 is sent.
        if (strErrorRemind == null)
        {
            //判断提款金额是否大于余额
            long lAmount = StringToLongAtoi(mWithdrawAmount.text);
            if (lAmount > mQueryWithdrawCache.body.balance)
            {
                strErrorRemind = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + " > " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_BALANCE);
            }
            else
            {
                LMMonoSingleton<LobbyManager>.GetInstance().RequestWithdraw(lAmount);
            }
        }

        if (strErrorRemind != null)
        {
            var go = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (go != null)
            {
                var page = go.GetComponent<UITipsPage>();
                if (page != null)
                {
                    page.OpenTipsPage(strErrorRemind, 1);
                }
            }
        }
    }

    /// <summary>
    /// 查询取款成功回调 更新页面内容
    /// </summary>
    /// <param name="svr"></param>
    void OnQueryBankWithdrawSuccess(SC_CMD_QUERY_BANK_WITHDRAW svr)
    {
        //重置页面
        ResetPageWithdraw();

        //缓存查询取款结果
        mQueryWithdrawCache = svr;

        //提款页面文本更新
        mWithdrawBankName.text = svr.body.bank.bankName;
        mWithdrawAccountNumber.text = svr.body.bank.accNumber;
        mWithdrawAccountName.text = svr.body.bank.accName;
        // The balance is shown formatted, while the raw value stays in mQueryWithdrawCache for the
        // limit check on submit.
        mWithdrawBalance.text = NumberFormat.CoinFormat(svr.body.balance);
        mWithdrawPassword.text = string.Empty;
        mWithdrawAmount.text = string.Empty;

        //切换页面
        mWithdrawPage.gameObject.SetActive(true);
        mDepositPage.gameObject.SetActive(false);
        mHistoryPage.gameObject.SetActive(false);
    }

    void ResetPageWithdraw()
    {
        // Clears every withdraw field, the password included, before the page is refilled.
        mWithdrawBankName.text = string.Empty;
        mWithdrawAccountNumber.text = string.Empty;
        mWithdrawAccountName.text = string.Empty;
        mWithdrawBalance.text = string.Empty;
        mWithdrawPassword.text = string.Empty;
        mWithdrawAmount.text = string.Empty;
    }

    /// <summary>
    /// on click history record page refresh button
    /// </summary>
    void OnMHistoryRefreshBtn_onclick()
    {
        // Goes through the tab path, which re-highlights the history tab and requests page 3.
        OnClickSwipt(mBankTapArray[2].gameObject, null);
    }

    /// <summary>
    /// 查询存取款历史回调
    /// </summary>
    /// <param name="svs"></param>
    void OnQueryBankStatus(SC_CMD_QUERY_BANK_STATUS svs)
    {
        // Old rows are removed first. Destroy takes effect at the end of the frame, after the new
        // rows have been added.
        ClearHistoryPage();
        GameObject goItem = null;
        for (int i = 0; i < svs.body.trans.Length; i++)
        {
            // One row per transaction. The template needs children named time, depositWithdraw,
            // amount and status.
            goItem = Instantiate<GameObject>(mHistoryItemTemplate);
            goItem.SetActive(true);
            goItem.transform.SetParent(mHistoryItemContent.transform);
            // SetParent keeps the world transform by default, so local scale and position are
            // reset to sit the row correctly in the container's layout.
            goItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            goItem.transform.localPosition = Vector3.zero;

            goItem.transform.Find("time").GetComponent<Text>().text = svs.body.trans[i].time;
            goItem.transform.Find("depositWithdraw").GetComponent<Text>().text = svs.body.trans[i].ket;
            goItem.transform.Find("amount").GetComponent<Text>().text = svs.body.trans[i].nominal;
            goItem.transform.Find("status").GetComponent<Text>().text = svs.body.trans[i].status;
        }

        // Showing the history page hides deposit and withdraw, matching the other success
        // handlers.
        mWithdrawPage.gameObject.SetActive(false);
        mDepositPage.gameObject.SetActive(false);
        mHistoryPage.gameObject.SetActive(true);
    }

    /// <summary>
    /// 清空历史记录列表
    /// </summary>
    void ClearHistoryPage()
    {
        // Walks the children from last to first and destroys each one.
        for (int i = mHistoryItemContent.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mHistoryItemContent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// bonus callback
    /// </summary>
    /// <param name="svt"></param>
    void OnQueryBonus(SC_CMD_QUERY_BANK_BONUS svt)
    {
        // Fills the bonus list without changing which content page is shown.
        ClearBonusPage();

        GameObject goItem = null;
        for (int i = 0; i < svt.body.bonus.Length; i++)
        {
            goItem = Instantiate<GameObject>(mBonusItemTemplate);
            goItem.SetActive(true);
            goItem.transform.SetParent(mBonusItemContent.transform);
            goItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            goItem.transform.localPosition = Vector3.zero;

            goItem.transform.Find("date").GetComponent<Text>().text = svt.body.bonus[i].time;
            // Amount and bonus are numeric and are shown with plain ToString, with no coin
            // formatting.
            goItem.transform.Find("amount").GetComponent<Text>().text = svt.body.bonus[i].amount.ToString();
            goItem.transform.Find("bonus").GetComponent<Text>().text = svt.body.bonus[i].bonus.ToString();
        }
    }

    void ClearBonusPage()
    {
        for (int i = mBonusItemContent.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(mBonusItemContent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 存款-关闭bonus
    /// </summary>
    void OnMDepositBonusPageClose_onclick()
    {
        mDepositBonusPage.gameObject.SetActive(false);
    }

    /// <summary>
    /// 限制按钮两次点击的时间间隔
    /// </summary>
    /// <param name="strKey"></param>
    /// <returns></returns>
    bool CountdownRequest(string strKey)
    {
        // The last accepted click for each key is kept in PlayerPrefs as seconds since the Unix
        // epoch, taken from local time, so the limit also holds across restarts. long.Parse throws
        // if the stored text is not a number.
        long lLastTime = long.Parse(PlayerPrefs.GetString(strKey, "0"));
        DateTime dtLast = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind).AddSeconds(lLastTime);
        // Example: last accepted at 1000 and now 1061 gives 61 > 60, so the click passes and 1061
        // is saved. At 1050 the gap is 50, so the 'Please wait' box opens and false is returned.
        if (Convert.ToInt64((DateTime.Now - dtLast).TotalSeconds) > m_LIntervalsTime)
        {
            DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind);
            long lNow = Convert.ToInt64((DateTime.Now - dtStart).TotalSeconds);
            PlayerPrefs.SetString(strKey, lNow.ToString());
            return true;
        }

        // Fixed English text, unlike the other tips, which come from LocManager.
        string strRemind = "The interval between two clicks of the button is one minute.";
        GameObject go = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
        if (go)
        {
            UIMessageBoxPage page = go.GetComponent<UIMessageBoxPage>();
            page.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, "Please wait", strRemind, result => UIManager.CloseUI(UIManager.GetMessageBoxUI()));
        }
        return false;
    }

    /// <summary>
    /// 弹出提示框
    /// </summary>
    /// <param name="strMessage"></param>
    void ShowNotice(string strMessage)
    {
        // Generic notice box whose OK button closes it through OnCloseMessageBox.
        string strTitle = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE);
        var go = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
        if (go != null)
        {
            var page = go.GetComponent<UIMessageBoxPage>();
            if (page != null)
            {
                page.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, strTitle, strMessage, OnCloseMessageBox);
            }
        }
    }

    void OnCloseMessageBox(MessageButtonType result)
    {
        UIManager.CloseUI(UIManager.GetMessageBoxUI());
    }

    /// <summary>
    /// on insert new bank ok call back
    /// </summary>
    /// <param name="result"></param>
    void OnBindingBankOK(MessageButtonType result)
    {
        Debug.LogError("inserBanskcallBack:");
        // Runs when the insert-success box is confirmed. It hides the form, closes the box and
        // reloads page 1 so the newly bound account is fetched.
        mInsertBankPage.gameObject.SetActive(false);
        UIManager.CloseUI(UIManager.GetMessageBoxUI());
        LMMonoSingleton<LobbyManager>.GetInstance().RequestBankPage(1, isLobby, tbcode);
    }

    /// <summary>
    /// not null or empty checkstring
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    bool CheckStringNotNull(string str)
    {
        if (str == null)
        {
            return false;
        }
        // Text that is only whitespace counts as empty.
        if (str.Trim().Length < 1)
        {
            return false;
        }
        return true;
    }

    public string ConvertDepositDateFormat(string strDate)
    {
        DateTime dt;
        // Both checks must pass: TryParse with the current culture, then a regex with no anchors
        // that finds a digits/digits/four-digits shape anywhere in the text. Either failing
        // returns null.
        if (DateTime.TryParse(strDate, out dt))
        {
            bool flag = false;
            string pattern = @"(\d{1,2})/(\d{1,2})/(\d{4})";
            System.Text.RegularExpressions.Regex regularex = new System.Text.RegularExpressions.Regex(pattern);
            flag = regularex.IsMatch(strDate);
            if (flag)
            {
                return dt.ToString("yyyy-MM-dd");
            }
            return null;
        }
        return null;
    }

    /// <summary>
    /// long checkstring
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    long StringToLongAtoi(string str)
    {
        // Trims outer whitespace and removes commas. Example: ' 1,250 ' gives 1250.
        string strNum = str.Trim().Replace(",", string.Empty);
        long lReNum = -1;
        // TryParse overwrites lReNum in both branches, writing 0 when parsing fails. So 'abc'
        // returns 0, and the callers' < 0 checks reject only negative numbers such as '-5'.
        if (long.TryParse(strNum, out lReNum))
        {
            return lReNum;
        }
        else
        {
            return lReNum;
        }
    }

    /// <summary>
    /// account number length check
    /// </summary>
    /// <param name="str"></param>
    /// <param name="iLength"></param>
    /// <returns></returns>
    bool IsBankAccLengthMatch(string str, int iLength)
    {
        // Compares the exact length of the untrimmed text. The digits-only check before it already
        // rejects spaces.
        if (str.Length == iLength)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// check is Number
    /// </summary>
    /// <param name="checkStr"></param>
    /// <returns></returns>
    bool CheckStringAllNumber(string checkStr)
    {
        // One or more characters, all of them 0-9; an empty string does not match.
        string pattern = @"^[0-9]+$";
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern);
        return regex.IsMatch(checkStr);
    }

    /// <summary>
    /// check is character
    /// </summary>
    /// <param name="checkStr"></param>
    /// <returns></returns>
    bool CheckStringMustAllCharacter(string checkStr)
    {
        // Letter runs separated by whitespace. Empty text, leading spaces and repeated spaces
        // match; digits or punctuation do not. Example: 'Abc Def' passes, 'Abc-Def' fails.
        string pattern = @"^[a-zA-Z]*(\s[a-zA-Z]*)*$";
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(pattern); // 只允许从A - Z, a - z,and space
        return regex.IsMatch(checkStr);
    }

    char OnValidateInsertBankName(string text, int charIndex, char addedChar)
    {
        // Returning '\0' makes the InputField drop the character. Only ASCII letters and the plain
        // space get through, a narrower set than the submit regex, which allows any whitespace.
        if (('a' <= addedChar && addedChar <= 'z') || ('A' <= addedChar && addedChar <= 'Z') || (addedChar == ' '))
        {
            return addedChar;
        }
        else
        {
            return '\0';
        }
    }
    #endregion
}
