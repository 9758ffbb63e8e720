/*
 * Runs the seven-card poker game screen. It reads the room snapshot from the lobby's room-enter
 * data, sends player actions to the server as JSON game messages, and applies server replies to
 * two parallel card views, the chip display and the user button bar. MyStart subscribes to the
 * room-data, server-message and room-enter events, wires the result control's win callbacks, and
 * builds the first screen through ReInitWhatHave. Most incoming server messages are first checked
 * against CurLogicSeq, which outgoing bets also advance; a sequence outside the accepted window
 * forces a reconnect instead of applying the message. Animations run as coroutines held in fields,
 * so a new hand, a result or a refresh can stop them first, and OnDestroy undoes the subscriptions
 * and listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Poker7Proto;
using Game6;

/// <summary>
/// Only one instance is reachable at a time: Awake stores it in _instance, and other components
/// reach it through GetInstance to send bets, open pages or read the room's rates.
/// </summary>
public class UIGame6Root : MonoBehaviour
{
    #region Fuild
    [SerializeField]
    Button mRulerButton;
    [SerializeField]
    Button mExitButton;
    [SerializeField]
    Button mSprotButton;
    [SerializeField]
    Button mWinEffectButton;
    [SerializeField]
    Button mCashierButton;
    [SerializeField]
    Button mStopWinButoon;

    [SerializeField]
    Text mRoomIdText;
    [SerializeField]
    Text mPlayerNameText;
    [SerializeField]
    Text mUniqueIdText;
    [SerializeField]
    Text mTishiText;
    [SerializeField]
    Text mViewModeText;
    [SerializeField]
    Animator mExitAni;
    [SerializeField]
    UIGame6Poker mCardPoker;
    [SerializeField]
    UIGame6Poker mSprotPoker;
    [SerializeField]
    GameObject mCardPokerRoot;
    [SerializeField]
    GameObject mSprotPokerRoot;
    [SerializeField]
    UIGame6Chips mGameChips;
    [SerializeField]
    UIGame6UserBar mUserBar;
    [SerializeField]
    UIGame6ResultControl mGameResulet;
    /// <summary>
    /// Opens and closes pages by name and sends client messages tagged with the room game ID and a
    /// sub-command number. Every page and every send in this class goes through it.
    /// </summary>
    UIGame6ModuleManager mModuleManager = new UIGame6ModuleManager();

    [SerializeField]
    Sprite[] mLYMNumAry;
    [SerializeField]
    Sprite[] mLYMManAry;  
    [SerializeField]
    Sprite mLYMBtnCardSpt;
    [SerializeField]
    Sprite mLYMBtnManSpt;
    [SerializeField]
    AudioSource mEffectAudioSource;
    [SerializeField]
    AudioClip m4kAudioClip;
    [SerializeField]
    AudioClip m5kAudioClip;
    [SerializeField]
    AudioClip mRoyalFlushAudioClip;
    [SerializeField]
    AudioClip mStrFlushAudioClip;
    [SerializeField]
    Sprite mWinEffectBGPlaySprite;
    [SerializeField]
    Sprite mWinEffectBGMuteSprite;
    [SerializeField]
    Sprite[] mAllCardsSpt;

    //room info
    long mCurBonusCount;
    int mCurState;
    /// <summary>
    /// Placeholders inside the localized scale text. MyStart replaces them with CoinToCash and with
    /// the fixed text "1".
    /// </summary>
    readonly string INFO_CASH = "{CASH}";
    readonly string INFO_CHIPS = "{CHIPS}";
    /// <summary>
    /// Last accepted value for the full setting. ShowFul never stores 0 here because a server value
    /// of 0 becomes 1, and QueryEditFULPage opens the edit page with this value.
    /// </summary>
    int CurFulVal = 1;

    /// <summary>
    /// True once a hand or a betting round has begun, and false after a bet reply, a result, or
    /// while waiting to start. While it is true, a call-in reply with a nonzero coin count shows
    /// the bet and fold buttons again.
    /// </summary>
    bool IsStart = true;
    /// <summary>
    /// Whether win-effect sound is on. SettingEffectBGAudio toggles it, and PlaySound and
    /// UpdateAudioBtn read it every time to decide whether background music may run.
    /// </summary>
    bool IsPlayBGEffectSound = true;

    /// <summary>
    /// The handles are kept so that StopAllEffectCoroutine and ClearCoroutine can stop a running
    /// animation before a new one starts on the same card views. A handle is reset to null once its
    /// coroutine is stopped.
    /// </summary>
    Coroutine WaitAniCor;
    Coroutine ShowCardCor;
    Coroutine ShowCardCor2;
    Coroutine SelecCardCor;
    Coroutine SelecCardCor2;
    Coroutine EndWinCor;
    /// <summary>
    /// Set to true when a result shows no winnings or when the win screen is playing.
    /// OnClickWinButton sends its collect request only while this flag is true.
    /// </summary>
    bool IsCountWin;

    ChairStatus CurPlayerInfo;
    enCurGameType CurGameType;

    float waitTime = 1f;
    /// <summary>
    /// The number of cards shown at each step of the waiting animation. It grows from one card to
    /// seven, then drops to zero before the cycle repeats.
    /// </summary>
    int[] tempIndex = new int[] { 1, 2, 3, 4, 5, 6, 7, 0 };

    /// <summary>
    /// The card list on screen right now. It is taken from hole cards, from a dealt hand or from a
    /// result, and ReceiveAIShowCard uses it to reset both card views.
    /// </summary>
    public int[] CurCard;

    static UIGame6Root _instance;

    const EventType EVENT_UPDATE_ROOM_DATA = EventType.Game6UpdateRoomData;
    const EventType EVENT_RECEIVE_SERVER_MSG = EventType.Game6ServerMessage;
    const EventType EVENT_ROOM_ENTER = EventType.Game6RoomEnter;

    /// <summary>
    /// Sub-command numbers for outgoing game messages. Incoming messages in OnReceiveServerMsg use
    /// their own subCmd values, and some numbers appear in both.
    /// </summary>
    const int SUB_CALL_IN = 1;
    const int SUB_CALL_OUT = 2;
    const int SUB_SET_FUL = 3;
    const int SUB_SEND_BET = 4;
    const int SUB_SAVE = 8;
    const int SUB_GET_WIN = 14;
    const int SUB_REFRESH_BALANCE = 15;

    //data
    public long CurCash { get; set; }
    public long CurJetton { get; set; }
    public int RoomBlind { get; private set; }
    public int CoinToCash { get; private set; }
    public int CallInCash { get; private set; }
    /// <summary>
    /// The server's logic sequence as last accepted. OnBetSent raises it by one,
    /// ProcessNeedRevertGame replaces it with each accepted sequence, and it is set to -1 when a
    /// reconnect is forced.
    /// </summary>
    public int CurLogicSeq { get; private set; }
    public int CurGameUniqueID { get; private set; }
    public int[] CurWinGetList { get; private set; }
    public int[] CurBetList { get; private set; }
    public int[] CurChipsList { get; private set; }
    public string CurRoomGameID { get; private set; }
    public string CurRoomID { get; private set; }

    public Sprite[] AllPokerSprite
    {
        get
        {
            return mAllCardsSpt;
        }
    }

    /// <summary>
    /// Player means the seated player is this account, Watcher means someone else is seated, and
    /// NoPlayer means nobody is seated. The value controls which buttons the user bar shows and
    /// whether win collection is allowed.
    /// </summary>
    public enum EGAMESTATE
    {
        NoPlayer,
        Player,
        Watcher
    }
    public EGAMESTATE mCurGameState = EGAMESTATE.Player;
    #endregion

    #region Mono

    /// <summary>
    /// Registers the instance returned by GetInstance as soon as the object wakes, before MyStart
    /// is called.
    /// </summary>
    void Awake()
    {
        _instance = this;
        if (Input.deviceOrientation != DeviceOrientation.Portrait || Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
        {
            UnityEngine.Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
        else
        {
            UnityEngine.Screen.orientation = ScreenOrientation.AutoRotation;
            UnityEngine.Screen.autorotateToPortrait = false;
            UnityEngine.Screen.autorotateToLandscapeLeft = true;
            UnityEngine.Screen.autorotateToLandscapeRight = true;
            UnityEngine.Screen.autorotateToPortraitUpsideDown = false;
        }
    }
    void Update()
    {
        // Escape takes the same path as the exit button, so a confirmation box appears before
        // leaving.
        if(Input.GetKeyDown(KeyCode.Escape))
            ExitBtnClick();
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
            if (Application.platform != RuntimePlatform.WindowsPlayer)
            {
                // On devices other than Windows, a tilt past 0.8 on the x axis switches the layout
                // to VerticalScreen, and a tilt past 0.8 on the y axis switches it to
                // HorizontalScreen. If both pass in the same frame, the y check runs last and
                // wins.
                if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
                {
                    LMMonoSingleton<UIGame6PositionChange>.GetInstance().UIPositionChange(UIGame6PositionChange.enPositionType.VerticalScreen);
                }
                if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f)
                {
                    LMMonoSingleton<UIGame6PositionChange>.GetInstance().UIPositionChange(UIGame6PositionChange.enPositionType.HorizontalScreen);
                }
            }
        }
        // Runs every frame so that background music follows the effect audio source's playing
        // state.
        UpdateAudioBtn();
    }
    /// <summary>
    /// Touches the sound and event singletons only when GetInstanceWithoutCreate returns one, so
    /// that teardown never calls GetInstance on a missing singleton. The event handlers are removed
    /// here because MyStart added them.
    /// </summary>
    void OnDestroy()
    {
        if(LMMonoSingleton<SoundManager>.GetInstanceWithoutCreate() != null)
            LMMonoSingleton<SoundManager>.GetInstance().BGMStop();
        if(LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EVENT_UPDATE_ROOM_DATA, OnUpdateRoomData);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EVENT_RECEIVE_SERVER_MSG, OnReceiveServerMsg);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EVENT_ROOM_ENTER, OnRoomEnterData);
        } 
        // RemoveBtnListener and ClearTextRef set the references to null. After this, nothing may
        // touch the buttons or texts.
        RemoveBtnListener();
        ClearTextRef();
        ClearCoroutine();
    }
    #endregion

    #region StartGame
    public static UIGame6Root GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Must be called after Awake and before any server traffic for this room. Until it runs, no
    /// events are subscribed and no buttons respond.
    /// </summary>
    public void MyStart()
    {

        IsPlayBGEffectSound = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;
        //音效  
        string soundname = ESoundType.SevenPoker_BG.ToString();
        LMMonoSingleton<SoundManager>.GetInstance().PlayBGM(soundname, true);
        soundname = ESoundType.SevenPoker_GAME_IN.ToString();
        LMMonoSingleton<SoundManager>.GetInstance().PlaySE(soundname);
        // Room-data updates and room entry both end in RefreshGame, while server messages go
        // through the sequence check in OnReceiveServerMsg.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EVENT_UPDATE_ROOM_DATA, OnUpdateRoomData);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EVENT_RECEIVE_SERVER_MSG, OnReceiveServerMsg);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EVENT_ROOM_ENTER, OnRoomEnterData);
        AddBtnListener();
        // The result control calls these methods back while it plays a result, which lets the win
        // sounds, card highlights and chip counters stay inside this class.
        mGameResulet.mMurniWin = OnMurinWin;
        mGameResulet.mJpWin = OnJippy;
        mGameResulet.mFullWin = WinFull;
        mGameResulet.mOnlyWin = OnlyWin;
        mGameResulet.OnShowCard = showWinCard;
        mGameResulet.mShadowWin = ShadowWin;
        // The cashier button shows only when the login manager allows it, and gChips hides it even
        // then.
        mCashierButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().getIsShowCashier());

        if(LMMonoSingleton<LoginManager>.GetInstance().gChips)
        {
            mCashierButton.gameObject.SetActive(false);
        }
        // Must run before the tips text below, because that text inserts CoinToCash, which
        // ReInitWhatHave reads from the room data.
        ReInitWhatHave();
        LMMonoSingleton<LobbyManager>.GetInstance().GetCachedGameMessages().Clear();    // When game in, clear all of the room news
        
        //Open Tips
        ShowTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_INFO_SCALE).Replace(INFO_CASH, CoinToCash.ToString()).Replace(INFO_CHIPS, "1"));

        // Setting SPROT and then toggling leaves the screen in CARD view with the card root
        // active.
        CurGameType = enCurGameType.SPROT;
        OnChangeGameTypeBtnClick();
    }

    //Replace Texture
    public static Sprite GetPokerFormIdx(int num)
    {
        Sprite spt = null;
        int val = 0;
        string probkeName = string.Empty;
        // Maps a card number to a rank and a suit letter. 1–13 are D, 17–29 are H, 33–45 are C and
        // 49–61 are S, and the offset removed keeps the rank at 1–13. For example, 20 gives rank 4
        // with H, and 50 gives rank 2 with S.
        if (num >= 1 && num <= 13)
        {
            val = num;
            probkeName = "D";
        }
        else if (num >= 17 && num <= 29)
        {
            val = num - 16;
            probkeName = "H";
        }
        else if (num >= 33 && num <= 45)
        {
            val = num - 32;
            probkeName = "C";
        }
        else if (num >= 49 && num <= 61)
        {
            val = num - 48;
            probkeName = "S";
        }
        // Numbers outside the four ranges (0, 14–16, 30–32, 46–48, 62 and above, or any negative)
        // leave val at 0, and the method returns null without loading anything.
        if (val == 0 || probkeName.Length == 0)
        {

            return null;
        }
        // Loads from Resources by a name such as "Poker/4H". A missing sprite gives null through
        // the as cast.
        spt = Resources.Load( "Poker/" + val + probkeName, typeof(Sprite)) as Sprite;
        return spt;
    }

    /// <summary>
    /// UIGame6Config supplies the colour and two array indexes. Each index is checked against its
    /// sprite array, so an index out of range leaves that sprite null instead of throwing.
    /// </summary>
    public void GetSportModeImage(int card, out Sprite manSprite, out Sprite numSprite, out Color color)
    {
        manSprite = null;
        numSprite = null;
        int numIdx;
        int manIdx;
        UIGame6Config.GetSportModeImage(card, out numIdx, out manIdx, out color);
        if (0 <= numIdx && numIdx < mLYMNumAry.Length)
        {
            numSprite = mLYMNumAry[numIdx];
        }
        if (0 <= manIdx && manIdx < mLYMManAry.Length)
        {
            manSprite = mLYMManAry[manIdx];
        }
    }

    public int GetLogicSeq()
    {
        return CurLogicSeq;
    }

    /// <summary>
    /// Records where to return and which room game ID to use before asking for confirmation. The
    /// actual leave happens only in OnExitConfirm.
    /// </summary>
    void ExitBtnClick()
    {
        string soundname = ESoundType.SevenPoker_CLICK.ToString();
        LMMonoSingleton<SoundManager>.GetInstance().PlaySE(soundname);
        LMMonoSingleton<GameManager>.GetInstance().SetBackFunction(EFunctionType.enFunc_SevenPage);
        LMMonoSingleton<GameManager>.GetInstance().SetBackRoomGameID(CurRoomGameID);
        OpenMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BACKPAGE_BACK_MAKESURE), OnExitConfirm);
    }
    void OnExitConfirm(MessageButtonType type)
    {
        // The confirmation page is closed on both OK and Cancel. Only OK sends the back-lobby
        // request, and the reply is handled by OnReceiveBackLobby.
        mModuleManager.CloseModule(UIGame6Config.S_GAME6_TISHIPAGE);
        if (type == MessageButtonType.OK)
        {
            LMMonoSingleton<GameManager>.GetInstance().SetBackFunction(EFunctionType.enFunc_SevenPage);
            LMMonoSingleton<GameManager>.GetInstance().SetBackRoomGameID(CurRoomGameID);
            // Shows the loading page until the reply arrives. OnReceiveBackLobby closes it again
            // when the request fails.
            mModuleManager.OpenModule(mModuleManager.mLoadingPage, false);
            string ms = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY() { cmd = 32 });
            __GameNetManager.SendMsg(ms, false);
        }
    }
    void CashierBtnClick()
    {
        string soundname = ESoundType.SevenPoker_CLICK.ToString();
        LMMonoSingleton<SoundManager>.GetInstance().PlaySE(soundname);
        Debug.Log("cashier button click");
        // Outside the live app ID, or in the Windows player, the general pay page opens. It is the
        // vertical bank page when IsBankRequireRule is set, and UIBankPage otherwise. Otherwise
        // the iOS pay page opens with UIBankGartaroPage.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject gameObj = mModuleManager.OpenModule(mModuleManager.GetHideModuleForPay(), false);
            if(gameObj != null)
            {
                if(LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical bank = gameObj.GetComponent<UIBankPageForVertical>();
                    if(bank != null)
                        bank.OpenBankPage(true, false, CurRoomID, false);
                }else{
                    UIBankPage bank = gameObj.GetComponent<UIBankPage>();
                    if(bank != null)
                        bank.OpenBankPage(true, false, CurRoomID);
                }
            }
        }
        else
        {
            GameObject gameObj = mModuleManager.OpenModule(mModuleManager.GetHideModuleForIosPay(), false);
            if (gameObj != null)
            {
                UIBankGartaroPage bank = gameObj.GetComponent<UIBankGartaroPage>();
                if (bank != null)
                    bank.OpenBankPage(true, false, CurRoomID);
            }
        }
    }
    /// <summary>
    /// The hand type's distance from 10 selects both the sound and the jackpot effect. For example,
    /// cardType 8 gives 2, which plays the straight flush sound and passes enJoppyType value 2.
    /// </summary>
    void OnlyWin(long coin, int cardType)
    {
        if (10 - cardType == 0)
        {
            string soundname = ESoundType.SevenPoker_CARDTYPE_ROYALFLUSH.ToString();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(soundname);
        }
        else if (10 - cardType == 1)
        {
            string soundname = ESoundType.SevenPoker_CARDTYPE_5OFKIND.ToString();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(soundname);
        }
        else if (10 - cardType == 2)
        {
            string soundname = ESoundType.SevenPoker_CARDTYPE_STRAIGHTFLUSH.ToString();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(soundname);
        }
        else if (10 - cardType == 3)
        {
            string soundname = ESoundType.SevenPoker_CARDTYPE_4OFKIND.ToString();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(soundname);
        }
        // Runs for every cardType, including types below 7, which play no spoken sound.
        // PlayJoppyEffect then matches only the four named types.
        PlayJoppyEffect((UIGame6Chips.enJoppyType)(10 - cardType));
        mGameChips.SetOnlyWin(coin, cardType);
    }
    void OnJippy(int cardType, int jpCardType, long coin)
    {
        mCardPoker.ShowWinImg();
        mSprotPoker.ShowWinImg();
        print("jppy win");
        // A cardType of 0 is treated as 1, so the start value is 9 instead of 10. The end type
        // comes from jpCardType with the same 10-minus rule, and its effect sound plays when the
        // chip animation finishes.
        cardType = cardType == 0 ? 1 : cardType;
        UIGame6Chips.enJoppyType startType = (UIGame6Chips.enJoppyType)(10 - cardType);
        UIGame6Chips.enJoppyType endType = (UIGame6Chips.enJoppyType)(10 - jpCardType);
        mGameChips.PlayJappyBonus(startType, endType, coin, () => PlayJoppyEffect(endType));
    }
    void OnMurinWin(long coin, int cardType, long winJetton)
    {
        mCardPoker.ShowWinImg();
        mSprotPoker.ShowWinImg();
        mGameChips.SetMurinWin(coin, cardType, winJetton);
    }
    /// <summary>
    /// A full win plays its sound, marks both card views, and passes the amount to the chip
    /// display.
    /// </summary>
    void WinFull(long coin)
    {
        string soundname = ESoundType.SevenPoker_FUL_GOLD.ToString();
        LMMonoSingleton<SoundManager>.GetInstance().PlaySE(soundname);
        mCardPoker.ShowFulWin();
        mSprotPoker.ShowFulWin();
        mGameChips.SetFullWin(coin);
    }
    void ShadowWin(long coin)
    {
        mGameChips.SetShadowWin(coin);
    }
    /// <summary>
    /// Type 2 opens the chip page with the table credit (CurJetton), and any other type opens it
    /// with the wallet balance (CurCash). The page receives both conversion rates read from the
    /// room.
    /// </summary>
    public void AddJetton(int num)
    {
        if (num == 2)
        {
            SendChangeGameType(CoinToCash, CallInCash, CurJetton, num);
        }
        else
        {
            SendChangeGameType(CoinToCash, CallInCash, CurCash, num);
        }
    }
    void SendChangeGameType(int coinToCash, int callInCash, long coin, int type)
    {
        // The page object is used without a null check, so the chips page module must exist.
        GameObject gameObj = mModuleManager.OpenModule(UIGame6Config.S_GAME6_CHIPSPAGE, false);
        gameObj.GetComponent<UIGame6ButChipsPage>().OpenBuyChipPage(coinToCash, callInCash, coin, type);
    }
    #endregion

    #region Btn Event
    void AddBtnListener()
    {
        mRulerButton.onClick.AddListener(OnRulerBtnClick);
        mSprotButton.onClick.AddListener(OnChangeGameTypeBtnClick);
        mWinEffectButton.onClick.AddListener(SettingEffectBGAudio);
        mExitButton.onClick.AddListener(ExitBtnClick);
        mCashierButton.onClick.AddListener(CashierBtnClick);
        mStopWinButoon.onClick.AddListener(OnClickWinButton);
    }
    /// <summary>
    /// Each listener added in AddBtnListener is removed, then the button reference is set to null.
    /// This runs only from OnDestroy.
    /// </summary>
    void RemoveBtnListener()
    {
        mRulerButton.onClick.RemoveListener(OnRulerBtnClick);
        mRulerButton = null;
        mSprotButton.onClick.RemoveListener(OnChangeGameTypeBtnClick);
        mSprotButton = null;
        mWinEffectButton.onClick.RemoveListener(SettingEffectBGAudio);
        mWinEffectButton = null;
        mExitButton.onClick.RemoveListener(ExitBtnClick);
        mExitButton = null;
        mCashierButton.onClick.RemoveListener(CashierBtnClick);
        mCashierButton = null;
        mStopWinButoon.onClick.RemoveListener(OnClickWinButton);
        mStopWinButoon = null;
    }
    void ClearTextRef()
    {
        mRoomIdText = null;
        mPlayerNameText = null;
        mUniqueIdText = null;
    }
    void ClearPokerRef()
    {
        mCardPoker = null;
        mSprotPoker = null;
        mGameChips = null;
    }
    void ClearCoroutine()
    {
        // Besides the coroutines, it drops the exit animator reference. Each coroutine is stopped
        // only when its handle is non-null, so calling this twice is harmless.
        mExitAni = null;
        if (WaitAniCor != null)
            StopCoroutine(WaitAniCor);
        WaitAniCor = null;
        if (ShowCardCor != null)
            StopCoroutine(ShowCardCor);
        ShowCardCor = null;
        if (ShowCardCor2 != null)
            StopCoroutine(ShowCardCor2);
        ShowCardCor2 = null;
        if (SelecCardCor != null)
            StopCoroutine(SelecCardCor);
        SelecCardCor = null;
        if (SelecCardCor2 != null)
            StopCoroutine(SelecCardCor2);
        SelecCardCor2 = null;
        if (EndWinCor != null)
            StopCoroutine(EndWinCor);
        EndWinCor = null;
    }
    void OnRulerBtnClick()
    {
        mModuleManager.OpenModule(UIGame6Config.S_GAME6_RULERPAGE, false);
    }
    void OnClickWinButton()
    {
        // The collect request goes out only while the win screen is counting and only for the
        // seated player. Watchers' clicks do nothing.
        if (IsCountWin && mCurGameState == EGAMESTATE.Player)
        {
            CS_SUBS_SET_FULL kMsg = new CS_SUBS_SET_FULL();
            string msg = JsonUtility.ToJson(kMsg);
            mModuleManager.SendClientMessage(CmdType.CMD_GAME_MESSAGE, CurRoomGameID, SUB_GET_WIN, msg);
        }
    }
    #endregion

    #region Send
    public void RefreshBalance()
    {
        // The refresh page stays open until OnMsgBalance closes it on the server's reply.
        mModuleManager.OpenModule(mModuleManager.mRefreshPage, false);
        SC_SUBS_REFRESH_BALANCE kMsg = new SC_SUBS_REFRESH_BALANCE();
        string msg = JsonUtility.ToJson(kMsg);
        mModuleManager.SendClientMessage(CmdType.CMD_GAME_MESSAGE, CurRoomGameID, SUB_REFRESH_BALANCE, msg);
    }
    /// <summary>
    /// Sends the chosen full value. The server's reply reaches OnReceiveSetFul, which closes the
    /// edit page and applies the value through ShowFul.
    /// </summary>
    public void SendSetFul(int card)
    {
        CS_SUBS_SET_FULL kMsg = new CS_SUBS_SET_FULL() { card = card };
        string msg = JsonUtility.ToJson(kMsg);
        mModuleManager.SendClientMessage(CmdType.CMD_GAME_MESSAGE, CurRoomGameID, SUB_SET_FUL, msg);
    }
    /// <summary>
    /// Sends the same payload as SendCallIn, the current table credit and a count, under the
    /// call-out sub-command. SendTiShi calls it with a count of 1.
    /// </summary>
    public void SendCallOut(int count)
    {
        CS_SUBS_CALL_IN kMsg = new CS_SUBS_CALL_IN() { nowCoin = CurJetton, callCoinCount = count };
        string msg = JsonUtility.ToJson(kMsg);
        mModuleManager.SendClientMessage(CmdType.CMD_GAME_MESSAGE, CurRoomGameID, SUB_CALL_OUT, msg);
        print("call out + " + msg);
    }
    public void SendCallIn(int count)
    {
        CS_SUBS_CALL_IN kMsg = new CS_SUBS_CALL_IN() { nowCoin = CurJetton, callCoinCount = count };
        string msg = JsonUtility.ToJson(kMsg);
        mModuleManager.SendClientMessage(CmdType.CMD_GAME_MESSAGE, CurRoomGameID, SUB_CALL_IN, msg);
        print("call in + " + msg);
    }
    /// <summary>
    /// Refuses to bet when the table credit is below the room blind and returns false without
    /// sending. For example, with a blind of 100 and 80 credits, nothing is sent.
    /// </summary>
    public bool SendBet(int betType)
    {
        if (CurJetton < RoomBlind)
        {
            return false;
        }
        print(DateTime.Now.Second + ":" + DateTime.Now.Millisecond + ":-----------------------send bet----------------------------------");
        CS_SUBS_SEND_BET kMsg = new CS_SUBS_SEND_BET() { betType = betType };
        string msg = JsonUtility.ToJson(kMsg);
        mModuleManager.SendClientMessage(CmdType.CMD_GAME_MESSAGE, CurRoomGameID, SUB_SEND_BET, msg);
        OnBetSent();
        return true;
    }
    /// <summary>
    /// Same as SendBet without the blind check. It still runs OnBetSent, so the sequence advances.
    /// </summary>
    public bool SendBetWithoutCheck(int betType)
    {
        CS_SUBS_SEND_BET kMsg = new CS_SUBS_SEND_BET() { betType = betType };
        string msg = JsonUtility.ToJson(kMsg);
        mModuleManager.SendClientMessage(CmdType.CMD_GAME_MESSAGE, CurRoomGameID, SUB_SEND_BET, msg);
        OnBetSent();
        return true;
    }
    /// <summary>
    /// Sends an empty bet payload under the save sub-command and does not advance the sequence.
    /// </summary>
    public void SendSave()
    {
        print("----------------------------send save-----------------------------");
        CS_SUBS_SEND_BET kMsg = new CS_SUBS_SEND_BET();
        string msg = JsonUtility.ToJson(kMsg);
        mModuleManager.SendClientMessage(CmdType.CMD_GAME_MESSAGE, CurRoomGameID, SUB_SAVE, msg);
    }
    /// <summary>
    /// Hides the bet and fold buttons so the bet cannot be sent twice. It advances CurLogicSeq to
    /// match the step the server is expected to take and refreshes the network activity time.
    /// </summary>
    void OnBetSent()
    {
        mUserBar.HideBFButton();
        CurLogicSeq = CurLogicSeq + 1;
        __GameNetManager.SetLastActiveTime(Time.realtimeSinceStartup);
    }
    public void ShowSaveButton()
    {
        mUserBar.ShowSaveButton();
    }
    #endregion

    #region Moudle
    public void ShowTipsPage(string text)
    {
        // Closing the tips page first makes each call reopen it with only the new text.
        mModuleManager.CloseModule(UIGame6Config.S_GAME6_TIPSPAGE);
        GameObject gameObj = mModuleManager.OpenModule(UIGame6Config.S_GAME6_TIPSPAGE, false);
        if (gameObj != null)
        {
            UIGame6TipsPage tp = gameObj.GetComponent<UIGame6TipsPage>();
            if (tp != null)
            {
                tp.OpenTipsPage(text);
            }
        }
    }
    void SendTiShi(MessageButtonType opt)
    {
        // Closes the prompt either way, and sends a one-count call-out only when the prompt was
        // confirmed.
        mModuleManager.CloseModule(UIGame6Config.S_GAME6_TISHIPAGE);
        if (opt == MessageButtonType.OK)
        {
            SendCallOut(1);
        }
    }
    public void ShowEditFULPage()
    {
        QueryEditFULPage();
    }
    void QueryEditFULPage()
    {
        GameObject gameObj = mModuleManager.OpenModule(UIGame6Config.S_GAME6_EDITFULPAGE, false);
        if (gameObj != null)
        {
            UIGame6EditFULPage fp = gameObj.GetComponent<UIGame6EditFULPage>();
            if (fp != null)
            {
                fp.OpenEidtFULPage(CurFulVal);
            }
        }
    }
    /// <summary>
    /// Opens the shared prompt page and passes the callback through. The callback must close the
    /// page itself, as OnExitConfirm and SendTiShi do.
    /// </summary>
    void OpenMessageBox(MessageBoxType messageBoxType,
        string title, string text, MessageBoxEvent callback)
    {
        GameObject gameObj = mModuleManager.OpenModule(UIGame6Config.S_GAME6_TISHIPAGE, false);
        UIGame6TishiPage tp = gameObj.GetComponent<UIGame6TishiPage>();
        if (tp != null)
        {
            tp.OpenMessageBox(messageBoxType, title, text, callback);
        }
    }
    /// <summary>
    /// Closes tips, full edit, chips and loading, but leaves the confirmation prompt open.
    /// </summary>
    void CloseAllGameModule()
    {
        mModuleManager.CloseModule(UIGame6Config.S_GAME6_TIPSPAGE);
        mModuleManager.CloseModule(UIGame6Config.S_GAME6_EDITFULPAGE);
        mModuleManager.CloseModule(UIGame6Config.S_GAME6_CHIPSPAGE);
        mModuleManager.CloseModule(mModuleManager.mLoadingPage);
    }
    #endregion

    #region ServerCallback
    void OnUpdateRoomData(int eventId, object data)
    {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        RefreshGame();
    }
    /// <summary>
    /// Reads the stored room-enter body rather than the event data. A missing body makes the call
    /// do nothing.
    /// </summary>
    void OnRoomEnterData(int eventId, object data)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body enterData = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (enterData == null)
        {
            return;
        }
        if (enterData.isReconnect)
        {
            ClientProto.FixRoomInfo roomInfo = enterData.roomInfo;
            PveRoomPoker7Info roomData = JsonUtility.FromJson<PveRoomPoker7Info>(roomInfo.fixRoomPrivate);
            // On a reconnect whose room sequence is nonzero and equal to CurLogicSeq, the screen
            // is already current, so the rebuild is skipped.
            if (roomData.gameStatus.logicSeq != 0 && roomData.gameStatus.logicSeq == CurLogicSeq)
            {
                return;
            }
        }
        RefreshGame();
    }
    void OnReceiveServerMsg(int eventId, object data)
    {
        Poker7ServerMessage msg = (Poker7ServerMessage)data;
        bool needRevert = false;
        // The first pass only validates the sequence. Sub-commands 2, 5 and 13 have no case here,
        // so they skip the check.
        switch (msg.subCmd)
        {
            case 1:
                needRevert = ProcessNeedRevertGame(msg.callIn.logicSeq);
                break;
            case 3:
                needRevert = ProcessNeedRevertGame(msg.setFull.logicSeq);
                break;
            case 4:
                needRevert = ProcessNeedRevertGame(msg.sendBet.logicSeq);
                break;
            case 6:
                needRevert = ProcessNeedRevertGame(msg.handCard.logicSeq);
                break;
            case 7:
                needRevert = ProcessNeedRevertGame(msg.compareResult.logicSeq);
                break;
            case 9:
                needRevert = ProcessNeedRevertGame(msg.gameStart.logicSeq);
                break;
            case 10:
                needRevert = ProcessNeedRevertGame(msg.gameEnd.logicSeq);
                break;
            case 8:
                needRevert = ProcessNeedRevertGame(msg.compareResult2.logicSeq);
                break;
            case 15:
                needRevert = ProcessNeedRevertGame(msg.refreshBalance.logicSeq);
                break;
        }
        // When a reconnect was started, the message is dropped. The reconnect brings fresh room
        // data that RefreshGame applies.
        if (needRevert)
        {
            return;
        }
        // Sub-commands 1 and 2 share the call-in handler, and 4 and 5 share the bet handler. Any
        // other subCmd value is ignored.
        switch (msg.subCmd)
        {
            case 1:
                OnReceiveCallIn(msg.callIn);
                break;
            case 2:
                OnReceiveCallIn(msg.callIn);
                break;
            case 3:
                OnReceiveSetFul(msg.setFull);
                break;
            case 4:
                OnReceiveSendBet(msg.sendBet);
                break;
            case 5:
                OnReceiveSendBet(msg.sendBet);
                break;
            case 6:
                ReceiveAINewGame(msg.handCard);
                break;
            case 7:
                ReceiveAIShowCard(msg.compareResult, false);
                break;
            case 9:
                OnMsgLula(msg.gameStart);
                break;
            case 13:
                OnReceiveBackLobby(msg.backLobby);
                break;
            case 8:
                ReceiveAIShowWin(msg.compareResult2);
                break;
            case 15:
                OnMsgBalance(msg.refreshBalance);
                break;
        }
    }
    /// <summary>
    /// Accepts a message whose sequence is equal to CurLogicSeq, or one or two ahead of it, and
    /// adopts that sequence. For example, with CurLogicSeq 5, sequences 5, 6 and 7 are applied,
    /// while 4 or 8 set it to -1 and reconnect.
    /// </summary>
    bool ProcessNeedRevertGame(int logicSeq)
    {
        Debug.LogError("ISEQ:" + logicSeq + ":" + CurLogicSeq);
        if (CurLogicSeq != logicSeq && CurLogicSeq != logicSeq - 1 && CurLogicSeq != logicSeq - 2)
        {
            Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + CurLogicSeq);
            CurLogicSeq = -1;
            // The activity time is set two seconds ahead before Reconnect is called.
            __GameNetManager.SetLastActiveTime(Time.realtimeSinceStartup + 2f);
            __GameNetManager.Reconnect();
            return true;
        }
        CurLogicSeq = logicSeq;
        return false;
    }
    /// <summary>
    /// A coin count of 0 means everything was taken out, which plays the take-out sound. A nonzero
    /// count during an active round shows the bet and fold buttons instead.
    /// </summary>
    void OnReceiveCallIn(SC_SUBS_CALL_IN kMsg)
    {
        if (kMsg.nowCoin == 0L)
        {
            string soundname = ESoundType.SevenPoker_CHIPS_TAKEOUT.ToString();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(soundname);
        }
        else if (IsStart)
        {
            mUserBar.ShowBFButton();
        }
        mModuleManager.CloseModule(mModuleManager.mLoadingPage);
        // The server's table credit and wallet replace the local values, and both chip counters
        // are updated from them.
        CurJetton = kMsg.nowCoin;
        CurCash = kMsg.allPacketJetton;
        mGameChips.SetTFCrditValue(kMsg.nowCoin, true, true, false, 0f, -1f, false);
        mGameChips.SetCash(kMsg.allPacketJetton, true);
    }
    void OnReceiveSetFul(SC_SUBS_SET_FULL kMsg)
    {
        mModuleManager.CloseModule(mModuleManager.mLoadingPage);
        mModuleManager.CloseModule(UIGame6Config.S_GAME6_EDITFULPAGE);
        ShowFul(kMsg.card);
    }
    /// <summary>
    /// The bet list is copied, so later changes to the message do not reach CurBetList, which
    /// ReceiveAIShowWin reuses.
    /// </summary>
    void OnReceiveSendBet(SC_SUBS_SEND_BET kMsg)
    {
        CurBetList = new int[kMsg.betLists.Length];
        for (int i = 0; i < CurBetList.Length; i++)
        {
            CurBetList[i] = kMsg.betLists[i];
        }
        // Any card or result animation still running is stopped before the new bet state is drawn.
        StopAllEffectCoroutine(true);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        mGameChips.Init(false);
        IsStart = false;
        mModuleManager.CloseModule(mModuleManager.mLoadingPage);
        // Only bet type 5 carries totals, chip counts and prize values to apply. Other types only
        // reset the animations.
        if (kMsg.betType == 5)
        {
            CurJetton = kMsg.totalJetton;
            CurCash = kMsg.allPacketJetton;
            mGameChips.SetTFCrditValue(kMsg.totalJetton, true, true, false, 0f, -1f, false);
            mGameChips.SetCash(kMsg.allPacketJetton, false);
            mGameChips.SetChipsCount((enGameState)kMsg.mGameState, true, kMsg.betLists);
            mGameChips.SetChipsPrize(kMsg.murniWinGet);
        }
    }
    /// <summary>
    /// Resets both card views to CurCard and hands the result to the result control, which plays it
    /// through the callbacks wired in MyStart. isRevert is true when ReInitWhatHave rebuilds a
    /// result from room data.
    /// </summary>
    void ReceiveAIShowCard(SC_SUBS_COMP_CARDS_RES kMsg, bool isRevert = false)
    {
        StopAllEffectCoroutine(true);
        CloseAllGameModule();
        mUserBar.ShowFulButton(false);
        IsStart = false;
        // Total winnings are the sum of the jackpot, murni, base, full and shadow amounts. For
        // example, 0 + 0 + 200 + 50 + 0 gives 250.
        long num = kMsg.nowPlayer.jpWin + kMsg.nowPlayer.murniWin + kMsg.nowPlayer.winJetton + kMsg.nowPlayer.fullWin + kMsg.nowPlayer.shadowWin;
        CurJetton = kMsg.nowPlayer.totalJetton;
        IsCountWin = false;
        mCardPoker.Init(CurCard, false);
        mSprotPoker.Init(CurCard, false);
        mGameChips.Init(false);
        mUserBar.ShowBetFoldButton(false, false, false, false); 
        // With nothing won, the win button may send its collect request right away.
        if (num <= 0L)
        {
            IsCountWin = true;
            mUserBar.ShowBetFoldButton(false, false, false, false);
        }
        mGameResulet.SetResultData(kMsg, this, isRevert);
    }
    /// <summary>
    /// Shows the final win screen: it highlights the key cards, sets each prize counter that is
    /// above zero, plays the win sound, and starts PlayEndWinAni. The stop-win button appears only
    /// for the seated player.
    /// </summary>
    void ReceiveAIShowWin(SC_SUBS_COMP_CARDS_RES kMsg)
    {
        if (mCurGameState == EGAMESTATE.Player)
        {
            mStopWinButoon.gameObject.SetActive(true);
        }
        StopAllEffectCoroutine(true);
        CloseAllGameModule();
        LMMonoSingleton<SoundManager>.GetInstance().StopAllSE();
        mUserBar.ShowFulButton(false);
        IsStart = false;
        long num = kMsg.nowPlayer.jpWin + kMsg.nowPlayer.murniWin + kMsg.nowPlayer.winJetton + kMsg.nowPlayer.fullWin + kMsg.nowPlayer.shadowWin;
        // The winnings are added to the local credit instead of taken from the message. For
        // example, 1000 credits plus a total of 250 gives 1250.
        CurJetton = CurJetton + num;
        IsCountWin = true;
        mGameChips.Init(false);
        mGameChips.SetChipsCount(enGameState.enGameState_sendCard_4, false, CurBetList);
        mUserBar.Init(EGAMESTATE.Watcher, false);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        mCardPoker.ShowLastThreeCard(false);
        mSprotPoker.ShowLastThreeCard(false);
        SelectWinCard(kMsg.ShowKeyCard);
        mUserBar.ShowBetFoldButton(false, false, false, false);
        if (kMsg.nowPlayer.jpWin > 0L)
        {
            mGameChips.SetJappyValue(10 - kMsg.cardType);
        }
        if (kMsg.nowPlayer.shadowWin > 0L)
        {
            mGameChips.SetShadowBonusValue(kMsg.nowPlayer.shadowWin);
        }
        if (kMsg.nowPlayer.murniWin > 0L)
        {
            mGameChips.SetMurinWin(kMsg.nowPlayer.murniWin, kMsg.cardType, kMsg.nowPlayer.winJetton);
        }
        if (kMsg.nowPlayer.winJetton > 0L)
        {
            mGameChips.SetValueRed(10 - kMsg.cardType, kMsg.nowPlayer.winJetton);
        }
        LMMonoSingleton<SoundManager>.GetInstance().StopAllSE();
        // Sound effects are stopped again just before the win sound, so only that sound is heard
        // as the animation starts.
        PlayWinSound(num);
        // The handle is stored so that the next hand or a refresh can stop the sequence halfway
        // through.
        EndWinCor = StartCoroutine(PlayEndWinAni(kMsg));
    }
    void PlayWinSound(long winCount)
    {
        // A total above 100000 plays the big-win sound. Exactly 100000 still plays the normal one.
        bool isBigWin = winCount > 100000L;
        if (isBigWin)
        {
            string soundname = ESoundType.SevenPoker_GAME_WIN_BIG.ToString();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(soundname);
        }
        else
        {
            string soundname = ESoundType.SevenPoker_GAME_WIN.ToString();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(soundname);
        }
    }
    /// <summary>
    /// Plays the win stages in a fixed order: jackpot, full, murni, shadow, then base win. Each
    /// stage waits the duration returned by its chip animation before the next begins, and stages
    /// with a zero amount are skipped.
    /// </summary>
    IEnumerator PlayEndWinAni(SC_SUBS_COMP_CARDS_RES kMsg)
    {
        if (kMsg.nowPlayer.jpWin > 0L)
        {
            print("jppy win");
            kMsg.cardType = kMsg.cardType == 0 ? 1 : kMsg.cardType;
            UIGame6Chips.enJoppyType startType = (UIGame6Chips.enJoppyType)(10 - kMsg.cardType);
            UIGame6Chips.enJoppyType endType = (UIGame6Chips.enJoppyType)(10 - kMsg.jPCardType);
            float jappyTime = mGameChips.EndJappyWin(startType, endType, kMsg.nowPlayer.jpWin + kMsg.nowPlayer.winJetton);
            // The jackpot count already included the base win, so zeroing it stops the last stage
            // from counting it twice. The message object itself is changed.
            kMsg.nowPlayer.winJetton = 0L;
            yield return new WaitForSeconds(jappyTime);
        }
        if (kMsg.nowPlayer.fullWin > 0L)
        {
            mCardPoker.ShowFulWin();
            mSprotPoker.ShowFulWin();
            float fullTime = mGameChips.EndFullWIn(kMsg.nowPlayer.fullWin);
            yield return new WaitForSeconds(fullTime);
        }
        if (kMsg.nowPlayer.murniWin > 0L)
        {
            mCardPoker.ShowWinImg();
            mSprotPoker.ShowWinImg();
            float murinTime = mGameChips.EndMurinWin(kMsg.nowPlayer.murniWin, kMsg.cardType, kMsg.nowPlayer.winJetton);
            yield return new WaitForSeconds(murinTime);
        }
        if (kMsg.nowPlayer.shadowWin > 0L)
        {
            float shadowTime = mGameChips.EndShadowWin(kMsg.nowPlayer.shadowWin);
            yield return new WaitForSeconds(shadowTime);
        }
        if (kMsg.nowPlayer.winJetton > 0L)
        {
            float onlyTime = mGameChips.EndOnlyWin(kMsg.nowPlayer.winJetton, kMsg.cardType);
            yield return new WaitForSeconds(onlyTime);
        }
        yield return null;
    }
    /// <summary>
    /// Maps a scroll text tag to its jackpot sound. The variants with the m prefix or the f suffix
    /// count as the same hand, and unknown or empty tags play nothing.
    /// </summary>
    internal void OnJippyScrollText(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        if (text.CompareTo("mROYAL") == 0 || text.CompareTo("mROYALf") == 0 || text.CompareTo("ROYAL") == 0 || text.CompareTo("ROYALf") == 0)
        {
            PlayJoppyEffect(UIGame6Chips.enJoppyType.RoyalFlush);
        }
        else if (text.CompareTo("5K") == 0 || text.CompareTo("5Kf") == 0)
        {
            PlayJoppyEffect(UIGame6Chips.enJoppyType.FiveOfKind);
        }
        else if (text.CompareTo("mSTR") == 0 || text.CompareTo("mSTRf") == 0 || text.CompareTo("STR") == 0 || text.CompareTo("STRf") == 0)
        {
            PlayJoppyEffect(UIGame6Chips.enJoppyType.StraightFlush);
        }
        else if (text.CompareTo("m4K") == 0 || text.CompareTo("m4Kf") == 0 || text.CompareTo("4K") == 0 || text.CompareTo("4Kf") == 0)
        {
            PlayJoppyEffect(UIGame6Chips.enJoppyType.FourOfKind);
        }
    }
    /// <summary>
    /// Closes the refresh page opened by RefreshBalance and shows the new wallet balance.
    /// </summary>
    void OnMsgBalance(SC_SUBS_REFRESH_BALANCE kMsg)
    {
        mModuleManager.CloseModule(mModuleManager.mRefreshPage);
        CurCash = kMsg.allPacketJetton;
        mGameChips.SetCash(kMsg.allPacketJetton, false);
    }
    /// <summary>
    /// Stores the seated player and the period ID first, because ClearUp and StartWaitBet build the
    /// screen from them.
    /// </summary>
    void OnMsgLula(SC_SUBS_GAME_START kMsg)
    {
        CurPlayerInfo = kMsg.nowPlayer;
        CurJetton = kMsg.nowPlayer.totalJetton;
        CurGameUniqueID = kMsg.gameUniqueId;
        mGameChips.SetChipsPrize(kMsg.murniWinGet);
        // Waiting to start clears the table and shows zero credit. Waiting for a bet sets up the
        // betting buttons. Any other state rebuilds everything from the room data.
        if (kMsg.gameStatus == enGameState.enGameState_waitStart_0)
        {
            ClearUp();
            mGameChips.SetTFCrditValue(0L, false, true, false, 0f, -1f, false);
        }
        else if (kMsg.gameStatus == enGameState.enGameState_waitBet_1)
        {
            IsStart = true;
            StartWaitBet();
        }
        else
        {
            IsStart = true;
            CurPlayerInfo = kMsg.nowPlayer;
            RefreshGame();
        }
    }
    void OnReceiveBackLobby(SC_SUBS_ROOM_BACKLOBBY kMsg)
    {
        // A failed request closes the loading page and shows the server's reason as a tip.
        if (!kMsg.result)
        {
            mModuleManager.CloseModule(mModuleManager.mLoadingPage);
            GameManager.tran(GameManager.tran(kMsg.reason), GameManager.MsgType.enType_Tip);
        }
        else if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(kMsg.levelPlayerId) == 0)
        {
            // Jetton values at or below -999999999 are not written to the account's coin total.
            if (kMsg.jetton > -999999999L)
            {
                LMMonoSingleton<LoginManager>.GetInstance().setAllCoin(kMsg.jetton);
            }
            // The state switch happens only while the game state is active, so the same reply in
            // another state only plays the exit sound.
            if (__StateStack._NowStateScriptName() == "CStateGame")
            {
                __StateStack.SwitchState("CStateHome", false);
                // The reason is cleared before being set, so that the home screen reads only this
                // reply's reason.
                LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(string.Empty);
                LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(GameManager.tran(kMsg.reason));
                Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().GetBackReason() + ":");
                if (LoginManager.IsVerticalMode)
                {
                    if (LMMonoSingleton<UIGame6PositionChange>.GetInstance().CurPositionType == UIGame6PositionChange.enPositionType.HorizontalScreen)
                    {
                        if (Input.deviceOrientation != DeviceOrientation.Portrait || Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
                        {
                            Screen.orientation = ScreenOrientation.LandscapeLeft;
                        }
                    }
                    else
                    {
                        Screen.orientation = ScreenOrientation.Portrait;
                    }
                }
            }
            string soundname = ESoundType.SevenPoker_GAME_OUT.ToString();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(soundname);
        }
    }
    #endregion

    #region Fuction
    void ShowFul(int cardFulValue)
    {
        // The server sends 0 when no value is set, and it is shown as 1. For example, 0 becomes 1,
        // while 3 stays 3.
        cardFulValue = cardFulValue == 0 ? 1 : cardFulValue;
        CurFulVal = cardFulValue;
        mGameChips.SetFulShow(cardFulValue);
    }
    void showWinCard(int[] a, int[] winIdx)
    {
        // Passes false so that the result control, which calls this method back, is not stopped by
        // its own callback.
        StopAllEffectCoroutine(false);
        mCardPoker.GetPokerFromServer(a, false);
        mSprotPoker.GetPokerFromServer(a, false);
        mCardPoker.ShowLastThreeCard(true);
        mSprotPoker.ShowLastThreeCard(true);
        SelectWinCard(winIdx);
    }
    void ShowHandCard(params int[] cardList)
    {
        StopAllEffectCoroutine(true);
        mCardPoker.GetPokerFromServer(cardList, true);
        mSprotPoker.GetPokerFromServer(cardList, true);
        mUserBar.ShowBetFoldButton(false, true, true, true);
        mUserBar.ShowFulButton(false);
    }
    void ShowAllBetButton()
    {
        mUserBar.ShowBetFoldButton(false, true, true, true);
    }
    /// <summary>
    /// Both views highlight the same card indexes, each in its own tracked coroutine.
    /// </summary>
    void SelectWinCard(params int[] cards)
    {
        SelecCardCor = StartCoroutine(mCardPoker.SelectWinCard(cards));
        SelecCardCor2 = StartCoroutine(mSprotPoker.SelectWinCard(cards));
    }
    void ReceiveAINewGame(SC_SUBS_SEND_HAND_CARD kMsg)
    {
        StopAllEffectCoroutine(true);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        CloseAllGameModule();
        IsCountWin = false;
        mTishiText.gameObject.SetActive(false);
        CurCard = kMsg.cardList;
        // Whether this account is the seated player decides whether the screen acts as player or
        // watcher for the new hand.
        if (CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
        {
            mCurGameState = EGAMESTATE.Player;
        }
        else
        {
            mCurGameState = EGAMESTATE.Watcher;
        }
        IsStart = true;
        // The deal animation gets 6.5 seconds, and ShowCard stores the cards in CurCard again.
        ShowCard(6.5f, kMsg.cardList);
        mUserBar.ShowFulButton(false);
    }
    /// <summary>
    /// Restarts the deal animation on both views, stopping any earlier one first so that two deals
    /// never overlap.
    /// </summary>
    public void ShowCard(float time, params int[] cardShow)
    {
        CurCard = cardShow;
        if (ShowCardCor != null)
            StopCoroutine(ShowCardCor);
        ShowCardCor = null;
        if (ShowCardCor2 != null)
            StopCoroutine(ShowCardCor2);
        ShowCardCor2 = null;
        // With fewer or more than seven cards, betting is still open, so the buttons appear at
        // once instead of after the animation.
        if (cardShow.Length != 7)
        {
            mUserBar.ShowBetFoldButtonAfterSendCard();
        }
        // With exactly seven cards, the full hand is set and the last three cards are revealed
        // once the animation finishes.
        ShowCardCor = StartCoroutine(mCardPoker.ShowCardAni2(cardShow, time, () =>
        {
            if (cardShow.Length == 7)
            {
                mCardPoker.SetHandCard(cardShow);
                mCardPoker.ShowLastThreeCard(true);
            }
        }));
        ShowCardCor2 = StartCoroutine(mSprotPoker.ShowCardAni2(cardShow, time, () =>
        {
            if (cardShow.Length == 7)
            {
                mSprotPoker.SetHandCard(cardShow);
                mSprotPoker.ShowLastThreeCard(true);
            }
        }));
    }
    /// <summary>
    /// An empty list is replaced by a fixed seven-card list, because WaitingCardAni copies up to
    /// seven entries.
    /// </summary>
    void PlayWaitingCardAni(params int[] cardShow)
    {
        if (cardShow.Length == 0)
        {
            cardShow = new int[] { 66, 1, 65, 2, 13, 61, 45 };
        }
        WaitAniCor = StartCoroutine(WaitingCardAni(cardShow));
    }
    /// <summary>
    /// Loops until the coroutine is stopped through WaitAniCor, waiting waitTime before the first
    /// step and between steps.
    /// </summary>
    IEnumerator WaitingCardAni(int[] cards)
    {
        int[] showCards = null;
        int index = 0;
        yield return new WaitForSeconds(waitTime);
        while (true)
        {
            // The index wraps modulo 8, so the counts run 1, 2, 3, 4, 5, 6, 7, 0 and then repeat.
            // The card list must hold at least seven cards, or Array.Copy throws.
            int count = tempIndex[index++];
            index = index % tempIndex.Length;
            showCards = new int[count];
            Array.Copy(cards, showCards, count);
            mCardPoker.ShowPokerAni(showCards);
            mSprotPoker.ShowPokerAni(showCards);
            yield return new WaitForSeconds(waitTime);
        }
    }
    /// <summary>
    /// stopResult false leaves the result control playing. The shadow bonus counter is reset either
    /// way whenever the chip display exists.
    /// </summary>
    void StopAllEffectCoroutine(bool stopResult = true)
    {
        if (mGameResulet != null && stopResult)
        {
            mGameResulet.Stop();
        }
        if (WaitAniCor != null)
        {
            StopCoroutine(WaitAniCor);
            WaitAniCor = null;
        }
        if (ShowCardCor != null)
        {
            StopCoroutine(ShowCardCor);
            ShowCardCor = null;
        }
        if (ShowCardCor2 != null)
        {
            StopCoroutine(ShowCardCor2);
            ShowCardCor2 = null;
        }
        if (SelecCardCor != null)
        {
            StopCoroutine(SelecCardCor);
            SelecCardCor = null;
        }
        if (SelecCardCor2 != null)
        {
            StopCoroutine(SelecCardCor2);
            SelecCardCor2 = null;
        }
        if (EndWinCor != null)
        {
            StopCoroutine(EndWinCor);
            EndWinCor = null;
        }
        if (mGameChips != null)
        {
            mGameChips.SetShadowBonusValue(0L);
        }
    }
    /// <summary>
    /// A full rebuild from the stored room-enter data, done after stopping animations and closing
    /// pages so that nothing old remains on screen.
    /// </summary>
    void RefreshGame()
    {
        StopAllEffectCoroutine(true);
        CloseAllGameModule();
        ReInitWhatHave();
    }
    /// <summary>
    /// Sets up the idle screen between hands: it runs the waiting card loop, and only the first bet
    /// and fold button is shown.
    /// </summary>
    void ClearUp()
    {
        LMMonoSingleton<SoundManager>.GetInstance().StopAllSE();
        ClearUpGameData();
        PlayWaitingCardAni(new int[0]);
        mUserBar.ShowCoinButton(false, false, 1);
        mUserBar.ShowBetFoldButton(true, false, false, false);
        mUserBar.ShowFulButton(false);
    }
    /// <summary>
    /// Sets up betting: it shows the credit, enables the coin and bet buttons, shows the full
    /// button, and shows the logo on both card views.
    /// </summary>
    void StartWaitBet()
    {
        LMMonoSingleton<SoundManager>.GetInstance().StopAllSE();
        ClearUpGameData();
        mGameChips.SetTFCrditValue(CurJetton, false, true, false, 0f, -1f, false);
        mUserBar.SetGameStart();
        mUserBar.ShowCoinButton(false, true, 2);
        mUserBar.ShowBetFoldButton(false, true, true, false);
        mUserBar.ShowFulButton(true);
        mCardPoker.ShowLogo(true);
        mSprotPoker.ShowLogo(true);
        mGameChips.SetShadowBonusValue(0L);
    }
    /// <summary>
    /// Rebuilds the screen from CurPlayerInfo and CurGameUniqueID without rereading room data, so
    /// callers must set both beforehand.
    /// </summary>
    void ClearUpGameData()
    {
        StopAllEffectCoroutine(true);
        CloseAllGameModule();
        mStopWinButoon.gameObject.SetActive(false);
        IsCountWin = false;
        mTishiText.gameObject.SetActive(false);
        CurCard = CurPlayerInfo.holeCards;
        mRoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_INFO_ROOM) + " " + CurRoomID;
        mPlayerNameText.text = CurPlayerInfo.playerNickName;
        mUniqueIdText.text = UIGame6Config.GetPeriodeStr(CurGameUniqueID);
        if (CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
        {
            mCurGameState = EGAMESTATE.Player;
            mViewModeText.gameObject.SetActive(false);
        }
        else
        {
            mCurGameState = EGAMESTATE.Watcher;
            mViewModeText.gameObject.SetActive(true);
        }
        mGameChips.SetJappyValue(CurWinGetList);
        mCardPoker.Init(CurPlayerInfo.holeCards, false);
        mSprotPoker.Init(CurPlayerInfo.holeCards, false);
        mGameChips.Init(true);
        mUserBar.Init(mCurGameState, true);
        ShowFul(CurPlayerInfo.fullSet);
    }
    /// <summary>
    /// Rereads the room snapshot from the lobby's room-enter body, parses its private JSON, resets
    /// every cached room value and sequence, and draws the screen for the recorded game state.
    /// </summary>
    void ReInitWhatHave()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body enterData = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (enterData == null)
        {
            return;
        }
        ClientProto.FixRoomInfo roomInfo = enterData.roomInfo;
        if (roomInfo == null)
        {
            Debug.LogError("RoomInfo is null !!");
        }
        string roomPrivate = roomInfo.fixRoomPrivate;
        if (roomPrivate == null)
        {
            Debug.LogError("fixRoomPrivate is null !!");
        }
        PveRoomPoker7Info roomData = JsonUtility.FromJson<PveRoomPoker7Info>(roomPrivate);
        RoomBlind = roomData.blind;
        CoinToCash = roomData.coinToCash;
        CallInCash = roomData.callInCoin;
        CurLogicSeq = roomData.gameStatus.logicSeq;
        CurPlayerInfo = roomData.gameStatus.nowPlayer;
        CurGameUniqueID = roomData.gameStatus.gameUniqueId;
        CurRoomGameID = enterData.gameid;
        CurRoomID = enterData.roomid;
        CurCard = CurPlayerInfo.holeCards;
        CurJetton = CurPlayerInfo.totalJetton;
        // A wallet value of 0 in the snapshot falls back to the account's coin total.
        if (CurPlayerInfo.allPacketJetton == 0L)
        {
            CurCash = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin;
        }
        else
        {
            CurCash = CurPlayerInfo.allPacketJetton;
        }
        // The win-get list is copied. The bet list is copied only when present, so a snapshot
        // without one keeps the previous CurBetList.
        CurWinGetList = new int[roomData.gameStatus.mWinGet.Length];
        for (int i = 0; i < roomData.gameStatus.mWinGet.Length; i++)
        {
            CurWinGetList[i] = roomData.gameStatus.mWinGet[i];
        }
        if (roomData.gameStatus.nowPlayer.betLists != null)
        {
            CurBetList = new int[roomData.gameStatus.nowPlayer.betLists.Length];
            for (int i = 0; i < CurBetList.Length; i++)
            {
                CurBetList[i] = roomData.gameStatus.nowPlayer.betLists[i];
            }
        }
        mStopWinButoon.gameObject.SetActive(false);
        mTishiText.gameObject.SetActive(false);
        mViewModeText.gameObject.SetActive(false);
        mRoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_INFO_ROOM) + " " + CurRoomID;
        mPlayerNameText.text = CurPlayerInfo.playerNickName;
        mUniqueIdText.text = UIGame6Config.GetPeriodeStr(CurGameUniqueID);
        // A null player ID means an empty seat, which shows the waiting hint and hides the cash.
        // Another player's ID switches to watcher mode and shows the playing tip.
        if (CurPlayerInfo.playerid != null && CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
        {
            mCurGameState = EGAMESTATE.Player;
            mGameChips.ShowCash();
        }
        else if (CurPlayerInfo.playerid == null)
        {
            mCurGameState = EGAMESTATE.NoPlayer;
            mTishiText.gameObject.SetActive(true);
            mGameChips.HideCash();
        }
        else
        {
            mGameChips.HideCash();
            mCurGameState = EGAMESTATE.Watcher;
            mViewModeText.gameObject.SetActive(true);
            ShowTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_INFO_PALYING));
        }
        mCardPoker.Init(CurPlayerInfo.holeCards, false);
        mSprotPoker.Init(CurPlayerInfo.holeCards, false);
        mGameChips.Init(true);
        mGameChips.SetChipsInfo(roomData.gameStatus);
        mGameChips.SetTFBetValue(CoinToCash.ToString());
        mUserBar.Init(mCurGameState, true);
        // Each recorded state redraws the buttons and cards as if its live message had just
        // arrived.
        if (roomData.gameStatus.gameStatus == enGameState.enGameState_waitStart_0)
        {
            IsStart = false;
            PlayWaitingCardAni(new int[0]);
            mGameChips.HideCash();
            mUserBar.ShowCoinButton(false, false, 1);
            mUserBar.ShowBetFoldButton(true, false, false, false);
            mUserBar.ShowFulButton(false);
        }
        else if (roomData.gameStatus.gameStatus == enGameState.enGameState_waitBet_1)
        {
            IsStart = true;
            mUserBar.ShowCoinButton(false, true, 2);
            mUserBar.ShowBetFoldButton(false, true, true, false);
            mUserBar.ShowFulButton(true);
            mCardPoker.ShowLogo(true);
            mSprotPoker.ShowLogo(true);
        }
        else if (roomData.gameStatus.gameStatus == enGameState.enGameState_CompareCard)
        {
            CurCard = roomData.gameStatus.gameResult.cardList;
            CurJetton = roomData.gameStatus.gameResult.nowPlayer.totalJetton;
            mUserBar.ShowCoinButton(false, false, 3);
            SC_SUBS_GAME_STATUS gameStatus = roomData.gameStatus;
            mGameChips.SetChipsCount(enGameState.enGameState_waitBet_3, false, gameStatus.nowPlayer.betLists);
            mGameChips.SetTFCrditValue(gameStatus.gameResult.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
            ReceiveAIShowCard(gameStatus.gameResult, true);
        }
        else if (roomData.gameStatus.gameStatus == enGameState.enGameState_CompareCard_2)
        {
            CurCard = roomData.gameStatus.gameResult.cardList;
            CurJetton = roomData.gameStatus.gameResult.nowPlayer.totalJetton;
            mUserBar.ShowCoinButton(false, false, 3);
            SC_SUBS_GAME_STATUS gameStatus = roomData.gameStatus;
            mGameChips.SetChipsCount(enGameState.enGameState_waitBet_3, false, gameStatus.nowPlayer.betLists);
            mGameChips.SetTFCrditValue(gameStatus.gameResult.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
            ReceiveAIShowWin(gameStatus.gameResult);
        }
        else
        {
            IsStart = true;
            mUserBar.ShowCoinButton(false, false, 3);
            mUserBar.ShowBFButton();
            mUserBar.ShowFulButton(false);
        }
        // The flag is cleared after the tip is shown, so a later rebuild does not repeat the
        // reconnect tip.
        if (enterData.isReconnect)
        {
            ShowTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_REVERT_OVER));
            enterData.isReconnect = false;
        }
        // With nobody seated, the room's own full setting is shown instead of the player's.
        if (CurPlayerInfo.playerid == null)
        {
            ShowFul(roomData.gameStatus.fullSet);
        }
        else
        {
            ShowFul(CurPlayerInfo.fullSet);
        }
    }
    #endregion

    #region Game Type

    enum enCurGameType : int
    {
        CARD,
        SPROT
    }
    /// <summary>
    /// Switches between the two card views, keeping exactly one root active. The button's second
    /// child Image shows the icon for the view not currently shown.
    /// </summary>
    void OnChangeGameTypeBtnClick()
    {
        if (CurGameType == enCurGameType.CARD)
        {
            mSprotPokerRoot.SetActive(true);
            mCardPokerRoot.SetActive(false);
            mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnCardSpt;
            CurGameType = enCurGameType.SPROT;
        }
        else if (CurGameType == enCurGameType.SPROT)
        {
            mSprotPokerRoot.SetActive(false);
            mCardPokerRoot.SetActive(true);
            mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnManSpt;
            CurGameType = enCurGameType.CARD;
        }
    }
    #endregion

    #region Audio
    /// <summary>
    /// Plays the recorded clip for each of the four jackpot hand types, and other types play
    /// nothing.
    /// </summary>
    void PlayJoppyEffect(UIGame6Chips.enJoppyType type)
    {
        if (type == UIGame6Chips.enJoppyType.RoyalFlush)
        {
            PlaySound(mRoyalFlushAudioClip);
        }
        else if (type == UIGame6Chips.enJoppyType.FiveOfKind)
        {
            PlaySound(m5kAudioClip);
        }
        else if (type == UIGame6Chips.enJoppyType.StraightFlush)
        {
            PlaySound(mStrFlushAudioClip);
        }
        else if (type == UIGame6Chips.enJoppyType.FourOfKind)
        {
            PlaySound(m4kAudioClip);
        }
    }
    /// <summary>
    /// Background music is resumed together with an effect only while effect sound is enabled. The
    /// clip plays on the effect source even when it is muted.
    /// </summary>
    void PlaySound(AudioClip clip)
    {
        if (IsPlayBGEffectSound)
        {
            LMMonoSingleton<SoundManager>.GetInstance().UnPauseBGM();
        }
        mEffectAudioSource.clip = clip;
        mEffectAudioSource.Play();
    }
    void StopEffectSound()
    {
        LMMonoSingleton<SoundManager>.GetInstance().BGMStop();
        mEffectAudioSource.Stop();
        mEffectAudioSource.clip = null;
    }
    /// <summary>
    /// Toggles effect sound. It swaps the button icon, mutes or unmutes the effect source, and
    /// stops or resumes background music only while a clip is playing.
    /// </summary>
    void SettingEffectBGAudio()
    {
        if (IsPlayBGEffectSound)
        {
            IsPlayBGEffectSound = false;
            mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGMuteSprite;
            mEffectAudioSource.mute = true;
            if (mEffectAudioSource.isPlaying)
                LMMonoSingleton<SoundManager>.GetInstance().BGMStop();
        }
        else
        {
            IsPlayBGEffectSound = true;
            mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGPlaySprite;
            mEffectAudioSource.mute = false;
            if (mEffectAudioSource.isPlaying)
                LMMonoSingleton<SoundManager>.GetInstance().UnPauseBGM();
        }
    }
    /// <summary>
    /// While sound is enabled, background music follows the effect source: it resumes while a clip
    /// plays and stops when none does. While sound is disabled, it is stopped.
    /// </summary>
    void UpdateAudioBtn()
    {
        if (mEffectAudioSource == null)
            return;
        if (IsPlayBGEffectSound)
        {
            if (mEffectAudioSource.isPlaying)
            {
                if (!LMMonoSingleton<SoundManager>.GetInstance().IsBGMPlaying())
                {
                    LMMonoSingleton<SoundManager>.GetInstance().UnPauseBGM();
                }
            }
            else
            {
                if (!!LMMonoSingleton<SoundManager>.GetInstance().IsBGMPlaying())
                {
                    LMMonoSingleton<SoundManager>.GetInstance().BGMStop();
                }
            }        
        }else{
            if (!!LMMonoSingleton<SoundManager>.GetInstance().IsBGMPlaying())
            {
                LMMonoSingleton<SoundManager>.GetInstance().BGMStop();
            }
        }
    }
    /// <summary>
    /// Plays each sound type from GAME_IN through JIPPY_LOOP, five seconds apart, stepping through
    /// the enum's order.
    /// </summary>
    IEnumerator PlayAllSoundTest()
    {
        ESoundType soundType = ESoundType.SevenPoker_GAME_IN;
        while (true)
        {
            string soundname = soundType.ToString();
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(soundname);
            print("cur sound is " + soundname);
            yield return new WaitForSeconds(5f);
            if (soundType == ESoundType.SevenPoker_JIPPY_LOOP)
            {
                break;
            }
            soundType++;
        }
        Debug.LogError("sound end");
    }
    #endregion
}
