/*
 * The open Joker poker table: one instance reachable through GetInstance, a landscape and a
 * portrait layout whose controls are kept in step, and the handlers of the server's answers.
 * InitGame wires the buttons, and ReConnecRefresh rebuilds the table from the room-enter body.
 * OnRecvGameMessage routes each message by its subCmd and then takes the logic sequence from that
 * message. The phase moves from WAIT to DEAL on a deal, then to RESULT (a win is waiting) or back
 * to WAIT on the draw, and returns to WAIT when the win is saved.
 */
using System.Collections.Generic;
using DG.Tweening;
using JokerPokerProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The Joker poker table while it is open, and the logic sequence the heartbeat reports. Its fields (the
/// landscape ones and, with an S, the portrait ones), the table's answers from the server (deal, draw, gamble, save,
/// jackpots, leave), the buttons' work and the developer's card panel.</summary>
public partial class UIGame30Root : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only while it still points at this object, so
    /// destroying an older table does not unregister a newer one.
    /// </summary>
    static UIGame30Root mInstance;

    /// <summary>
    /// Written together with mLogicSeq each time a sequence arrives, either from the room-enter
    /// body or from a game message carrying one above zero.
    /// </summary>
    public int mHeartBeatLogicSeq;

    public static UIGame30Root GetInstance()
    {
        return mInstance;
    }

    /// <summary>The table's phase: waiting for a deal, cards dealt (hold and draw), the hand's result shown.</summary>
    enum STATE { WAIT, DEAL, RESULT }
    /// <summary>
    /// Gaming only while the phase is DEAL; every place that sets the phase sets this one with it.
    /// </summary>
    enum GameState { Idle, Gaming }

    /// <summary>
    /// Most landscape controls have a portrait twin ending in S; handlers such as HoldCard and
    /// ShowResult update both so the two layouts agree.
    /// </summary>
    [Header("landscape")]
    [SerializeField] Button lobby;
    [SerializeField] Button cashier;
    [SerializeField] Button dealOrDrw;
    [SerializeField] Button btnGmable;
    [SerializeField] Button saveBtn;
    [SerializeField] Button openRule;
    [SerializeField] Button openBtnMusic;
    [SerializeField] Button refreshCoin;
    [SerializeField] Text textMoney;
    [SerializeField] Text mCardTypeText;
    [SerializeField] Text mWinCoinText;
    [SerializeField] GameObject[] fiveHold;
    [SerializeField] GameObject[] cardTypeOdds;
    [SerializeField] GameObject changeOdds;
    [SerializeField] GameObject oddsScroll;
    [SerializeField] GameObject oddsContainer;
    [SerializeField] GameObject betOddsPerfbe;
    [SerializeField] UIGame30Jackpot JokerpotBoun;
    [SerializeField] UIGame30BigWin winBigBouns;
    [Header("portrait")]
    [SerializeField] Button lobbyS;
    [SerializeField] Button cashierS;
    [SerializeField] Button dealOrDrwS;
    [SerializeField] Button btnGmableS;
    [SerializeField] Button saveBtnS;
    [SerializeField] Button openRuleS;
    [SerializeField] Button openBtnMusicS;
    [SerializeField] Button refreshCoinS;
    [SerializeField] Text textMoneyS;
    [SerializeField] GameObject[] fiveHoldS;
    [SerializeField] GameObject[] cardTypeOddsS;
    [SerializeField] GameObject changeOddsS;
    [SerializeField] GameObject oddsContainerS;
    [SerializeField] GameObject betOddsPerfbeS;
    [SerializeField] UIGame30Jackpot JokerpotBounS;
    [SerializeField] UIGame30BigWin winBigBounsS;
    [SerializeField] GameObject BigBounsS;
    [Header("cards and sounds")]
    [SerializeField] Sprite[] bigCard;
    [SerializeField] Sprite[] smlCard;
    [SerializeField] Sprite[] txtType;
    [SerializeField] Sprite[] bounsRew;
    [SerializeField] Sprite[] btnCirlImag;
    [SerializeField] AudioClip m4kAudioClip, m5kAudioClip, mStrFlushAudioClip, mRoyalFlushAudioClip, mHappyRoyalAudioClip;
    [Header("developer card panel")]
    [SerializeField] GameObject testObj;
    [SerializeField] GameObject[] cardArry;
    [SerializeField] Image[] clickCard;
    [SerializeField] Image[] reciveCard;
    [SerializeField] Text sendTxt, reciveTxt, cardTypeTxt;
    [SerializeField] GameObject winCardType;
    [SerializeField] Button send, openBtn, emptyBtn, closeBtn;

    int mLogicSeq;
    STATE state = STATE.WAIT;
    GameState mGameState = GameState.Idle;
    long myMoney;
    long myWinCoin;
    long myGambleCount;
    /// <summary>
    /// The chosen bet; it is sent as iBet, cast to int, when a deal is asked for.
    /// </summary>
    long myOdds;
    long curRoomType = 1;
    int localStart, onlineStart;
    bool openOdd;
    bool IsPlayBGEffectSound;
    int[] Ratio = new int[0];
    List<long> betArry = new List<long>();
    /// <summary>
    /// Places 0 to 4; cleared on every deal, draw and reconnect, so holds never carry over to
    /// another hand.
    /// </summary>
    List<int> myCard = new List<int>(); // the places of the held cards
    List<int> sendCard = new List<int>(); // the developer's cards of the next deal
    /// <summary>
    /// Money count tweens still running; RefreshCurMoney writes the money text only when this list
    /// is empty.
    /// </summary>
    List<Tween> mCountJumpTweenLst = new List<Tween>();
    GameObject mGamble;

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
        CancelInvoke();
        // The event listeners are removed and the gamble page is closed, so that neither outlives
        // the table.
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.JokerGameMessage, OnRecvGameMessage);
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.JokerRoomExit, OnRoomExit);
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.GameRoomRevert, ReConnectRefresh);
        UIManager.CloseUI(UIManager.Game30GambleUI);
    }

    /// <summary>The buttons, the bets to choose from and the hold buttons of the five cards.</summary>
    void InitGame()
    {
        BtnAddListener();
        SetOdds();
        RefreshOdd();
        changeOdds.GetComponent<Button>().onClick.AddListener(ToggleOddsList);
        changeOddsS.GetComponent<Button>().onClick.AddListener(ToggleOddsList);
        // Both fiveHold and fiveHoldS need at least five items, each with a child named "Button".
        for (int i = 0; i < 5; i++)
        {
            int place = i;
            fiveHold[i].transform.Find("Button").GetComponent<Button>().onClick.AddListener(() => HoldCard(place));
            fiveHoldS[i].transform.Find("Button").GetComponent<Button>().onClick.AddListener(() => HoldCard(place));
        }
        testObj.SetActive(false);
        ChangeCards(state == STATE.DEAL);
        ShowFiveCards(state == STATE.WAIT);
        ShowFiveCardsS(state == STATE.WAIT);
        ShowResult(0, myWinCoin);
    }

    /// <summary>The table as the server described it on entering (or entering again).</summary>
    void ReConnecRefresh()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body body = LobbyManager.GetInstance().GetRoomEnterBody();
        // Without a room-enter body or its room info, nothing on the table changes.
        if (body == null || body.roomInfo == null)
        {
            return;
        }
        // The room's private state arrives as JSON text inside the body and is read here as
        // TableInfo.
        TableInfo info = JsonUtility.FromJson<TableInfo>(body.roomInfo.fixRoomPrivate);
        mLogicSeq = mHeartBeatLogicSeq = info.logicSeq;
        betArry = new List<long>(info.betList ?? new long[0]);
        Ratio = info.ratio ?? new int[0];
        curRoomType = betArry.Count > 0 ? betArry[0] : 1;
        // A bet chosen earlier survives a reconnect. For example, with myOdds 0 and betList [10,
        // 50, 100], the bet becomes 10 and both TextNum labels show "10".
        if (myOdds == 0 && betArry.Count > 0)
        {
            myOdds = betArry[0];
            changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
            changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        }
        BeforeCountNumber(info.myMoney);
        Send5Joken((int)info.localJackpotScore, (int)info.onlineJackpotScore);
        SetLcaleAndRemoteJockport((int)info.localJackpotScore, (int)info.onlineJackpotScore);
        myWinCoin = info.winCoin;
        myCard.Clear();
        // A server state of 1 means the cards are dealt; otherwise a positive win means a gamble
        // or save is pending. For example, state 0 and winCoin 200 give RESULT and Idle.
        state = info.state == 1 ? STATE.DEAL : myWinCoin > 0 ? STATE.RESULT : STATE.WAIT;
        mGameState = state == STATE.DEAL ? GameState.Gaming : GameState.Idle;
        if (state == STATE.DEAL)
        {
            ShowCards(info.cardList);
        }
    }

    /// <summary>A game message of the table (cmd 9, gameid "30").</summary>
    void OnRecvGameMessage(int id, object obj)
    {
        PBGameMessage msg = obj as PBGameMessage;
        if (msg == null)
        {
            return;
        }
        switch (msg.subCmd)
        {
            case 1: OnDeal(JsonUtility.FromJson<SC_SUBS_GAME_START>(msg.data)); break;
            case 2: OnDraw(JsonUtility.FromJson<SC_SUBS_HOLD_CARD>(msg.data)); break;
            case 12: OnGambleStart(JsonUtility.FromJson<SC_SUBS_GAMBLE_START>(msg.data)); break;
            // The gamble page shows the pick first; then the table's win follows GambleAmount, and
            // an amount of 0 after a loss disables gamble and save through ShowResult.
            case 13:
                SC_SUBS_GAMBLE_SELECT pick = JsonUtility.FromJson<SC_SUBS_GAMBLE_SELECT>(msg.data);
                ReGambleSelectResult(pick);
                myWinCoin = pick.GambleAmount;
                ShowResult(0, myWinCoin);
                break;
            case 16: UpFiveCard(JsonUtility.FromJson<SC_SUBS_QUERY_JACKPOT>(msg.data)); break;
            // A saved win closes the gamble page and drops the reference to it, clears the win,
            // and returns the table to WAIT.
            case 17:
                SC_SUBS_SAVE_WIN saved = JsonUtility.FromJson<SC_SUBS_SAVE_WIN>(msg.data);
                UIManager.CloseUI(UIManager.Game30GambleUI);
                mGamble = null;
                myWinCoin = 0;
                state = STATE.WAIT;
                BeforeCountNumber(saved.myMoney);
                ShowResult(0, 0);
                break;
            case 18: ReGambleShow(JsonUtility.FromJson<SC_SUBS_GM_MESSAGE>(msg.data)); break;
        }
        // This runs after every subCmd, including unknown ones, and reads the same data a second
        // time as TableInfo.
        JokerLogicSeq(msg.data);
    }

    void JokerLogicSeq(string data)
    {
        int seq = JsonUtility.FromJson<TableInfo>(data).logicSeq;
        // A missing logicSeq reads as 0, so a message without one leaves the stored sequence as it
        // was.
        if (seq > 0)
        {
            mLogicSeq = mHeartBeatLogicSeq = seq;
        }
    }

    void OnDeal(SC_SUBS_GAME_START deal)
    {
        // On a refused deal, only the tip is shown; the phase, money and cards stay as they were.
        if (!deal.result)
        {
            GameManager.tran(deal.errmsg, GameManager.MsgType.enType_Tip);
            return;
        }
        // A gamble still open is closed before the new hand, and the held places and the win are
        // reset before the cards are shown.
        UIManager.CloseUI(UIManager.Game30GambleUI);
        BeforeCountNumber(deal.myMoney);
        myWinCoin = 0;
        myCard.Clear();
        ReGames();
        ReGamesS();
        ShowCards(deal.cardList);
        state = STATE.DEAL;
        mGameState = GameState.Gaming;
        ShowResult(deal.cardType, 0);
    }

    void ShowCards(int[] cards)
    {
        ShowFiveCards(false);
        ShowFiveCardsS(false);
        FiftCards(cards);
        for (int i = 0; i < 5; i++)
        {
            // The portrait cards copy the landscape sprites, so FiftCards has to set the landscape
            // cards before this copy.
            fiveHoldS[i].transform.Find("poker").GetComponent<Image>().sprite = fiveHold[i].transform.Find("poker").GetComponent<Image>().sprite;
        }
        ChangeCards(true);
    }

    void OnDraw(SC_SUBS_HOLD_CARD draw)
    {
        if (!draw.result)
        {
            GameManager.tran(draw.errmsg, GameManager.MsgType.enType_Tip);
            return;
        }
        myCard.Clear();
        ShowCards(draw.cardList);
        ChangeCards(false);
        SetCardPoint(draw.cardList, draw.winCardList);
        PlayCardTypeSE(draw.cardType);
        myWinCoin = draw.winCoin;
        state = myWinCoin > 0 ? STATE.RESULT : STATE.WAIT;
        mGameState = GameState.Idle;
        // The money shown leaves out the jackpot coins. For example, myMoney 5000 with bigCoin
        // 1000 shows 4000.
        BeforeCountNumber(draw.myMoney - draw.bigCoin);
        // When a jackpot is won, both ShowbigBouns and ShowBigBouns are called with the same
        // arguments.
        if (draw.bigType > 0)
        {
            ShowbigBouns(draw.bigType, draw.bigCoin, localStart, onlineStart);
            ShowBigBouns(draw.bigType, draw.bigCoin, localStart, onlineStart);
        }
        ShowResult(draw.cardType, myWinCoin);
    }

    /// <summary>The hand's name and the win waiting to be gambled or saved.</summary>
    void ShowResult(int cardType, long win)
    {
        // The hand's name key is found by offset, which relies on the hand keys following one
        // another in LocKey. For example, cardType 3 gives KEY_GAME30_CARDTYPE_1 + 2, and 0 gives
        // an empty text.
        mCardTypeText.text = cardType > 0 ? LocManager.GetInstance().GetText(LocKey.KEY_GAME30_CARDTYPE_1 + cardType - 1) : string.Empty;
        mWinCoinText.text = win > 0 ? LocManager.GetInstance().GetText(LocKey.KEY_GAME30_WIN).Replace("{0}", NumberFormat.CoinFormat(win)) : string.Empty;
        // Gamble and save, in both layouts, can be pressed only while a win is waiting.
        btnGmable.interactable = btnGmableS.interactable = saveBtn.interactable = saveBtnS.interactable = win > 0;
    }

    void OnGambleStart(SC_SUBS_GAMBLE_START start)
    {
        if (!start.result)
        {
            GameManager.tran(start.errmsg, GameManager.MsgType.enType_Tip);
            return;
        }
        // The amount at stake becomes both the table's win and myGambleCount.
        myWinCoin = myGambleCount = start.GambleAmount;
        BeforeCountNumber(start.myMoney);
        ShowResult(0, myWinCoin);
        mGamble = UIManager.OpenUI(UIManager.Game30GambleUI, false);
        // The page's double and save buttons call back into SenToDoubleEvent and SendSaveEvent.
        mGamble.GetComponent<UIGame30Gamble>().Open(start.GambleAmount, start.dealerCard, SenToDoubleEvent, SendSaveEvent);
    }

    /// <summary>The server sent the player out of the room: after a time without play, back to the room list;
    /// else, leaving of the player's own will, to the lobby.</summary>
    void OnRoomExit(int id, object obj)
    {
        SC_SUBS_ROOM_BACKLOBBY left = obj as SC_SUBS_ROOM_BACKLOBBY;
        // Ignored if the object is not a back-to-lobby answer or its result is false.
        if (left == null || !left.result)
        {
            return;
        }
        if (left.reason == (int)RoomExitReason.RER_TimeOut)
        {
            LobbyManager.GetInstance().SetBackReason(LocManager.GetInstance().GetText(LocKey.KEY_GAME30_TIMEOUT));
            StrartGame(RoomExitReason.RER_TimeOut);
            return;
        }
        LobbyManager.GetInstance().ForceSkipOutRoom(JokerPokerHandle.GameId);
    }

    void SendBackLobby()
    {
        // Room command 32, sent as JSON with the second argument false.
        __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY { cmd = 32 }), false);
    }

    /// <summary>Deal with the chosen bet, or draw the cards not held.</summary>
    void DealOrDraw()
    {
        LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(LocSEType.FivePoker_CLICK);
        // The same button serves two steps: during DEAL it sends the held places to draw;
        // otherwise it starts a hand with the chosen bet.
        if (state == STATE.DEAL)
        {
            JokerPokerHandle.Send(JokerPokerHandle.GameId, (int)JokerPokerHandle.MessageType.CS_SubHoldCard, JsonUtility.ToJson(new CS_SUBS_HOLD_CARD { holdList = myCard.ToArray() }));
            return;
        }
        JokerPokerHandle.Send(JokerPokerHandle.GameId, (int)JokerPokerHandle.MessageType.CS_SubGameStart, JsonUtility.ToJson(new CS_SUBS_GAME_START { iBet = (int)myOdds }));
    }

    /// <summary>Holds a dealt card, or lets it go.</summary>
    void HoldCard(int place)
    {
        // Holds change only while the dealt cards wait for a draw.
        if (state != STATE.DEAL)
        {
            return;
        }
        // Each press toggles a place. For example, pressing place 2 twice adds it and then removes
        // it, and the "ImageC" marker in both layouts follows.
        bool hold = !myCard.Contains(place);
        if (hold)
        {
            myCard.Add(place);
        }
        else
        {
            myCard.Remove(place);
        }
        fiveHold[place].transform.Find("ImageC").gameObject.SetActive(hold);
        fiveHoldS[place].transform.Find("ImageC").gameObject.SetActive(hold);
    }

    void ToggleOddsList()
    {
        oddsScroll.SetActive(!oddsScroll.activeSelf);
    }

    /// <summary>After a bet is chosen: the list closes and the hand table shows what each hand pays for it.</summary>
    void OpenOddMusic()
    {
        // Acts only once per bet choice: the flag is cleared before the list and the odds are
        // refreshed.
        if (openOdd)
        {
            openOdd = false;
            OddsButton();
            RefreshOdd();
        }
    }

    void QueryJockport()
    {
        JokerPokerHandle.Send(JokerPokerHandle.GameId, (int)JokerPokerHandle.MessageType.CS_SubQueryJackpot, "{}");
    }

    void SendJokerpotScore()
    {
        QueryJockport();
    }

    void OpenRuleEvent()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        string rule = LocManager.GetInstance().GetText(LocKey.KEY_GAME30_RULE);
        // One line is added per ratio, the i-th ratio paired with the i-th hand name. For example,
        // Ratio [800, 50] appends "name1 x800" and "name2 x50".
        for (int i = 0; i < Ratio.Length; i++)
        {
            rule += "\n" + LocManager.GetInstance().GetText(LocKey.KEY_GAME30_CARDTYPE_1 + i) + " x" + Ratio[i];
        }
        UIManager.OpenUI(UIManager.GetMessageBoxUI(), false).GetComponent<UIMessageBoxPage>().ShowBoxContent(MessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE), rule, null);
    }

    void OpenCashier()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.OpenUI(UIManager.GetBankPageResPath(), false);
    }

    /// <summary>Music and sounds on or off.</summary>
    void OpenBtnMusicEvent()
    {
        // The BGM preference defaults to 0, which means sound on; a press sets both BGM and SE to
        // the opposite value, so music and effects always switch together.
        int mute = PlayerPrefs.GetInt(SoundDefine.BGM, 0) == 0 ? 1 : 0;
        PlayerPrefs.SetInt(SoundDefine.BGM, mute);
        PlayerPrefs.SetInt(SoundDefine.SE, mute);
        LMMonoSingleton<SoundManager>.GetInstance().RefreshBGMMute();
    }

    /// <summary>The money shown again as the account has it.</summary>
    void CoinTotestFunction()
    {
        BeforeCountNumber(myMoney);
    }

    void PlayAudio(AudioClip clip)
    {
        // A clip plays only when IsPlayBGEffectSound is set, the clip exists and the SE preference
        // is 0, and it plays through this object's AudioSource.
        if (IsPlayBGEffectSound && clip != null && PlayerPrefs.GetInt(SoundDefine.SE, 0) == 0)
        {
            AudioSource source = GetComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }

    /// <summary>Shows a number of coins in the text (withUnit: in the short form with k, M).</summary>
    void SetNumberCount(long value, Text text, bool tween, bool withUnit)
    {
        text.text = withUnit ? Game7.UIGame7Config.GetKg(value) : NumberFormat.CoinFormat(value);
    }

    /// <summary>The player's money is now this much: both money texts count up to it.</summary>
    void SetCurMoney(long money, Text text)
    {
        // myMoney takes the new value at once, while the text counts from the old one. For
        // example, going from 1000 to 1500, the text runs through the values in between over half
        // a second.
        long from = myMoney;
        myMoney = money;
        Tween count = null;
        // The tween is stored in count before OnComplete can run, so it removes itself from the
        // list when it finishes.
        count = DOTween.To(() => from, v => { from = v; text.text = NumberFormat.CoinFormat(v); }, money, 0.5f).OnComplete(() => mCountJumpTweenLst.Remove(count));
        mCountJumpTweenLst.Add(count);
    }

    void RefreshCurMoney()
    {
        if (mCountJumpTweenLst.Count == 0)
        {
            // While a count is running, both texts are left alone so the count is not cut off
            // partway.
            textMoney.text = textMoneyS.text = NumberFormat.CoinFormat(myMoney);
        }
    }

    static void KillTween(Tween t)
    {
        StopTween(t);
    }

    void Testsend()
    {
        // Sends the developer's chosen cards for the next deal as keyCardList.
        JokerPokerHandle.Send(JokerPokerHandle.GameId, (int)JokerPokerHandle.MessageType.CS_SubGmMessage, JsonUtility.ToJson(new CS_SUBS_GM_MESSAGE { keyCardList = sendCard.ToArray() }));
    }

    void CloseTestWindow()
    {
        testObj.SetActive(false);
    }
}
