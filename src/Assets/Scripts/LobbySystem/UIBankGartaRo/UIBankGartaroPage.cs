/*
 * Drives a bank screen with a withdraw tab and a transaction-history tab, letting the user enter
 * an amount, check it against the last queried balance and send a withdraw request. Start wires
 * the buttons and asks the lobby manager for the first page, and OpenBankPage subscribes to the
 * global QueryBank and InsertBank events. Server replies come back through those events:
 * handQueryBankEvent sends each query result to the withdraw, history or error handler, and
 * HandlerWithdrawCallBack reports the withdraw outcome and then reloads the second tab. isLobby
 * and tbcode are stored by OpenBankPage and passed with every page request.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Text.RegularExpressions;
using ClientProto;

public class UIBankGartaroPage : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    protected UnityEngine.UI.Button mBackButton;

    [UnityEngine.SerializeField]
    protected UnityEngine.UI.Button[] mBankTapArray;

    [UnityEngine.SerializeField]
    protected UnityEngine.GameObject mWithdrawPage;

    [UnityEngine.SerializeField]
    protected UnityEngine.GameObject mHistoryPage;

    /// <summary>
    /// Numeric entry popup. The withdraw amount label's parent button opens it, and its onInputOk
    /// callback writes the formatted amount back into mWithdrawAmount.
    /// </summary>
    [UnityEngine.SerializeField]
    protected UITakeCoinInputNumPage mInputNumPage;

    [UnityEngine.SerializeField]
    protected UnityEngine.UI.Button mWithdrawSubmit;

    [UnityEngine.SerializeField]
    protected UnityEngine.UI.Text mWithdrawBalance;


    [UnityEngine.SerializeField]
    protected UnityEngine.UI.InputField mWithdrawPassword;

    [UnityEngine.SerializeField]
    protected UnityEngine.UI.Text mWithdrawAmount;
    /// <summary>
    /// Last withdraw query result, set in processQueryBankWithdrawResult. The submit handler
    /// compares the entered amount against its body.balance, so a withdraw query must have arrived
    /// before submitting.
    /// </summary>
    protected SC_CMD_QUERY_BANK_WITHDRAW mQueryWithdrawCache;

    [UnityEngine.SerializeField]
    protected UnityEngine.GameObject mHistoryItemTemplate;

    [UnityEngine.SerializeField]
    protected UnityEngine.GameObject mHistoryItemContent;

    [UnityEngine.SerializeField]
    protected UnityEngine.UI.Button mHistoryRefreshBtn;
    protected bool isLobby = true;
    protected string tbcode = string.Empty;
    protected string mDepositValueCache = string.Empty;
    protected string mWithdrawValueCache = string.Empty;
    /// <summary>
    /// Minimum number of seconds between two accepted submit clicks, checked by
    /// GetIsCanLoginClickTime.
    /// </summary>
    protected long m_LIntervalsTime = 60;	//time interval

    /// <summary>
    /// Registers the refresh, amount-entry and submit listeners, then requests page 2 for the
    /// current lobby flag and game code.
    /// </summary>
    protected virtual void Start()
    {
        mHistoryRefreshBtn.onClick.AddListener(() =>
        {
            OnBankTap(mBankTapArray[1].gameObject, null);
        });
        mWithdrawAmount.transform.parent.GetComponent<Button>().onClick.AddListener(() =>
        {
            // The callback is reassigned on every open, so the last opener decides where the
            // entered amount goes.
            mInputNumPage.onInputOk = (amount) => { mWithdrawAmount.text = NumberFormat.CoinFormat(amount); };
            mInputNumPage.Clear();
            mInputNumPage.gameObject.SetActive(true);
        });
        mWithdrawSubmit.onClick.AddListener(() =>
        {
            // The throttle runs before validation, so its timestamp is saved even when the amount
            // is then rejected below.
            if (!GetIsCanLoginClickTime("TIME_CLICL_WITHDRAW_GARTARO"))
                return;


            string _tips = null;
            // StringToLong returns -1 for text it cannot parse, so the < 0 branch catches both
            // non-numeric text and negative numbers. An empty label is caught first, by the
            // not-null message.
            if (!CheckString(mWithdrawAmount.text))
            {
                _tips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_NOT_NULL);
            }
            else if(StringToLong(mWithdrawAmount.text)<0)
            {
                _tips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_CHECK_STRING_MUST_NUMBER);
            }
            if (_tips == null)
            {
                long _amount = StringToLong(mWithdrawAmount.text);
                // The amount has passed parsing here. A value such as "1,500" is read as 1500 and
                // is only sent to RequestWithdraw if it does not exceed the cached balance.
                if (_amount > mQueryWithdrawCache.body.balance)
                {
                    _tips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_WITHDRAWAMOUNT) + " > " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_WITHDRAW_BALANCE);
                }
                else
                {
                    LMMonoSingleton<LobbyManager>.GetInstance().RequestWithdraw(_amount);
                }
            }
            // Every validation failure shows one combined localized message in the tips popup for
            // 1 second.
            if (null != _tips)
            {
                GameObject _obj = UIManager.OpenUI(UIManager.GetTipsUI(), false);
                if (null != _obj)
                {
                    UITipsPage _pageTip = _obj.GetComponent<UITipsPage>();
                    if (null != _pageTip)
                    {
                        _pageTip.OpenTipsPage(_tips, 1f);
                    }
                }
            }
        });
        LMMonoSingleton<LobbyManager>.GetInstance().RequestBankPage(2, isLobby, tbcode);
        mInputNumPage.Init();
    }

    /// <summary>
    /// Stores the lobby flag and game code used by later page requests and subscribes the two
    /// server-event handlers. When hideTab is true, it hides both tabs, their background image and
    /// the submit button.
    /// </summary>
    public virtual void OpenBankPage(bool hideTab, bool isInLobby = true, string gameCode = "")
    {
        Debug.LogError("OpenBankPage");
        isLobby = isInLobby;
        tbcode = gameCode;
        if (hideTab)
        {
            mBankTapArray[0].gameObject.SetActive(false);
            mBankTapArray[1].gameObject.SetActive(false);
            mBankTapArray[0].transform.parent.GetComponent<Image>().enabled = false;
            mWithdrawSubmit.gameObject.SetActive(false);
        }

        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.QueryBank, handQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.InsertBank, HandlerWithdrawCallBack);
    }

    /// <summary>
    /// 查询银行ui事件的回调
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="binder"></param>
    protected void handQueryBankEvent(int sender, object binder)
    {
        UIManager.CloseUI(UIManager.WaitingUI);
        QueryBankEventParam _binder = (QueryBankEventParam)binder;
        Debug.LogError("handQueryBankEvent" + (_binder.queryBonus != null) + ":" + (_binder.queryDeposit != null) + ":" + (_binder.queryWithdraw != null) + ":" + (_binder.queryStatus != null) + ":" + (_binder.queryBank != null));
        if (_binder.queryWithdraw != null)
        {
            processQueryBankWithdrawResult(_binder.queryWithdraw);
        }
        else if (_binder.queryStatus != null)
        {
            processQueryBankTransResult(_binder.queryStatus);
        }
        else if (_binder.queryBank != null)
        {
            processQueryBankResult(_binder.queryBank);
        }
    }

    /// <summary>
    /// 插入银行ui事件的回调
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="binder"></param>
    protected virtual void HandlerWithdrawCallBack(int sender, object binder)
    {
        UIManager.CloseUI(UIManager.WaitingUI);
        BankResultEventParam _binder = (BankResultEventParam)binder;
        string _retDesc = string.Empty;
        Debug.LogError("insertBack:" + _binder.insertBank +":"+ _binder.deposit + ":" + _binder.withdraw);
        if (_binder.withdraw != null)
        {
            if (_binder.withdraw.body.result)
            {
                _retDesc = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BANK_DOING_WITHDRAW_OK);
                this.OnBankTap(this.mBankTapArray[1].gameObject, null);
            }
            else 
            {
                _retDesc = string.Empty;
                GameManager.tran(_binder.withdraw.body.errmsg, GameManager.MsgType.enType_Box, string.Empty);
            }
        }
        // The OK box is shown only on success, because the failure path leaves _retDesc empty.
        if (!string.IsNullOrEmpty(_retDesc))
        {
            GameObject _returnObj = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
            if (null != _returnObj)
            {
                UIMessageBoxPage _pageReturn = _returnObj.GetComponent<UIMessageBoxPage>();
                if (null != _pageReturn)
                {
                    _pageReturn.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE), _retDesc, onReturnGame);
                }
            }
        }
    }

    private void onReturnGame(MessageButtonType arg0)
    {
        UIManager.CloseUI(UIManager.GetMessageBoxUI());
    }

    /// <summary>
    /// Undoes the listeners added in OnEnable, so toggling the page does not stack duplicate
    /// handlers.
    /// </summary>
    protected virtual void OnDisable()
    {
        Debug.LogError("removeClick");
        mBackButton.onClick.RemoveListener(this.OnCloseBankClick);
        for (int i = 0; i < this.mBankTapArray.Length; i++)
        {
            EventTriggerListener.Get(this.mBankTapArray[i].gameObject).onClick -= OnBankTap;
        }
    }

    /// <summary>
    /// Turns off every sibling tab's "Image" child and turns its "Text" black, then turns on the
    /// tapped tab's image and turns its text white. It then requests page 1 + the tab's numeric
    /// name, so a tab named "1" requests page 2.
    /// </summary>
    void OnBankTap(GameObject go, PointerEventData eventData)
    {
        Debug.Log("银行切页");
        int _ss = int.Parse(go.name);
        Transform tf = go.transform.parent;
        for (int i = 0; i < tf.childCount; i++)
        {
            //switch active object
            GameObject _switchActiveObj = tf.GetChild(i).Find("Image").gameObject;
            if (null != _switchActiveObj)
            {
                _switchActiveObj.SetActive(false);
            }
            //switch color
            GameObject _switchOpenObj = tf.GetChild(i).Find("Text").gameObject;
            if (null != _switchOpenObj)
            {
                UnityEngine.UI.Text _textComp = _switchOpenObj.GetComponent<UnityEngine.UI.Text>();
                if (null != _textComp)
                {
                    _textComp.color = Color.black;
                }
            }
        }
        GameObject _switchActiveObjSelect = go.transform.Find("Image").gameObject;
        if (null != _switchActiveObjSelect)
        {
            _switchActiveObjSelect.SetActive(true);
        }
        GameObject _switchOpenObjSelect = go.transform.Find("Text").gameObject;
        if (null != _switchOpenObjSelect)
        {
            UnityEngine.UI.Text _textComp = _switchOpenObjSelect.GetComponent<UnityEngine.UI.Text>();
            if (null != _textComp)
            {
                _textComp.color = Color.white;
            }
        }
        LMMonoSingleton<LobbyManager>.GetInstance().RequestBankPage(1 + _ss, isLobby, tbcode);

    }

    /// <summary>
    /// 处理查询银行值的返回
    /// </summary>
    /// <param name="result"></param>
    void processQueryBankWithdrawResult(SC_CMD_QUERY_BANK_WITHDRAW result)
    {
        resetWithdrawPage();
        mQueryWithdrawCache = result;
        mWithdrawBalance.text = NumberFormat.CoinFormat(result.body.balance);
        mWithdrawPassword.text = string.Empty;
        mWithdrawAmount.text = string.Empty;
        mWithdrawPage.gameObject.SetActive(true);
        mHistoryPage.gameObject.SetActive(false);

    }
    private void resetWithdrawPage()
    {
        mWithdrawBalance.text = string.Empty;
        mWithdrawPassword.text = string.Empty;
        mWithdrawAmount.text = string.Empty;
    }
    /// <summary>
    /// Rebuilds the history list from scratch, one cloned row per transaction, then switches from
    /// the withdraw page to the history page.
    /// </summary>
    void processQueryBankTransResult(SC_CMD_QUERY_BANK_STATUS result)
    {
        resetHistoryPage();
        GameObject _obj = null;
        for (int i = 0; i < result.body.trans.Length; i++)
        {
            // The template is cloned and activated. Each clone needs children named time,
            // depositWithdraw, amount and status whose Text components receive the transaction's
            // fields.
            _obj = GameObject.Instantiate(mHistoryItemTemplate);
            _obj.SetActive(true);
            _obj.transform.SetParent(mHistoryItemContent.transform);
            // Scale and local position are reset after reparenting so each row sits at unit scale
            // under the content object.
            _obj.transform.localScale = new Vector3(1, 1, 1);
            _obj.transform.localPosition = Vector3.zero;

            _obj.transform.Find("time").GetComponent<UnityEngine.UI.Text>().text = result.body.trans[i].time;
            _obj.transform.Find("depositWithdraw").GetComponent<UnityEngine.UI.Text>().text = result.body.trans[i].ket;
            _obj.transform.Find("amount").GetComponent<UnityEngine.UI.Text>().text = result.body.trans[i].nominal;
            _obj.transform.Find("status").GetComponent<UnityEngine.UI.Text>().text = result.body.trans[i].status;
        }
        mWithdrawPage.gameObject.SetActive(false);
        mHistoryPage.gameObject.SetActive(true);

    }

    private void resetHistoryPage()
    {
        // Walks the children from last to first while destroying them, so the loop index stays
        // valid.
        for (int i = mHistoryItemContent.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(mHistoryItemContent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 处理插入银行值的返回
    /// </summary>
    /// <param name="result"></param>
    void processQueryBankResult(SC_CMD_QUERY_BANK result)
    {
        if (!result.body.result)
        {
            UIManager.CloseUI(UIManager.WaitingUI);
            GameManager.tran(result.body.errmsg, GameManager.MsgType.enType_Box, string.Empty);
            return;
        }
    }

    /// <summary>
    /// Logs the parent chain, adds the back-button listener and adds OnBankTap to every tab through
    /// EventTriggerListener. OnDisable removes them.
    /// </summary>
    protected virtual void OnEnable()
    {
        for (Transform tf = this.transform.parent; tf != null; tf = tf.parent)
        {
            Debug.LogError("parent:" + tf.name);
        }
        mBackButton.onClick.AddListener(this.OnCloseBankClick);
        Debug.LogError("addClick");
        for (int i = 0; i < this.mBankTapArray.Length; i++)
        {
            EventTriggerListener.Get(this.mBankTapArray[i].gameObject).onClick += OnBankTap;
        }
    }

    /// <summary>
    /// Removes the two global event subscriptions made in OpenBankPage after clearing the button
    /// references.
    /// </summary>
    protected virtual void OnDestroy()
    {
        mBackButton = null;
        mBankTapArray = null;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.QueryBank, handQueryBankEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.InsertBank, HandlerWithdrawCallBack);
    }

    /// <summary>
    /// Plays the click sound, closes whichever UI is on top of the stack and tells the lobby
    /// manager that the bank page is closed.
    /// </summary>
    private void OnCloseBankClick()
    {
        Debug.Log("关闭银行");
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.GetStackTopUiName());
        LMMonoSingleton<LobbyManager>.GetInstance().CloseBankPage();
    }
    //Is not empty
    private bool CheckString(string text_str)
    {
        if (text_str == null)
        {
            return false;
        }

        if (text_str.Trim().Length < 1)
        {
            return false;
        }

        return true;
    }
    //Check whether you can click the login button to prevent two event logic from executing at the same time during the coroutine delay.
    private bool GetIsCanLoginClickTime(string key)
    {
        long dowmTime = long.Parse(PlayerPrefs.GetString(key, "0"));
        DateTime dtStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind);

        // With the default interval, a stored time 45 seconds in the past gives 45, which is not >
        // 60, so the click is refused. At 61 seconds it is accepted.
        if (Convert.ToInt64((DateTime.Now - dtStart.AddSeconds(dowmTime)).TotalSeconds) > m_LIntervalsTime)
        {
            DateTime dtStart2 = new DateTime(1970, 1, 1, 0, 0, 0, DateTime.Now.Kind);
            long currTime = Convert.ToInt64((DateTime.Now - dtStart2).TotalSeconds);

            PlayerPrefs.SetString(key, currTime.ToString());

            return true;
        }
        else
        {
            string tips = "The interval between two clicks of the button is one minute.";
            GameObject pObj = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
            if (pObj){
                UIMessageBoxPage pBox = pObj.GetComponent<UIMessageBoxPage>();
                pBox.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, "Please wait", tips, (a) =>
                {

                    UIManager.CloseUI(UIManager.GetMessageBoxUI());
                });
            }
        }

        return false;
    }
    // string 转为 long
    // Changed from string to long
    private long StringToLong(string text_int)
    {
        //--the character"," to convert
        string _num = text_int.Trim().Replace(",", string.Empty);
        // Stays -1 when TryParse fails, so callers can treat any negative result as invalid input.
        long _result = -1;

        if (long.TryParse(_num, out _result)) {
            return _result;
        }
        return _result;
    }

    /// <summary>
    /// 转换日期格式
    /// </summary>
    /// <param name="time">原来的时间</param>
    /// <returns>转换后的时间</returns>
    public string timeFormatDayMonth(string time)
    {
        DateTime ext;
        if (DateTime.TryParse(time, out ext))
        {
            String date_regex = @"(\d{1,2})/(\d{1,2})/(\d{4})";
            Regex regex = new Regex(date_regex);
            if (regex.IsMatch(time))
            {
                return ext.ToString("yyyy-MM-dd");
            }

            return null;
        }
        else
        {
            return null;
        }
    }
}
