using DG.Tweening;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using static Big2Proto;
using static NetCmd;

public class UIGame14Options : MonoBehaviour
{
    [SerializeField] Image mRootImage = null;

    //横屏
    [SerializeField] private Button mCloseButton = null;
    [SerializeField] Button mCloseMask = null;
    [SerializeField] private Button RuleBtn = null;

    [SerializeField] private Button mStandOprButton = null;
    [SerializeField] private Button mBackToRoomButton = null;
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

    private void OnDestroy()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventHandler((int)EGlobalEvent.eGE_RoomInfoChanage, OnReceivelRoomInfoChandeEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventHandler((int)EGlobalEvent.eGE_ReceiveJoinRoomFail, OnJoinRoomFail);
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

    public void OpenUI()
    {
        bool isJoinRoom = false;
        ClientProto.AccountBaseInfo accountBaseInfo = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountBaseInfo != null)
        {
            string userId = accountBaseInfo.id;
            ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = LobbyManager.GetInstance().GetCurRoomInfo();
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
            mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(CommonStrings.KEY_GAME4_STAND_UP);

            mStandOprUpImageS.gameObject.SetActive(true);
            mStandOprDownImageS.gameObject.SetActive(false);
            mStandOprTextS.text = LMMonoSingleton<LocManager>.GetInstance().GetString(CommonStrings.KEY_GAME4_STAND_UP);
        }
        else
        {
            mStandOprUpImage.gameObject.SetActive(false);
            mStandOprDownImage.gameObject.SetActive(true);
            mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(CommonStrings.KEY_GAME4_SIT_DOWN);

            mStandOprUpImageS.gameObject.SetActive(false);
            mStandOprDownImageS.gameObject.SetActive(true);
            mStandOprTextS.text = LMMonoSingleton<LocManager>.GetInstance().GetString(CommonStrings.KEY_GAME4_SIT_DOWN);
        }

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

    public void SitDownStandUp()
    {
        bool isJoinRoom = false;
        ClientProto.AccountBaseInfo accountBaseInfo = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountBaseInfo != null)
        {
            string userId = accountBaseInfo.id;
            ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = LobbyManager.GetInstance().GetCurRoomInfo();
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
            mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(CommonStrings.KEY_GAME4_STAND_UP);

            mStandOprUpImageS.gameObject.SetActive(true);
            mStandOprDownImageS.gameObject.SetActive(false);
            mStandOprTextS.text = LMMonoSingleton<LocManager>.GetInstance().GetString(CommonStrings.KEY_GAME4_STAND_UP);
        }
        else
        {
            mStandOprUpImage.gameObject.SetActive(false);
            mStandOprDownImage.gameObject.SetActive(true);
            mStandOprText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(CommonStrings.KEY_GAME4_SIT_DOWN);

            mStandOprUpImageS.gameObject.SetActive(false);
            mStandOprDownImageS.gameObject.SetActive(true);
            mStandOprTextS.text = LMMonoSingleton<LocManager>.GetInstance().GetString(CommonStrings.KEY_GAME4_SIT_DOWN);
        }

        var tween1 = mRootImage.rectTransform.DOLocalMoveX(-418f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad);
        tween1.OnComplete(delegate ()
        {

        });
    }

    private void BackLobbyEventHandleBackRoomEvent()
    {
        Debug.LogError("BackLobbyEventHandleBackRoomEvent");
        LMMonoSingleton<SoundManager>.GetInstance().PlayEffectWithKey(LocalString.KEY_11);

        ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LobbyManager.GetInstance().GetCurRoomInfo();
       
        if (enterBody != null)
        {
            LMMonoSingleton<GameManager>.GetInstance().PlayLobbyMusic(enterBody.roomInfo.roomtype);
        }
        LeaveRoom();

    }

