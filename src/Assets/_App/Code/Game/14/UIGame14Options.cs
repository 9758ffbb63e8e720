/*
 * Runs a slide-in options panel for a Big2 table: it shows whether the logged-in account is seated
 * and handles sit down or stand up, leaving the room, opening the rules page and closing the
 * panel. Whether the account is seated is worked out each time by matching the account id against
 * the member list of the current room info from UIGame14Root. OnEnable binds every button and two
 * global events, and OnDisable unbinds them. OpenUI sets the sit or stand label and slides the
 * panel in. Requests go out through JokerPokerHandle.Send on channel "14", and pages open and
 * close through UIManager.
 */
using DG.Tweening;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using static Big2Proto;

public class UIGame14Options : MonoBehaviour
{
    /// <summary>
    /// Panel whose local x is tweened: -418 is the shown position and -718 the hidden one used
    /// before closing.
    /// </summary>
    [SerializeField] Image mRootImage = null;

    //横屏
    [SerializeField] private Button mCloseButton = null;
    /// <summary>
    /// Clicking the mask slides the panel out the same way as mCloseButton.
    /// </summary>
    [SerializeField] Button mCloseMask = null;
    [SerializeField] private Button RuleBtn = null;

    /// <summary>
    /// Label and images change between stand up and sit down, but clicks always go to JinRuGame,
    /// which decides the action again from the room state.
    /// </summary>
    [SerializeField] private Button mStandOprButton = null;
    [SerializeField] private Button mBackToRoomButton = null;
    /// <summary>
    /// Kept exclusive with the down image: up is visible only while the account is seated.
    /// </summary>
    [SerializeField] Image mStandOprUpImage = null;
    [SerializeField] Image mStandOprDownImage = null;
    [SerializeField] Text mStandOprText = null;

    //父节点
    [SerializeField] GameObject horizontalRoot = null;
    [SerializeField] GameObject verticalRoot = null;

    //竖屏
    [SerializeField] private Button mCloseButtonS = null;
    [SerializeField] private Button RuleBtnS = null;

    [SerializeField] private Button mStandOprButtonS = null;
    [SerializeField] private Button mBackToRoomButtonS = null;
    [SerializeField] Image mStandOprUpImageS = null;
    [SerializeField] Image mStandOprDownImageS = null;
    [SerializeField] Text mStandOprTextS = null;

    #region DoDestroy

    /// <summary>
    /// GetInstanceWithoutCreate is used so teardown never creates the event singleton; it removes
    /// the same two handlers as OnDisable.
    /// </summary>
    private void OnDestroy()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEvent(EventType.Big2GameMessage, OnReceivelRoomInfoChandeEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEvent(EventType.Big2SitFail, OnJoinRoomFail);
        }

        mCloseMask = null;
        mRootImage = null;

        mCloseButton = null;
        RuleBtn = null;
        mStandOprButton = null;
        mBackToRoomButton = null;
        mStandOprUpImage = null;
        mStandOprDownImage = null;
        mStandOprText = null;

