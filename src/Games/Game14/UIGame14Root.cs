using System.Collections.Generic;
using System.Linq;
using ClientProto;
using Game14;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Big Two (game 14) table while it is open, and the logic sequence the heartbeat reports. Four seats (the
/// player's own at place 0 once seated, the others round the table), the hand (CardDataManager: select, sort,
/// group, hint), the play on the table to beat, the buttons (ready, play, pass, hint, sort, the move log, the
/// options with the rules and leaving) and the table's messages from the server: the seats, the deal, each play or
/// pass, the round's end, refusals and leaving.
/// Cards come from the server as numbers (1-13 clubs, 17-29 spades, 33-45 hearts, 49-61 diamonds; in each suit 1
/// the ace, 2 the two, 3-13 three to king); the hand holds them as suit * 100 + rank (CardDataManager.getCardNum).
/// </summary>
public class UIGame14Root : UIGameRoot<UIGame14Root>
{
    [SerializeField] private UIGame14Player[] mPlayers;
    [SerializeField] private CardDataManager mCardData;
    /// <summary>The seat numbers' pictures (index chair + 1).</summary>
    public Sprite[] SitNum;
    /// <summary>A seat's money arrow: down, up.</summary>
    public Sprite[] Arrows;
    /// <summary>The cards' faces by the server's number.</summary>
    [SerializeField] private Sprite[] mPukeImages;
    [SerializeField] private Transform[] mPositions;
    [SerializeField] private Transform[] mMyPositions;

    [SerializeField] private Button mReadyButton;
    [SerializeField] private Button mPlayButton;
    [SerializeField] private Button mPassButton;
    [SerializeField] private Button mHintButton;
    [SerializeField] private Button mSortButton;
    [SerializeField] private Button mMenuButton;
    [SerializeField] private Button mMoveLogButton;
    [SerializeField] private Text mMoneyText;
    [SerializeField] private Text mStakeText;
    [SerializeField] private Text mStateText;
    /// <summary>The play to beat: its cards and who made it.</summary>
    [SerializeField] private Image[] mTableCards;
    [SerializeField] private Text mTableText;
    /// <summary>The move log: a line for each deal, play and pass of the table since it was opened (its Content),
    /// and its CloseButton.</summary>
    [SerializeField] private GameObject mMoveLogPanel;
    [SerializeField] private UIBig2GameMoveItem mMoveItemTemplate;

    /// <summary>The player's chair, -1 while watching.</summary>
    [HideInInspector] public int mCurSitNum = -1;
    /// <summary>A buy-in was sent and the seat is being taken.</summary>
    [HideInInspector] public bool mIsSitDown;

    private Big2Proto.SC_SUBS_GAME_STATUS mStatus = new Big2Proto.SC_SUBS_GAME_STATUS();
    private string mRoomId = string.Empty;
    private bool mSorted;
    private int mMoveCount;
    private readonly List<UIBig2GameMoveItem> mMoveItems = new List<UIBig2GameMoveItem>();

    /// <summary>The card the first play of a round must hold: the three of clubs (the hand's number).</summary>
    const int FirstCard = 103;

    /// <summary>The table opened on entering the room: the room as the server described it.</summary>
    public void MyStart()
    {
        SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        mRoomId = body == null ? string.Empty : body.roomid;
        Big2Proto.FixRoomBig2Info info = body == null || body.roomInfo == null ? null : JsonUtility.FromJson<Big2Proto.FixRoomBig2Info>(body.roomInfo.fixRoomPrivate);
        PrepareHand();
        PrepareSeats();
        mMoveLogPanel.SetActive(false);
        mMoveItemTemplate.gameObject.SetActive(false);
        if (info != null && info.gameStatus != null)
        {
            Apply(info.gameStatus, (int)Big2Proto.CMDBigTwo.SEAT_STATUS);
        }
    }

    /// <summary>The hand's cards in their places (1 to 13, as the hand reaches them by child index) and their
    /// buttons; the hand's row is the prefab's "CardNormal", the name the hand checks.</summary>
    private void PrepareHand()
    {
        Transform row = mCardData.transform.Find("cardNormal");
        if (row != null)
        {
            row.name = "CardNormal";
        }
        row = mCardData.transform.Find("CardNormal");
        for (int i = 1; i <= 13; i++)
        {
            GameObject card = row.Find(i.ToString()).gameObject;
            card.transform.Find("back");
            card.GetComponent<Button>().onClick.AddListener(() => OnCardClick(card));
        }
        Transform groups = mCardData.transform.Find("groupCard");
        Transform groupsS = mCardData.transform.Find("groupCardS");
        for (int i = 1; i <= 6; i++)
        {
            GameObject group = groups.Find(i.ToString()).gameObject;
            int number = i;
            group.GetComponent<Button>().onClick.AddListener(() => OnGroupClick(group, number));
            group.SetActive(false);
            for (int k = 1; k <= 5; k++)
            {
                // a group's five card places, reached by name and by index
                group.transform.Find("Image" + k + "/back");
                groupsS.Find(i + "/Image" + k + "/back");
            }
            groupsS.Find(i.ToString()).gameObject.SetActive(false);
        }
        mCardData.transform.Find("groupBtn").GetComponent<Button>().onClick.AddListener(OnGroupButton);
        mCardData.transform.Find("groupBtn").gameObject.SetActive(false);
        mCardData.SetCards(new List<int>());
        mCardData.initData(null);
    }

    /// <summary>Each seat's number sits on its plate (the prefab's "sitPlate"), which the seat shows while the seat is
    /// free and hides when taken.</summary>
    private void PrepareSeats()
    {
        foreach (UIGame14Player seat in mPlayers)
        {
            Transform number = seat.transform.Find("sitTableNum");
            if (number.parent != seat.transform)
            {
                continue;
            }
            Transform plate = seat.transform.Find("sitPlate");
            number.SetParent(plate, false);
        }
    }

    /// <summary>The dealt hand laid out: a card in each of the first places.</summary>
    private void ShowHand()
    {
        Transform row = mCardData.transform.Find("CardNormal");
        for (int i = 1; i <= mCardData.CardCount; i++)
        {
            row.Find(i.ToString()).gameObject.SetActive(true);
        }
    }

    protected override void Awake()
    {
        base.Awake();
        GlobalEventNotify.GetInstance().AddEvent(EventType.Big2GameMessage, OnGameMessage);
    }

    protected override void OnDestroy()
    {
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.Big2GameMessage, OnGameMessage);
        base.OnDestroy();
    }

    private void OnEnable()
    {
        mReadyButton.onClick.AddListener(OnReady);
        mPlayButton.onClick.AddListener(OnPlay);
        mPassButton.onClick.AddListener(OnPass);
        mHintButton.onClick.AddListener(OnHint);
        mSortButton.onClick.AddListener(OnSort);
        mMenuButton.onClick.AddListener(OnMenu);
        mMoveLogButton.onClick.AddListener(OnMoveLog);
        mMoveLogPanel.transform.Find("CloseButton").GetComponent<Button>().onClick.AddListener(OnMoveLog);
    }

    private void OnDisable()
    {
        mReadyButton.onClick.RemoveListener(OnReady);
        mPlayButton.onClick.RemoveListener(OnPlay);
        mPassButton.onClick.RemoveListener(OnPass);
        mHintButton.onClick.RemoveListener(OnHint);
        mSortButton.onClick.RemoveListener(OnSort);
        mMenuButton.onClick.RemoveListener(OnMenu);
        mMoveLogButton.onClick.RemoveListener(OnMoveLog);
        mMoveLogPanel.transform.Find("CloseButton").GetComponent<Button>().onClick.RemoveListener(OnMoveLog);
    }

    #region what the seats, the hand and the buy-in read

    public Sprite GetPukeImage(int index)
    {
        return index >= 0 && index < mPukeImages.Length ? mPukeImages[index] : null;
    }

    /// <summary>A card's face by the server's number (the same index as the hand's GetPukeImage).</summary>
    public Sprite GetSpriteByPoker(int card)
    {
        return GetPukeImage(card);
    }

    public Transform GetPositon(int i)
    {
        return mPositions[i % mPositions.Length];
    }

    public Transform GetMyPostion(int i)
    {
        return mMyPositions[i % mMyPositions.Length];
    }

    /// <summary>Shows a money amount on a seat's text (the move is not animated here).</summary>
    public void SetCoin(long money, Text text, bool add, bool show, System.Action onDone, long before, bool big, float seconds)
    {
        text.text = NumberFormat.CoinFormat(money);
        if (onDone != null)
        {
            onDone();
        }
    }

    /// <summary>The player's seat after its move to place 0: the table is laid out again.</summary>
    public void SetPosition(AccountBaseInfo user, Big2Proto.SC_SUBS_GAME_STATUS status)
    {
        ShowSeats();
    }

    public void SetWarningText(string text)
    {
        ShowTips(text);
    }

    public bool Game14_IsSeatSitdown(int chair)
    {
        return IsSeatTaken(chair);
    }

    /// <summary>A seat's play has been shown: the buttons follow whose turn it is.</summary>
    public void RefeshAction()
    {
        ShowButtons();
    }

    /// <summary>The room as the option page reads it: id, seated members, size and kind.</summary>
    public Big2Proto.Big2EnterBody GetCurRoomInfo()
    {
        SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        return new Big2Proto.Big2EnterBody
        {
            roomid = mRoomId,
            memberlist = Chairs().Where(c => !string.IsNullOrEmpty(c.id)).Select(c => new RoomMember { id = c.id, name = c.name, icon = c.icon, jetton = c.jetton, chair = c.chair }).ToArray(),
            roomInfo = new Big2Proto.Big2FixRoomInfo
            {
                maxmember = 4,
                roomtype = body == null || body.roomInfo == null ? 0 : body.roomInfo.roomtype,
                fixRoomPrivate = JsonUtility.ToJson(new Big2Proto.FixRoomBig2Info { smallStake = mStatus.smallStake, gameStatus = mStatus }),
            },
        };
    }

    /// <summary>The small stake of the table (the buy-in is at least 37 of them).</summary>
    public long SmallStake
    {
        get { return mStatus.smallStake; }
    }

    #endregion

    #region the table's messages

    private void OnGameMessage(int id, object data)
    {
        JokerPokerProto.PBGameMessage msg = data as JokerPokerProto.PBGameMessage;
        if (msg == null)
        {
            return;
        }
        Big2Proto.SC_SUBS_GAME_STATUS status = JsonUtility.FromJson<Big2Proto.SC_SUBS_GAME_STATUS>(msg.data);
        if (status == null)
        {
            return;
        }
        UIManager.CloseUI(UIManager.WaitingUI);
        if (msg.subCmd == (int)Big2Proto.CMDBigTwo.OPERATOR_ERROR)
        {
            if (mIsSitDown || mCurSitNum < 0)
            {
                GlobalEventNotify.GetInstance().NotifyEvent(EventType.Big2SitFail, status);
            }
            mIsSitDown = false;
            ShowTips(GameManager.tran(status.errmsg));
            return;
        }
        Apply(status, msg.subCmd);
    }

    private Big2Proto.ChairStatus[] Chairs()
    {
        return mStatus.chairList ?? new Big2Proto.ChairStatus[0];
    }

    private Big2Proto.ChairStatus Chair(int chair)
    {
        return Chairs().FirstOrDefault(c => c.chair == chair && !string.IsNullOrEmpty(c.id));
    }

    private void Apply(Big2Proto.SC_SUBS_GAME_STATUS status, int subCmd)
    {
        mHeartBeatLogicSeq = status.logicSeq;
        mStatus = status;
        mCurSitNum = status.myChair;
        if (mCurSitNum >= 0)
        {
            mIsSitDown = false;
        }
        mTakenSeats.Clear();
        foreach (Big2Proto.ChairStatus c in Chairs().Where(c => !string.IsNullOrEmpty(c.id)))
        {
            mTakenSeats.Add(c.chair);
        }
        mStakeText.text = NumberFormat.CoinFormat(status.smallStake);
        switch (subCmd)
        {
            case (int)Big2Proto.CMDBigTwo.GAME_START:
                mSorted = false;
                mCardData.SetCards((status.myCards ?? new int[0]).ToList());
                mCardData.initData(null);
                ShowHand();
                AddMoveLine("*/" + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME14_ROUND_START));
                break;
            case (int)Big2Proto.CMDBigTwo.USER_OPERATOR_REQ:
                OnOperation(status);
                break;
            case (int)Big2Proto.CMDBigTwo.GAME_RESULT:
                OnResult(status);
                break;
        }
        ShowSeats();
        ShowTable();
        ShowButtons();
    }

    private void OnOperation(Big2Proto.SC_SUBS_GAME_STATUS status)
    {
        Big2Proto.ChairStatus who = Chair(status.opChair);
        string name = who == null ? string.Empty : who.name;
        string icon = who == null || string.IsNullOrEmpty(who.icon) ? "0" : who.icon;
        string move;
        if (status.opType == (int)Big2Proto.BET_TYPE.enTPBetState_PASS)
        {
            move = name + ": " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME14_PASS);
        }
        else
        {
            move = name + ": " + CardsText(status.opCards);
            if (status.opChair == mCurSitNum && status.opCards != null)
            {
                mCardData.IncreaseCard(status.opCards);
            }
        }
        AddMoveLine(icon + "/" + move);
    }

    private void OnResult(Big2Proto.SC_SUBS_GAME_STATUS status)
    {
        Big2Proto.ChairStatus winner = Chair(status.winChair);
        string text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME14_ROUND_WON).Replace("{NAME}", winner == null ? string.Empty : winner.name);
        if (status.winCoins != null && status.winChair >= 0 && status.winChair < status.winCoins.Length)
        {
            text = text.Replace("{COIN}", NumberFormat.CoinFormat(status.winCoins[status.winChair]));
        }
        AddMoveLine("*/" + text);
        mCardData.SetCards(new List<int>());
        mCardData.initData(null);
        ShowTips(text);
    }

    /// <summary>The seats: who sits where (the player's own chair at place 0), their money, cards left and last
    /// play; empty seats offer sitting down while the player watches.</summary>
    private void ShowSeats()
    {
        NNGamePlayerMode mode = mCurSitNum < 0 ? NNGamePlayerMode.enPlayerMode_Watch : mStatus.status == 1 ? NNGamePlayerMode.enPlayerMode_Play : NNGamePlayerMode.enPlayerMode_Sit;
        for (int chair = 0; chair < 4; chair++)
        {
            UIGame14Player seat = mPlayers[Place(chair)];
            seat.mCurPosition = chair;
            Big2Proto.ChairStatus c = Chair(chair);
            seat.SetNNPlayerMode(mode);
            if (c == null)
            {
                seat.PlayerStandUp();
                seat.ClearView();
                continue;
            }
            seat.PlayerSitReady(new RoomMember { id = c.id, name = c.name, icon = string.IsNullOrEmpty(c.icon) ? "0" : c.icon, jetton = c.jetton, chair = c.chair }, mStatus.status == 1 && !c.isPlaying);
            seat.SetWaitFlag(mStatus.status == 0 && !c.isReady);
            seat.SetNNPlayerMode(mode);
            if (mStatus.status == 1 && c.isPlaying)
            {
                seat.ShowPass(c.playerAction == (int)Big2Proto.BET_TYPE.enTPBetState_PASS);
                seat.PlayCard(c.playerAction == (int)Big2Proto.BET_TYPE.enTPBetState_PLAY && c.playCardList != null && c.playCardList.Length > 0, c.playCardList != null && c.playCardList.Length > 0 ? c.playCardList : null);
                seat.SetCardCount(c.cardCount);
                seat.ShowArrow(c.chair == mStatus.curChair);
            }
            else
            {
                seat.ShowPass(false);
                seat.PlayCard(false, null);
            }
        }
        Big2Proto.ChairStatus me = Chair(mCurSitNum);
        mMoneyText.text = NumberFormat.CoinFormat(me != null ? me.jetton : LoginManager.GetInstance().GetAccountBaseInfo().coin);
    }

    /// <summary>The place round the table of a chair: the player's own at 0 once seated.</summary>
    private int Place(int chair)
    {
        return mCurSitNum < 0 ? chair : (chair - mCurSitNum + 4) % 4;
    }

    private void ShowTable()
    {
        int[] cards = mStatus.status == 1 && mStatus.lastCards != null ? mStatus.lastCards : new int[0];
        for (int i = 0; i < mTableCards.Length; i++)
        {
            mTableCards[i].gameObject.SetActive(i < cards.Length);
            if (i < cards.Length)
            {
                mTableCards[i].sprite = GetSpriteByPoker(cards[i]);
            }
        }
        Big2Proto.ChairStatus last = Chair(mStatus.lastChair);
        mTableText.text = cards.Length == 0 || last == null ? string.Empty : last.name + ": " + CardsText(cards);
        string state;
        if (mStatus.status != 1)
        {
            state = LMMonoSingleton<LocManager>.GetInstance().GetText(mCurSitNum < 0 ? LocKey.KEY_GAME14_SIT_TO_PLAY : LocKey.KEY_GAME14_WAIT_READY);
        }
        else if (mStatus.curChair == mCurSitNum)
        {
            state = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME14_YOUR_TURN);
        }
        else
        {
            Big2Proto.ChairStatus turn = Chair(mStatus.curChair);
            state = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME14_THEIR_TURN).Replace("{NAME}", turn == null ? string.Empty : turn.name);
        }
        mStateText.text = state;
    }

    private void ShowButtons()
    {
        Big2Proto.ChairStatus me = Chair(mCurSitNum);
        bool myTurn = mStatus.status == 1 && me != null && mStatus.curChair == mCurSitNum;
        mReadyButton.gameObject.SetActive(me != null && mStatus.status == 0 && !me.isReady);
        mPlayButton.gameObject.SetActive(myTurn);
        mPassButton.gameObject.SetActive(myTurn && !IsFreeLead());
        mHintButton.gameObject.SetActive(myTurn);
        mSortButton.gameObject.SetActive(me != null && mStatus.status == 1 && me.isPlaying);
    }

    /// <summary>The player may play anything: the round's first play, or everyone else passed on its last play.</summary>
    private bool IsFreeLead()
    {
        return mStatus.lastCards == null || mStatus.lastCards.Length == 0 || mStatus.lastChair == mCurSitNum;
    }

    private bool IsFirstPlay()
    {
        return mStatus.lastChair < 0;
    }

    #endregion

    #region the buttons

    private void OnReady()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        SendOperation(Big2Proto.BET_TYPE.enTPBetState_WAIT, Big2Proto.PLAY_CARD_TYPE.CT_INVALID, null);
    }

    /// <summary>Plays the selected cards (or the selected group) if they beat the play on the table; otherwise says
    /// why not.</summary>
    private void OnPlay()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        List<int> selected = mCardData.GetSelectCards();
        if (selected == null || selected.Count == 0)
        {
            ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME14_SELECT_CARDS));
            return;
        }
        List<int> last = IsFreeLead() ? new List<int>() : mStatus.lastCards.ToList();
        Big2CardType lastType = IsFreeLead() ? Big2CardType.zero : (Big2CardType)mStatus.lastCardType;
        Big2CardType selectedType = mCardData.handCType;
        mCardData.whichCardIsGreat(lastType, last, IsFirstPlay() ? FirstCard : 0);
        if (!mCardData.isOutOfLastCard || selectedType == Big2CardType.zero)
        {
            ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(IsFirstPlay() && !selected.Contains(FirstCard) ? LocKey.KEY_GAME14_MUST_THREE : LocKey.KEY_GAME14_CARDS_INVALID));
            return;
        }
        SendOperation(Big2Proto.BET_TYPE.enTPBetState_PLAY, (Big2Proto.PLAY_CARD_TYPE)selectedType, selected.Select(ServerCard).ToArray());
    }

    private void OnPass()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        mCardData.ResetCard();
        mCardData.putGroupCardIn();
        SendOperation(Big2Proto.BET_TYPE.enTPBetState_PASS, Big2Proto.PLAY_CARD_TYPE.CT_INVALID, null);
    }

    /// <summary>Raises the next cards of the hand that beat the play on the table (the hand sorted first); leading,
    /// its lowest card.</summary>
    private void OnHint()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        if (!mSorted)
        {
            OnSort();
        }
        if (IsFreeLead())
        {
            // leading: the lowest card (the three of clubs on the round's first play)
            mCardData.ResetCard();
            mCardData.putGroupCardIn();
            OnCardClick(mCardData.transform.Find("CardNormal/1").gameObject);
            return;
        }
        mCardData.TipCards((Big2CardType)mStatus.lastCardType, mStatus.lastCards.ToList(), (Big2CardType)mStatus.lastCardType);
        mCardData.MThanL = false;
        mCardData.TipCards((Big2CardType)mStatus.lastCardType, mStatus.lastCards.ToList(), (Big2CardType)mStatus.lastCardType, true);
        if (!mCardData.MThanL && (mCardData.GetSelectCards() == null))
        {
            ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME14_NO_BIGGER));
        }
    }

    private void OnSort()
    {
        mCardData.putGroupCardIn();
        mCardData.SortCard();
        mSorted = true;
    }

    /// <summary>A card of the hand clicked: raised or put down, and the selection's kind worked out (the group
    /// button shows when the selection makes a group).</summary>
    private void OnCardClick(GameObject card)
    {
        int index = int.Parse(card.name) - 1;
        List<int> selection = new List<int>(mCardData.cardIndex);
        mCardData.clickCardNormal(card);
        mCardData.clickCardGroupHide();
        if (selection.Contains(index))
        {
            selection.Remove(index);
        }
        else
        {
            selection.Add(index);
        }
        mCardData.sortCardsBtn(selection);
    }

    /// <summary>A group of the hand clicked: selected (raised) or put down.</summary>
    private void OnGroupClick(GameObject group, int number)
    {
        mCardData.ResetCard();
        mCardData.ClickCardGroup(group);
        mCardData.cardSortBtnClick(number);
    }

    /// <summary>Groups the selected cards, or ungroups the selected group.</summary>
    private void OnGroupButton()
    {
        mCardData.clickCardNormalMonitor();
        mCardData.putGroupCardIn();
    }

    private void OnMenu()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.OpenUI(UIManager.Game14OptionsUI, false).GetComponent<UIGame14Options>().OpenUI();
    }

    private void OnMoveLog()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        mMoveLogPanel.SetActive(!mMoveLogPanel.activeSelf);
    }

    private void SendOperation(Big2Proto.BET_TYPE type, Big2Proto.PLAY_CARD_TYPE cardType, int[] cards)
    {
        Big2Proto.CS_SUBS_SEND_BET request = new Big2Proto.CS_SUBS_SEND_BET { betType = type, playCardType = cardType, cardList = cards };
        JokerPokerHandle.Send(Big2Proto.GameId, (int)Big2Proto.CMDBigTwo.USER_OPERATOR_REQ, JsonUtility.ToJson(request));
    }

    #endregion

    #region cards and the move log

    /// <summary>A card of the hand (suit * 100 + rank; aces and twos may carry 13 more) as the server numbers it.</summary>
    public static int ServerCard(int card)
    {
        int rank = card % 100 > 13 ? card % 100 - 13 : card % 100;
        switch (card / 100)
        {
            case 1: return rank;
            case 2: return rank + 32;
            case 3: return rank + 16;
            default: return rank + 48;
        }
    }

    static readonly string[] RankNames = { "", "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };

    /// <summary>Cards as text: rank and suit (C clubs, S spades, H hearts, D diamonds).</summary>
    public static string CardsText(int[] cards)
    {
        if (cards == null)
        {
            return string.Empty;
        }
        return string.Join(" ", cards.Select(c => RankNames[c % 16] + "CSHD"[c / 16 == 0 ? 0 : c / 16 == 1 ? 1 : c / 16 == 2 ? 2 : 3]));
    }

    private void AddMoveLine(string line)
    {
        UIBig2GameMoveItem item = Instantiate(mMoveItemTemplate, mMoveLogPanel.transform.Find("Content"));
        item.gameObject.SetActive(true);
        item.Setup(line, mMoveCount++);
        mMoveItems.Add(item);
    }

    #endregion
}
