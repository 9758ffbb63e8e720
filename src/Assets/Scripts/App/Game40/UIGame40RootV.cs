/*
 * Runs the lottery room screen for game "40": it turns the room-enter JSON into one page per room
 * type and routes input to whichever page is active. SetGameStatus parses the room status, builds
 * the parallel `options` (dropdown labels) and `record` (room types) lists, and creates the pages
 * once. It then passes country, id, date and room data to each page. From then on, the dropdown
 * index, `currentItem` and `allGame` stay aligned, and `CheckGameUpdata` swaps pages each frame
 * when the dropdown changes. Server events come in through `GlobalEventNotify`: reconnects and
 * reverts rebuild the status, and bet replies are checked against `mLogicSeq` before they are
 * shown.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIGame40RootV : MonoBehaviour
{
    /// <summary>
    /// Tracks whether the key panel is raised or lowered, so the open and close tweens only start
    /// on a real change.
    /// </summary>
    [HideInInspector]
    public enum KeyData
    {
        down,
        up
    }

    [HideInInspector]
    public enum BtnData
    {
        num,
        bet
    }
    /// <summary>
    /// Set to up by OnKeyboardOpen and ChangeColorkKeys, and back to down by OnKeyboardClose.
    /// </summary>
    [HideInInspector]
    public KeyData keyData;
    [HideInInspector]
    public BtnData btnData;

    [HideInInspector]
    public int curCountryId;

    public Sprite[] betNums;
    [SerializeField] private GameObject[] AllGame;
    [Space(10)]
    [Header("Vertical")]
    public GameObject imageMask;

    /// <summary>
    /// Read from the "Special4D" PlayerPrefs key in Start. It is stored in `record` for each 4D
    /// entry and used as `curGameId` when one of those entries is chosen.
    /// </summary>
    [HideInInspector]
    public int speace4D;
    [HideInInspector]
    public int mutily;

    private GameObject gameItem;
    /// <summary>
    /// Instantiated pages, one per dropdown option in the same order, so `allGame[i]` belongs to
    /// `options[i]` and `record[i]`.
    /// </summary>
    List<GameObject> allGame = new List<GameObject>();
    [HideInInspector]
    public int curGameId = -1;
    /// <summary>
    /// Index of the active page in `allGame`; CheckGameUpdata keeps it equal to `dropDown.value`.
    /// </summary>
    private int currentItem = 0;
    private LotteryProto.SC_SUBS_GAME_STATUS gameStatus = new LotteryProto.SC_SUBS_GAME_STATUS();

    [SerializeField] private Text myName;
    [SerializeField] private Text myCoin;
    [SerializeField] private Image myHead;


    [SerializeField] private Button btnBack;
    [SerializeField] private GameObject keysObj;
    [SerializeField] private GameObject gamePage;
    [SerializeField] private Transform gameMiddle;
    [SerializeField] private Dropdown dropDown;
    [SerializeField] private GameObject imgMask;
    [SerializeField] private UILotteryGamePage smallGamePage;

    /// <summary>
    /// Logic sequence of the last accepted server state. It is compared with incoming bet replies
    /// and set to -1 when a reconnect is requested.
    /// </summary>
    private int mLogicSeq = 0;
    /// <summary>
    /// Room type for each dropdown option, parallel to `options`; entries at or below 2 hold
    /// `speace4D` rather than a server room type.
    /// </summary>
    private List<int> record = new List<int>();
    private List<string> options = new List<string>();
    private static UIGame40RootV _instance;

    public static UIGame40RootV instance()
    {
        return _instance;
    }

    /// <summary>
    /// Stores the single instance returned by instance(); ShowPurchaseOrder reaches this object
    /// through it.
    /// </summary>
    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Subscribes to the three Game40 events, which OnDestroy removes again. It reads `speace4D`
    /// before SetGameStatus, because AddNum stores that value.
    /// </summary>
    private void Start()
    {
        imageMask.GetComponent<Button>().onClick.AddListener(OnListener);

        LMMonoSingleton<GameManager>.GetInstance().SetNextFunc(enFunc.enFunc_Lottery);
        speace4D = PlayerPrefs.GetInt("Special4D");

        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.Game40Reconnect, NetWorkDis);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.Game40Message, MessageNotify);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.Game40Revert, EndRecvMessage);

        SetGameStatus();
        
    }

    /// <summary>
    /// The back-button listener is added on enable and removed on disable, so re-enabling never
    /// registers it twice.
    /// </summary>
    private void OnEnable()
    {
        btnBack.GetComponent<Button>().onClick.AddListener(LeftHanderUp);
    }

    private void OnDisable()
    {
        btnBack.GetComponent<Button>().onClick.RemoveListener(LeftHanderUp);
    }

    /// <summary>
    /// Polls the dropdown every frame instead of using a change callback.
    /// </summary>
    private void Update()
    {
        CheckGameUpdata();
    }

    /// <summary>
    /// Shows the waiting UI and sends a default bet request with cmd 1; the cmd 1 reply comes back
    /// through MessageNotify.
    /// </summary>
    void BtnClickHand()
    {
        LotteryProto.CS_SUBS_SEND_BET k = new LotteryProto.CS_SUBS_SEND_BET();
        string json = JsonUtility.ToJson(k);
        UIManager.OpenUI(UIManager.WaitingUI, false);

        JokerPokerHandle.Send("40", 1, json);
    }

    /// <summary>
    /// Returns early when there is no room-enter body, and leaves the previous state in place.
    /// </summary>
    private void SetGameStatus()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body roomInfoBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (roomInfoBody == null)
        {
            return;
        }
        if (roomInfoBody.isReconnect)
        {
            GameObject preb = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (preb != null)
            {
                UITipsPage page = preb.GetComponent<UITipsPage>();
                if (page != null)
                {
                    page.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_REVERT_OVER), 1f);
                }
            }
        }

        ClientProto.FixRoomInfo info = roomInfoBody.roomInfo;
        // Room status arrives as a JSON string inside the room info and replaces `gameStatus`.
        gameStatus = JsonUtility.FromJson<LotteryProto.SC_SUBS_GAME_STATUS>(info.fixRoomPrivate);
        mLogicSeq = gameStatus.logicSeq;
        curCountryId = gameStatus.countryType;
        myCoin.text = NumberFormat.CoinFormat(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin);
        myName.text = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().name;


        // Both lists are rebuilt on every call, but the dropdown only gets its options on the
        // first build below. The lists must come out in the same order each time to stay aligned
        // with it.
        options.Clear();
        record.Clear();

        // Quick bet is always added first, so `record[0]` is 14 and `allGame[0]` is the quick-bet
        // page.
        AddNum(14);

        for (int i = 0; i < gameStatus.roomLists.Length; ++i)
        {
            AddNum(gameStatus.roomLists[i].roomType);
        }

        // Pages are created only once; later calls reuse them and only refresh their data.
        if (allGame.Count == 0)
        {
            AddGameType();

            dropDown.AddOptions(options);
        }

        for (int i = 0; i < allGame.Count; ++i)
        {
            allGame[i].GetComponent<GameIDManager>().initCtry(gameStatus.countryType, gameStatus.gameUniqueId
                , gameStatus.dateStr);
            for (int j = 0; j < gameStatus.roomLists.Length; ++j)
            {
                if (allGame[i].GetComponent<GameIDManager>().curRoomType == gameStatus.roomLists[j].roomType)
                {
                    allGame[i].GetComponent<GameIDManager>().SetRoomListInfo(gameStatus.roomLists[j]);
                    // Room types 8 through 12 are also given to the page at index 0 (quick bet),
                    // so it holds data for those room types too.
                    if (gameStatus.roomLists[j].roomType == 10
                        || gameStatus.roomLists[j].roomType == 8
                        || gameStatus.roomLists[j].roomType == 9
                        || gameStatus.roomLists[j].roomType == 11
                        || gameStatus.roomLists[j].roomType == 12)
                    {
                        allGame[0].GetComponent<GameIDManager>().SetRoomListInfo(gameStatus.roomLists[j]);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Creates one hidden page per `record` entry. Types above 2 pick the prefab at the index equal
    /// to the room type, so `AllGame` must have a prefab at each such index. Entries at or below 2
    /// are the 4D group and take the prefab at `i - 1`. Because index 0 is always quick bet, these
    /// entries start at i = 1, giving prefabs 0, 1, 2 in order.
    /// </summary>
    private void AddGameType()
    {
        for (int i = 0; i < record.Count; i++)
        {
            if (record[i] <= 2)
            {
                gameItem = GameObject.Instantiate(AllGame[i - 1], gameMiddle);
            }
            else
            {
                gameItem = GameObject.Instantiate(AllGame[record[i]], gameMiddle);
            }

            gameItem.GetComponent<RectTransform>().localPosition = new Vector2(-1.5f, -45);
            gameItem.transform.localScale = new Vector3(1, 1, 1);
            allGame.Add(gameItem);
            gameItem.SetActive(false);
            // Pages without a GameIDManager are still added, but they get no room type.
            if (gameItem.GetComponent<GameIDManager>() != null)
            {
                gameItem.GetComponent<GameIDManager>().setRoomType(record[i]);
            }
        }

    }

    /// <summary>
    /// Maps a room type to its dropdown label and room-type record. Types 3 through 14 get a fixed
    /// label; any other type is treated as the 4D group.
    /// </summary>
    private void AddNum(int num)
    {
        string nameItem = " ";
        switch (num)
        {
            case 3:
                nameItem = "COLOK JITU";
                break;
            case 4:
                nameItem = "COLOK BEBAS";
                break;
            case 5:
                nameItem = "COLOK BEBAS 2D";
                break;
            case 6:
                nameItem = "COLOK NAGA";
                break;
            case 7:
                nameItem = "SHIO";
                break;
            case 8:
                nameItem = "TENGAH TEPI";
                break;
            case 9:
                nameItem = "DASAR";
                break;
            case 10:
                nameItem = "50-50";
                break;
            case 11:
                nameItem = "SILANG HOMO";
                break;
            case 12:
                nameItem = "KEMBANG KEMPIS";
                break;
            case 13:
                nameItem = "KOMBINASI";
                break;
            case 14:
                nameItem = "QUICK BET";
                break;
        }

        // A blank label means the type was not in the switch. With `speace4D` at 1 or 2, three
        // entries are added ("4D/3D/2D" plus two KOMBINASI entries), each recorded as `speace4D`.
        // With other values, only the two KOMBINASI entries are added.
        if (nameItem == " ")
        {
            // The group is skipped when its "4D/3D/2D" label is already present, so it is added
            // only once when that label exists.
            if (options.Contains("4D/3D/2D"))
            {
                return;
            }
            if (speace4D == 1)
            {
                options.Add("4D/3D/2D");
                record.Add(speace4D);
                Debug.Log("11111111111");
            }
            else if (speace4D == 2)
            {
                options.Add("4D/3D/2D");
                record.Add(speace4D);
                Debug.Log("222222222222");
            }
            options.Add("4D/3D/2D KOMBINASI");
            options.Add("2D KOMBINASI");
            record.Add(speace4D);
            record.Add(speace4D);
        }
        else if (nameItem != " ")
        {
            options.Add(nameItem);
            record.Add(num);
        }
    }

    /// <summary>
    /// These forwarding methods all act on the page at `currentItem`, so they must run after
    /// SetGameStatus has filled `allGame`.
    /// </summary>
    public void SetAllBetValue()
    {
        Debug.Log("提交 所有押注");
        allGame[currentItem].GetComponent<GameIDManager>().OnConfirmBet();
    }

    public void SetSelectedNumImg(int a)
    {
        allGame[currentItem].GetComponent<GameIDManager>().OnSelectType(a);
    }

    public void SetDoubleBet(bool isDouble)
    {
        allGame[currentItem].GetComponent<GameIDManager>().SetDoubleBet(isDouble);
    }

    public void ClearAllBet()
    {
        allGame[currentItem].GetComponent<GameIDManager>().OnCancelBet();
    }

    public void ChangeQuicklyBetButton()
    {
        keysObj.GetComponent<UIGame40Keys>().ChangeQuicklyBetButton();
    }

    public int GetCurrentGameLogid()
    {
        return mLogicSeq;
    }

    /// <summary>
    /// Hides the tap-catching mask that XiaZhu shows and tells the active page to close its keys.
    /// </summary>
    void OnListener()
    {
        imageMask.SetActive(false);
        allGame[currentItem].GetComponent<GameIDManager>().CloseKeysEvent();
    }

    /// <summary>
    /// Forwards the pressed key value to the active page.
    /// </summary>
    public void GotoKyes(int a)
    {
        if ( btnData == UIGame40RootV.BtnData.num )
        {
            allGame[currentItem].GetComponent<GameIDManager>().OnClickNum(a);
        }
        else
        {
            allGame[currentItem].GetComponent<GameIDManager>().OnClickNum(a);
        }
    }

    /// <summary>
    /// Opens a game by room type. Values below 3 mean the 4D group, and the search below finds the
    /// first `record` entry equal to `speace4D`. Example: with `speace4D` = 1 and record [14, 1, 1,
    /// 1, 3], index 0 selects entry 1. If no entry matches, the page at the previous `currentItem`
    /// (or 1 for the 4D group) is shown.
    /// </summary>
    public void SetChoiceGame(int index)
    {
        
        if (index < 3)
        {
            currentItem = 1;
            curGameId = speace4D;
        }
        else
        {
            curGameId = index;
        }
        for (int i = 0; i < record.Count; i++)
        {
            if (curGameId == record[i])
            {
                // Setting the dropdown and `currentItem` together keeps CheckGameUpdata from
                // seeing a mismatch and switching again.
                dropDown.value = i;
                currentItem = i;
                break;
            }
        }

        allGame[currentItem].SetActive(true);
        gamePage.SetActive(true);
    }

    /// <summary>
    /// Handles the revert event. It skips the rebuild for a reconnect whose nonzero logic sequence
    /// equals the one already held, since nothing has changed.
    /// </summary>
    void EndRecvMessage(int eventId, object param)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body roomInfoBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (roomInfoBody == null)
        {
            return;
        }

        ClientProto.FixRoomInfo info = roomInfoBody.roomInfo;
        gameStatus = JsonUtility.FromJson<LotteryProto.SC_SUBS_GAME_STATUS>(info.fixRoomPrivate);
        if (roomInfoBody.isReconnect && gameStatus.logicSeq != 0 && gameStatus.logicSeq == this.mLogicSeq)
        {
            return;
        }

        UnityEngine.Debug.Log("断线重连+++++++++++++");
        /// 重连
        SetGameStatus();
    }

    void GetMessage()
    {

    }
    /// <summary>
    /// Each removal runs only when a GlobalEventNotify instance already exists.
    /// </summary>
    private void OnDestroy()
    {

        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null) LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.Game40Reconnect, NetWorkDis);
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null) LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.Game40Message, MessageNotify);
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null) LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.Game40Revert, EndRecvMessage);

        imageMask.GetComponent<Button>().onClick.RemoveListener(OnListener);
    }

    /// <summary>
    /// Shows the mask, then asks the active page for a random selection. The seed comes from the
    /// first four bytes of a new Guid, and `Next(0, 9)` returns 0 to 8 because the upper bound is
    /// excluded.
    /// </summary>
    public void XiaZhu()
    {
        imageMask.gameObject.SetActive(true);
        Guid guid = System.Guid.NewGuid();
        byte[] bytes = guid.ToByteArray();
        int rndSeed = BitConverter.ToInt32(bytes, 0);//注意：rndSeed需要传一个整形
        System.Random rand = new System.Random(rndSeed);
        rndSeed = rand.Next(0, 9);

        allGame[currentItem].GetComponent<GameIDManager>().RandomSelectNumber(rndSeed);
    }

    /// <summary>
    /// A first pass checks the sequence, and a second pass dispatches. Only cmd 1 (bet reply) is
    /// sequence-checked; cmd 12 (back to lobby) is always handled.
    /// </summary>
    void MessageNotify(int eventId, object param)
    {
        LotteryGamePacket result = (LotteryGamePacket)param;
        bool isNeedRevert = false;
        UnityEngine.Debug.Log("显示当前的CMD" + result.cmd);
        switch (result.cmd)
        {
            case 1:
                isNeedRevert = ProcessNeedRevertGame(result.sendBet.logicSeq);
                break;
            case 12:
                break;
        }
        if (isNeedRevert)
        {
            return;
        }

        switch (result.cmd)
        {
            case 1:
                ShowPurchaseOrder(result.sendBet);
                break;
            case 12:
                BackRoom(result.backLobby);
                break;
        }
    }

    /// <summary>
    /// Accepts a sequence equal to `mLogicSeq` or up to two ahead of it. Example: with `mLogicSeq`
    /// 5, values 5, 6 and 7 are accepted and stored, while 8 or 4 trigger a reconnect. In that case
    /// `mLogicSeq` becomes -1, the heartbeat time moves 2 seconds ahead, and the message is dropped
    /// by returning true.
    /// </summary>
    private bool ProcessNeedRevertGame(int logicSeq)
    {
        Debug.LogError("ISEQ:" + logicSeq + ":" + mLogicSeq);
        if (mLogicSeq != logicSeq && mLogicSeq != logicSeq - 1 && mLogicSeq != logicSeq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + mLogicSeq);
            mLogicSeq = -1;
            __GameNetManager.SetGetHeartTime(Time.realtimeSinceStartup + 2f);
            __GameNetManager.SendReconnectConfirm();
            return true;
        }
        mLogicSeq = logicSeq;
        return false;
    }

    /// <summary>
    /// A successful bet clears the active page and opens the details page with the reply. A failure
    /// shows the server's error text as a tip.
    /// </summary>
    private void ShowPurchaseOrder(LotteryProto.SC_SUBS_SEND_BET betInfo)
    {
        if (betInfo.isOk)
        {
            allGame[currentItem].GetComponent<GameIDManager>().ClearPage();
            GameObject preb = UIManager.OpenUI(UIManager.LotteryDetailsUI, false);
            if (preb != null)
            {
                UILotteryDetailsPage page = preb.GetComponent<UILotteryDetailsPage>();
                if (page != null)
                {
                    page.UpdateBetPage(betInfo);
                }
            }
        }
        else
        {
            Debug.LogError("当前接收的错误信息为：" + betInfo.error);
            UIGame40RootV.instance().ShowTips(betInfo.error);
        }
    }

    public void ShowTips(string tip)
    {
        GameObject preb = UIManager.OpenUI(UIManager.GetTipsUI(), false);
        if (preb != null)
        {
            UITipsPage page = preb.GetComponent<UITipsPage>();
            if (page != null)
            {
                page.OpenTipsPage(tip, 1f);
            }
        }
    }

    void NetWorkDis(int eventId, object param)
    {
        SetGameStatus();
    }

    /// <summary>
    /// Does nothing when the server refuses the exit. Otherwise it acts only when the leaving
    /// player id equals the logged-in account id.
    /// </summary>
    void BackRoom(LotteryProto.SC_SUBS_ROOM_BACKLOBBY Backinfo)
    {
        if (!Backinfo.result)
        {
            Debug.LogError("当前无法退出退出房间" + Backinfo);
            return;
        }
        if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(Backinfo.levelPlayerId) == 0)
        {
            // Coins are updated only when `jetton` is above this threshold.
            if (Backinfo.jetton > -999999999)
            {
                LMMonoSingleton<LoginManager>.GetInstance().setAllCoin(Backinfo.jetton);
            }
            // Leaves the game state for home only when the current state is "CStateGame". It
            // clears the back reason first, so an empty or "0" reason leaves it blank.
            if (__StateStack._NowStateScriptName() == "CStateGame")
            {

                __StateStack.SwitchState("CStateHome", false);

                LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(string.Empty);
                if (!string.IsNullOrEmpty(Backinfo.reason) && Backinfo.reason != "0")
                {
                    int reason = 0;
                    // A numeric reason is used as a localization key. Any other text is stored as
                    // the reason unchanged.
                    if (int.TryParse(Backinfo.reason, out reason))
                    {
                        LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)reason));
                    }
                    else
                    {
                        LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(Backinfo.reason);
                    }
                }
                Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().GetBackReason() + ":");
            }
        }
    }

    void SetMessageNotify(int eventId, object param)
    {
        SetGameStatus();
    }

    /// <summary>
    /// Back button: hides and clears the active page, lowers the keys, and returns to the small
    /// game page.
    /// </summary>
    private void LeftHanderUp()
    {
        allGame[currentItem].SetActive(false);
        allGame[currentItem].GetComponent<GameIDManager>().ClearPage();
        OnKeyboardClose();
        smallGamePage.gameObject.SetActive(true);
        gamePage.SetActive(false);
    }

    /// <summary>
    /// Raises the keys by tweening to y = 40 over 0.5 s. On the quick-bet page (item 0), it also
    /// shows `imgMask` and passes true to CloseBet; other pages pass false.
    /// </summary>
    public void ChangeColorkKeys()
    {
        if (keyData != KeyData.up)
        {
            keyData = KeyData.up;
            keysObj.GetComponent<RectTransform>().DOAnchorPosY(40f, 0.5f);
            if (currentItem == 0)
            {
                imgMask.gameObject.SetActive(true);
                keysObj.GetComponent<UIGame40Keys>().CloseBet(true);
            }
            else
            {
                keysObj.GetComponent<UIGame40Keys>().CloseBet(false);
            }
        }
    }
    public void OnKeyboardOpen()
    {
        if (keyData != KeyData.up)
        {
            keyData = KeyData.up;
            keysObj.GetComponent<RectTransform>().DOAnchorPosY(40f, 0.5f);
            if (currentItem == 0)
            {
                imgMask.gameObject.SetActive(true);
                keysObj.GetComponent<UIGame40Keys>().CloseBet(true);
            }
            else
            {
                keysObj.GetComponent<UIGame40Keys>().CloseBet(false);
            }
        }
    }

    /// <summary>
    /// Lowers the keys by tweening to y = -195 over 0.5 s; it does nothing if they are already
    /// down.
    /// </summary>
    public void OnKeyboardClose()
    {
        if (keyData != KeyData.down)
        {
            keyData = KeyData.down;

            keysObj.GetComponent<RectTransform>().DOAnchorPosY(-195f, 0.5f);

        }
    }

    /// <summary>
    /// Finds the odds entry with this bet type in the room matching `curGameId`. A new default
    /// `roomOdds` is returned when no room or bet type matches.
    /// </summary>
    public LotteryProto.roomOdds GetCurGameOdd(int type)
    {
        LotteryProto.roomOdds temp = new LotteryProto.roomOdds();
        for (int i = 0; i < gameStatus.roomLists.Length; ++i)
        {
            if (this.curGameId == gameStatus.roomLists[i].roomType)
            {
                for (int j = 0; j < gameStatus.roomLists[i].odds.Length; ++j)
                {
                    if (type == gameStatus.roomLists[i].odds[j].betType)
                    {
                        temp = gameStatus.roomLists[i].odds[j];
                        break;
                    }
                }
                break;
            }
        }
        return temp;
    }

    /// <summary>
    /// Runs each frame. The old page is hidden, cleared and its keys lowered when the new entry has
    /// a different room type, or when the current type is `speace4D`. The second case is needed
    /// because the three 4D entries share one record value but are separate pages.
    /// </summary>
    void CheckGameUpdata()
    {
        if (this.currentItem != dropDown.value)
        {
            if (this.curGameId != this.record[dropDown.value] || this.curGameId == speace4D)
            {
                allGame[currentItem].SetActive(false);
                allGame[currentItem].GetComponent<GameIDManager>().ClearPage();
                OnKeyboardClose();
            }

            currentItem = dropDown.value;
            curGameId = this.record[dropDown.value];
            allGame[currentItem].SetActive(true);
        }
    }

    private void SetSendBet()
    {
        LotteryProto.CS_SUBS_SEND_BET k = new LotteryProto.CS_SUBS_SEND_BET();
        string json = JsonUtility.ToJson(k);
        UIManager.OpenUI(UIManager.WaitingUI, false);

        JokerPokerHandle.Send("40", 1, json);
    }

    /// <summary>
    /// Returns 0 when either argument is not positive; `num` is only used in that check. The rate
    /// is `disc_normal` divided by 10000, and since the loop does not break, the last matching room
    /// sets it. Example: type 1000 with `disc_normal` 2500 gives 250. With `isMiuns` -1, the factor
    /// is 1000 * -1 + 1000 = 0, so the result is 0.
    /// </summary>
    public double GetDiscountValue(int num, int type, int isMiuns = 1)
    {
        if (num <= 0 || type <= 0)
        {
            Debug.Log("钱数或者类型不正确");
            return 0;
        }

        double value = 0f;

        for (int i = 0; i < gameStatus.roomLists.Length; ++i)
        {
            if (curGameId == gameStatus.roomLists[i].roomType)
            {
                if (isMiuns < 0)
                {
                    value = (type * isMiuns + type) * ((gameStatus.roomLists[i].disc.disc_normal) / 10000f);
                }
                else
                {
                    value = type * ((gameStatus.roomLists[i].disc.disc_normal) / 10000f);
                }
            }
        }
        return value;
    }

    /// <summary>
    /// All arithmetic is in int before conversion to double. Example: num 100, bti 5, discount 0
    /// gives 100. With bti -3, the base is 100 * -3 + 100 = -200, and `discount` times that base is
    /// then subtracted.
    /// </summary>
    public double GetZhongTotleWin(int num, int bti, int discount)
    {
        if (num <= 0)
            return 0f;
        double value = 0f;
        if (bti < 0)
        {
            value = num * bti + num  - (num * bti + num) * discount;
        }
        else
        {
            value = num - num * discount;
        }

        return value;
    }

    /// <summary>
    /// Nested lookup by room (`curGameId`), then bet type `index`, then special number `params2`;
    /// the matched odds are divided by 10000. Each level stops at its first match, and 0 is
    /// returned when nothing matches.
    /// </summary>
    public double GetSpeceDiscountValue(int index, string params2)
    {
        double value = 0f;
        for (int i = 0; i < gameStatus.roomLists.Length; ++i)
        {
            if (curGameId == gameStatus.roomLists[i].roomType)
            {
                for (int j = 0; j < gameStatus.roomLists[i].specailOdds.Length; ++j)
                {
                    if (index == gameStatus.roomLists[i].specailOdds[j].betType)
                    {
                        for (int k = 0; k < gameStatus.roomLists[i].specailOdds[j].detail.Length; ++k)
                        {
                            if (params2 == gameStatus.roomLists[i].specailOdds[j].detail[k].specalNum)
                            {
                                value = (gameStatus.roomLists[i].specailOdds[j].detail[k].odds / 10000f);
                                break;
                            }
                        }
                        break;
                    }
                }
                break;
            }
        }
        return value;
    }
}
