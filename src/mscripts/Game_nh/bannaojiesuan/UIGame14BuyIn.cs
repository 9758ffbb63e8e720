/*
 * Runs the buy-in dialog shown before taking a seat. The player picks a chip amount between a
 * minimum and their balance with a scrollbar, plus and minus step buttons or a numeric input page,
 * and Buy sends a sit-down request with the chair, room id and that amount.
 * SetBuyInBandaerDaDuPageInfo (or its copy ending in 1) sets the balance, minimum, room and chair.
 * Start then derives the step size, a two-thousandth of the balance, and sets the chosen amount to
 * the whole balance, so the setter must run before Start. The isTrue flag tells the scrollbar
 * handler that a value set by code should not recompute the amount.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIGame14BuyIn : MonoBehaviour
{
    [SerializeField] Button mAddBtn;
    [SerializeField] Button mSubBtn;
    [SerializeField] Button mBuyBtn;
    [SerializeField] Button mCloseBtn;
    [SerializeField] Text curMoney;
    [SerializeField] Text curMyMoney;
    [SerializeField] private Scrollbar mScrollbar;
    [SerializeField] ButtonPointerDown mScrollClickBar;
    [SerializeField] Button mShowInputBtn;
    [SerializeField] UITakeCoinInputNumPage mInputNumPage;
    [SerializeField] Image bkg;
    [SerializeField] Text curMinCoin;
    [SerializeField] Transform myObj;
    /// <summary>
    /// Scaled by orientation in Update and setComputerWindow.
    /// </summary>
    [SerializeField] Transform myObj1;
    // 最小值
    //左下角最小值
    //拥有的钱

    long minCoin = 0, bandarCoin = 0, myCoin = 0;
    //每次点击后改变的值
    long mStepMinMoney = 0;
    //点击后窗口的钱
    long mCurMoney = 0;
    //点击坐下后座位号
    int mChairId;
    /// <summary>
    /// Sent as the roomid of the sit-down request.
    /// </summary>
    string mRoomId;
    //判断是否改变滚动条
    bool isTrue;
    bool isScend;
    // Start is called before the first frame update
    void Start()
    {
        // Derives the step from myCoin as it stands now, so information set after Start does not
        // change the step.
        changeMyCoin();
        //注册输入窗口
        this.mInputNumPage.Init();

        // The input page reports confirmed numbers to HandleSetInputNumOk.
        this.mInputNumPage.onInputOk = HandleSetInputNumOk;
        // The dialog starts with the whole balance chosen.
        mCurMoney = myCoin;
    }

    /**
    * Update is called once per frame
    * @param
   */
    void Update()
    {
        //这里进行屏幕适配
        if (Screen.width > Screen.height)
        {
            // Landscape scales myObj to 1 and myObj1 to 0.7; portrait enlarges them to 1.45 and
            // 1.1.
            this.myObj.localScale = new Vector3(1, 1, 1);
            this.myObj1.localScale = new Vector3(0.7f, 0.7f, 1);
        }
        else
        {
            this.myObj.localScale = new Vector3(1.45f, 1.45f, 1);
            this.myObj1.localScale = new Vector3(1.1f, 1.1f, 1);
        }
    }

    /**
	 * 注册按钮接收点击事件
	 * @param
	 * @return
	*/
    private void OnEnable()
    {
        // Each listener added here is removed in OnDisable with the same delegate.
        this.mAddBtn.onClick.AddListener(HandleAddEvent);
        this.mSubBtn.onClick.AddListener(HandleSubEvent);
        this.mCloseBtn.onClick.AddListener(HandleCloseEvent);
        this.mBuyBtn.onClick.AddListener(HandleBuyInBtnEvent);
        //滚动条改变时激发操作
        this.mScrollbar.onValueChanged.AddListener(HandeScrollValueChangeEvent);
        //接收到滚动条拖动事件激活
        this.mScrollClickBar.onPointDown = HandleBarClickEvent;
        this.mShowInputBtn.onClick.AddListener(HandleShowInputNumPageEvent);
    }

    private void OnDisable()
    {
        this.mAddBtn.onClick.RemoveListener(HandleAddEvent);
        this.mSubBtn.onClick.RemoveListener(HandleSubEvent);
        this.mCloseBtn.onClick.RemoveListener(HandleCloseEvent);
        this.mBuyBtn.onClick.RemoveListener(HandleBuyInBtnEvent);
        //滚动条改变时激发操作
        this.mScrollbar.onValueChanged.RemoveListener(HandeScrollValueChangeEvent);
        //接收到滚动条拖动事件激活
        this.mScrollClickBar.onPointDown = null;
        this.mShowInputBtn.onClick.RemoveListener(HandleShowInputNumPageEvent);
    }

    /// <summary>
    /// Repeats Start's steps, which also resets the chosen amount to the whole balance and
    /// recomputes the step.
    /// </summary>
    void LobbyPage_LanguageChange()
    {
        changeMyCoin();
        //注册输入窗口
        this.mInputNumPage.Init();

        this.mInputNumPage.onInputOk = HandleSetInputNumOk;
        mCurMoney = myCoin;
    }

    public void SetBuyInBandaerDaDuPageInfo(long myCoin, long minCoin
            , string roomId, int chairId, bool isScend = false)
    {
        this.myCoin = myCoin;
        Debug.Log("当前我所有的钱为" + myCoin);
        // The minimum buy-in is 37 times the given minCoin when the balance covers it, otherwise
        // the whole balance: with 100 and a balance of 5000 it is 3700, and with a balance of 3000
        // it is 3000. After this, minCoin never exceeds myCoin.
        if (minCoin * 37 <= myCoin)
        {
            this.minCoin = minCoin * 37;

        }
        else
        {
            this.minCoin = myCoin;
        }
        string minBuyInText = LocManager.GetInstance().GetText(LocKey.KEY_GAME14_MinBuyIn);
        // The localized text carries a "{FEE}" placeholder that is replaced by the formatted
        // minimum.
        minBuyInText = minBuyInText.Replace("{FEE}", NumberFormat.CoinFormat(this.minCoin));
        Debug.Log(minBuyInText);
        this.curMinCoin.GetComponent<Text>().text = minBuyInText;

        mRoomId = roomId;
        mChairId = chairId;
        this.isScend = isScend;
        // Only the two texts change; mCurMoney and the step keep whatever Start or
        // LobbyPage_LanguageChange last set.
        curMoney.text = NumberFormat.CoinFormat(myCoin);
        curMyMoney.text = NumberFormat.CoinFormat(myCoin);
    }

    private void HandleCloseEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.Game14BuyInUI);
    }


    /// <summary>
    /// Computes the same result as HandeScrollValueChangeEvent, which is the handler the scrollbar
    /// actually calls.
    /// </summary>
    private void HandleScrollValueChange(float value)
    {
        long money = 0;
        if (myCoin == 0L)
        {
            return;
        }
        if (isTrue == false)
        {


            if (value == 1)
            {
                money = myCoin;
            }
            else
            {
                money = (long)(value * (myCoin - minCoin));
                if (mStepMinMoney > 0)
                {
                    money = money / mStepMinMoney * mStepMinMoney;
                }
                money += minCoin;
            }
            curMoney.text = NumberFormat.CoinFormat(money);
            mCurMoney = money;
        }

        isTrue = false;
        this.bkg.GetComponent<Image>().fillAmount = value;

    }

    /// <summary>
    /// Performs the same step and text reset as changeMyCoin.
    /// </summary>
    private void ResetMyCoin()
    {
        mStepMinMoney = myCoin / 2000;
        curMoney.text = NumberFormat.CoinFormat(myCoin);
    }

    private void RemoveAllListener()
    {
        this.mAddBtn.onClick.RemoveListener(HandleAddEvent);
        this.mSubBtn.onClick.RemoveListener(HandleSubEvent);
        this.mCloseBtn.onClick.RemoveListener(HandleCloseEvent);
        this.mBuyBtn.onClick.RemoveListener(HandleBuyInBtnEvent);
        //滚动条改变时激发操作
        this.mScrollbar.onValueChanged.RemoveListener(HandeScrollValueChangeEvent);
        //接收到滚动条拖动事件激活
        this.mScrollClickBar.onPointDown = null;
        this.mShowInputBtn.onClick.RemoveListener(HandleShowInputNumPageEvent);
    }

    /// <summary>
    /// Closes the dialog before any check. If the chair is already taken it shows a warning and
    /// stops; otherwise it sends the request.
    /// </summary>
    private void HandleBuyInBtnEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.Game14BuyInUI);
        if (UIGame14Root.GetInstance().Game14_IsSeatSitdown(this.mChairId) == true)
        {
            UIGame14Root.GetInstance().SetWarningText(LocManager.GetInstance().GetText(LocKey.KEY_SEAT_HAVE_PLAYER));

            UIManager.CloseUI(UIManager.Game14BuyInUI);
            Debug.Log("已经有玩家坐下了");
            return;
        }
        if (minCoin <= mCurMoney)
        {
            // mIsSitDown is set only when the amount reaches the minimum, but the request below is
            // sent in either case.
            UIGame14Root.GetInstance().mIsSitDown = true;
        }
        ClientProto.CS_CMD_ROOM_SITDOWN SitReq = new ClientProto.CS_CMD_ROOM_SITDOWN();
        SitReq.cmd = 29;
        SitReq.body = new ClientProto.CS_CMD_ROOM_SITDOWN_body();
        SitReq.body.chair = mChairId;
        SitReq.body.roomid = this.mRoomId.ToString();
        SitReq.body.takeInJetton = mCurMoney;
        string info = JsonUtility.ToJson(SitReq);

        Debug.Log("发送的赌注为" + mCurMoney + "座位号为:" + mChairId);
        // Only the body is serialized and sent with the Big Two game id and USER_SITDOWN_REQ; cmd
        // and the JSON in info are not part of what Send receives.
        JokerPokerHandle.Send(Big2Proto.GameId, (int)Big2Proto.CMDBigTwo.USER_SITDOWN_REQ, JsonUtility.ToJson(SitReq.body));
    }

    /// <summary>
    /// Sets the same state and texts as SetBuyInBandaerDaDuPageInfo.
    /// </summary>
    public void SetBuyInBandaerDaDuPageInfo1(long myCoin, long minCoin
            , string roomId, int chairId, bool isScend = false)
    {
        this.myCoin = myCoin;
        Debug.Log("当前我所有的钱为" + myCoin);
        if (minCoin * 37 <= myCoin)
        {
            this.minCoin = minCoin * 37;

        }
        else
        {
            this.minCoin = myCoin;
        }
        string minBuyInText = LocManager.GetInstance().GetText(LocKey.KEY_GAME14_MinBuyIn);
        minBuyInText = minBuyInText.Replace("{FEE}", NumberFormat.CoinFormat(this.minCoin));
        Debug.Log(minBuyInText);
        this.curMinCoin.GetComponent<Text>().text = minBuyInText;
        mRoomId = roomId;
        mChairId = chairId;
        this.isScend = isScend;
        curMoney.text = NumberFormat.CoinFormat(myCoin);
        curMyMoney.text = NumberFormat.CoinFormat(myCoin);
    }
    /**
	 * 打开输入面板
	 * @param
	*/
    private void ShowInputNumPage()
    {
        // Opens a cleared input page only when the balance covers the minimum.
        if (myCoin < minCoin)
        {
            return;
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        this.mInputNumPage.Clear();
        this.mInputNumPage.gameObject.SetActive(true);
    }

    /**
	 * 滚动条的某点瞬间拖动处理
	 * @param
	 * @return
	*/
    public void HandleBarClickEvent(PointerEventData eventData)
    {
        // Passes the pointer-down event to the scrollbar's drag handling so the handle jumps to
        // the tapped point in one press.
        this.mScrollbar.OnDrag(eventData);
    }

    /*打开输入窗口*/
    private void HandleShowInputNumPageEvent()
    {
        // Same check and opening as ShowInputNumPage; this is the method bound to mShowInputBtn.
        if (myCoin < minCoin)
        {
            return;
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        this.mInputNumPage.Clear();
        this.mInputNumPage.gameObject.SetActive(true);
    }

    /* 输入框输入框完成设置要拿出来买入的钱 */
    public void HandleSetInputNumOk(long setValue)
    {
        // 输入的东西大于账户里的就其设为账户里的
        long curNum = setValue;
        // Clamps the entry to the balance and then to the minimum. With a balance of 10000 and a
        // minimum of 3700, 20000 becomes 10000 and 1000 becomes 3700.
        if (curNum >= myCoin)
        {
            curNum = myCoin;
        }
        //如果小于左下角钱数就为输入框的值
        if (curNum <= minCoin)
        {
            curNum = minCoin;
        }
        //防止往上拖拉
        isTrue = true;
        //为滚动条赋新值
        float value = (float)curNum / (float)myCoin;
        //把输入的数据赋给全局值
        mCurMoney = curNum;
        // The value change raised here reaches HandeScrollValueChangeEvent with isTrue set, so the
        // exact typed amount is not replaced by a step-rounded one.
        mScrollbar.value = value;
        curMoney.text = NumberFormat.CoinFormat(curNum);
    }

    /**改变滚动条的钱数事件处理 */
    private void HandeScrollValueChangeEvent(float value)
    {
        long money = 0;
        if (myCoin == 0L)
        {
            // A zero balance leaves the amount and the fill unchanged.
            return;
        }
        //滚动条自己改变此处true,不允许进入语句改变左下窗口数值
        if (isTrue == false)
        {
            //如果滚动条最大则钱数为拥有的
            if (value == 1)
            {
                money = myCoin;
            }
            //利用比例算出结果分数
            else
            {
                // Maps 0 to the minimum and 1 exactly to the balance. In between, the share of the
                // range is rounded down to a multiple of the step and added to the minimum: with a
                // balance of 10000, a minimum of 3700 and a step of 5, the value 0.5 gives 3150,
                // which stays 3150 and becomes 6850.
                money = (long)(value * (myCoin - minCoin));
                if (mStepMinMoney > 0)
                {
                    money = money / mStepMinMoney * mStepMinMoney;
                }
                money += minCoin;
            }
            curMoney.text = NumberFormat.CoinFormat(money);
            mCurMoney = money;
        }
        //自改变完恢复原来状态
        isTrue = false;
        //金币图片等比例改变
        this.bkg.GetComponent<Image>().fillAmount = value;

    }
    /**重置已有的值 */
    private void changeMyCoin()
    {
        // Integer division: a balance of 150000 gives a step of 75, and any balance under 2000
        // gives 0, which makes the plus and minus buttons do nothing and turns off rounding.
        mStepMinMoney = myCoin / 2000;
        curMoney.text = NumberFormat.CoinFormat(myCoin);
    }

    /**按钮减少操作事件处理 */
    private void HandleSubEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // Moves the amount down by one step, no lower than the minimum, so 3705 becomes 3700; the
        // scrollbar and fill are not moved.
        mCurMoney -= mStepMinMoney;
        if (mCurMoney <= minCoin)
        {
            mCurMoney = minCoin;
        }
        curMoney.text = NumberFormat.CoinFormat(mCurMoney);

    }

    /// <summary>
    /// Does the same as HandleBarClickEvent.
    /// </summary>
    public void HandBarClickEvent(PointerEventData eventData)
    {
        this.mScrollbar.OnDrag(eventData);
    }

    /* 输入框输入框完成设置要拿出来买入的钱 */
    public void sHandleSetInputNumOk(long setValue)
    {
        // 输入的东西大于账户里的就其设为账户里的
        long curNum = setValue;
        // Clamps and applies the value in the same way as HandleSetInputNumOk, but onInputOk is
        // bound to that method, not this one.
        if (curNum >= myCoin)
        {
            curNum = myCoin;
        }
        //如果小于左下角钱数就为输入框的值
        if (curNum <= minCoin)
        {
            curNum = minCoin;
        }
        //防止往上拖拉
        isTrue = true;
        //为滚动条赋新值
        float value = (float)curNum / (float)myCoin;
        //把输入的数据赋给全局值
        mCurMoney = curNum;
        mScrollbar.value = value;
        curMoney.text = NumberFormat.CoinFormat(curNum);
    }

    private void HandleAddEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // Moves the amount up by one step, capped at the balance; the scrollbar and fill stay
        // where they were.
        mCurMoney += mStepMinMoney;
        if (mCurMoney >= myCoin)
        {
            mCurMoney = myCoin;
        }
        curMoney.text = NumberFormat.CoinFormat(mCurMoney);
    }
    /**添加监听 */
    private void AddListener()
    {
        // Adds the same listeners as OnEnable, so calling it while enabled registers each one a
        // second time.
        this.mAddBtn.onClick.AddListener(HandleAddEvent);
        this.mSubBtn.onClick.AddListener(HandleSubEvent);
        this.mCloseBtn.onClick.AddListener(HandleCloseEvent);
        this.mBuyBtn.onClick.AddListener(HandleBuyInBtnEvent);
        //滚动条改变时激发操作
        this.mScrollbar.onValueChanged.AddListener(HandeScrollValueChangeEvent);
        //接收到滚动条拖动事件激活
        this.mScrollClickBar.onPointDown = HandleBarClickEvent;
        this.mShowInputBtn.onClick.AddListener(HandleShowInputNumPageEvent);
    }
    /**减少的操作事件 */
    private void SubStepMoney()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // Performs the same decrement and clamp as HandleSubEvent.
        mCurMoney -= mStepMinMoney;
        if (mCurMoney <= minCoin)
        {
            mCurMoney = minCoin;
        }
        curMoney.text = NumberFormat.CoinFormat(mCurMoney);
    }
    /**关闭界面 */
    private void CloseCurPage()
    {
        // Plays the click sound and closes the dialog, as HandleCloseEvent does.
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.Game14BuyInUI);
    }
    /**适配手机屏幕 */
    private void setComputerWindow()
    {
        //这里进行屏幕适配
        if (Screen.width > Screen.height)
        {
            // Applies the same orientation scaling as Update, once.
            this.myObj.localScale = new Vector3(1, 1, 1);
            this.myObj1.localScale = new Vector3(0.7f, 0.7f, 1);
        }
        else
        {
            this.myObj.localScale = new Vector3(1.45f, 1.45f, 1);
            this.myObj1.localScale = new Vector3(1.1f, 1.1f, 1);
        }
    }
    /**点击买入后处理事件 */
    private void BuyInAndSitDown()
    {
        // Does the same checks and sends the same request as HandleBuyInBtnEvent.
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.Game14BuyInUI);
        if (UIGame14Root.GetInstance().Game14_IsSeatSitdown(this.mChairId) == true)
        {
            UIGame14Root.GetInstance().SetWarningText(LocManager.GetInstance().GetText(LocKey.KEY_SEAT_HAVE_PLAYER));

            UIManager.CloseUI(UIManager.Game14BuyInUI);
            Debug.Log("已经有玩家坐下了");
            return;
        }
        if (minCoin <= mCurMoney)
        {
            UIGame14Root.GetInstance().mIsSitDown = true;
        }
        ClientProto.CS_CMD_ROOM_SITDOWN SitReq = new ClientProto.CS_CMD_ROOM_SITDOWN();
        SitReq.cmd = 29;
        SitReq.body = new ClientProto.CS_CMD_ROOM_SITDOWN_body();
        SitReq.body.chair = mChairId;
        SitReq.body.roomid = this.mRoomId.ToString();
        SitReq.body.takeInJetton = mCurMoney;
        string info = JsonUtility.ToJson(SitReq);

        Debug.Log("发送的赌注为" + mCurMoney + "座位号为:" + mChairId);
        JokerPokerHandle.Send(Big2Proto.GameId, (int)Big2Proto.CMDBigTwo.USER_SITDOWN_REQ, JsonUtility.ToJson(SitReq.body));
    }
    /**增加的操作事件 */
    private void AddStepMoney()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // Performs the same increment and clamp as HandleAddEvent.
        mCurMoney += mStepMinMoney;
        if (mCurMoney >= myCoin)
        {
            mCurMoney = myCoin;
        }
        curMoney.text = NumberFormat.CoinFormat(mCurMoney);
    }
}