    private void JinRuGame()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayEffectWithKey(LocalString.KEY_11);
        bool isJoinRoom = false;
        bool isFullMember = false;
        string roomId = string.Empty;
        ClientProto.AccountBaseInfo accountBaseInfo = LoginManager.GetInstance().GetAccountBaseInfo();
        if (accountBaseInfo != null)
        {
            string userId = accountBaseInfo.id;
            ClientProto.SC_CMD_ROOM_ENTER_body roomInfo = LobbyManager.GetInstance().GetCurRoomInfo();
            if (roomInfo != null)
            {
                roomId = roomInfo.roomid;
                int nMemberCount = roomInfo.memberlist.Length;
                if (nMemberCount == LobbyManager.GetInstance().GetCurRoomInfo().roomInfo.maxmember)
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

        UIManager.GetInstance().CloseUIForms(CommonStrings.GAME14_OPTION);
        string jsonBetData = string.Empty;

        if (isJoinRoom)
        {
            CS_SUBS_SEND_BET betUpload = new CS_SUBS_SEND_BET();
            betUpload.betType = BET_TYPE.enTPBetState_WAIT;
            betUpload.playCardType = PLAY_CARD_TYPE.CT_INVALID;
            betUpload.cardList = null;
            jsonBetData = JsonUtility.ToJson(betUpload);
            UIManager.GetInstance().ShowUIForms(CommonStrings.GAME_LODING_ROOM_PAGE, false);
            NetworkManager.GetInstance().Send(NetCmd.CMD_GAME_MESSAGE, "14", (int)CMDBigTwo.USER_OPERATOR_REQ, jsonBetData);
        }
        else if (isFullMember)
        {
            GameObject s1 = UIManager.GetInstance().ShowUIForms(CommonStrings.GAME_NOTIP_PAGE, false);
            if (s1 != null)
            {
                UITipsPage tips = s1.GetComponent<UITipsPage>();
                if (tips != null)
                {
                    string tipstring = LMMonoSingleton<LocManager>.GetInstance().GetString(CommonStrings.KEY_GAME4_SITDOWN_FAIL_FULL);
                    tips.SetShowText(tipstring, 1f);
                }
            }
        }
        else
        {
            int seat = FindEmptySeat();
            ClientProto.SC_CMD_ROOM_ENTER_body enterRoomBody = LobbyManager.GetInstance().GetCurRoomInfo();
            ClientProto.FixRoomInfo fixInfo = enterRoomBody.roomInfo;
            FixRoomBig2Info fixPrivate = JsonUtility.FromJson<FixRoomBig2Info>(fixInfo.fixRoomPrivate);
            var coin = LoginManager.GetInstance().mAccountBaseInfo.coin;
            Debug.Log("当前我的钱为++++++++++++++" + coin);
            GameObject s1 = UIManager.GetInstance().ShowUIForms(CommonStrings.GAME14_BUYINPAGE, false);
            if (s1 != null)
            {
                UIGame14BuyIn buyPage = s1.GetComponent<UIGame14BuyIn>();
                if (buyPage != null)
                {
                    buyPage.SetData(coin, fixPrivate.smallStake, roomId, seat, false);
                }
            }
        }
    }

    private void onHideClosePages()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayEffectWithKey(LMMonoSingleton<LocManager>.GetInstance().GetString(Description.BigTwo_Close));
        var tween1 = mRootImage.rectTransform.DOLocalMoveX(-718f, 0.3f).SetEase(Ease.OutQuad);
        tween1.OnComplete(delegate ()
        {
            UIManager.GetInstance().CloseUIForms(CommonStrings.GAME14_OPTION);
        });

    }

    private void OnReceivelRoomInfoChandeEvent(int iEvt, object data)
    {
    }

