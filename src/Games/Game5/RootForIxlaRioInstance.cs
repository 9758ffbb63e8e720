/*
 * Runs the domino table while it is open. MyStart reads the room-enter body from the lobby and
 * resets both tables; after that, game messages raised through GlobalEventNotify arrive at
 * OnGameMessage, which parses each JSON body by its sub-command and hands it to one handler. Each
 * handler updates the 2D seats (mGamePlayerList, one per chair) and the 3D controller side by
 * side. They keep shared state, such as mMyChair, mTakenSeats, mAllGameChip and mMyTurn, that the
 * move buttons read later. The player's moves leave through Send, and the result plays as a
 * coroutine that resets the pot and its flags when it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DominoProto;
using Game5;
using IxlaRio;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The domino table (game 5) while it is open: the room entered, its seats on the 2D table (the seats
/// PlayerInfo_i (i), chair i) and on the 3D table, the table's game messages (seats, a round's start, turns, bets,
/// the result, chat, the last domino shown, refusals), the player's moves (fold, check, call, bet, all-in), the pot,
/// the move log, the logic sequence the heartbeat reports, the held chairs, the tips, the wait for the server's
/// answer to a sit-down, and leaving with confirm (the back button or Esc).</summary>
public partial class RootForIxlaRio : MonoBehaviour
{
    /// <summary>
    /// Returned by GetInstance. OnDestroy clears it only while it still refers to this object, so a
    /// newer table's instance is kept.
    /// </summary>
    static RootForIxlaRio mInstance;

    public int mHeartBeatLogicSeq;

    /// <summary>
    /// The chairs the latest SEAT_STATUS marked as set. It is rebuilt from that one message each
    /// time, so a chair the message leaves out counts as free.
    /// </summary>
    readonly System.Collections.Generic.HashSet<int> mTakenSeats = new System.Collections.Generic.HashSet<int>();

    public const string CHECK_CARD_KEY_TIME = "{TIME}";
    public const string MOVEHIS_KEY_GAMENUM = "{NUM}";
    public const string MOVEHIS_KEY_NAME = "{NAME}";
    /// <summary>Seconds the jackpot win shows (its count-up takes two less).</summary>
    public const float JACKPOT_SHOW_TIME = 5f;

    /// <summary>Which of the 3D table's seven places are used by a table of each size (row: seats; 1: used).</summary>
    public static int[,] mSetOpenSet = new int[8, 7]
    {
        { 0, 0, 0, 0, 0, 0, 0 },
        { 1, 0, 0, 0, 0, 0, 0 },
        { 1, 0, 0, 1, 0, 0, 0 },
        { 1, 0, 1, 0, 1, 0, 0 },
        { 1, 1, 0, 1, 0, 1, 0 },
        { 1, 1, 0, 1, 1, 0, 1 },
        { 1, 1, 1, 1, 1, 0, 1 },
        { 1, 1, 1, 1, 1, 1, 1 },
    };

    /// <summary>
    /// Parent of the seven 2D seats. Only one of it and the 3D controller is shown at a time (see
    /// OnButtton_BtnView).
    /// </summary>
    [SerializeField] private GameObject mPlayersRoot;
    /// <summary>
    /// Every handler updates the 3D table even while it is hidden, so switching views shows the
    /// current state.
    /// </summary>
    [SerializeField] private Point3DController m_3DController;
    [SerializeField] private UIGame5UserBar mUserBar;
    [SerializeField] private UIPointTurnBar mTurnBar;
    [SerializeField] private UGUIHelper mPagesHelper;
    [SerializeField] private Button mBackButton;
    [SerializeField] private Button mHistoryButton;
    [SerializeField] private Button mChatButton;
    [SerializeField] private Button mViewButton;
    [SerializeField] private Button mRuleButton;
    [SerializeField] private Button mFoldButton;
    [SerializeField] private Button mCheckButton;
    [SerializeField] private Button mCallButton;
    [SerializeField] private Button mBetButton;
    [SerializeField] private Button mAllInButton;
    /// <summary>
    /// The move buttons. Only OnNoticeBet for the player's own chair opens them; sending a move,
    /// another seat's turn, the player's own bet echo and SetForbidBetState all close them.
    /// </summary>
    [SerializeField] private GameObject mOperateRoot;
    [SerializeField] private Image mBgImage;
    [SerializeField] private Image mTableImage;
    /// <summary>
    /// The round's pot. OnGameStart, OnSendBet, the result and JumpChag write it.
    /// </summary>
    [SerializeField] private Text mTableJackPotText;
    /// <summary>
    /// The jackpot; only SetJackpot writes it.
    /// </summary>
    [SerializeField] private Text mJackpotText;
    [SerializeField] private Text mCheckCardTimeText;
    [SerializeField] private Text mStateText;
    [SerializeField] private Animator mHisdtoryAnimator;
    [SerializeField] private Animator mBackAnimator;
    [SerializeField] private Animator mChatAnimator;
    [SerializeField] private GameObject mTablePKGo;
    [SerializeField] private Text mTablePKText;
    [SerializeField] private Sprite[] mChipsImage;
    [SerializeField] private Sprite[] mEmojiSprites;
    [SerializeField] private Texture[] m_HeadTextureAry;
    /// <summary>
    /// Pot chip objects. SetDestoryChip hides every one from index count on.
    /// </summary>
    [SerializeField] private GameObject[] mGame5AllinChipsRoot;
    [SerializeField] private Text[] mGame5AllinChipsText;
    /// <summary>
    /// Indexed directly by the position passed to GetFivePosition; mSevenPositions is indexed the
    /// same way by GetSevenPosition.
    /// </summary>
    [SerializeField] private GameObject[] mFivePositions;
    [SerializeField] private GameObject[] mSevenPositions;

    /// <summary>
    /// Holds DominoGame.GameId until MyStart overwrites it from the room-enter body. Send uses it
    /// for every move.
    /// </summary>
    public string mGameID = DominoGame.GameId;
    public int mCurSitNum = -1;

    private string mRoomID = string.Empty;
    /// <summary>
    /// Parsed in MyStart from the room's fixRoomPrivate JSON. Its maxPlayer sets the seats shown,
    /// the table image and the 3D layout.
    /// </summary>
    private FixRoomTexasInfo mRoomInfo = new FixRoomTexasInfo();
    /// <summary>
    /// The list index is the chair. Awake fills it once with seven seats, and the handlers index it
    /// by chair with no lookup.
    /// </summary>
    private List<UIPointPlayer> mGamePlayerList = new List<UIPointPlayer>();
    /// <summary>
    /// Element 0 is a state flag (Done or UnDone, as a string), not a line; log lines start at
    /// index 1. After two moves the list is [UnDone, "A : ...", "B : ..."].
    /// </summary>
    private readonly List<string> moveHistory = new List<string> { UIPointChatPage.GameMoveState.Done.ToString() };
    /// <summary>
    /// Set while the leave confirmation is open; set back to null as soon as one of its buttons is
    /// pressed.
    /// </summary>
    private GameObject mEscapeMessageBox;
    private float mNextQueryJeackPotTime;
    /// <summary>
    /// -1 means no check-card deadline; OnGameStart sets it back to -1.
    /// </summary>
    private float mCheckCardEndTime = -1f;
    private float mCountSubTime;
    private float mCountAllTime;
    private float mCountTableTime = 5f;
    private bool mChatPageIsChat = true;
    private bool mIsSitDown;
    private bool mIsGameStart;
    private bool mIsStartPlayResult;
    private int mOpenHistoryPageTimes;
    private int mPreSelectIndex;
    private int mZhuangJiaChair;
    /// <summary>
    /// How many pot chip objects are still shown, as SetDestoryChip last left them.
    /// </summary>
    private int mCurChipsCount;
    /// <summary>
    /// -1 while the player only watches. A seated SEAT_STATUS entry with the player's own id sets
    /// it, and an emptied own seat sets it back to -1.
    /// </summary>
    private int mMyChair = -1;
    /// <summary>
    /// The pot as the server last sent it, from start.pot and then from each bet's pot. The result
    /// moves it to the pool and zeroes it.
    /// </summary>
    private long mAllGameChip;
    /// <summary>
    /// JumpChag moves mCurJumpValue toward this target; mJumpSpeed is the step's multiplier and its
    /// sign sets the direction.
    /// </summary>
    private long mToJumpValue;
    private long mCurJumpValue;
    private long mJumpSpeed;
    private Coroutine mJumpCor;
    /// <summary>
    /// Only a count-up started with isTotal is kept here, so a new total stops the previous one;
    /// other count-ups run to their end.
    /// </summary>
    private Coroutine mChipTextChangeCor;
    private Coroutine pkCoroutine;
    private Tweener mPkGoTweener;
    private Tweener mPkTxtTweener;
    /// <summary>
    /// The last NOTICE_BET for the player's own chair. Call, bet and all-in take their amounts from
    /// it and send 0 when it is null; SetForbidBetState clears it.
    /// </summary>
    private SC_SUBS_NOTICE_BET mMyTurn;
    private readonly ResultControl mGameResultControl = new ResultControl();

    /// <summary>The round's result being shown (the pot to the winner, then the table cleared).</summary>
    private class ResultControl
    {
        /// <summary>
        /// True while PlayGameResult runs. Stop only clears the flag; it does not stop the
        /// coroutine.
        /// </summary>
        public bool Playing;

        public void Stop()
        {
            Playing = false;
        }
    }

    public static RootForIxlaRio GetInstance()
    {
        return mInstance;
    }

    /// <summary>
    /// Reflects only the latest SEAT_STATUS (see mTakenSeats).
    /// </summary>
    public bool IsSeatTaken(int chair)
    {
        return mTakenSeats.Contains(chair);
    }

    public void ShowTips(string text)
    {
        // The tip page gets 2 as its time.
        UIManager.OpenUI(UIManager.GetTipsUI(), false).GetComponent<UITipsPage>().OpenTipsPage(text, 2f);
    }

    /// <summary>Shows (or ends) the wait for the server's answer; the wait page closes itself when it times out.</summary>
    public void CreatTimeOut(bool waiting)
    {
        if (waiting)
        {
            UIManager.OpenUI(UIManager.WaitingUI, false);
        }
        else
        {
            UIManager.CloseUI(UIManager.WaitingUI);
        }
    }

    /// <summary>
    /// InitGame runs first, before the seats are looked up.
    /// </summary>
    private void Awake()
    {
        InitGame();
        // Each of the seven children must exist under exactly this name, seat i at list index i,
        // because every handler indexes the list by chair. Seat 3, for example, is "PlayerInfo_3
        // (3)".
        for (int i = 0; i < 7; i++)
        {
            Transform seat = mPlayersRoot.transform.Find("PlayerInfo_" + i + " (" + i + ")");
            mGamePlayerList.Add(seat.gameObject.GetComponent<UIPointPlayer>());
        }
        // Added in Awake and removed only in OnDestroy, so messages still arrive while the object
        // is disabled. The buttons, by contrast, follow OnEnable and OnDisable.
        GlobalEventNotify.GetInstance().AddEvent(EventType.DominoGameMessage, OnGameMessage);
    }

    private void OnDestroy()
    {
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.DominoGameMessage, OnGameMessage);
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    private void OnEnable()
    {
        mBackButton.onClick.AddListener(OnButtton_BtnBack);
        mHistoryButton.onClick.AddListener(OnButtton_BtnHistory);
        mChatButton.onClick.AddListener(OnButtton_BtnContectMe);
        mViewButton.onClick.AddListener(OnButtton_BtnView);
        mRuleButton.onClick.AddListener(OnButtton_BtnRule);
        mFoldButton.onClick.AddListener(OnButtton_BtnFold);
        mCheckButton.onClick.AddListener(OnButtton_BtnCheck);
        mCallButton.onClick.AddListener(OnButtton_BtnCall);
        mBetButton.onClick.AddListener(OnButtton_BtnBet);
        mAllInButton.onClick.AddListener(OnButtton_BtnAllIn);
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnButtton_BtnBack);
        mHistoryButton.onClick.RemoveListener(OnButtton_BtnHistory);
        mChatButton.onClick.RemoveListener(OnButtton_BtnContectMe);
        mViewButton.onClick.RemoveListener(OnButtton_BtnView);
        mRuleButton.onClick.RemoveListener(OnButtton_BtnRule);
        mFoldButton.onClick.RemoveListener(OnButtton_BtnFold);
        mCheckButton.onClick.RemoveListener(OnButtton_BtnCheck);
        mCallButton.onClick.RemoveListener(OnButtton_BtnCall);
        mBetButton.onClick.RemoveListener(OnButtton_BtnBet);
        mAllInButton.onClick.RemoveListener(OnButtton_BtnAllIn);
    }

    /// <summary>The table of the room just entered: the re-skin's background and table (of 5 or 7 seats), its seats on
    /// both tables, all empty until the server sends them; the 2D table shows first.</summary>
    public void MyStart()
    {
        // The lobby must already hold the room-enter body when this runs.
        ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        mGameID = body.gameid;
        mRoomID = body.roomid;
        mRoomInfo = JsonUtility.FromJson<FixRoomTexasInfo>(body.roomInfo.fixRoomPrivate);
        // The player starts as a watcher. A chair arrives only through SEAT_STATUS.
        mMyChair = -1;
        mIsSitDown = false;
        LMMonoSingleton<LobbyManager>.GetInstance().SetMeChr(-1);
        // The 3D table is sized to the room before any seat is set on it.
        m_3DController.Init(mRoomInfo.maxPlayer);
        Sprite[] skin = LMMonoSingleton<Boot>.GetInstance().GetHuanpiSpriteObj(DominoGame.GameId);
        mBgImage.sprite = skin[(int)Boot.subIndex.bgImg];
        // A 7-seat room gets table1Img; any other size gets table0Img.
        mTableImage.sprite = skin[mRoomInfo.maxPlayer == 7 ? (int)Boot.subIndex.table1Img : (int)Boot.subIndex.table0Img];
        // Seats beyond maxPlayer are hidden and not re-initialised. With maxPlayer 5, seats 5 and
        // 6 are hidden.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            mGamePlayerList[i].SetMode(EnPlayerMode.enPlayerMode_Watch, i < mRoomInfo.maxPlayer);
            if (i < mRoomInfo.maxPlayer)
            {
                mGamePlayerList[i].ReInitSelfPlayer(null, i, mRoomID);
            }
        }
        mOperateRoot.SetActive(false);
        mUserBar.HideImmediately();
        mPlayersRoot.SetActive(true);
        // The 2D table shows first; the view button switches to the 3D one.
        m_3DController.gameObject.SetActive(false);
        mAllGameChip = 0;
        mTableJackPotText.text = NumberFormat.CoinFormat(0);
        mStateText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_WAIT_SITDOWN);
    }

    public string GetRoomID()
    {
        return mRoomID;
    }

    /// <summary>The seats of the table (5 or 7).</summary>
    public int GetRoomCount()
    {
        return mRoomInfo.maxPlayer;
    }

    public long GetBlind()
    {
        return mRoomInfo.blind;
    }

    public GameObject GetFivePosition(int position)
    {
        return mFivePositions[position];
    }

    public GameObject GetSevenPosition(int position)
    {
        return mSevenPositions[position];
    }

    public int GetPreSelectIndex()
    {
        return mPreSelectIndex;
    }

    /// <summary>The move chosen ahead on the action bar, told to the server (0: none).</summary>
    public void SendPreSelection(int index)
    {
        // The choice is stored locally before it is sent, so GetPreSelectIndex reflects it before
        // the server answers.
        SetPreSelectIndex(index);
        Send(CMDDomino.PRE_SELECTION, new CS_SUBS_PRE_SELECTION { index = index });
    }

    private void Send(CMDDomino subCmd, object body)
    {
        // Every body goes out as JsonUtility JSON, with the room's game id and the sub-command's
        // number.
        JokerPokerHandle.Send(mGameID, (int)subCmd, JsonUtility.ToJson(body));
    }

    public void SetJackpot(long jackpot)
    {
        mJackpotText.text = NumberFormat.CoinFormat(jackpot);
    }

    private UIPointPlayer GetGamePlayerInfo(string playerId)
    {
        // Only active seats count and the first match wins. It returns null when none matches, and
        // its callers check for that.
        foreach (UIPointPlayer player in mGamePlayerList)
        {
            if (player.gameObject.activeSelf && player.GetID() == playerId)
            {
                return player;
            }
        }
        return null;
    }

    private void OnGameMessage(int id, object data)
    {
        JokerPokerProto.PBGameMessage msg = data as JokerPokerProto.PBGameMessage;
        // Anything that is not a PBGameMessage is ignored, as is any sub-command the switch does
        // not list.
        if (msg == null)
        {
            return;
        }
        switch ((CMDDomino)msg.subCmd)
        {
            case CMDDomino.SEAT_STATUS:
                OnSeatStatus(JsonUtility.FromJson<SC_SUBS_SEAT_STATUS>(msg.data));
                break;
            case CMDDomino.GAME_START:
                OnGameStart(JsonUtility.FromJson<SC_SUBS_GAME_START>(msg.data));
                break;
            case CMDDomino.NOTICE_BET:
                OnNoticeBet(JsonUtility.FromJson<SC_SUBS_NOTICE_BET>(msg.data));
                break;
            case CMDDomino.SEND_BET:
                OnSendBet(JsonUtility.FromJson<SC_SUBS_SEND_BET>(msg.data));
                break;
            case CMDDomino.COMP_CARDS_RES:
                OnSC_SUBS_COMP_CARDS_RES(JsonUtility.FromJson<SC_SUBS_COMP_CARDS_RES>(msg.data));
                break;
            case CMDDomino.PRE_SELECTION:
                _OnSC_SUBS_PRE_SELECTION(JsonUtility.FromJson<SC_SUBS_PRE_SELECTION>(msg.data));
                break;
            case CMDDomino.CHAT:
                OnChat(JsonUtility.FromJson<SC_SUBS_CHAT>(msg.data));
                break;
            case CMDDomino.SHOW_LAST_CARD:
                OnShowLastCard(JsonUtility.FromJson<SC_SUBS_SHOW_LAST_CARD>(msg.data));
                break;
            case CMDDomino.OPERATOR_ERROR:
                // The wait page closes first, so the translated error tip shows on its own.
                CreatTimeOut(false);
                ShowTips(GameManager.tran(JsonUtility.FromJson<SC_SUBS_OPERATOR_ERROR>(msg.data).errmsg));
                break;
        }
    }

    /// <summary>The seats as the server has them: who sits where, with the money at the table; the player's own seat
    /// once seated; a newcomer and a leaver in the move log.</summary>
    private void OnSeatStatus(SC_SUBS_SEAT_STATUS status)
    {
        // Any seat update ends a sit-down wait.
        CreatTimeOut(false);
        string myId = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
        mTakenSeats.Clear();
        foreach (hisMemberInfo info in status.members)
        {
            // Chairs beyond the seven seats are skipped before the list is indexed.
            if (info.iChairId >= mGamePlayerList.Count)
            {
                continue;
            }
            UIPointPlayer player = mGamePlayerList[info.iChairId];
            // The name is read before the seat changes, so a leaver's name can still be logged.
            string before = player.GetName();
            if (info.bIsSet)
            {
                mTakenSeats.Add(info.iChairId);
                // The second check keeps repeated updates of the same chair from running the
                // sit-down again. Moving to another chair runs it again.
                if (info.playerid == myId && mMyChair != info.iChairId)
                {
                    mMyChair = info.iChairId;
                    SetSitDown(true);
                    LMMonoSingleton<LobbyManager>.GetInstance().SetMeChr(mMyChair);
                    // The 3D table's chair map is turned by the player's new chair.
                    m_3DController.RotateChairMap(mMyChair);
                    mStateText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_WAIT_NEXT_ROUND);
                }
                ClientProto.RoomMember member = new ClientProto.RoomMember { id = info.playerid, name = info.name, icon = info.icon, jetton = info.totalJetton, chair = info.iChairId };
                // The seat is rebuilt only when its occupant changes. The coins are refreshed on
                // every update.
                if (player.GetID() != info.playerid)
                {
                    // The player's own seat plays in game mode; other seats watch.
                    player.SetMode(info.playerid == myId ? EnPlayerMode.enPlayerMode_Game : EnPlayerMode.enPlayerMode_Watch, true);
                    player.ReInitSelfPlayer(member, info.iChairId, mRoomID);
                }
                player.RefreshCoin(info.totalJetton);
                m_3DController.SetRoomMember(member);
            }
            else if (!string.IsNullOrEmpty(before))
            {
                // Checked before ReInitSelfPlayer clears the seat's id.
                if (player.GetID() == myId)
                {
                    mMyChair = -1;
                    SetSitDown(false);
                    LMMonoSingleton<LobbyManager>.GetInstance().SetMeChr(-1);
                }
                ShowMoveHistoryStandUp(before);
                player.SetMode(EnPlayerMode.enPlayerMode_Watch, true);
                player.ReInitSelfPlayer(null, info.iChairId, mRoomID);
                m_3DController.ResetPlayer(info.iChairId);
            }
            // Runs for every entry, set or not, including chairs that were already empty.
            m_3DController.SetChairStatus(info.iChairId, new ChairStatus { bIsSet = info.bIsSet, playerNickName = info.name, totalJetton = info.totalJetton, isPlaying = info.isPlaying });
        }
    }

    /// <summary>A round starts: the dealer, the seats in it, the blinds in the pot, the player's own dominoes.</summary>
    private void OnGameStart(SC_SUBS_GAME_START start)
    {
        // A new start stops any result still playing.
        StopResultPlay();
        mIsGameStart = true;
        mIsStartPlayResult = false;
        mZhuangJiaChair = start.dealerChair;
        mAllGameChip = 0;
        mTableJackPotText.text = NumberFormat.CoinFormat(start.pot);
        mAllGameChip = start.pot;
        mCheckCardEndTime = -1f;
        mStateText.text = string.Empty;
        ShowMoveHistoryGameStart(start.gameNum);
        m_3DController.ResetTable();
        m_3DController.SetDealer(start.dealerChair, true);
        m_3DController.SetPoolCountText(start.pot);
        List<int> chairs = new List<int>();
        // Members who are not playing are reset but then skipped, so they get no chips and no
        // dealt dominoes.
        foreach (hisMemberInfo info in start.members)
        {
            UIPointPlayer player = mGamePlayerList[info.iChairId];
            player.SetIsPlaying(info.isPlaying);
            player.SetPlayerFold(false);
            player.ResetTurnChip();
            player.ResetUIState();
            if (!info.isPlaying)
            {
                continue;
            }
            chairs.Add(info.iChairId);
            player.RefreshCoin(info.totalJetton);
            m_3DController.SetPlayerChips(info.iChairId, info.totalJetton);
            // Bets already made, such as blinds, are shown with their betState.
            if (info.turnJetton > 0)
            {
                player.HistoryJetton((EnBetState)info.betState, info.turnJetton);
                m_3DController.ShowBetChips((EnBetState)info.betState, info.iChairId, info.turnJetton);
            }
            player.SendCardAllPlayerCard();
        }
        // The player's own dominoes show only when seated and when the server sent some.
        if (mMyChair >= 0 && start.myCards != null && start.myCards.Length > 0)
        {
            mGamePlayerList[mMyChair].CompareAnimaition(null, start.myCards);
        }
        m_3DController.DealCards(chairs.ToArray(), start.myCards, 0, 4, 0, false);
    }

    /// <summary>A seat's turn: the player's own turn opens the moves it may make (or takes the move chosen ahead);
    /// another's shows what it is thinking about.</summary>
    private void OnNoticeBet(SC_SUBS_NOTICE_BET notice)
    {
        // The countdown starts on every turn, including other seats' turns.
        mTurnBar.StartCountDown(notice.chair, notice.seconds);
        if (notice.chair != mMyChair)
        {
            mOperateRoot.SetActive(false);
            NeetCheckCardMessageBox();
            mGamePlayerList[notice.chair].ShowTips(CalculateOtherMoveBetTips(notice), notice.seconds);
            return;
        }
        mUserBar.CloseOperate();
        mMyTurn = notice;
        // Check shows when bShowCheck is set; call only when check is not shown and callValue is
        // above 0, so the two never show together. With bShowCheck false and callValue 200, call
        // shows the formatted 200.
        mCheckButton.gameObject.SetActive(notice.bShowCheck);
        mCallButton.gameObject.SetActive(!notice.bShowCheck && notice.callValue > 0);
        mBetButton.gameObject.SetActive(notice.bShowBet);
        mAllInButton.gameObject.SetActive(notice.iAllInVal > 0);
        mCallButton.GetComponentInChildren<Text>().text = NumberFormat.CoinFormat(notice.callValue);
        mOperateRoot.SetActive(true);
        mStateText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_YOUR_TURN);
    }

    /// <summary>A seat's move: its bet and money, the chips to the pot, the move log.</summary>
    private void OnSendBet(SC_SUBS_SEND_BET bet)
    {
        CreatTimeOut(false);
        UIPointPlayer player = mGamePlayerList[bet.chair];
        EnBetState state = (EnBetState)bet.betState;
        // The player's own move is echoed back, so the moves and the turn text close.
        if (bet.chair == mMyChair)
        {
            mOperateRoot.SetActive(false);
            mStateText.text = string.Empty;
        }
        player.SetBetState(bet.betState);
        // A fold puts no chips in the seat's history; every other move records its chip amount.
        if (state == EnBetState.enTPBetState_FOLD)
        {
            player.PlayFold();
            m_3DController.FoldPlayer(bet.chair, true);
        }
        else
        {
            player.HistoryJetton(state, bet.chip);
        }
        player.RefreshCoin(bet.remain);
        m_3DController.OnPlayerBet(state, bet.chair, bet.remain, bet.chip, m_3DController.gameObject.activeInHierarchy);
        // Chips above 0 go to the pot text from GetAllinChipRoot, or to the table's pot text when
        // that returns null.
        if (bet.chip > 0)
        {
            Text potText = GetAllinChipRoot(true);
            OnOtherBet(bet.chip, potText ?? mTableJackPotText);
        }
        // The server's pot replaces the local sum.
        mAllGameChip = bet.pot;
        mTableJackPotText.text = NumberFormat.CoinFormat(bet.pot);
        m_3DController.SetPoolCountText(bet.pot);
        // Makes a line such as "Name : call 200". The amount is left out when chip is 0, as on a
        // check or a fold.
        SetHistoryText(player.GetName() + " : " + LMMonoSingleton<LocManager>.GetInstance().GetText(BetStateKey(state)) + (bet.chip > 0 ? " " + NumberFormat.CoinFormat(bet.chip) : string.Empty));
    }

    private static LocKey BetStateKey(EnBetState state)
    {
        // Both blinds share one text. BET, RAISE, WAIT and any unknown value all fall to the bet
        // text.
        switch (state)
        {
            case EnBetState.enTPBetState_SMALLBLIND:
            case EnBetState.enTPBetState_BIGBLIND:
                return LocKey.KEY_GAME5_MOVE_BLIND;
            case EnBetState.enTPBetState_CHECK:
                return LocKey.KEY_GAME5_MOVE_CHECK;
            case EnBetState.enTPBetState_CALL:
                return LocKey.KEY_GAME5_MOVE_CALL;
            case EnBetState.enTPBetState_ALLIN:
                return LocKey.KEY_GAME5_MOVE_ALLIN;
            case EnBetState.enTPBetState_FOLD:
                return LocKey.KEY_GAME5_MOVE_FOLD;
            default:
                return LocKey.KEY_GAME5_MOVE_BET;
        }
    }

    private void OnChat(SC_SUBS_CHAT chat)
    {
        // An out-of-range chair shows no bubble, but its text is still logged. Emoji are never
        // logged.
        if (chat.chair >= 0 && chat.chair < mGamePlayerList.Count)
        {
            mGamePlayerList[chat.chair].PlayChatMsg(!chat.isText, chat.content, mEmojiSprites);
        }
        if (chat.isText)
        {
            SetHistoryText(chat.name + " : " + chat.content);
        }
    }

    private void OnShowLastCard(SC_SUBS_SHOW_LAST_CARD shown)
    {
        m_3DController.SetCard(shown.chair, shown.card, true);
        mGamePlayerList[shown.chair].RefreshWatchCard(3);
    }

    /// <summary>A line of the move log (the chat page's second tab); the page reads the lines not yet shown.</summary>
    private void SetHistoryText(string text)
    {
        // Adding a line sets element 0 to UnDone, so the chat page knows there is something new.
        moveHistory.Add(text);
        moveHistory[0] = UIPointChatPage.GameMoveState.UnDone.ToString();
    }

    private void EscaapeGameMessageBox()
    {
        // The callback closes the box, clears the handle, and passes the pressed button to
        // EscaapeGameLeaveMessageBoxCB, which decides whether to leave.
        mEscapeMessageBox = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
        mEscapeMessageBox.GetComponent<UIMessageBoxPage>().ShowBoxContent(MessageBoxType.enMessageBoxType_OK_CACNEL,
            LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_TITLE),
            LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BACKPAGE_BACK_MAKESURE), button =>
            {
                UIManager.CloseUI(UIManager.GetMessageBoxUI());
                mEscapeMessageBox = null;
                EscaapeGameLeaveMessageBoxCB(button);
            });
    }

    /// <summary>Between the 2D and the 3D table.</summary>
    private void OnButtton_BtnView()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // Toggles on the controller's own active flag, so the two tables are never shown together.
        bool show3D = !m_3DController.gameObject.activeSelf;
        m_3DController.gameObject.SetActive(show3D);
        mPlayersRoot.SetActive(!show3D);
        // The 3D seats switch to game mode when that table shows and back to watch mode when it
        // hides.
        m_3DController.SetAllPlayerState(show3D ? EnPlayerMode.enPlayerMode_Game : EnPlayerMode.enPlayerMode_Watch);
    }

    /// <summary>The rules (four pages).</summary>
    private void OnButtton_BtnRule()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.OpenUI(UIManager.GetUIGame5RulesPage(), false);
    }

    private void OnButtton_BtnFold()
    {
        SendBet(EnBetState.enTPBetState_FOLD, 0);
    }

    private void OnButtton_BtnCheck()
    {
        SendBet(EnBetState.enTPBetState_CHECK, 0);
    }

    private void OnButtton_BtnCall()
    {
        // The amounts come from mMyTurn, and 0 is sent when no turn is held; bet and all-in below
        // work the same way.
        SendBet(EnBetState.enTPBetState_CALL, mMyTurn == null ? 0 : mMyTurn.callValue);
    }

    private void OnButtton_BtnBet()
    {
        SendBet(EnBetState.enTPBetState_BET, mMyTurn == null ? 0 : mMyTurn.minBet);
    }

    private void OnButtton_BtnAllIn()
    {
        SendBet(EnBetState.enTPBetState_ALLIN, mMyTurn == null ? 0 : mMyTurn.iAllInVal);
    }

    private void SendBet(EnBetState state, long chip)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // The moves hide as soon as one is sent; the server's SEND_BET echo then updates the seat.
        mOperateRoot.SetActive(false);
        Send(CMDDomino.SEND_BET, new CS_SUBS_SEND_BET { betState = (int)state, chip = chip });
    }

    /// <summary>No more bets this round: the moves close.</summary>
    private void SetForbidBetState()
    {
        mOperateRoot.SetActive(false);
        mUserBar.CloseOperate();
        mMyTurn = null;
    }

    /// <summary>Every seat still in the round shows its dominoes.</summary>
    private void ShowOtherCards()
    {
        foreach (UIPointPlayer player in mGamePlayerList)
        {
            if (player.IsActivePlaying() && !player.IsFold())
            {
                player.ShowCardResult();
            }
        }
    }

    private void TablePKGo_Hide()
    {
        mTablePKGo.SetActive(false);
    }

    /// <summary>The round's result: each seat's dominoes and hand type, the pot to its winner, the money after; the
    /// table clears a moment later.</summary>
    private IEnumerator PlayGameResult(SC_SUBS_COMP_CARDS_RES result)
    {
        mGameResultControl.Playing = true;
        if (result.AllPlayerCmpRes != null)
        {
            foreach (CmpPlayer cmp in result.AllPlayerCmpRes)
            {
                UIPointPlayer player = GetGamePlayerInfo(cmp.playerid);
                // Seats with no dominoes skip the animation but are still logged.
                if (player != null && cmp.handCards != null && cmp.handCards.Length > 0)
                {
                    player.CompareAnimaition(cmp, cmp.handCards);
                    m_3DController.OpenCards(cmp.CharId, cmp.handCards);
                }
                MoveHistoryPlayerResult(cmp.name, cmp.handCards, cmp.winType);
                if (cmp.CharId == mMyChair && cmp.jackpotJetton > 0)
                {
                    // The jackpot page opens only for the player's own chair when jackpotJetton is
                    // above 0.
                    UIManager.OpenUI(UIManager.UIGame5WinJackpotPage, false).GetComponent<UIGame5WinJackpotPage>().ShowJackpot((int)cmp.jackpotJetton, JACKPOT_SHOW_TIME);
                }
            }
        }
        mTablePKGo.SetActive(true);
        // The chips fly to the pool only while the 3D table is visible; otherwise they are placed
        // there at once.
        bool shown = m_3DController.gameObject.activeInHierarchy;
        m_3DController.ChipsToPool(0, mAllGameChip, shown, null);
        if (!shown)
        {
            m_3DController.SetPoolChips(0, mAllGameChip);
        }
        // Waits one second between showing the hands and paying out the pots.
        yield return new WaitForSeconds(1f);
        if (result.GameResult != null)
        {
            foreach (PotCmpRes pot in result.GameResult)
            {
                UIPointPlayer winner = GetGamePlayerInfo(pot.playerid);
                if (winner != null)
                {
                    winner.ShowPotCompare(pot);
                    SetHistoryText(winner.GetName() + " : +" + NumberFormat.CoinFormat(pot.winJetton));
                }
                // The winner's coins plus the win; 0 when the winner's seat is not found.
                long total = winner == null ? 0 : winner.GetMyAllCoin() + pot.winJetton;
                m_3DController.PoolToWinner(pot.winChair, pot.winJetton, pot.winJetton, total, shown);
                // Each pot overwrites the text, so the last pot's winner is the one shown.
                mTablePKText.text = winner == null ? string.Empty : winner.GetName() + " +" + NumberFormat.CoinFormat(pot.winJetton);
            }
        }
        mAllGameChip = 0;
        mTableJackPotText.text = NumberFormat.CoinFormat(0);
        // The pot reads 0 during the two-second pause, before the final money and the cleanup.
        yield return new WaitForSeconds(2f);
        SetResultFinalJetton(result.AllPlayerCmpRes);
        TablePKGo_Hide();
        SetDestoryChip(0);
        pkCoroutine = null;
        mIsStartPlayResult = false;
        // Cleared last, after the table is cleared.
        mGameResultControl.Playing = false;
    }

    /// <summary>The chips shown in the pot go (count: those left).</summary>
    private void SetDestoryChip(int count)
    {
        // A count of 0 hides every chip; a count of 2 keeps the first two.
        for (int i = count; i < mGame5AllinChipsRoot.Length; i++)
        {
            mGame5AllinChipsRoot[i].SetActive(false);
        }
        mCurChipsCount = count;
    }

    /// <summary>The pot's bar grows with a bet.</summary>
    private void JettonChipBeginShowChangeBar(long chip, GameObject bar, bool grow, float delay, bool now)
    {
        bar.SetActive(true);
    }

    /// <summary>A text counts up to the amount; done is told when it gets there.</summary>
    private void JettonChipTextBeginChange(long value, Text text, bool isTotal, bool isBet, Action<Text> done, float time)
    {
        // Only a total count-up replaces the tracked one; other count-ups are never stopped here.
        if (mChipTextChangeCor != null && isTotal)
        {
            StopCoroutine(mChipTextChangeCor);
        }
        Coroutine change = StartCoroutine(ChangeChipText(value, text, done, time));
        if (isTotal)
        {
            mChipTextChangeCor = change;
        }
    }

    private IEnumerator ChangeChipText(long value, Text text, Action<Text> done, float time)
    {
        // After the wait the text jumps straight to the value; there are no steps in between.
        yield return new WaitForSeconds(time);
        text.text = NumberFormat.CoinFormat(value);
        if (done != null)
        {
            done(text);
        }
    }

    private void BetChipSound(Text text, long chip)
    {
        LMMonoSingleton<SoundManager>.GetInstance().SetSEValue("domino_chip");
    }

    /// <summary>The table's money bar runs to the value set by JumpBar.</summary>
    private IEnumerator JumpChag()
    {
        while (mCurJumpValue != mToJumpValue)
        {
            // Each frame the step is a tenth of the remaining distance, at least 1, times
            // mJumpSpeed, and a step that passes the target is clamped to it. From 0 to 1000 with
            // speed 1 the value goes 100, 190, 271 and so on, and the last steps are 1.
            long step = Math.Max(1, Math.Abs(mToJumpValue - mCurJumpValue) / 10);
            mCurJumpValue += mJumpSpeed * step;
            if ((mJumpSpeed > 0 && mCurJumpValue > mToJumpValue) || (mJumpSpeed < 0 && mCurJumpValue < mToJumpValue))
            {
                mCurJumpValue = mToJumpValue;
            }
            mTableJackPotText.text = NumberFormat.CoinFormat(mCurJumpValue);
            yield return null;
        }
        // Cleared when the target is reached, so the field shows whether a run is still going.
        mJumpCor = null;
    }
}
