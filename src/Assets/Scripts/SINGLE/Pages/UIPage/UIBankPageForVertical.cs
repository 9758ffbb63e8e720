/*
 * Drives a bank screen whose pages exist twice, as an H copy and a V copy. Most updates write the
 * same value to both copies, and input callbacks mirror edits from one copy to the other.
 * OpenBankPage records how the page was opened, subscribes to three global events and sends a rule
 * request. handQueryDepositRuleEvent shows the roots and then either shows an announcement or asks
 * LobbyManager for page 1. Replies come back through handQueryBankEvent and fill the deposit,
 * withdraw, history, bonus or insert-bank pages. Submit handlers check the input, limit deposits
 * and withdrawals through timestamps stored in PlayerPrefs, call LobbyManager, and get their
 * results through InsertBankOrDepositOrWithdrawOrNameLengthEvent.
 */
using ClientProto;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The V root is shown when LoginManager.IsVerticalMode or the mustVertical flag is on, and the H
/// root is shown on every successful rule reply. Because handlers fill both copies, either root
/// shows current data. Validation reads only the H fields, so anything typed into the V fields has
/// to reach H through the mirror callbacks.
/// </summary>
public class UIBankPageForVertical : MonoBehaviour
{
    [SerializeField]
    Button m_BackButtonH;
    [SerializeField]
    Button m_BackButtonV;
    /// <summary>
    /// initBankTabButtonClick parses a tab's GameObject name as an index into both arrays and
    /// requests page 1 plus that index. Loops use the length of the H array to index the V array as
    /// well, so the V array must be at least as long. Index 2 is re-clicked after a deposit or
    /// withdraw succeeds and by the history refresh button.
    /// </summary>
    [SerializeField]
    Button[] m_BankTapArrayH;
    [SerializeField]
    Button[] m_BankTapArrayV;
    [SerializeField]
    GameObject m_InsertBankPageH;
    [SerializeField]
    GameObject m_InsertBankPageV;
    [SerializeField]
    GameObject mDepositBonusPageH;
    [SerializeField]
    GameObject mDepositBonusPageV;
    [SerializeField]
    GameObject m_DepositPageH;
    [SerializeField]
    GameObject m_DepositPageV;
    [SerializeField]
    GameObject m_WithdrawPageH;
    [SerializeField]
    GameObject m_WithdrawPageV;
    [SerializeField]
    GameObject m_HistoryPageH;
    [SerializeField]
    GameObject m_HistoryPageV;

    /// <summary>
    /// One numeric pad serves both the deposit amount and the withdraw amount. Its onInputOk
    /// callback is reassigned each time one of the amount buttons is pressed, so the value goes to
    /// whichever field opened the pad last.
    /// </summary>
    [SerializeField]
    UITakeCoinInputNumPage mInputNumPage;

    [SerializeField]
    GameObject m_AnnouncePageH;
    [SerializeField]
    GameObject m_AnnouncePageV;
    [SerializeField]
    Text m_AnnounceValueTextH;
    [SerializeField]
    Text m_AnnounceValueTextV;
    [SerializeField]
    Button m_AnnounceYesButtonH;
    [SerializeField]
    Button m_AnnounceYesButtonV;
    [SerializeField]
    Button m_AnnounceCloseButtonH;
    [SerializeField]
    Button m_AnnounceCloseButtonV;
    [SerializeField]
    ScrollRect m_AccounceScrollRectH;
    [SerializeField]
    ScrollRect m_AccounceScrollRectV;

    [SerializeField]
    GameObject m_BankRootH;
    [SerializeField]
    GameObject m_BankRootV;

    [SerializeField]
    Button m_DepositBonusBtnH;
    [SerializeField]
    Button m_DepositBonusBtnV;

    [SerializeField]
    Button m_DepositSubmitH;
    [SerializeField]
    Button m_DepositSubmitV;
    [SerializeField]
    Text m_DepositYourBankNameH;
    [SerializeField]
    Text m_DepositYourBankNameV;
    [SerializeField]
    Text m_DepositYourAccountNumberH;
    [SerializeField]
    Text m_DepositYourAccountNumberV;
    [SerializeField]
    Text m_DepositYourAccountNameH;
    [SerializeField]
    Text m_DepositYourAccountNameV;
    [SerializeField]
    Text m_DepositTransToBankNameH;
    [SerializeField]
    Text m_DepositTransToBankNameV;
    [SerializeField]
    Text m_DepositTransToAccountNumberH;
    [SerializeField]
    Text m_DepositTransToAccountNumberV;
    [SerializeField]
    Text m_DepositTransToAccountNameH;
    [SerializeField]
    Text m_DepositTransToAccountNameV;
    [SerializeField]
    SpringGUI.DatePicker mDepositDateH;
    [SerializeField]
    SpringGUI.DatePicker mDepositDateV;
    [SerializeField]
    Text m_DepositAmountH;
    [SerializeField]
    Text m_DepositAmountV;

    [SerializeField]
    Button m_InsertBankSubmitH;
    [SerializeField]
    Button m_InsertBankSubmitV;
    [SerializeField]
    UIDropDown m_InsertBankNameH;
    [SerializeField]
    UIDropDown m_InsertBankNameV;
    [SerializeField]
    InputField m_InsertAccountNumberH;
    [SerializeField]
    InputField m_InsertAccountNumberV;
    [SerializeField]
    InputField m_InsertAccountNameH;
    [SerializeField]
    InputField m_InsertAccountNameV;

    [SerializeField]
    Button m_WithdrawSubmitH;
    [SerializeField]
    Button m_WithdrawSubmitV;
    [SerializeField]
    Text m_WithdrawBankNameH;
    [SerializeField]
    Text m_WithdrawBankNameV;
    [SerializeField]
    Text m_WithdrawAccountNumberH;
    [SerializeField]
    Text m_WithdrawAccountNumberV;
    [SerializeField]
    Text m_WithdrawAccountNameH;
    [SerializeField]
    Text m_WithdrawAccountNameV;
    [SerializeField]
    Text m_WithdrawBalanceH;
    [SerializeField]
    Text m_WithdrawBalanceV;
    [SerializeField]
    InputField m_WithdrawPasswordH;
    [SerializeField]
    InputField m_WithdrawPasswordV;
    [SerializeField]
    Text m_WithdrawAmountH;
    [SerializeField]
    Text m_WithdrawAmountV;

    /// <summary>
    /// 保存请求提现回来的信息 用于提交时使用
    /// </summary>
    private SC_CMD_QUERY_BANK_WITHDRAW mQueryWithdrawCache;

    [SerializeField]
    GameObject m_HistoryItemTemplateH;
    [SerializeField]
    GameObject m_HistoryItemTemplateV;
    [SerializeField]
    GameObject m_HistoryItemContentH;
    [SerializeField]
    GameObject m_HistoryItemContentV;
    [SerializeField]
    Button m_HistoryRefreshBtnH;
    [SerializeField]
    Button m_HistoryRefreshBtnV;

    [SerializeField]
    Button m_BonusCloseH;
    [SerializeField]
    Button m_BonusCloseV;
    [SerializeField]
    GameObject m_BonusItemTemplateH;
    [SerializeField]
    GameObject m_BonusItemTemplateV;
    [SerializeField]
    GameObject m_BonusItemContentH;
    [SerializeField]
    GameObject m_BonusItemContentV;
    /// <summary>
    /// Set by OpenBankPage. When true, it forces UIWhirlScp on and makes the V root visible,
    /// whatever LoginManager.IsVerticalMode says.
    /// </summary>
    private bool _mustVertical;
    /// <summary>
    /// Set in OnEnable only when OnEnable itself unlocked portrait rotation. OnDisable checks it
    /// before putting back the landscape-only settings.
    /// </summary>
    private bool _havenChangeAutoRotate;