    private void mCloseButtonSClk()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayEffectWithKey(LMMonoSingleton<LocManager>.GetInstance().GetString(Description.BigTwo_Close));
        UIManager.GetInstance().CloseUIForms(CommonStrings.GAME14_OPTION);
    }

    private void LeaveRoom()
    {
        GameObject s1 = UIManager.GetInstance().ShowUIForms(CommonStrings.GAME_NOTIP_PAGE, false);
        UIMessageBoxPage messageBox = s1.GetComponent<UIMessageBoxPage>();
        if (messageBox != null)
        {
            messageBox.SetInfo(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetString(CommonStrings.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetString(CommonStrings.KEY_BACKPAGE_BACK_MAKESURE), onMessageBoxClkk);
        }
    }

    private void onMessageBoxClkk(MessageBoxEvent evi)
    {
        UIManager.GetInstance().CloseUIForms(CommonStrings.GAME_NOTIP_PAGE);
        if (evi == MessageBoxEvent.Cancel)
        {
            UIManager.GetInstance().ShowUIForms(CommonStrings.GAME_LODING_ROOM_PAGE, false);
            string jsonBetData = string.Empty;

            CS_SUBS_SEND_BET betUpload = new CS_SUBS_SEND_BET();
            betUpload.cardList = null;
            betUpload.betType = BET_TYPE.enTPBetState_PASS;
            betUpload.playCardType = PLAY_CARD_TYPE.CT_SINGLE;
            jsonBetData = JsonUtility.ToJson(betUpload);
            UIManager.GetInstance().ShowUIForms(CommonStrings.GAME_LODING_ROOM_PAGE, false);
            NetworkManager.GetInstance().Send(NetCmd.CMD_GAME_MESSAGE, "14", (int)CMDBigTwo.USER_LEAVE_REQ, jsonBetData);
        }
    }

    private void OnDisable()
    {
        mCloseMask.onClick.RemoveListener(onHideClosePages);
        mCloseButton.onClick.RemoveListener(onHideClosePages);
        RuleBtn.onClick.RemoveListener(LookRuleButt);
        mStandOprButton.onClick.RemoveListener(JinRuGame);
        mBackToRoomButton.onClick.RemoveListener(BackLobbyEventHandleBackRoomEvent);
        mCloseButtonS.onClick.RemoveListener(mCloseButtonSClk);
        RuleBtnS.onClick.RemoveListener(LookRuleButt);
        mStandOprButtonS.onClick.RemoveListener(JinRuGame);
        mBackToRoomButtonS.onClick.RemoveListener(BackLobbyEventHandleBackRoomEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventHandler((int)EGlobalEvent.eGE_RoomInfoChanage, OnReceivelRoomInfoChandeEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventHandler((int)EGlobalEvent.eGE_ReceiveJoinRoomFail, OnJoinRoomFail);
    }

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
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventHandler((int)EGlobalEvent.eGE_RoomInfoChanage, OnReceivelRoomInfoChandeEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventHandler((int)EGlobalEvent.eGE_ReceiveJoinRoomFail, OnJoinRoomFail);
    }

    private void OnJoinRoomFail(int a, object b)
    {
        DG.Tweening.Tweener tween1 = mRootImage.rectTransform.DOLocalMoveX(-718f, 0.25f).SetEase(Ease.OutQuad);
        tween1.OnComplete(delegate ()
        {
            UIManager.GetInstance().CloseUIForms(CommonStrings.GAME14_OPTION);
        });
    }

    private int FindEmptySeat()
    {
        int seat = 0;
        ClientProto.SC_CMD_ROOM_ENTER_body enterRoomBody = LobbyManager.GetInstance().GetCurRoomInfo();
        if (enterRoomBody != null)
        {
            int memberNumber = enterRoomBody.memberlist.Length;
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
        UIManager.GetInstance().CloseUIForms(CommonStrings.GAME14_OPTION);
        LMMonoSingleton<SoundManager>.GetInstance().PlayEffectWithKey(LocalString.KEY_11);
        UIManager.GetInstance().ShowUIForms(CommonStrings.Game14_LOOK_RULE, false);
    }
    #endregion
}