        mStandOprUpImageS = null;
        mStandOprDownImageS = null;
        mStandOprTextS = null;
    }
    #endregion

    #region OpenUI

    /// <summary>
    /// No account info, no room info or no id match all count as not seated, so the panel then
    /// offers sit down; both orientations get the same label.
    /// </summary>
    public void OpenUI()
    {
        bool isJoinRoom = false;
        ClientProto.AccountBaseInfo accountBaseInfo = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountBaseInfo != null)
        {
            string userId = accountBaseInfo.id;
            Big2Proto.Big2EnterBody roomInfo = UIGame14Root.GetInstance().GetCurRoomInfo();
            if (roomInfo != null)
            {
                int nMemberCount = roomInfo.memberlist.Length;
                //find
                for (int index = 0; index < nMemberCount; ++index)
                {
                    ClientProto.RoomMember member = roomInfo.memberlist[index];
                    // Seated means the account id equals a member id; chair is not checked here.
                    if (member.id == userId)
                    {
                        isJoinRoom = true;
                        break;
                    }
                }
            }
        }
        if (isJoinRoom)
        {
            mStandOprUpImage.gameObject.SetActive(true);
            mStandOprDownImage.gameObject.SetActive(false);
            mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_STAND_UP);

            mStandOprUpImageS.gameObject.SetActive(true);
            mStandOprDownImageS.gameObject.SetActive(false);
            mStandOprTextS.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_STAND_UP);
        }
        else
        {
            mStandOprUpImage.gameObject.SetActive(false);
            mStandOprDownImage.gameObject.SetActive(true);
            mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_SIT_DOWN);

            mStandOprUpImageS.gameObject.SetActive(false);
            mStandOprDownImageS.gameObject.SetActive(true);
            mStandOprTextS.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_SIT_DOWN);
        }

        // Slides in to x = -418 over 0.4 s after a 0.1 s delay; the completion callback does
        // nothing.
        var tween1 = mRootImage.rectTransform.DOLocalMoveX(-418f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad);
        tween1.OnComplete(delegate ()
        {

        });
    }

    #endregion

    #region Start

    // Use this for initialization
    void Start()
    {

    }
    #endregion

    #region Update

    // Update is called once per frame
    void Update()
    {
        // Equal width and height counts as portrait; for example, 1920×1080 shows the horizontal
        // root and 1080×1920 the vertical one. A y scale of 0 hides a root while it stays active,
        // so listeners bound on both roots stay live.
        if (Screen.width > Screen.height)
        {
            horizontalRoot.transform.localScale = new Vector3(1f, 1f, 1f);
            verticalRoot.transform.localScale = new Vector3(1f, 0f, 1f);
        }
        else
        {
            horizontalRoot.transform.localScale = new Vector3(1f, 0f, 1f);
            verticalRoot.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
    #endregion

    #region Touch

    /// <summary>
    /// Runs the same steps as OpenUI, including the slide-in tween, so calling it refreshes the
    /// label and replays the entrance.
    /// </summary>
    public void SitDownStandUp()
    {
        bool isJoinRoom = false;
        ClientProto.AccountBaseInfo accountBaseInfo = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountBaseInfo != null)
        {
            string userId = accountBaseInfo.id;
            Big2Proto.Big2EnterBody roomInfo = UIGame14Root.GetInstance().GetCurRoomInfo();
            if (roomInfo != null)
            {
                int nMemberCount = roomInfo.memberlist.Length;
                //find
                for (int index = 0; index < nMemberCount; ++index)
                {
                    ClientProto.RoomMember member = roomInfo.memberlist[index];
                    if (member.id == userId)
                    {
                        isJoinRoom = true;
                        break;
                    }
                }
            }
        }
        if (isJoinRoom)
        {
            mStandOprUpImage.gameObject.SetActive(true);
            mStandOprDownImage.gameObject.SetActive(false);
            mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_STAND_UP);

            mStandOprUpImageS.gameObject.SetActive(true);
            mStandOprDownImageS.gameObject.SetActive(false);
            mStandOprTextS.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_STAND_UP);
        }
        else
        {
            mStandOprUpImage.gameObject.SetActive(false);
            mStandOprDownImage.gameObject.SetActive(true);
            mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_SIT_DOWN);

            mStandOprUpImageS.gameObject.SetActive(false);
            mStandOprDownImageS.gameObject.SetActive(true);
            mStandOprTextS.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_SIT_DOWN);
        }

        var tween1 = mRootImage.rectTransform.DOLocalMoveX(-418f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad);
        tween1.OnComplete(delegate ()
        {

        });
    }

    /// <summary>
    /// Only changes the background music to the room type when room info exists, then asks for
    /// confirmation; the leave request is sent only after OK in onMessageBoxClkk.
    /// </summary>
    private void BackLobbyEventHandleBackRoomEvent()
    {
        Debug.LogError("BackLobbyEventHandleBackRoomEvent");
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);

        Big2Proto.Big2EnterBody enterBody = UIGame14Root.GetInstance().GetCurRoomInfo();
       
        if (enterBody != null)
        {
            LMMonoSingleton<SoundManager>.GetInstance().ChangeBGM(enterBody.roomInfo.roomtype);
        }
        LeaveRoom();

    }

    /// <summary>
    /// Picks one of three outcomes. A seated account sends a wait operation. An unseated account in
    /// a full room gets a tip. Any other case opens the buy-in page for the first free chair.
    /// </summary>
    private void JinRuGame()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        bool isJoinRoom = false;
        bool isFullMember = false;
        string roomId = string.Empty;
        ClientProto.AccountBaseInfo accountBaseInfo = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountBaseInfo != null)
        {
            string userId = accountBaseInfo.id;
            Big2Proto.Big2EnterBody roomInfo = UIGame14Root.GetInstance().GetCurRoomInfo();
            if (roomInfo != null)
            {
                roomId = roomInfo.roomid;
                int nMemberCount = roomInfo.memberlist.Length;
                // Full means the member count equals maxmember exactly. Because the seated branch
                // is tested first, a seated account in a full room still sends the wait request.
                if (nMemberCount == UIGame14Root.GetInstance().GetCurRoomInfo().roomInfo.maxmember)
                {
                    isFullMember = true;
                }
                //find
                for (int index = 0; index < nMemberCount; ++index)
                {
                    ClientProto.RoomMember member = roomInfo.memberlist[index];
                    if (member.id == userId)
                    {
                        isJoinRoom = true;
                        break;
                    }
                }
            }
        }

        // The options panel closes before any branch runs, so every outcome starts from a closed
        // panel.
        UIManager.CloseUI(UIManager.Game14OptionsUI);
        string jsonBetData = string.Empty;

        if (isJoinRoom)
        {
            CS_SUBS_SEND_BET betUpload = new CS_SUBS_SEND_BET();
            // A wait bet with an invalid play type and no cards, sent as USER_OPERATOR_REQ, is the
            // stand-up request; the waiting page stays open until something else closes it.
            betUpload.betType = BET_TYPE.enTPBetState_WAIT;
            betUpload.playCardType = PLAY_CARD_TYPE.CT_INVALID;
            betUpload.cardList = null;
            jsonBetData = JsonUtility.ToJson(betUpload);
            UIManager.OpenUI(UIManager.WaitingUI, false);
            JokerPokerHandle.Send("14", (int)CMDBigTwo.USER_OPERATOR_REQ, jsonBetData);
        }
        else if (isFullMember)
        {
            // The tip text says the sit down failed because the room is full and is shown with a
            // duration argument of 1.
            GameObject s1 = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (s1 != null)
            {
                UITipsPage tips = s1.GetComponent<UITipsPage>();
                if (tips != null)
                {
                    string tipstring = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_SITDOWN_FAIL_FULL);
                    tips.OpenTipsPage(tipstring, 1f);
                }
            }
        }
        else
        {
            // The seat comes from FindEmptySeat; the stake is read from the room's fixRoomPrivate
            // JSON parsed as FixRoomBig2Info.
            int seat = FindEmptySeat();
            Big2Proto.Big2EnterBody enterRoomBody = UIGame14Root.GetInstance().GetCurRoomInfo();
            Big2Proto.Big2FixRoomInfo fixInfo = enterRoomBody.roomInfo;
            FixRoomBig2Info fixPrivate = JsonUtility.FromJson<FixRoomBig2Info>(fixInfo.fixRoomPrivate);
            // Coin is read from the mAccountBaseInfo field directly rather than through
            // GetAccountBaseInfo.
            var coin = LoginManager.GetInstance().mAccountBaseInfo.coin;
            Debug.Log("当前我的钱为++++++++++++++" + coin);
            GameObject s1 = UIManager.OpenUI(UIManager.Game14BuyInUI, false);
            if (s1 != null)
            {
                UIGame14BuyIn buyPage = s1.GetComponent<UIGame14BuyIn>();
                if (buyPage != null)
                {
                    // Passes coin, smallStake, room id and chair to the buy-in page with the last
                    // flag false.
                    buyPage.SetBuyInBandaerDaDuPageInfo(coin, fixPrivate.smallStake, roomId, seat, false);
                }
            }
        }
    }

    private void onHideClosePages()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // Slides out to x = -718 over 0.3 s and closes the panel only when the tween completes, so
        // the exit animation is visible.
        var tween1 = mRootImage.rectTransform.DOLocalMoveX(-718f, 0.3f).SetEase(Ease.OutQuad);
        tween1.OnComplete(delegate ()
        {
            UIManager.CloseUI(UIManager.Game14OptionsUI);
        });

    }

    /// <summary>
    /// Has an empty body, so Big2GameMessage events reach this panel but change nothing.
    /// </summary>
    private void OnReceivelRoomInfoChandeEvent(int iEvt, object data)
    {
    }

    private void mCloseButtonSClk()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.Game14OptionsUI);
    }

    private void LeaveRoom()
    {
        // Opens an OK/Cancel box with the notice title and the leave confirmation text; the answer
        // goes to onMessageBoxClkk.
        GameObject s1 = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
        UIMessageBoxPage messageBox = s1.GetComponent<UIMessageBoxPage>();
        if (messageBox != null)
        {
            messageBox.ShowBoxContent(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BACKPAGE_BACK_MAKESURE), onMessageBoxClkk);
        }
    }

    private void onMessageBoxClkk(MessageButtonType evi)
    {
        // The box closes for either button; Cancel does nothing else.
        UIManager.CloseUI(UIManager.GetMessageBoxUI());
        if (evi == MessageButtonType.OK)
        {
            UIManager.OpenUI(UIManager.WaitingUI, false);
            string jsonBetData = string.Empty;

            // The leave request carries a pass bet with single play type and no cards, sent as
            // USER_LEAVE_REQ.
            CS_SUBS_SEND_BET betUpload = new CS_SUBS_SEND_BET();
            betUpload.cardList = null;
            betUpload.betType = BET_TYPE.enTPBetState_PASS;
            betUpload.playCardType = PLAY_CARD_TYPE.CT_SINGLE;
            jsonBetData = JsonUtility.ToJson(betUpload);
            UIManager.OpenUI(UIManager.WaitingUI, false);
            JokerPokerHandle.Send("14", (int)CMDBigTwo.USER_LEAVE_REQ, jsonBetData);
        }
    }

    private void OnDisable()
    {
        // Each removal mirrors one AddListener in OnEnable with the same delegate, so re-enabling
        // does not stack duplicate listeners.
        mCloseMask.onClick.RemoveListener(onHideClosePages);
        mCloseButton.onClick.RemoveListener(onHideClosePages);
        RuleBtn.onClick.RemoveListener(LookRuleButt);
        mStandOprButton.onClick.RemoveListener(JinRuGame);
        mBackToRoomButton.onClick.RemoveListener(BackLobbyEventHandleBackRoomEvent);
        mCloseButtonS.onClick.RemoveListener(mCloseButtonSClk);
        RuleBtnS.onClick.RemoveListener(LookRuleButt);
        mStandOprButtonS.onClick.RemoveListener(JinRuGame);
        mBackToRoomButtonS.onClick.RemoveListener(BackLobbyEventHandleBackRoomEvent);
        // GetInstance is used here, unlike OnDestroy, so disabling can create the event singleton
        // if it is gone.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.Big2GameMessage, OnReceivelRoomInfoChandeEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.Big2SitFail, OnJoinRoomFail);
    }

    /// <summary>
    /// Unity calls this each time the object becomes active. Pairing it with OnDisable keeps
    /// exactly one binding per enable, and landscape and portrait buttons share the same handlers.
    /// </summary>
    private void OnEnable()
    {
        mCloseMask.onClick.AddListener(onHideClosePages);
        mCloseButton.onClick.AddListener(onHideClosePages);
        RuleBtn.onClick.AddListener(LookRuleButt);
        mStandOprButton.onClick.AddListener(JinRuGame);
        mBackToRoomButton.onClick.AddListener(BackLobbyEventHandleBackRoomEvent);
        mCloseButtonS.onClick.AddListener(mCloseButtonSClk);
        RuleBtnS.onClick.AddListener(LookRuleButt);
        mStandOprButtonS.onClick.AddListener(JinRuGame);
        mBackToRoomButtonS.onClick.AddListener(BackLobbyEventHandleBackRoomEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.Big2GameMessage, OnReceivelRoomInfoChandeEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.Big2SitFail, OnJoinRoomFail);
    }

    /// <summary>
    /// Raised on Big2SitFail: slides out faster (0.25 s) and closes the panel after the tween.
    /// </summary>
    private void OnJoinRoomFail(int a, object b)
    {
        DG.Tweening.Tweener tween1 = mRootImage.rectTransform.DOLocalMoveX(-718f, 0.25f).SetEase(Ease.OutQuad);
        tween1.OnComplete(delegate ()
        {
            UIManager.CloseUI(UIManager.Game14OptionsUI);
        });
    }

    /// <summary>
    /// Returns the lowest chair from 0 to 3 that no member holds. For example, with chairs 0 and 2
    /// taken it returns 1. It returns 0 when all four are taken or there is no room info, so 0 does
    /// not prove the chair is free.
    /// </summary>
    private int FindEmptySeat()
    {
        int seat = 0;
        Big2Proto.Big2EnterBody enterRoomBody = UIGame14Root.GetInstance().GetCurRoomInfo();
        if (enterRoomBody != null)
        {
            int memberNumber = enterRoomBody.memberlist.Length;
            // Four chairs are assumed here regardless of maxmember.
            for (int index = 0; index < 4; index++)
            {
                bool isMemberHasSelect = false;
                for (int indexMember = 0; indexMember < memberNumber; indexMember++)
                {
                    ClientProto.RoomMember member = enterRoomBody.memberlist[indexMember];
                    int memberSeat = (int)member.chair;
                    if (index == memberSeat)
                    {
                        isMemberHasSelect = true;
                        break;
                    }
                }

                if (!isMemberHasSelect)
                {
                    seat = index;
                    break;
                }
            }
        }


        return seat;
    }

    private void LookRuleButt()
    {
        // Closes the options panel first, then plays the click and opens the rules page.
        UIManager.CloseUI(UIManager.Game14OptionsUI);
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.OpenUI(UIManager.Big2RuleUI, false);
    }
    #endregion
}