    /// <summary>
    /// Recorded by OpenBankPage. It hides tabs 1 and 2 and the withdraw submit buttons, and it
    /// gates the rotation changes in OnEnable and OnDisable.
    /// </summary>
    bool m_bIsFromGameIn = false;
    /// <summary>
    /// Passed unchanged, together with tbcode, to every RequestBankPage call in this class.
    /// </summary>
    bool isLobby = true;
    string tbcode = string.Empty;
    string mDepositValueCache = string.Empty;
    string mWithdrawValueCache = string.Empty;

    /// <summary>
    /// Number of seconds that must pass between two deposit submits, or between two withdraw
    /// submits. For example, with a stored time of 1000 s, a click at 1060 s gives 60, which is not
    /// greater than 60, so it is blocked; a click at 1061 s passes.
    /// </summary>
    long m_LIntervalsTime = 1*60;

    /// <summary>
    /// 当前支持的银行
    /// </summary>
    ClientProto.bankNameLengthInfo[] _bankNameAndLengthInfo;

    /// <summary>
    /// When the page comes from a game and both portrait autorotations are off, this turns on all
    /// four orientations plus AutoRotation so the page can turn upright. It notes the change for
    /// OnDisable. It also subscribes the back buttons and the tabs; OnDisable removes the same
    /// handlers, so repeated enable and disable cycles do not stack them.
    /// </summary>
    void OnEnable()
    {
        if (m_bIsFromGameIn)
        {
            if (!Screen.autorotateToPortrait && !Screen.autorotateToPortraitUpsideDown)
            {
                _havenChangeAutoRotate = true;
                Screen.orientation = ScreenOrientation.AutoRotation;
                Screen.autorotateToPortrait = true;
                Screen.autorotateToLandscapeLeft = true;
                Screen.autorotateToLandscapeRight = true;
                Screen.autorotateToPortraitUpsideDown = true;
            }
            
        }
        // Walks from the parent up to the scene root and logs each name through Debug.LogError.
        Transform tt = this.transform.parent;
        while (tt != null)
        {
            Debug.LogError("parent:" + tt.name);
            tt = tt.parent;
        }
        m_BackButtonH.onClick.AddListener(initBackButtonClick);
        m_BackButtonV.onClick.AddListener(initBackButtonClick);
        Debug.LogError("addClick");
        // Both H and V tabs go to the same handler, which works out the tab index from the clicked
        // object's name.
        for (int i = 0; i < m_BankTapArrayH.Length; i++)
        {
            EventTriggerListener.Get(m_BankTapArrayH[i].gameObject).onClick += initBankTabButtonClick;
            EventTriggerListener.Get(m_BankTapArrayV[i].gameObject).onClick += initBankTabButtonClick;
        }      
    }

