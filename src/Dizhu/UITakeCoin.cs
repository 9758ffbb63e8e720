/*
 * Implements the take-in dialog where a player picks an amount of money to bring to a table, plus
 * the numeric keypad it can open. The keypad page builds a number from digit buttons and passes it
 * to its onInputOk callback when OK is pressed. UITakeCoinPage.OpenTakeCoinPage sets the allowed
 * range and the starting amount, and Start wires the buttons, the scrollbar and the keypad
 * callback. The plus/minus buttons, the keypad and scrollbar drags all change mTakeMoney and
 * refresh the bar, the amount text and the buy button. The buy button then either opens a bank
 * page, when the amount exceeds the player's money, or sends a sit-down, room-enter or add-chip
 * request chosen by the open type. mAddSubFrameCount holds the frame in which code last set the
 * scrollbar, so the scrollbar's own change event in that frame is ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using System;
using UnityEngine.EventSystems;
using DG.Tweening;

//输入带入的金额界面
public class UITakeCoinInputNumPage : MonoBehaviour {

    /// <summary>
    /// Receives the entered number when OK is pressed; it is 0 if no digit was entered.
    /// </summary>
    public delegate void OnInputOk(long inputNum);
    public OnInputOk onInputOk;


    [SerializeField]
    private Button mCloseBtn;

    [SerializeField]
    private Button mOkBtn;

    [SerializeField]
    private Button mDeleteBtn;

    [SerializeField]
    private Button[] mNumberButton;
    //输入到的数字

    [SerializeField]
    private Text mNumText;

    /// <summary>
    /// Digits are appended at the low end (12 then 3 gives 123), and delete drops the last one.
    /// </summary>
    long mNowNum = 0;

    /// <summary>
    /// Call once: each call adds another set of listeners, and every extra set makes a click act
    /// one more time. UITakeCoinPage.Start makes this call.
    /// </summary>
    public void Init() {
        for (int i = 0; i < mNumberButton.Length; i++) {
            // The button's GameObject name is parsed as its digit, so each number button must be
            // named with a single digit.
            EventTriggerListener.Get(mNumberButton[i].gameObject).onClick += HandleClickNumberEvent;
        }
        mCloseBtn.onClick.AddListener(HandleCloseEvent);
        mOkBtn.onClick.AddListener(HandleOkEvent);
        mDeleteBtn.onClick.AddListener(HandleDelEvent);
        // Only the text is blanked here; Clear also resets the number.
        mNumText.text = string.Empty;
    }

    private void HandleCloseEvent() {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        gameObject.SetActive(false);
    }

    //将所有输入数字清0
    public void Clear() {
        mNowNum = 0;
        UpdateMNumText();
    }

    private void HandleDelEvent() {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // Integer division drops the last digit, e.g. 1234 becomes 123; at 0 it stays 0.
        mNowNum /= 10;
        UpdateMNumText();
    }

    private void UpdateMNumText() {
        // Zero shows as an empty field rather than "0".
        if (mNowNum == 0) {
            mNumText.text = string.Empty;
        }
        else {
            mNumText.text = NumberFormat.CoinFormat(mNowNum);
        }
    }
    void Update() {

    }

    private void HandleClickNumberEvent(GameObject go, PointerEventData arg2) {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // The cap counts characters of the formatted text, including any CoinFormat adds. With
        // plain digits, at most 17 digits before appending gives at most 18, which stays within
        // long's range.
        if (mNumText.text.Length >= 18) {
            //不超过18数字
            return;
        }
        // int.Parse throws FormatException if the button's name is not a number.
        int num = int.Parse(go.name);
        mNowNum = (mNowNum * 10) + num;
        UpdateMNumText();
    }

    /// <summary>
    /// The page hides before the callback. The value is passed unclamped; OnInputNumPageOk does the
    /// clamping.
    /// </summary>
    private void HandleOkEvent() {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        gameObject.SetActive(false);
        if (onInputOk != null) {
            onInputOk(mNowNum);
        }
    }

    void Start() {


    }
}

//带入的框的界面(注意，此界面自身带有一个参数)
public class UITakeCoinPage : MonoBehaviour {
    /// <summary>
    /// The open type decides which request HandleBuyMoneyEvent sends.
    /// </summary>
    public const int OPENTYPE_ENTER_ROOM = 0;
    public const int OPENTYPE_SITDOWN = 1;
    public const int OPENTYPE_ADDCHIPS = 2;
    int mOpenType = 0;
    int mChairId = -1;
    string mGameId = string.Empty;
    string mRoomId = string.Empty;

    [SerializeField]
    private Text mAllMoneyText;

    [SerializeField]
    private Text mTakeMoneyText;

    [SerializeField]
    private Scrollbar mTakeScrollBar;

    [SerializeField]
    private ButtonPointerDown mScrollClickBar;

    [SerializeField]
    private Button mAddBtn;
    [SerializeField]
    private Button mSubBtn;

    [SerializeField]
    private Button mBuyBtn;

    [SerializeField]
    private Button mCloseBtn;

    [SerializeField]
    private Image mDragMark;

    //最小最大值的描述
    [SerializeField]
    private Text mMinMaxText;

    [SerializeField]
    private Text mBuyBtnText;

    [SerializeField]
    private Sprite mBuySprite;

    [SerializeField]
    private Sprite mAddSprite;

    [SerializeField]
    private Sprite mGraySprite;


    /// <summary>
    /// mAllMoney is the player's money, mMinMoney and mMaxMoney are the adjusted range,
    /// mStepMinMoney is the step, and mTakeMoney is the chosen amount.
    /// </summary>
    long mAllMoney = 0;
    long mMinMoney = 0;
    long mMaxMoney = 0;
    long mStepMinMoney = 0;
    long mTakeMoney = 0;
    //是否是购买下一轮的金币
    bool mIsBuyNow = false;

    [SerializeField]
    private Button mShowInputBtn;

    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPage;

    //记录添加和移动数字的frame帧数，以防反复调用

    int mAddSubFrameCount = -1;

    /// <summary>
    /// Example: min 1000, step 500, take 1200 gives 700, which is clamped back up to 1000.
    /// </summary>
    private void HandleSubEvent() {
        mTakeMoney -= mStepMinMoney;
        if (mTakeMoney <= mMinMoney) {
            mTakeMoney = mMinMoney;
        }
        // Stamping the frame makes HandleScorllBarEvent ignore the value change that
        // UpdateMTakeScrollBar fires in this frame.
        mAddSubFrameCount = Time.frameCount;
        UpdateMTakeScrollBar();
        UpdateMTakeMoneyText();
        UpdateMBuyBtnAndTitleInfo();
    }

    private void HandleShowInputEvent() {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // Clearing first stops an earlier entry from showing again.
        mInputNumPage.Clear();
        mInputNumPage.gameObject.SetActive(true);
    }

    /// <summary>
    /// Clamps to [mMinMoney, mMaxMoney], checking the maximum first. For example, an entered 0
    /// becomes mMinMoney.
    /// </summary>
    public void OnInputNumPageOk(long num) {
        mTakeMoney = num;
        //限制处理
        if (mTakeMoney >= mMaxMoney) {
            mTakeMoney = mMaxMoney;
        }
        if (mTakeMoney <= mMinMoney) {
            mTakeMoney = mMinMoney;
        }
        mAddSubFrameCount = Time.frameCount;
        UpdateMTakeScrollBar();
        UpdateMTakeMoneyText();
        UpdateMBuyBtnAndTitleInfo();
    }

    public void OpenTakeCoinPage(long curAllMoney, long minMoney, long maxMoney, string gameId, string roomId, int open_type, int chairId = -1, bool isFrist = true, long lockMinMoney = 0) {
        mRoomId = roomId;
        mGameId = gameId;
        mOpenType = open_type;
        mChairId = chairId;//所坐位置
        mAllMoney = curAllMoney;
        mMinMoney = minMoney;
        // When adding chips, lockMinMoney can only raise the floor, never lower it.
        if (open_type == UITakeCoinPage.OPENTYPE_ADDCHIPS) {   //加码
            if (lockMinMoney > mMinMoney) {
                mMinMoney = lockMinMoney;
            }
        }
        // With the bank rule on and a non-visitor account, the max is the server's maxMoney unless
        // on the live app id or adding chips. Otherwise the max is capped by the player's money.
        // Only in the uncapped case can mTakeMoney exceed mAllMoney and switch the button to buy
        // mode.
        if (!LMMonoSingleton<LoginManager>.GetInstance().IsVisitorAccount() && LoginManager.IsBankRequireRule) {
            mMaxMoney = maxMoney;
            if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID || open_type == UITakeCoinPage.OPENTYPE_ADDCHIPS) {//正式服 || 加码
                mMaxMoney = mAllMoney < maxMoney ? mAllMoney : maxMoney;
            }
        }
        else {
            mMaxMoney = mAllMoney < maxMoney ? mAllMoney : maxMoney;
        }
        // The step uses the raw maxMoney, e.g. 100000 / 200 = 500. A maxMoney under 200 gives a
        // step of 0, so plus and minus then change nothing.
        mStepMinMoney = maxMoney / 200;
        // The notice shows the minMoney and maxMoney passed in, not the adjusted bounds.
        this.mMinMaxText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_TAKEMONEY_MIN_MAX_NOTICE) + NumberFormat.CoinFormat(minMoney) + "/" + NumberFormat.CoinFormat(maxMoney);
        // The start amount is the smaller of money and maxMoney, raised to minMoney. For example,
        // money 5000, min 1000 and max 20000 give 5000.
        if (curAllMoney > maxMoney) {
            mTakeMoney = maxMoney;
        }
        else {
            mTakeMoney = curAllMoney;
        }
        mTakeMoney = mTakeMoney < minMoney ? minMoney : mTakeMoney;
        // The shown total leaves out lockMinMoney.
        mAllMoneyText.text = NumberFormat.CoinFormat(curAllMoney - lockMinMoney);

        mAddSubFrameCount = Time.frameCount;
        //如果最大值不大于最小值，关闭界面
        if (mMaxMoney <= mMinMoney) {
            UIManager.CloseUI(UIManager.TakeCoinUI);
            return;
        }
        else {
            UpdateMTakeScrollBar();
            UpdateMTakeMoneyText();
            UpdateMBuyBtnAndTitleInfo();
        }
        // Only when isFrist is true is the open notice sent to the server; calls with false just
        // refresh the display.
        if (isFrist) {
            // send
            CS_OPEN_INPUT_MONEY cs_open_input_money = new CS_OPEN_INPUT_MONEY();
            cs_open_input_money.cmd = 87;
            cs_open_input_money.gameid = gameId;
            cs_open_input_money.sitNum = chairId;
            string sendString = UnityEngine.JsonUtility.ToJson(cs_open_input_money);
            __GameNetManager.SendMsg(sendString, false);
        }
    }

    private void HandleCloseEvent() {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.TakeCoinUI);
    }

    /// <summary>
    /// Buy mode means the chosen amount is more than the player has.
    /// </summary>
    private void UpdateMBuyBtnAndTitleInfo() {
        if (mTakeMoney > mAllMoney) {
            mIsBuyNow = true;
        }
        else {
            mIsBuyNow = false;
        }

        if (mIsBuyNow) {
            // Only bank-rule, non-visitor accounts get the buy sprite and label; others see a gray
            // button labelled as add.
            if (LoginManager.IsBankRequireRule && !LMMonoSingleton<LoginManager>.GetInstance().IsVisitorAccount()) {
                mBuyBtn.GetComponent<Image>().sprite = mBuySprite;
                mBuyBtnText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_TAKECOIN_BTN_BUY);
            }
            else {
                mBuyBtn.GetComponent<Image>().sprite = mGraySprite;
                mBuyBtnText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_TAKECOIN_BTN_ADD);
            }
        }
        else {
            mBuyBtn.GetComponent<Image>().sprite = mAddSprite;
            mBuyBtnText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_TAKECOIN_BTN_ADD);
        }
    }

    private void HandleBuyMoneyEvent() {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // In buy mode nothing is sent and the page stays open; a bank page opens only under the
        // checks below.
        if (mIsBuyNow) {
            if (LoginManager.IsBankRequireRule && !LMMonoSingleton<LoginManager>.GetInstance().IsVisitorAccount()) {
                // The bank page opens unless this is the live app id on a platform other than the
                // Windows player.
                if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer) {
                    GameObject bankViewObj = UIManager.OpenUI(UIManager.GetBankPageResPath(), false);
                    if (bankViewObj != null) {
                        if (LoginManager.IsBankRequireRule) {
                            UIBankPageForVertical bankView = bankViewObj.GetComponent<UIBankPageForVertical>();
                            if (bankView != null) {
                                bankView.OpenBankPage(true, false, mRoomId, false);
                            }
                        }
                        else {
                            UIBankPage bankView = bankViewObj.GetComponent<UIBankPage>();
                            if (bankView != null) {
                                bankView.OpenBankPage(true, false, mRoomId);
                            }
                        }
                    }
                }
            }
        }
        else {
            // If either game root reports the seat taken, a tip is shown and the page closes
            // without sending anything.
            if (UIGame4Root.GetInstance() != null && UIGame4Root.GetInstance().IsSeatTaken(mChairId)) {
                UIGame4Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_SEAT_HAVE_PLAYER));
                UIManager.CloseUI(UIManager.TakeCoinUI);
                return;
            }

            if (RootForIxlaRio.GetInstance() != null && RootForIxlaRio.GetInstance().IsSeatTaken(mChairId)) {
                RootForIxlaRio.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_SEAT_HAVE_PLAYER));
                UIManager.CloseUI(UIManager.TakeCoinUI);
                return;
            }

            // Sit-down sends a JsonUtility-serialized request with chair, room and amount.
            // Enter-room and add-chip go through LobbyManager.
            if (mOpenType == UITakeCoinPage.OPENTYPE_SITDOWN) {
                if (RootForIxlaRio.GetInstance() != null) {
                    RootForIxlaRio.GetInstance().CreatTimeOut(true);
                }
                CS_CMD_ROOM_SITDOWN roomSitDown = new CS_CMD_ROOM_SITDOWN();
                roomSitDown.cmd = 29;
                roomSitDown.body = new CS_CMD_ROOM_SITDOWN_body();
                roomSitDown.body.chair = mChairId;
                roomSitDown.body.roomid = mRoomId;
                roomSitDown.body.takeInJetton = mTakeMoney;

                string sendString = UnityEngine.JsonUtility.ToJson(roomSitDown);
                __GameNetManager.SendMsg(sendString, false);
            }
            else if (mOpenType == UITakeCoinPage.OPENTYPE_ENTER_ROOM) {
                Debug.LogError("SendRoomEnter:" + DateTime.Now.Second + ":" + DateTime.Now.Millisecond);
                LMMonoSingleton<LobbyManager>.GetInstance().SendRoomEnter(mGameId, mRoomId, mTakeMoney);
            }
            else if (mOpenType == UITakeCoinPage.OPENTYPE_ADDCHIPS) {
                LMMonoSingleton<LobbyManager>.GetInstance().SendAddChip(mGameId, mTakeMoney);
            }
            // The page closes after any non-buy press, even for an open type that matched no
            // branch.
            UIManager.CloseUI(UIManager.TakeCoinUI);
        }
    }

    void OnEnable() {

    }

    void UpdateMTakeScrollBar() {
        // The stamp comes first because setting mTakeScrollBar.value fires onValueChanged in this
        // same frame.
        mAddSubFrameCount = Time.frameCount;
        // Maps the amount to a 0..1 position; e.g. min 1000, max 21000 and take 6000 give
        // 5000/20000 = 0.25. Doubles keep large amounts precise before the cast to float.
        float nowValue = (float)((double)(mTakeMoney - mMinMoney) / (double)(mMaxMoney - mMinMoney));
        Debug.LogError("nowValue:" + nowValue);
        mTakeScrollBar.value = nowValue;
        UpdateMDragMarkWidth(nowValue);
    }
    void UpdateMTakeMoneyText() {
        mTakeMoneyText.text = NumberFormat.CoinFormat(mTakeMoney);
    }

    public void UpdateMDragMarkWidth(float value) {
        // The mark's width is value times the scrollbar's sizeDelta.x, and its height is kept, so
        // it fills the bar up to the handle.
        mDragMark.GetComponent<RectTransform>().sizeDelta = new Vector2(value * mTakeScrollBar.GetComponent<RectTransform>().sizeDelta.x, mDragMark.GetComponent<RectTransform>().sizeDelta.y);
    }

    private void HandleAddEvent() {
        // Example: max 21000, step 500, take 20800 gives 21300, which is clamped to 21000.
        mTakeMoney += mStepMinMoney;
        if (mTakeMoney >= mMaxMoney) {
            mTakeMoney = mMaxMoney;
        }
        mAddSubFrameCount = Time.frameCount;
        UpdateMTakeScrollBar();
        UpdateMTakeMoneyText();
        UpdateMBuyBtnAndTitleInfo();
    }

    // Use this for initialization
    void Start() {
        // Listeners are wired in Start, which runs once, on first activation; OpenTakeCoinPage
        // does not rely on them.
        mAddBtn.onClick.AddListener(HandleAddEvent);
        mSubBtn.onClick.AddListener(HandleSubEvent);
        mCloseBtn.onClick.AddListener(HandleCloseEvent);
        mBuyBtn.onClick.AddListener(HandleBuyMoneyEvent);
        mTakeScrollBar.onValueChanged.AddListener(HandleScorllBarEvent);
        // Assignment replaces any earlier pointer-down handler instead of adding to it.
        mScrollClickBar.onPointDown = HandleClickBarEvent;

        mInputNumPage.Init();
        // The keypad's OK then feeds OnInputNumPageOk, which clamps the number.
        mInputNumPage.onInputOk = OnInputNumPageOk;
        mShowInputBtn.onClick.AddListener(HandleShowInputEvent);
    }

    void OnDisable() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnDestroy() {

    }

    private void HandleScorllBarEvent(float value) {
        Debug.LogError("HandleScorllBarEvent:" + value + ":" + mMaxMoney + ":" + mMinMoney + ":" + mStepMinMoney + ":" + mMinMoney + ":" + mAddSubFrameCount + ":" + Time.frameCount);
        // Only user-driven changes are handled; changes made by code in the stamped frame are
        // skipped.
        if (mAddSubFrameCount != Time.frameCount) {
            long tmpMoney = 0;
            // A value of exactly 1 gives the max, because the step grid from the min may not land
            // on it.
            if (value == 1.0f) {
                tmpMoney = mMaxMoney;
            }
            else {
                // Rounds down to the step grid above the min. With min 1000, max 21000, step 500
                // and value 0.33: 6600 / 500 = 13, times 500 = 6500, plus 1000 = 7500. The bar
                // itself is not moved to the rounded amount.
                tmpMoney = (long)(value * (mMaxMoney - mMinMoney)) / mStepMinMoney * mStepMinMoney + mMinMoney;
            }
            mTakeMoney = tmpMoney;
            UpdateMTakeMoneyText();
            UpdateMBuyBtnAndTitleInfo();
            UpdateMDragMarkWidth(value);
        }
    }

    public void HandleClickBarEvent(PointerEventData eventDataDrag) {
        // Passes the press to Scrollbar.OnDrag, so pressing the bar moves the handle the way a
        // drag to that point would.
        mTakeScrollBar.OnDrag(eventDataDrag);
        Debug.LogError("eventDataDrag:" + eventDataDrag.delta + ":" + eventDataDrag.position + ":" + eventDataDrag.pressPosition + ":" + eventDataDrag.scrollDelta);
    }
}