    /// <summary>
    /// Undoes OnEnable. If this component unlocked rotation, only landscape left and right stay
    /// allowed, and the listeners OnEnable added are removed.
    /// </summary>
    void OnDisable()
    {
        //判断是否回复
        if (m_bIsFromGameIn && _havenChangeAutoRotate)
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortraitUpsideDown = false;
        }
        Debug.LogError("removeClick");
        m_BackButtonH.onClick.RemoveListener(initBackButtonClick);
        m_BackButtonV.onClick.RemoveListener(initBackButtonClick);
        for (int i = 0; i < m_BankTapArrayH.Length; i++)
        {
            EventTriggerListener.Get(m_BankTapArrayH[i].gameObject).onClick -= initBankTabButtonClick;
            EventTriggerListener.Get(m_BankTapArrayV[i].gameObject).onClick -= initBankTabButtonClick;
        }
        
    }

    /// <summary>
    /// Delegate.Remove finds the validator added in Start because delegates made from the same
    /// instance method on the same target compare equal. The three global events subscribed in
    /// OpenBankPage are removed only here.
    /// </summary>
    void OnDestroy()
    {
        InputField tInputField = m_InsertAccountNameH;
        tInputField.onValidateInput = (InputField.OnValidateInput)System.Delegate.Remove(tInputField.onValidateInput, new InputField.OnValidateInput(initNameValidateInput));
        tInputField = m_InsertAccountNameV;
        tInputField.onValidateInput = (InputField.OnValidateInput)System.Delegate.Remove(tInputField.onValidateInput, new InputField.OnValidateInput(initNameValidateInput));
        m_BackButtonH = null;
        m_BackButtonV = null;
        m_BankTapArrayH = null;
        m_BankTapArrayV = null;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.QueryBank, handQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.InsertBank, InsertBankOrDepositOrWithdrawOrNameLengthEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.QueryDepositRule, handQueryDepositRuleEvent);

    }

    /// <summary>
    /// These handlers stay for the component's whole lifetime and are not toggled on enable or
    /// disable. Each amount Text's parent holds the Button that opens the numeric pad.
    /// </summary>
    void Start()
    {
        m_HistoryRefreshBtnH.onClick.AddListener(HandleHistoryRefreshBtnDown);
        m_HistoryRefreshBtnV.onClick.AddListener(HandleHistoryRefreshBtnDown);
        m_DepositAmountH.transform.parent.GetComponent<Button>().onClick.AddListener(handleDepositAmountBtnDown);
        m_DepositAmountV.transform.parent.GetComponent<Button>().onClick.AddListener(handleDepositAmountBtnDown);
        m_WithdrawAmountH.transform.parent.GetComponent<Button>().onClick.AddListener(handleWithdrawAmountBtnDown);
        m_WithdrawAmountV.transform.parent.GetComponent<Button>().onClick.AddListener(handleWithdrawAmountBtnDown);
        m_DepositSubmitH.onClick.AddListener(handleDepositSubmitBtnDown);
        m_DepositSubmitV.onClick.AddListener(handleDepositSubmitBtnDown);
        m_InsertBankSubmitH.onClick.AddListener(handleInsertBankSubmitBtnDown);
        m_InsertBankSubmitV.onClick.AddListener(handleInsertBankSubmitBtnDown);
        m_WithdrawSubmitH.onClick.AddListener(handleWithdrawSubmitBtnDown);
        m_WithdrawSubmitV.onClick.AddListener(handleWithdrawSubmitBtnDown);
        // The numeric pad is initialised here, before any amount button can reassign its
        // onInputOk.
        mInputNumPage.Init();

        // Plain assignment replaces any earlier onValueChange, so each dropdown has exactly one
        // mirror handler.
        m_InsertBankNameH.onValueChange = OnValueChangeH;
        m_InsertBankNameV.onValueChange = OnValueChangeV;
        // Account number and password are mirrored on every keystroke, but the account name is
        // mirrored only when editing ends.
        m_InsertAccountNumberH.onValueChanged.AddListener(initAccValueChanged);
        m_InsertAccountNumberV.onValueChanged.AddListener(initAccValueChanged1);
        InputField tInputField = m_InsertAccountNameH;
        // Delegate.Combine keeps any validator already set. For a combined delegate that returns a
        // value, the last handler's return wins, so initNameValidateInput decides which character
        // is accepted.
        tInputField.onValidateInput = (InputField.OnValidateInput)System.Delegate.Combine(tInputField.onValidateInput, new InputField.OnValidateInput(initNameValidateInput));
        tInputField = m_InsertAccountNameV;
        tInputField.onValidateInput = (InputField.OnValidateInput)System.Delegate.Combine(tInputField.onValidateInput, new InputField.OnValidateInput(initNameValidateInput));
        m_InsertAccountNameH.onEndEdit.AddListener(initAccNameEndEdit);
        m_InsertAccountNameV.onEndEdit.AddListener(initAccNameEndEdit1);
        m_WithdrawPasswordH.onValueChanged.AddListener(initPSEValueChanged);
        m_WithdrawPasswordV.onValueChanged.AddListener(initPSEValueChanged1);

    }

    /// <summary>
    /// Entry point used when the bank opens. For Skin11, UIWhirlScp is switched off first, but the
    /// later assignment from IsVerticalMode, and the mustVertical override after it, decide its
    /// final state.
    /// </summary>
    public void OpenBankPage(bool bIsFromGameIn, bool isLobby = true, string tbcode = "", bool mustVertical = false)
    {
        if (LoginManager.IsSkin11)
        {
            GetComponent<UIWhirlScp>().enabled = false;
        }
        //记录来至游戏中
        m_bIsFromGameIn = bIsFromGameIn;
        this.isLobby = isLobby;
        this.tbcode = tbcode;

        // Opening from a game hides tabs 1 and 2, the Image on tab 1's parent and both withdraw
        // submit buttons. Nothing in this method shows them again when bIsFromGameIn is false.
        if (bIsFromGameIn)
        {
            m_BankTapArrayH[1].gameObject.SetActive(false);
            m_BankTapArrayV[1].gameObject.SetActive(false);
            m_BankTapArrayH[2].gameObject.SetActive(false);
            m_BankTapArrayV[2].gameObject.SetActive(false);

            m_BankTapArrayH[1].transform.parent.GetComponent<Image>().enabled = false;
            m_BankTapArrayV[1].transform.parent.GetComponent<Image>().enabled = false;

            m_WithdrawSubmitH.gameObject.SetActive(false);
            m_WithdrawSubmitV.gameObject.SetActive(false);
        }

        // AddEvent runs on every call to OpenBankPage, while RemoveEvent runs once, in OnDestroy.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.QueryBank, handQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.InsertBank, InsertBankOrDepositOrWithdrawOrNameLengthEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.QueryDepositRule, handQueryDepositRuleEvent);

        GetComponent<UIWhirlScp>().enabled = LoginManager.IsVerticalMode;
        _mustVertical = mustVertical;
        if (mustVertical)
        {
            GetComponent<UIWhirlScp>().enabled = true;
        }

        // Sends the rule request as JSON with cmd 98 and ruleType 0. The bank roots are switched
        // on by handQueryDepositRuleEvent when a successful bankRule arrives.
        CS_CMD_BANK_RULE tCS_CMD_BANK_RULE = new CS_CMD_BANK_RULE() { cmd = 98, body = new CS_CMD_BANK_RULE_body() { ruleType = 0 } };
        string tToken = UnityEngine.JsonUtility.ToJson(tCS_CMD_BANK_RULE);
        __GameNetManager.SendMsg(tToken, false);
    }

    /// <summary>
    /// 查询银行信息
    /// </summary>
    /// <param name="tagType">Tag type.</param>
    /// <param name="param1">Param1.</param>
    private void handQueryBankEvent(int tagType, System.Object param1)
    {
        // The waiting overlay is closed before any branch runs, including when none of the fields
        // is set.
        UIManager.CloseUI(UIManager.WaitingUI);
        // A direct cast, so a parameter of any other type throws InvalidCastException.
        QueryBankEventParam tEventParam = (QueryBankEventParam)param1;
        Debug.LogError("handQueryBankEvent" + (tEventParam.queryBonus != null) + ":" + (tEventParam.queryDeposit != null) + ":" + (tEventParam.queryWithdraw != null) + ":" + (tEventParam.queryStatus != null) + ":" + (tEventParam.queryBank != null));
        // Only the first non-null field is handled, in this order: bonus, deposit, withdraw,
        // status, bank list, name lengths. If a reply sets several fields, only the earliest one
        // in this order takes effect.
        if (tEventParam.queryBonus != null)
        {
            handleQueryBonus(tEventParam.queryBonus);
        }
        else if (tEventParam.queryDeposit != null)
        {
            handleQueryDeposit(tEventParam.queryDeposit);
        }
        else if (tEventParam.queryWithdraw != null)
        {
            handleQueryWithdraw(tEventParam.queryWithdraw);
        }
        else if (tEventParam.queryStatus != null)
        {
            handleQueryStatus(tEventParam.queryStatus);
        }
        else if (tEventParam.queryBank != null)
        {
            handleQueryBank(tEventParam.queryBank);
        }
        else if (tEventParam.queryNameLength != null)
        {
            handleQueryBankNameLength(tEventParam.queryNameLength);
        }
    }

    /// <summary>
    /// 银行信息
    /// </summary>
    /// <param name="tSC_CMD_QUERY_BANK">T SC_CMD_QUERY_BANK.</param>
    private void handleQueryBank(ClientProto.SC_CMD_QUERY_BANK tSC_CMD_QUERY_BANK)
    {
        // A failure shows the server's errmsg in a box and leaves the bank page open, unlike the
        // name-length failure, which closes it.
        if (false == tSC_CMD_QUERY_BANK.body.result)
        {
            UIManager.CloseUI(UIManager.WaitingUI);
            GameManager.tran(tSC_CMD_QUERY_BANK.body.errmsg, GameManager.MsgType.enType_Box, string.Empty);
        }
        else
        {
            // Only a reply that asks for it shows the insert-bank pages and requests the bank list
            // with required account-number lengths, which handleQueryBankNameLength handles.
            // Otherwise nothing changes here.
            if (tSC_CMD_QUERY_BANK.body.isShowInsertBank)
            {
                m_InsertBankPageH.gameObject.SetActive(true);
                m_InsertBankPageV.gameObject.SetActive(true);
                //查询银行卡命中长度
                LMMonoSingleton<LobbyManager>.GetInstance().RequestBankNameLength();
            }
        }
    }

    /// <summary>
    /// 处理银行名字 和 银行卡名字命中长度请求
    /// </summary>
    private void handleQueryBankNameLength(SC_CMD_QUERY_BANK_NAME_LENGTH tSC_CMD_QUERY_BANK_NAME_LENGTH)
    {
        // Any failure here, including a null bank list, closes the whole BankVerticalUI before the
        // message is shown.
        if (!tSC_CMD_QUERY_BANK_NAME_LENGTH.body.result)
        {
            UIManager.CloseUI(UIManager.BankVerticalUI);
            GameManager.tran(tSC_CMD_QUERY_BANK_NAME_LENGTH.body.errmsg, GameManager.MsgType.enType_Box, string.Empty);
        }
        else
        {
            UIManager.CloseUI(UIManager.WaitingUI);
            if (tSC_CMD_QUERY_BANK_NAME_LENGTH.body.bank == null)
            {
                UIManager.CloseUI(UIManager.BankVerticalUI);
                GameManager.tran("Something Error", GameManager.MsgType.enType_Box, string.Empty);
            }
            else
            {
                //更新银行命中长度情况
                _bankNameAndLengthInfo = tSC_CMD_QUERY_BANK_NAME_LENGTH.body.bank;

                //更新银行名称
                m_InsertBankNameH.clearValueList();
                // Both dropdowns are cleared before refilling, so a repeated reply replaces the
                // list instead of appending to it.
                m_InsertBankNameV.clearValueList();
                // Entries with an empty name are left out of the dropdowns but stay in
                // _bankNameAndLengthInfo, so dropdown positions and array indices can differ. The
                // submit handler therefore looks banks up by name, not by position.
                for (int i = 0; i < _bankNameAndLengthInfo.Length; i++)
                {
                    if (!string.IsNullOrEmpty(_bankNameAndLengthInfo[i].bankName))
                    {
                        m_InsertBankNameH.addValue(_bankNameAndLengthInfo[i].bankName);
                        m_InsertBankNameV.addValue(_bankNameAndLengthInfo[i].bankName);
                    }

                }
            }
        }
    }

    /// <summary>
    /// 请求 并打开存款页面
    /// </summary>
    /// <param name="tSC_CMD_QUERY_BANK_DEPOSIT">T SC_CMD_QUERY_BANK_DEPOSIT.</param>
    private void handleQueryDeposit(ClientProto.SC_CMD_QUERY_BANK_DEPOSIT tSC_CMD_QUERY_BANK_DEPOSIT)
    {
        // Resetting first puts the date back to today and empties the fields. If DateTime.Parse
        // below throws, the fields already set stay filled, the amount stays empty and the page
        // does not switch.
        ClearDepositInfo();
        m_DepositYourBankNameH.text = tSC_CMD_QUERY_BANK_DEPOSIT.body.yourBank.bankName;
        m_DepositYourBankNameV.text = tSC_CMD_QUERY_BANK_DEPOSIT.body.yourBank.bankName;
        m_DepositYourAccountNumberH.text = tSC_CMD_QUERY_BANK_DEPOSIT.body.yourBank.accNumber;
        m_DepositYourAccountNumberV.text = tSC_CMD_QUERY_BANK_DEPOSIT.body.yourBank.accNumber;
        m_DepositYourAccountNameH.text = tSC_CMD_QUERY_BANK_DEPOSIT.body.yourBank.accName;
        m_DepositYourAccountNameV.text = tSC_CMD_QUERY_BANK_DEPOSIT.body.yourBank.accName;
        m_DepositTransToBankNameH.text = tSC_CMD_QUERY_BANK_DEPOSIT.body.transToBan.bankName;
        m_DepositTransToBankNameV.text = tSC_CMD_QUERY_BANK_DEPOSIT.body.transToBan.bankName;
        m_DepositTransToAccountNumberH.text = tSC_CMD_QUERY_BANK_DEPOSIT.body.transToBan.accNumber;
        m_DepositTransToAccountNumberV.text = tSC_CMD_QUERY_BANK_DEPOSIT.body.transToBan.accNumber;
        m_DepositTransToAccountNameH.text = tSC_CMD_QUERY_BANK_DEPOSIT.body.transToBan.accName;
        m_DepositTransToAccountNameV.text = tSC_CMD_QUERY_BANK_DEPOSIT.body.transToBan.accName;
        // DateTime.Parse uses the current culture and throws FormatException on text it cannot
        // read.
        mDepositDateH.onDateSelected(DateTime.Parse(tSC_CMD_QUERY_BANK_DEPOSIT.body.date));
        mDepositDateV.onDateSelected(DateTime.Parse(tSC_CMD_QUERY_BANK_DEPOSIT.body.date));
        // The amount is shown without CoinFormat, unlike amounts chosen on the pad. caplitBalance
        // removes commas, so both forms parse the same way.
        m_DepositAmountH.text = tSC_CMD_QUERY_BANK_DEPOSIT.body.depositAmount.ToString();
        m_DepositAmountV.text = tSC_CMD_QUERY_BANK_DEPOSIT.body.depositAmount.ToString();

        // Shows only the deposit page. The insert-bank, bonus and announcement pages keep their
        // current state.
        m_WithdrawPageH.gameObject.SetActive(false);
        m_WithdrawPageV.gameObject.SetActive(false);
        m_DepositPageH.gameObject.SetActive(true);
        m_DepositPageV.gameObject.SetActive(true);
        m_HistoryPageH.gameObject.SetActive(false);
        m_HistoryPageV.gameObject.SetActive(false);
    }

    /// <summary>
    /// Blanks every deposit field in both copies and sets both date pickers to today.
    /// </summary>
    void ClearDepositInfo()
    {
        m_DepositYourBankNameH.text = string.Empty;
        m_DepositYourBankNameV.text = string.Empty;
        m_DepositYourAccountNumberH.text = string.Empty;
        m_DepositYourAccountNumberV.text = string.Empty;
        m_DepositYourAccountNameH.text = string.Empty;
        m_DepositYourAccountNameV.text = string.Empty;
        m_DepositTransToBankNameH.text = string.Empty;
        m_DepositTransToBankNameV.text = string.Empty;
        m_DepositTransToAccountNumberH.text = string.Empty;
        m_DepositTransToAccountNumberV.text = string.Empty;
        m_DepositTransToAccountNameH.text = string.Empty;
        m_DepositTransToAccountNameV.text = string.Empty;
        mDepositDateH.onDateSelected(System.DateTime.Today);
        mDepositDateV.onDateSelected(System.DateTime.Today);
        m_DepositAmountH.text = string.Empty;
        m_DepositAmountV.text = string.Empty;
    }

    /// <summary>
    /// 处理页面打开
    /// </summary>
    /// <param name="tagType">Tag type.</param>
    /// <param name="param1">Param1.</param>
    private void InsertBankOrDepositOrWithdrawOrNameLengthEvent(int tagType, System.Object param1)
    {
        UIManager.CloseUI(UIManager.WaitingUI);
        // A direct cast like the one in handQueryBankEvent. Only one of insertBank, deposit or
        // withdraw is handled, in that order.
        BankResultEventParam tEventParam = (BankResultEventParam)param1;
        string tAlterStr = string.Empty;

        Debug.LogError("insertBack:" + tEventParam.insertBank + ":" + tEventParam.deposit + ":" + tEventParam.withdraw);
        // True only after a successful insert. It selects the callback that closes the insert
        // pages and reloads page 1.
        bool isHidestand = false;
        if (tEventParam.insertBank != null)
        {
            Debug.LogError("inserBansk:" + tEventParam.insertBank.body.result);
            if (tEventParam.insertBank.body.result)
            {
                isHidestand = true;
                //存储银行信息成功
                tAlterStr = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_INSERT_BANK_OK);
            }
            else
            {
                tAlterStr = string.Empty;
                GameManager.tran(tEventParam.insertBank.body.errmsg, GameManager.MsgType.enType_Box, string.Empty);
            }
        }
        else if (tEventParam.deposit != null)
        {
            if (tEventParam.deposit.body.result)
            {
                //存钱成功
                tAlterStr = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_DOING_DEPOSIT_OK);
                // After a successful deposit, both index-2 tabs are clicked, and each click sends
                // its own RequestBankPage.
                initBankTabButtonClick(m_BankTapArrayH[2].gameObject);
                initBankTabButtonClick(m_BankTapArrayV[2].gameObject);
            }
            else
            {
                tAlterStr = string.Empty;
                GameManager.tran(tEventParam.deposit.body.errmsg, GameManager.MsgType.enType_Box, string.Empty);
            }
        }
        else if (tEventParam.withdraw != null)
        {
            if (tEventParam.withdraw.body.result)
            {
                //取钱成功
                tAlterStr = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_DOING_WITHDRAW_OK);
                initBankTabButtonClick(m_BankTapArrayH[2].gameObject);
                initBankTabButtonClick(m_BankTapArrayV[2].gameObject);
            }
            else
            {
                tAlterStr = string.Empty;
                GameManager.tran(tEventParam.withdraw.body.errmsg, GameManager.MsgType.enType_Box, string.Empty);
            }
        }

        // Only success branches fill tAlterStr. A failure has already shown errmsg through
        // GameManager.tran, so no second box appears.
        if (!string.IsNullOrEmpty(tAlterStr))
        {
            //打开提示界面
            GameObject tMsgTipsPage = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
            if (tMsgTipsPage != null)
            {
                UIMessageBoxPage tMessageBoxPage = tMsgTipsPage.GetComponent<UIMessageBoxPage>();
                if (tMessageBoxPage != null)
                {
                    // A successful insert goes to inserBanskcallBack; a successful deposit or
                    // withdraw only closes the box.
                    if (isHidestand)
                    {
                        tMessageBoxPage.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE), tAlterStr, inserBanskcallBack);
                    }
                    else
                    {
                        tMessageBoxPage.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE), tAlterStr, depostSuccessCallBack);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs when the insert-success box is confirmed. It hides both insert pages, closes the box
    /// and requests page 1 so the bank data reloads with the new account.
    /// </summary>
    void inserBanskcallBack(MessageButtonType tMsgBoxButtonClickType)
    {
        Debug.LogError("inserBanskcallBack:");
        m_InsertBankPageH.gameObject.SetActive(false);
        m_InsertBankPageV.gameObject.SetActive(false);
        UIManager.CloseUI(UIManager.GetMessageBoxUI());
        LMMonoSingleton<LobbyManager>.GetInstance().RequestBankPage(1, isLobby, tbcode);
    }

    void depostSuccessCallBack(MessageButtonType tMsgBoxButtonClickType)
    {
        UIManager.CloseUI(UIManager.GetMessageBoxUI());
    }

    /// <summary>
    /// Static because it touches no instance state; it closes the wait box opened by
    /// initCheckButtonTime.
    /// </summary>
    static void OnWaitMessageBoxClosed(MessageButtonType tMsgBoxButtonClickType)
    {
        UIManager.CloseUI(UIManager.GetMessageBoxUI());
    }

    /// <summary>
    /// 请求并打开提现页面
    /// </summary>
    /// <param name="tSC_CMD_QUERY_BANK_WITHDRAW">T SC_CMD_QUERY_BANK_WITHDRAW.</param>
    private void handleQueryWithdraw(ClientProto.SC_CMD_QUERY_BANK_WITHDRAW tSC_CMD_QUERY_BANK_WITHDRAW)
    {
        // The reply is cached after the fields are cleared. handleWithdrawSubmitBtnDown compares
        // the requested amount with this cached balance, not with the text shown on screen.
        initWithdrawInfo();
        mQueryWithdrawCache = tSC_CMD_QUERY_BANK_WITHDRAW;

        m_WithdrawBankNameH.text = tSC_CMD_QUERY_BANK_WITHDRAW.body.bank.bankName;
        m_WithdrawBankNameV.text = tSC_CMD_QUERY_BANK_WITHDRAW.body.bank.bankName;
        m_WithdrawAccountNumberH.text = tSC_CMD_QUERY_BANK_WITHDRAW.body.bank.accNumber;
        m_WithdrawAccountNumberV.text = tSC_CMD_QUERY_BANK_WITHDRAW.body.bank.accNumber;
        m_WithdrawAccountNameH.text = tSC_CMD_QUERY_BANK_WITHDRAW.body.bank.accName;
        m_WithdrawAccountNameV.text = tSC_CMD_QUERY_BANK_WITHDRAW.body.bank.accName;
        // The balance is formatted with CoinFormat for display; the raw value stays in the cache.
        m_WithdrawBalanceH.text = NumberFormat.CoinFormat(tSC_CMD_QUERY_BANK_WITHDRAW.body.balance);
        m_WithdrawBalanceV.text = NumberFormat.CoinFormat(tSC_CMD_QUERY_BANK_WITHDRAW.body.balance);
        m_WithdrawPasswordH.text = string.Empty;
        m_WithdrawPasswordV.text = string.Empty;
        m_WithdrawAmountH.text = string.Empty;
        m_WithdrawAmountV.text = string.Empty;

        // Shows only the withdraw page and hides deposit and history.
        m_WithdrawPageH.gameObject.SetActive(true);
        m_WithdrawPageV.gameObject.SetActive(true);
        m_DepositPageH.gameObject.SetActive(false);
        m_DepositPageV.gameObject.SetActive(false);
        m_HistoryPageH.gameObject.SetActive(false);
        m_HistoryPageV.gameObject.SetActive(false);
    }

    /// <summary>
    /// Blanks every withdraw field in both copies, password and amount included.
    /// </summary>
    void initWithdrawInfo()
    {
        m_WithdrawBankNameH.text = string.Empty;
        m_WithdrawBankNameV.text = string.Empty;
        m_WithdrawAccountNumberH.text = string.Empty;
        m_WithdrawAccountNumberV.text = string.Empty;
        m_WithdrawAccountNameH.text = string.Empty;
        m_WithdrawAccountNameV.text = string.Empty;
        m_WithdrawBalanceH.text = string.Empty;
        m_WithdrawBalanceV.text = string.Empty;
        m_WithdrawPasswordH.text = string.Empty;
        m_WithdrawPasswordV.text = string.Empty;
        m_WithdrawAmountH.text = string.Empty;
        m_WithdrawAmountV.text = string.Empty;
    }

    /// <summary>
    /// 请求和 刷新状态信息 打开查询页面
    /// </summary>
    /// <param name="tSC_CMD_QUERY_BANK_STATUS">T SC_CMD_QUERY_BANK_STATUS.</param>
    private void handleQueryStatus(ClientProto.SC_CMD_QUERY_BANK_STATUS tSC_CMD_QUERY_BANK_STATUS)
    {
        // Old rows are removed before new ones are built. Destroy takes effect at the end of the
        // frame.
        initHistoryItemContent();

        GameObject item = null;
        // Each transaction gets one H row and one V row, so both containers always gain the same
        // number of children.
        for (int i = 0; i < tSC_CMD_QUERY_BANK_STATUS.body.trans.Length; i++)
        {
            item = Instantiate(m_HistoryItemTemplateH);
            item.SetActive(true);
            item.transform.SetParent(m_HistoryItemContentH.transform);
            // SetParent keeps the world position by default, so scale and local position are reset
            // right after it.
            item.transform.localScale = new Vector3(1, 1, 1);
            item.transform.localPosition = Vector3.zero;
            // The template must have children named time, depositWithdraw, amount and status. Find
            // returns null for a missing name, and the GetComponent call then throws.
            item.transform.Find("time").GetComponent<Text>().text = tSC_CMD_QUERY_BANK_STATUS.body.trans[i].time;
            item.transform.Find("depositWithdraw").GetComponent<Text>().text = tSC_CMD_QUERY_BANK_STATUS.body.trans[i].ket;
            item.transform.Find("amount").GetComponent<Text>().text = tSC_CMD_QUERY_BANK_STATUS.body.trans[i].nominal;
            item.transform.Find("status").GetComponent<Text>().text = tSC_CMD_QUERY_BANK_STATUS.body.trans[i].status;


            item = Instantiate(m_HistoryItemTemplateV);
            item.SetActive(true);
            item.transform.SetParent(m_HistoryItemContentV.transform);
            // V rows are shrunk to 0.65 and their rotation is zeroed; H rows keep a scale of 1.
            item.transform.localScale = new Vector3(0.65f, 0.65f, 1);
            item.transform.localPosition = Vector3.zero;
            item.transform.localRotation = Quaternion.Euler(Vector3.zero);
            item.transform.Find("time").GetComponent<Text>().text = tSC_CMD_QUERY_BANK_STATUS.body.trans[i].time;
            item.transform.Find("depositWithdraw").GetComponent<Text>().text = tSC_CMD_QUERY_BANK_STATUS.body.trans[i].ket;
            item.transform.Find("amount").GetComponent<Text>().text = tSC_CMD_QUERY_BANK_STATUS.body.trans[i].nominal;
            item.transform.Find("status").GetComponent<Text>().text = tSC_CMD_QUERY_BANK_STATUS.body.trans[i].status;
        }

        // Shows only the history page once it is filled, even when trans is empty.
        m_WithdrawPageH.gameObject.SetActive(false);
        m_WithdrawPageV.gameObject.SetActive(false);
        m_DepositPageH.gameObject.SetActive(false);
        m_DepositPageV.gameObject.SetActive(false);
        m_HistoryPageH.gameObject.SetActive(true);
        m_HistoryPageV.gameObject.SetActive(true);
    }

    /// <summary>
    /// 刷新存款奖励列表
    /// </summary>
    /// <param name="tSC_CMD_QUERY_BANK_BONUS">T SC_CMD_QUERY_BANK_BONUS.</param>
    private void handleQueryBonus(ClientProto.SC_CMD_QUERY_BANK_BONUS tSC_CMD_QUERY_BANK_BONUS)
    {
        // Rebuilds the bonus rows in both copies. Unlike the other query handlers, this one does
        // not switch pages.
        initBonusItemContent();

        GameObject item = null;
        for (int i = 0; i < tSC_CMD_QUERY_BANK_BONUS.body.bonus.Length; i++)
        {
            item = Instantiate(m_BonusItemTemplateH);
            item.SetActive(true);
            item.transform.SetParent(m_BonusItemContentH.transform);
            item.transform.localScale = new Vector3(1, 1, 1);
            item.transform.localPosition = Vector3.zero;
            // Bonus templates need children named date, amount and bonus; amount and bonus are
            // numbers, shown with ToString.
            item.transform.Find("date").GetComponent<Text>().text = tSC_CMD_QUERY_BANK_BONUS.body.bonus[i].time;
            item.transform.Find("amount").GetComponent<Text>().text = tSC_CMD_QUERY_BANK_BONUS.body.bonus[i].amount.ToString();
            item.transform.Find("bonus").GetComponent<Text>().text = tSC_CMD_QUERY_BANK_BONUS.body.bonus[i].bonus.ToString();

            item = Instantiate(m_BonusItemTemplateV);
            item.SetActive(true);
            item.transform.SetParent(m_BonusItemContentV.transform);
            item.transform.localScale = new Vector3(1, 1, 1);
            item.transform.localPosition = Vector3.zero;
            item.transform.Find("date").GetComponent<Text>().text = tSC_CMD_QUERY_BANK_BONUS.body.bonus[i].time;
            item.transform.Find("amount").GetComponent<Text>().text = tSC_CMD_QUERY_BANK_BONUS.body.bonus[i].amount.ToString();
            item.transform.Find("bonus").GetComponent<Text>().text = tSC_CMD_QUERY_BANK_BONUS.body.bonus[i].bonus.ToString();
        }
    }

    /// <summary>
    /// Counts down from the H container's child count and destroys the same index in both
    /// containers. This relies on both holding the same number of children, which handleQueryStatus
    /// keeps by adding rows in pairs.
    /// </summary>
    void initHistoryItemContent()
    {
        for (int i = m_HistoryItemContentH.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(m_HistoryItemContentH.transform.GetChild(i).gameObject);
            GameObject.Destroy(m_HistoryItemContentV.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Same paired removal as initHistoryItemContent, for the bonus containers.
    /// </summary>
    void initBonusItemContent()
    {
        for (int i = m_BonusItemContentH.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(m_BonusItemContentH.transform.GetChild(i).gameObject);
            GameObject.Destroy(m_BonusItemContentV.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 存款规则返回
    /// </summary>
    /// <param name="tagType">Tag type.</param>
    /// <param name="param1">Param1.</param>
    private void handQueryDepositRuleEvent(int tagType, System.Object param1)
    {
        // A direct cast; a null bankRule or body would throw at the result check.
        BankRuleEventParam tEventParam = (BankRuleEventParam)param1;
        if (tEventParam.bankRule.body.result)
        {
            // On success the H root is always shown, while the V root follows _mustVertical or
            // LoginManager.IsVerticalMode.
            m_BankRootH.SetActive(true);
            if (_mustVertical)
            {
                m_BankRootV.SetActive(_mustVertical);
            }
            else
            {
                m_BankRootV.SetActive(LoginManager.IsVerticalMode);
            }

            // With no rule text, page 1 is requested at once. Otherwise the announcement is shown,
            // and closing it requests page 1.
            if (string.IsNullOrEmpty(tEventParam.bankRule.body.content))
            {
                LMMonoSingleton<LobbyManager>.GetInstance().RequestBankPage(1, isLobby, tbcode);
            }
            else
            {
                OpenAnnouncePageShow(tEventParam.bankRule.body.content);
            }
        }
        else
        {
            // On failure only the message is shown; the roots keep their earlier state.
            GameManager.tran(tEventParam.bankRule.body.errmsg, GameManager.MsgType.enType_Box, string.Empty);
        }
    }

    /// <summary>
    /// 存款规则页面
    /// </summary>
    /// <param name="depositText">Deposit text.</param>
    private void OpenAnnouncePageShow(string depositText)
    { 
            // Listeners are added on every show. initCloseAnnouncePageButtonClick removes them
            // all, so each show and close cycle leaves none behind.
            m_AnnouncePageH.SetActive(true);
            m_AnnouncePageV.SetActive(true);

            m_AnnounceValueTextH.text = depositText;
            m_AnnounceValueTextV.text = depositText;

            m_AnnounceYesButtonH.onClick.AddListener(initCloseAnnouncePageButtonClickH);
            m_AnnounceYesButtonV.onClick.AddListener(initCloseAnnouncePageButtonClickV);
            m_AnnounceCloseButtonH.onClick.AddListener(initCloseAnnouncePageButtonClickH);
            m_AnnounceCloseButtonV.onClick.AddListener(initCloseAnnouncePageButtonClickV);
            // Each ScrollRect copies its position to the other, so both copies of the text scroll
            // together.
            m_AccounceScrollRectH.onValueChanged.AddListener(initTextScrollRectValueChangedH);
            m_AccounceScrollRectV.onValueChanged.AddListener(initTextScrollRectValueChangedV);
    }
    
    /// <summary>
    /// Copies the H dropdown choice into the V label. The submit reads H's mCurText, so
    /// OnValueChangeV is what carries a V choice over.
    /// </summary>
    void OnValueChangeH(string tValue)
    {
        m_InsertBankNameV.mCurText.text = tValue;
    }

    void OnValueChangeV(string tValue)
    {
        m_InsertBankNameH.mCurText.text = tValue;
    }

    /// <summary>
    /// Both close variants pass true, so closing the announcement from either copy requests page 1.
    /// </summary>
    void initCloseAnnouncePageButtonClickH()
    {
        initCloseAnnouncePageButtonClick(true);
    }

    void initCloseAnnouncePageButtonClickV()
    {
        initCloseAnnouncePageButtonClick(true);
    }

    /// <summary>
    /// RemoveAllListeners clears only listeners added by code, not ones set in the Inspector. The
    /// announcement buttons should get no other code listeners that need to survive a close.
    /// </summary>
    void initCloseAnnouncePageButtonClick(bool shotUpdate)
    {
        m_AnnouncePageH.SetActive(false);
        m_AnnouncePageV.SetActive(false);
        m_AnnounceValueTextH.text = string.Empty;
        m_AnnounceValueTextV.text = string.Empty;
        m_AnnounceYesButtonH.onClick.RemoveAllListeners();
        m_AnnounceYesButtonV.onClick.RemoveAllListeners();
        m_AnnounceCloseButtonH.onClick.RemoveAllListeners();
        m_AnnounceCloseButtonV.onClick.RemoveAllListeners();
        m_AccounceScrollRectH.onValueChanged.RemoveAllListeners();
        m_AccounceScrollRectV.onValueChanged.RemoveAllListeners();
        if(shotUpdate)
        {
             LMMonoSingleton<LobbyManager>.GetInstance().RequestBankPage(1, isLobby, tbcode); 
        }
    }

    /// <summary>
    /// Copies the normalized scroll position from H to V.
    /// </summary>
    void initTextScrollRectValueChangedH(Vector2 tV2)
    {
        m_AccounceScrollRectV.normalizedPosition = tV2;
    }

    void initTextScrollRectValueChangedV(Vector2 tV2)
    {
       m_AccounceScrollRectH.normalizedPosition = tV2;
    }

    /// <summary>
    /// The signature matches the EventTriggerListener click delegate; eventData is unused and may
    /// be null for direct calls. The button's name must parse as an integer, or int.Parse throws.
    /// Example: a button named 0 requests page 1, and one named 2 requests page 3.
    /// </summary>
    void initBankTabButtonClick(GameObject tbutton, UnityEngine.EventSystems.PointerEventData eventData = null)
    {
        int tIndex = int.Parse(tbutton.name);
        Transform tParent = m_BankTapArrayH[tIndex].transform.parent;
        // Resets every sibling tab under the H parent: its Image child is hidden and its Text is
        // set to black. .gameObject is read on each Find result, so every child needs children
        // named Image and Text.
        for (int i = 0; i < tParent.childCount; i++)
        {
            GameObject tImageRoot = tParent.GetChild(i).Find("Image").gameObject;
            if (tImageRoot != null)
            {
                tImageRoot.SetActive(false);
            }
            GameObject tTextRoot = tParent.GetChild(i).Find("Text").gameObject;
            if (tTextRoot != null)
            {
                Text tt = tTextRoot.GetComponent<Text>();
                if (tt != null)
                {
                    tt.color = Color.black;
                }
            }
        }
        tParent = m_BankTapArrayV[tIndex].transform.parent;
        for (int i = 0; i < tParent.childCount; i++)
        {
            GameObject tImageRoot = tParent.GetChild(i).Find("Image").gameObject;
            if (tImageRoot != null)
            {
                tImageRoot.SetActive(false);
            }
            GameObject tTextRoot = tParent.GetChild(i).Find("Text").gameObject;
            if (tTextRoot != null)
            {
                Text tt = tTextRoot.GetComponent<Text>();
                if (tt != null)
                {
                    tt.color = Color.black;
                }
            }
        }
        // Highlights the tab at the same index in both arrays, whichever copy was clicked.
        GameObject tImage = m_BankTapArrayH[tIndex].transform.Find("Image").gameObject;
        if (tImage != null)
        {
            tImage.SetActive(true);
        }
        GameObject tImage1 = m_BankTapArrayV[tIndex].transform.Find("Image").gameObject;
        if (tImage1 != null)
        {
            tImage1.SetActive(true);
        }

        // Only the clicked button's text turns white. Callers that click both the H and V tabs
        // whiten both copies, but they also send two page requests.
        GameObject ttText = tbutton.transform.Find("Text").gameObject;
        if (ttText != null)
        {
            Text tt = ttText.GetComponent<Text>();
            if (tt != null)
            {
                tt.color = Color.white;
            }
        }

        LMMonoSingleton<LobbyManager>.GetInstance().RequestBankPage(1 + tIndex, isLobby, tbcode);
    }

    /// <summary>
    /// Returns the date as yyyy-MM-dd only when it both parses and contains a run shaped like one
    /// or two digits, slash, one or two digits, slash, four digits; otherwise it returns null. The
    /// regex is not anchored, so extra text around that run is allowed. Its input comes from
    /// ToShortDateString, so in a culture whose short date has another shape, null goes to
    /// RequestDeposit.
    /// </summary>
    public string handleDepositDate(string dateStr)
    {
        string matchStr = "(\\d{1,2})/(\\d{1,2})/(\\d{4})";
        DateTime tDate;
        if (DateTime.TryParse(dateStr, out tDate))
        {
            Regex tr = new Regex(matchStr);
            if (tr.IsMatch(dateStr))
            {
                return tDate.ToString("yyyy-MM-dd");
            }
            else
              return null;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// False for null, empty or whitespace-only text; any other text is true.
    /// </summary>
    bool checkInputStringNotNull(string tStr)
    {
        if (tStr == null)
        {
            return false;
        }
        if (tStr.Trim().Length < 1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Trims the text, removes commas and parses a long. Example: "1,250" gives 1250, and "-5"
    /// gives -5, which the submit handlers reject because it is below zero. A null argument would
    /// throw, so callers check for empty text first.
    /// </summary>
    long caplitBalance(string tStr)
    {
        string tValue = tStr.Trim().Replace(",", string.Empty);
        long tResult = -1;
        if (long.TryParse(tValue, out tResult))
        {
            return tResult;
        }
        return tResult;
    }

    /// <summary>
    /// Requires an exact length, neither shorter nor longer. For example, with a required length of
    /// 10, a 9-digit number fails.
    /// </summary>
    bool checkAccNumberHitLen(string tAccNumber, int tHitLen)
    {
        if (tAccNumber.Length == tHitLen)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// One or more ASCII digits and nothing else; an empty string fails.
    /// </summary>
    bool checkInputStringCharacterIsNumber(string tStr)
    {
        string matchStr = "^[0-9]+$";
        Regex tr = new Regex(matchStr);
        return tr.IsMatch(tStr);
    }

    /// <summary>
    /// Both letter runs may be empty, so any mix of ASCII letters and whitespace matches, including
    /// leading or repeated spaces and the empty string. Empty or blank names are caught earlier by
    /// checkInputStringNotNull.
    /// </summary>
    bool checkInputStringIsLetterAndWhiteSpace(string tStr)
    {
        string matchStr = "^[a-zA-Z]*(\\s[a-zA-Z]*)*$";
        Regex tr = new Regex(matchStr);
        return tr.IsMatch(tStr);
    }

    /// <summary>
    /// Returning '\0' makes the InputField drop the typed character, so only ASCII letters and a
    /// plain space can be entered in the account-name fields.
    /// </summary>
    char initNameValidateInput(string text, int charIndex, char addedChar)
    {
        if (('a' <= addedChar && addedChar <= 'z') || ('A' <= addedChar && addedChar <= 'Z') || addedChar == ' ')
        {
            return addedChar;
        }
        return '\0';
    }

    /// <summary>
    /// 两次点击间隔检查
    /// </summary>
    bool initCheckButtonTime(string tKey)
    {
        // A stored value that is not numeric makes long.Parse throw. A missing key counts as 0
        // seconds, which lets the first click through.
        long tLastSeconds = long.Parse(PlayerPrefs.GetString(tKey, "0"));
        // The epoch is built with DateTime.Now.Kind, the same as when the time is stored, so
        // stored and current seconds are measured on the same local scale.
        DateTime tLastTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind).AddSeconds(tLastSeconds);
        // On success the current time is stored before any input checks run. Because the callers
        // validate afterwards, a submit that then fails validation still starts a new one-minute
        // interval.
        if (Convert.ToInt64((DateTime.Now - tLastTime).TotalSeconds) > m_LIntervalsTime)
        {
            DateTime tStartTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind);
            long tNowSeconds = Convert.ToInt64((DateTime.Now - tStartTime).TotalSeconds);
            PlayerPrefs.SetString(tKey, tNowSeconds.ToString());
            return true;
        }

        // A blocked click shows a wait box that OnWaitMessageBoxClosed dismisses, and returns
        // false so the caller stops.
        string tTips = "The interval between two clicks of the button is one minute.";
        GameObject tMsgBoxPage = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
        if (tMsgBoxPage != null)
        {
            UIMessageBoxPage tMessageBoxPage = tMsgBoxPage.GetComponent<UIMessageBoxPage>();
            tMessageBoxPage.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, "Please wait", tTips, OnWaitMessageBoxClosed);
        }
        return false;
    }

    /// <summary>
    /// Points the shared pad at the deposit fields, clears it and shows it.
    /// </summary>
    void handleDepositAmountBtnDown()
    {
        mInputNumPage.onInputOk = onDepositAmountInputOk;
        mInputNumPage.Clear();
        mInputNumPage.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the chosen value with CoinFormat in both copies; caplitBalance removes the commas
    /// again when the form is submitted.
    /// </summary>
    void onDepositAmountInputOk(long tvalue)
    {
        m_DepositAmountH.text = NumberFormat.CoinFormat(tvalue);
        m_DepositAmountV.text = NumberFormat.CoinFormat(tvalue);
    }

    void handleDepositSubmitBtnDown()
    {
        // The deposit and withdraw limits use different PlayerPrefs keys, so each action has its
        // own one-minute interval.
        if (!initCheckButtonTime("TIME_CLICL_DEPOSIT"))
        {
            return;
        }
        string tErrTip = null;
        // Checks the H amount only; the pad callback writes the same text to both copies.
        if (!checkInputStringNotNull(m_DepositAmountH.text))
        {
            tErrTip = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_DEPOSIT_DEPOSITAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_NOT_NULL);
        }
        else if(caplitBalance(m_DepositAmountH.text)<0)
        {
            tErrTip = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_DEPOSIT_DEPOSITAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_MUST_NUMBER);
        }
        if (tErrTip == null)
        {
            // Takes the date from the picker in the visible copy, V when the V root is active and
            // H otherwise, and converts it through handleDepositDate.
            LMMonoSingleton<LobbyManager>.GetInstance().RequestDeposit(caplitBalance(m_DepositAmountH.text), handleDepositDate((m_BankRootV.activeSelf ? mDepositDateV : mDepositDateH).GetDateTime().ToShortDateString()));
        }
        else
        {
            // Errors appear in the short tips page instead of a message box that needs confirming.
            GameObject tMsgTipsPage = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (tMsgTipsPage != null)
            {
                UITipsPage tTipsPage = tMsgTipsPage.GetComponent<UITipsPage>();
                if (tTipsPage != null)
                {
                    tTipsPage.OpenTipsPage(tErrTip, 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// Unlike deposit and withdraw, adding a bank has no click limit. Checks run in this order:
    /// name present, name letters and spaces, number present, number all digits, then the bank's
    /// required length.
    /// </summary>
    void handleInsertBankSubmitBtnDown()
    {
        string tErrTip = null;

        if (!checkInputStringNotNull(m_InsertAccountNameH.text))
        {
            tErrTip = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_NEW_ACCOUNT_NAME) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_NOT_NULL);
        }
        else if (!checkInputStringIsLetterAndWhiteSpace(m_InsertAccountNameH.text))
        {
            tErrTip = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_NEW_ACCOUNT_NAME) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_MUST_CHARACTER);
        }
        else if (!checkInputStringNotNull(m_InsertAccountNumberH.text))
        {
            tErrTip = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_NEW_ACCOUNT_NUMBER) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_NOT_NULL);
        }
        else if (!checkInputStringCharacterIsNumber(m_InsertAccountNumberH.text))
        {
            tErrTip = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_NEW_ACCOUNT_NUMBER) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_MUST_NUMBER);
        }
        else
        {
            //命中长度规则区分了银行名字 所以一定传递银行名字
            string tBankName = m_InsertBankNameH.mCurText.text;

            //如果银行名字为空的话 忽略命中长度
            if (string.IsNullOrEmpty(tBankName))
            {
                // An empty bank choice returns without a tip and without a request.
                return;
            }

            int tIndex = -1;
            for (int i = 0; i < _bankNameAndLengthInfo.Length; i++)
            {

                // CompareTo does a culture-sensitive comparison, and a zero result means the
                // chosen name matches this entry.
                if (_bankNameAndLengthInfo[i].bankName.CompareTo(tBankName) == 0)
                {
                    tIndex = i;
                    break;
                }
            }
            //未查询到银行信息
            if (tIndex == -1)
            {
                // A bank name not in the last received list also returns without a message.
                return;
            }

            // The required length comes from the matching entry. The message's {BANKNAME} and
            // {LENGTH} placeholders are filled with the chosen name and this number, for example
            // 10.
            int tHitLen = _bankNameAndLengthInfo[tIndex].accNumberLength;

            //判断银行卡长度
            if (!checkAccNumberHitLen(m_InsertAccountNumberH.text, tHitLen))
            {
                //银行卡不满足命中长度
                tErrTip = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_INSERT_BANK_ACCNUMBER_LENGTH);
                tErrTip = tErrTip.Replace("{BANKNAME}", tBankName);
                tErrTip = tErrTip.Replace("{LENGTH}", tHitLen.ToString());
            }
        }

        if (tErrTip == null)
        {
            // The account number is trimmed but the account name is sent as typed. The bank name
            // is read from the H label, which the dropdown mirrors keep in step.
            bankInfo tBankInfo = new bankInfo();
            tBankInfo.bankName = m_InsertBankNameH.mCurText.text;
            tBankInfo.accNumber = m_InsertAccountNumberH.text.Trim();
            tBankInfo.accName = m_InsertAccountNameH.text;
            LMMonoSingleton<LobbyManager>.GetInstance().RequestInsertBank(tBankInfo);
        }
        else
        {
            GameObject tMsgTipsPage = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (tMsgTipsPage != null)
            {
                UITipsPage tTipsPage = tMsgTipsPage.GetComponent<UITipsPage>();
                if (tTipsPage != null)
                {
                    tTipsPage.OpenTipsPage(tErrTip, 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// Same pattern as deposit, but it also checks the amount against the balance cached by
    /// handleQueryWithdraw, so that reply must have arrived before the submit button is used.
    /// </summary>
    void handleWithdrawSubmitBtnDown()
    {
        if (!initCheckButtonTime("TIME_CLICL_WITHDRAW"))
        {
            return;
        }
        string tErrTip = null;

        // Uses the H amount text, which the pad callback keeps equal to the V copy.
        if (!checkInputStringNotNull(m_WithdrawAmountH.text))
        {
            tErrTip = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_NOT_NULL);
        }
        else if (caplitBalance(m_WithdrawAmountH.text) < 0)
        {
            tErrTip = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_MUST_NUMBER);
        }

        if (tErrTip == null)
        {
            long tAmount = caplitBalance(m_WithdrawAmountH.text);
            // Example: with a cached balance of 500, an amount of 600 shows the amount > balance
            // tip, while 500 is sent.
            if (tAmount > mQueryWithdrawCache.body.balance)
            {
                tErrTip = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + " > " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_BALANCE);
            }
            else
            {
                LMMonoSingleton<LobbyManager>.GetInstance().RequestWithdraw(tAmount);
            }
        }

        if (tErrTip != null)
        {
            GameObject tMsgTipsPage = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (tMsgTipsPage != null)
            {
                UITipsPage tTipsPage = tMsgTipsPage.GetComponent<UITipsPage>();
                if (tTipsPage != null)
                {
                    tTipsPage.OpenTipsPage(tErrTip, 1.0f);
                }
            }
        }
    }

    /// <summary>
    /// Points the shared pad at the withdraw fields, clears it and shows it.
    /// </summary>
    void handleWithdrawAmountBtnDown()
    {
        mInputNumPage.onInputOk = onWithdrawAmountInputOk;
        mInputNumPage.Clear();
        mInputNumPage.gameObject.SetActive(true);
    }

    /// <summary>
    /// Writes the CoinFormat text to both copies; caplitBalance removes the commas on submit.
    /// </summary>
    void onWithdrawAmountInputOk(long tvalue)
    {
        m_WithdrawAmountH.text = NumberFormat.CoinFormat(tvalue);
        m_WithdrawAmountV.text = NumberFormat.CoinFormat(tvalue);
    }

    /// <summary>
    /// Copies every change to the H account number into the V field; initAccValueChanged1 does the
    /// reverse.
    /// </summary>
    void initAccValueChanged(string tValue)
    {
        m_InsertAccountNumberV.text = tValue;
    }

    void initAccValueChanged1(string tValue)
    {
        m_InsertAccountNumberH.text = tValue;
    }

    /// <summary>
    /// Name mirroring runs when editing ends, so the other copy updates only after focus leaves the
    /// field.
    /// </summary>
    void initAccNameEndEdit(string tValue)
    {
        m_InsertAccountNameV.text = tValue;
    }

    void initAccNameEndEdit1(string tValue)
    {
        m_InsertAccountNameH.text = tValue;
    }

    /// <summary>
    /// Mirrors the withdraw password between the copies on every change.
    /// </summary>
    void initPSEValueChanged(string tValue)
    {
        m_WithdrawPasswordV.text = tValue;
    }

    void initPSEValueChanged1(string tValue)
    {
        m_WithdrawPasswordH.text = tValue;
    }

    /// <summary>
    /// Plays the click sound, closes both the vertical and the side bank UI, then tells
    /// LobbyManager the bank page is closed.
    /// </summary>
    void initBackButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.BankVerticalUI);
        UIManager.CloseUI(UIManager.BankSideUI);
        LMMonoSingleton<LobbyManager>.GetInstance().CloseBankPage();
    }

    /// <summary>
    /// Refreshing clicks index 2 in both arrays, which highlights that tab and requests page 3
    /// twice.
    /// </summary>
    void HandleHistoryRefreshBtnDown()
    {
        initBankTabButtonClick(m_BankTapArrayH[2].gameObject);
        initBankTabButtonClick(m_BankTapArrayV[2].gameObject);
    }
}
