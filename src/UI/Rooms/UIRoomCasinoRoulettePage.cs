/*
 * Drives a roulette lobby page that keeps a horizontal and a vertical copy of every control and
 * writes each update to both. Initialize registers for room-list and leave-lobby events and asks
 * LobbyManager for the room list. Update then re-requests the list on a timer: every 5 seconds
 * while no reply has come, and 20 seconds after each reply. Each room-list reply is sorted into
 * three table groups by room type, folded into one blind range and one player total per group, and
 * shown on up to three summary items. Clicking an item opens a button panel for that group's
 * rooms, and the table buttons request a room by its position in that list. OnEnable and OnDisable
 * attach and detach the button listeners and item delegates as a pair.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RouletteProto;
using Game7;

/// <summary>
/// Fields under the horizontal header and those under the vertical header form matching pairs, and
/// the methods here change both members of a pair together, so a new control needs both copies
/// wired.
/// </summary>
public class UIRoomCasinoRoulettePage : MonoBehaviour
{
    [Header("horizontal")]
    [SerializeField] private Button mHomeBtn;
    [SerializeField] private Button mCashierBtn;
    [SerializeField] private Button mTransformBtn;
    [SerializeField] private GameObject mButtonRoot;
    [SerializeField] private UIRoomCasinoRoulettePageItem mTable24Item;
    [SerializeField] private UIRoomCasinoRoulettePageItem mTable36Item;
    [SerializeField] private UIRoomCasinoRoulettePageItem mTable50Item;
    [SerializeField] private Button mBkgBtn;
    [SerializeField] private Button mTable1Btn;
    [SerializeField] private Button mTable2Btn;
    [SerializeField] private Button mTable3Btn;
    [SerializeField] private Button mTable4Btn;
    [SerializeField] private Text mTitleText;
    [SerializeField] private Text mPlayerNumText;
    [SerializeField] private Text[] mTableIDRText;
    [Header("vertical")]
    [SerializeField] private Button mHomeBtnV;
    [SerializeField] private Button mCashierBtnV;
    [SerializeField] private Button mTransformBtnV;
    [SerializeField] private GameObject mButtonRootV;
    [SerializeField] private UIRoomCasinoRoulettePageItem mTable24ItemV;
    [SerializeField] private UIRoomCasinoRoulettePageItem mTable36ItemV;
    [SerializeField] private UIRoomCasinoRoulettePageItem mTable50ItemV;
    [SerializeField] private Button mBkgBtnV;
    [SerializeField] private Button mTable1BtnV;
    [SerializeField] private Button mTable2BtnV;
    [SerializeField] private Button mTable3BtnV;
    [SerializeField] private Button mTable4BtnV;
    [SerializeField] private Text mTitleTextV;
    [SerializeField] private Text mPlayerNumTextV;
    [SerializeField] private Text[] mTableIDRTextV;

    /// <summary>
    /// Set by Initialize and passed to every lobby and room request. The value "13" also sends
    /// every room into the T24 group and switches that group's title key.
    /// </summary>
    private string GameID = string.Empty;

    /**所有档位*/
    private Dictionary<enTableType, List<UIRoomCasinoRoulettePageItem.TableData>> RoomItemDataDic = null;
    /// <summary>
    /// Rooms of the group whose panel GetTableData last opened; EnterToRandomRoom indexes into it.
    /// It stays null until a group item has been clicked.
    /// </summary>
    private List<UIRoomCasinoRoulettePageItem.TableData> dataLst = null;

    //当前桌档位
    //24
    private long CurTable24MinBlind = -1;
    /// <summary>
    /// -1 marks a group with no room folded in yet; the first room of that type replaces it, and
    /// later rooms can only widen the range.
    /// </summary>
    private long CurTable24MaxBlind = -1;
    //36
    private long CurTable36MinBlind = -1;
    private long CurTable36MaxBlind = -1;
    //50
    private long CurTable50MinBlind = -1;
    private long CurTable50MaxBlind = -1;
    //24
    private int CurTable24AllPlayerCount = 0;
    //36
    private int CurTable36AllPlayerCount = 0;
    //50
    private int CurTable50AllPlayerCount = 0;

    /// <summary>
    /// -1 keeps Update from polling until Initialize sets the first deadline; otherwise it holds
    /// the Time.time at which the next request goes out.
    /// </summary>
    private float _nextRequireTime = -1f;
    /// <summary>
    /// Wait before the next room-list request once a reply has been handled.
    /// </summary>
    private float _requireClipTime = 20f;
    /// <summary>
    /// Wait before resending a request that is still unanswered; Initialize also uses it after the
    /// first request.
    /// </summary>
    private float _waitServerTime = 5f;

    private Coroutine _tableScrollCor = null;

    //Initial
    private void OnEnable()
    {
        // All six summary items start hidden, so nothing shows before a room-list reply fills and
        // reactivates them.
        mTable24Item.gameObject.SetActive(false);
        mTable24ItemV.gameObject.SetActive(false);
        mTable36Item.gameObject.SetActive(false);
        mTable36ItemV.gameObject.SetActive(false);
        mTable50Item.gameObject.SetActive(false);
        mTable50ItemV.gameObject.SetActive(false);

        // Every item in both layouts reports to the same handler, which tells the groups apart by
        // the enTableType it receives.
        mTable24Item.onClick = OnRoomItemClickCallback;
        mTable24ItemV.onClick = OnRoomItemClickCallback;
        mTable36Item.onClick = OnRoomItemClickCallback;
        mTable36ItemV.onClick = OnRoomItemClickCallback;
        mTable50Item.onClick = OnRoomItemClickCallback;
        mTable50ItemV.onClick = OnRoomItemClickCallback;

        // These AddListener calls are undone by RemoveAllListeners in OnDisable. Without that
        // pairing, each enable would add another copy and one click would fire several times.
        mHomeBtn.onClick.AddListener(OnHomeBtnClick);
        mHomeBtnV.onClick.AddListener(OnHomeBtnClick);
        // The horizontal and vertical table buttons have separate handlers, but each pair passes
        // the same index.
        mTable1Btn.onClick.AddListener(OnTable1BtnClick);
        mTable1BtnV.onClick.AddListener(OnTable1BtnVClick);
        mTable2Btn.onClick.AddListener(OnTable2BtnClick);
        mTable2BtnV.onClick.AddListener(OnTable2BtnVClick);
        mTable3Btn.onClick.AddListener(OnTable3BtnClick);
        mTable3BtnV.onClick.AddListener(OnTable3BtnVClick);
        mTable4Btn.onClick.AddListener(OnTable4BtnClick);
        mTable4BtnV.onClick.AddListener(OnTable4BtnVClick);
        mCashierBtn.onClick.AddListener(OnCashierBtnClick);
        mCashierBtnV.onClick.AddListener(OnCashierBtnClick);
        mTransformBtn.onClick.AddListener(OnTransformBtnClick);
        mTransformBtnV.onClick.AddListener(OnTransformBtnClick);
    }

    /// <summary>
    /// Handles a RoomListRefresh event. It pushes the next poll 20 seconds out, shows any server
    /// message, and hides every summary item. It then rebuilds the three groups from the room list
    /// and reactivates each group that received at least one room.
    /// </summary>
    private void OnSwitchHostNewCallback(int nId, object param)
    {
        // The deadline is set before any early return, so even an empty reply moves polling from
        // the 5-second retry to the 20-second interval.
        _nextRequireTime = Time.time + _requireClipTime;
        // enData is only a second name for the same reference as roleData.
        SC_SUBS_QUERY_ROOMLIST roleData = param as SC_SUBS_QUERY_ROOMLIST;
        SC_SUBS_QUERY_ROOMLIST enData = roleData;

        if ((enData.willShowMessage != null) && (enData.willShowMessage.Length > 0))
        {
            int intMsgTid = 0;
            string strMsg = string.Empty;

            // A numeric message is read as a localization key id, so "15" shows the text for
            // LocKey 15; any other text is shown exactly as sent.
            if (int.TryParse(enData.willShowMessage, out intMsgTid))
            {
                strMsg = LocManager.GetInstance().GetText((LocKey)intMsgTid);
            }
            else
            {
                strMsg = enData.willShowMessage;
            }

            // A key that localizes to null or empty opens no box at all.
            if (strMsg != null && strMsg != string.Empty)
            {
                GameObject msgBoxRoot = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
                if (msgBoxRoot != null)
                {
                    UIMessageBoxPage msgBoxPage = msgBoxRoot.GetComponent<UIMessageBoxPage>();
                    if (msgBoxPage != null)
                    {
                        msgBoxPage.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE), strMsg, OnMsgBoxOKPressed);
                    }
                }
            }
        }

        // Closes the tips page, such as the reload tip that Initialize may have opened, once a
        // reply arrives.
        UIManager.CloseUI(UIManager.GetTipsUI());

        // Items are hidden before the list is checked, so a reply with no rooms leaves all six
        // hidden.
        mTable24Item.gameObject.SetActive(false);
        mTable24ItemV.gameObject.SetActive(false);
        mTable36Item.gameObject.SetActive(false);
        mTable36ItemV.gameObject.SetActive(false);
        mTable50Item.gameObject.SetActive(false);
        mTable50ItemV.gameObject.SetActive(false);

        //判断服务器数据
        if (enData.roomList == null || enData.roomList.Length == 0)
        {
            // The generic closed notice appears only when the server sent no message of its own,
            // so an empty list opens at most one box.
            if (string.IsNullOrEmpty(enData.willShowMessage))
            {
                GameObject msgBoxRoot = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
                if (msgBoxRoot != null)
                {
                    UIMessageBoxPage msgBoxPage = msgBoxRoot.GetComponent<UIMessageBoxPage>();
                    if (msgBoxPage != null)
                    {
                        msgBoxPage.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE), LocManager.GetInstance().GetText(LocKey.KEY_GAME4_QUERY_FIXROOM_GAME_IS_CLOSE), OnMsgBoxOKPressed);
                    }
                }
            }
            // Returning here skips the rebuild, so RoomItemDataDic keeps whatever an earlier reply
            // or OnDisable left in it.
            return;
        }

        // A fresh dictionary is built for each reply and holds all three keys even when a group
        // gets no rooms. The ContainsKey checks below therefore pass, and Count alone decides
        // whether an item shows.
        RoomItemDataDic = new Dictionary<enTableType, List<UIRoomCasinoRoulettePageItem.TableData>>();

        RoomItemDataDic.Add(enTableType.T24, new List<UIRoomCasinoRoulettePageItem.TableData>());
        RoomItemDataDic.Add(enTableType.T36, new List<UIRoomCasinoRoulettePageItem.TableData>());
        RoomItemDataDic.Add(enTableType.T50, new List<UIRoomCasinoRoulettePageItem.TableData>());

        // Player totals restart at zero for each reply because they are summed over this list
        // only.
        CurTable24AllPlayerCount = 0;
        CurTable36AllPlayerCount = 0;
        CurTable50AllPlayerCount = 0;

        // Each room goes to one group: roomType 2 to T24, 3 to T36 and 4 to T50. Any other type is
        // dropped, unless GameID is "13", in which case every room goes to T24.
        foreach (oneRoom tempRoom in enData.roomList)
        {
            if (tempRoom.roomType == 2 || GameID == "13")
            {
                // This per-room entry feeds the panel. Its label is the room's own blind range,
                // formatted by UIGame7Config.GetKg and joined with a hyphen.
                UIRoomCasinoRoulettePageItem.TableData temp = new UIRoomCasinoRoulettePageItem.TableData()
                {
                    str = UIGame7Config.GetKg(tempRoom.blindMin) + "-" + UIGame7Config.GetKg(tempRoom.blindMax),
                    playerCnt = tempRoom.playerCount,
                    roomId = tempRoom.roomId,
                    balls = tempRoom.balls
                };

                RoomItemDataDic[enTableType.T24].Add(temp);
                CurTable24AllPlayerCount += tempRoom.playerCount;

                // Min and max fold across the rooms of the group. For example, rooms with blinds
                // 10-100 and then 5-50 first set 10 and 100, then min becomes 5 while max stays
                // 100, and the summary reads GetKg(5)-GetKg(100).
                if (CurTable24MinBlind == -1)
                {
                    CurTable24MinBlind = tempRoom.blindMin;
                }
                else
                {
                    CurTable24MinBlind = (CurTable24MinBlind < tempRoom.blindMin) ? CurTable24MinBlind : tempRoom.blindMin;
                }

                if (CurTable24MaxBlind == -1)
                {
                    CurTable24MaxBlind = tempRoom.blindMax;
                }
                else
                {
                    CurTable24MaxBlind = (CurTable24MaxBlind > tempRoom.blindMax) ? CurTable24MaxBlind : tempRoom.blindMax;
                }
            }
            else if (tempRoom.roomType == 3)
            {
                UIRoomCasinoRoulettePageItem.TableData temp = new UIRoomCasinoRoulettePageItem.TableData()
                {
                    str = UIGame7Config.GetKg(tempRoom.blindMin) + "-" + UIGame7Config.GetKg(tempRoom.blindMax),
                    playerCnt = tempRoom.playerCount,
                    roomId = tempRoom.roomId,
                    balls = tempRoom.balls
                };

                // Same folding as the T24 branch, here for the T36 group.
                RoomItemDataDic[enTableType.T36].Add(temp);
                CurTable36AllPlayerCount += tempRoom.playerCount;

                if (CurTable36MinBlind == -1)
                {
                    CurTable36MinBlind = tempRoom.blindMin;
                }
                else
                {
                    CurTable36MinBlind = (CurTable36MinBlind < tempRoom.blindMin) ? CurTable36MinBlind : tempRoom.blindMin;
                }

                if (CurTable36MaxBlind == -1)
                {
                    CurTable36MaxBlind = tempRoom.blindMax;
                }
                else
                {
                    CurTable36MaxBlind = (CurTable36MaxBlind > tempRoom.blindMax) ? CurTable36MaxBlind : tempRoom.blindMax;
                }
            }
            else if (tempRoom.roomType == 4)
            {
                RoomItemDataDic[enTableType.T50] = RoomItemDataDic[enTableType.T50]??new List<UIRoomCasinoRoulettePageItem.TableData>();
                UIRoomCasinoRoulettePageItem.TableData temp = new UIRoomCasinoRoulettePageItem.TableData()
                {
                    str = UIGame7Config.GetKg(tempRoom.blindMin) + "-" + UIGame7Config.GetKg(tempRoom.blindMax),
                    playerCnt = tempRoom.playerCount,
                    roomId = tempRoom.roomId,
                    balls = tempRoom.balls
                };

                // Same folding again, here for the T50 group.
                RoomItemDataDic[enTableType.T50].Add(temp);
                CurTable50AllPlayerCount += tempRoom.playerCount;

                if (CurTable50MinBlind == -1)
                {
                    CurTable50MinBlind = tempRoom.blindMin;
                }
                else
                {
                    CurTable50MinBlind = (CurTable50MinBlind < tempRoom.blindMin) ? CurTable50MinBlind : tempRoom.blindMin;
                }

                if (CurTable50MaxBlind == -1)
                {
                    CurTable50MaxBlind = tempRoom.blindMax;
                }
                else
                {
                    CurTable50MaxBlind = (CurTable50MaxBlind > tempRoom.blindMax) ? CurTable50MaxBlind : tempRoom.blindMax;
                }
            }
        }

        //24
        if (RoomItemDataDic.ContainsKey(enTableType.T24) && RoomItemDataDic[enTableType.T24].Count > 0)
        {
            // The summary shows the group's overall blind range and player total, but only the
            // balls value of the first room in that group.
            mTable24Item.Set(UIGame7Config.GetKg(CurTable24MinBlind) + "-" + UIGame7Config.GetKg(CurTable24MaxBlind), CurTable24AllPlayerCount, RoomItemDataDic[enTableType.T24][0].balls);
            mTable24Item.gameObject.SetActive(true);

            mTable24ItemV.Set(UIGame7Config.GetKg(CurTable24MinBlind) + "-" + UIGame7Config.GetKg(CurTable24MaxBlind), CurTable24AllPlayerCount, RoomItemDataDic[enTableType.T24][0].balls);
            mTable24ItemV.gameObject.SetActive(true);
        }

        //36
        if (RoomItemDataDic.ContainsKey(enTableType.T36) && RoomItemDataDic[enTableType.T36].Count > 0)
        {
            mTable36Item.Set(UIGame7Config.GetKg(CurTable36MinBlind) + "-" + UIGame7Config.GetKg(CurTable36MaxBlind), CurTable36AllPlayerCount, RoomItemDataDic[enTableType.T36][0].balls);
            mTable36Item.gameObject.SetActive(true);

            mTable36ItemV.Set(UIGame7Config.GetKg(CurTable36MinBlind) + "-" + UIGame7Config.GetKg(CurTable36MaxBlind), CurTable36AllPlayerCount, RoomItemDataDic[enTableType.T36][0].balls);
            mTable36ItemV.gameObject.SetActive(true);
        }

        //50
        if (RoomItemDataDic.ContainsKey(enTableType.T50) && RoomItemDataDic[enTableType.T50].Count > 0)
        {
            mTable50Item.Set(UIGame7Config.GetKg(CurTable50MinBlind) + "-" + UIGame7Config.GetKg(CurTable50MaxBlind), CurTable50AllPlayerCount, RoomItemDataDic[enTableType.T50][0].balls);
            mTable50Item.gameObject.SetActive(true);

            mTable50ItemV.Set(UIGame7Config.GetKg(CurTable50MinBlind) + "-" + UIGame7Config.GetKg(CurTable50MaxBlind), CurTable50AllPlayerCount, RoomItemDataDic[enTableType.T50][0].balls);
            mTable50ItemV.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Unsubscribes only when a notifier still exists, using GetInstanceWithoutCreate with a null
    /// check instead of GetInstance, and then drops every serialized reference and the room data.
    /// </summary>
    void OnDestroy()
    {
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEvent(EventType.RoomListRefresh, OnSwitchHostNewCallback);
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEvent(EventType.LeaveNumberGameLobby, OnLeaveRoomCallback);
        }
        mHomeBtn = null;
        mHomeBtnV = null;
        mCashierBtn = null;
        mCashierBtnV = null;
        mTransformBtn = null;
        mTransformBtnV = null;
        mButtonRoot = null;
        mButtonRootV = null;
        mTable24Item = null;
        mTable24ItemV = null;
        mTable36Item = null;
        mTable36ItemV = null;
        mTable50Item = null;
        mTable50ItemV = null;
        mBkgBtn = null;
        mBkgBtnV = null;
        mTable1Btn = null;
        mTable1BtnV = null;
        mTable2Btn = null;
        mTable2BtnV = null;
        mTable3Btn = null;
        mTable3BtnV = null;
        mTable4Btn = null;
        mTable4BtnV = null;
        mTitleText = null;
        mTitleTextV = null;
        mPlayerNumText = null;
        mPlayerNumTextV = null;
        mTableIDRText = null;
        mTableIDRTextV = null;
        RoomItemDataDic = null;
        dataLst = null;
    }

    /// <summary>
    /// Picks a bank page by build. The regular bank page opens when the app identifier differs from
    /// LoginManager.NORMAL_APP_LIVE_ID or the player runs on Windows; otherwise the page at
    /// UIManager.BankGartaroUI opens.
    /// </summary>
    private void OnCashierBtnClick()
    {
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject uiBankRoot = UIManager.OpenUI(UIManager.GetBankPageResPath(), false);
            if (uiBankRoot != null)
            {
                // The opened prefab may carry either the horizontal or the vertical bank
                // component, so the vertical one is tried only when the first is missing. The
                // vertical call takes one extra true argument.
                UIBankPage uiBankPage = uiBankRoot.GetComponent<UIBankPage>();
                if (uiBankPage != null)
                {
                    uiBankPage.OpenBankPage(false, true, string.Empty);
                }
                else
                {
                    UIBankPageForVertical uiBankPageVertical = uiBankRoot.GetComponent<UIBankPageForVertical>();
                    if (uiBankPageVertical != null)
                    {
                        uiBankPageVertical.OpenBankPage(false, true, string.Empty, true);
                    }
                }
            }
        }
        else
        {
            GameObject msgBoxGartaroBankPage = UIManager.OpenUI(UIManager.BankGartaroUI, false);
            if (msgBoxGartaroBankPage != null)
            {
                UIBankGartaroPage uiBankPage = msgBoxGartaroBankPage.GetComponent<UIBankGartaroPage>();
                if (uiBankPage != null)
                {
                    uiBankPage.OpenBankPage(false, true, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Opens the bank record page and initializes it with the NumberGame record source.
    /// </summary>
    private void OnTransformBtnClick()
    {
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        Debug.Log("银行存取记录");
        GameObject msgBoxRoot = UIManager.OpenUI(UIManager.BankRecordUI, false);
        if (msgBoxRoot != null)
        {
            UIBankRecordPage msgBoxPage = msgBoxRoot.GetComponent<UIBankRecordPage>();
            if (msgBoxPage != null)
            {
                msgBoxPage.Init(UIBankRecordPageWlClick.RecordSource.NumberGame);
            }
        }
    }



    /// <summary>
    /// Hides the cashier buttons for visitor accounts. This runs once, so the account state at
    /// start decides it.
    /// </summary>
    void Start()
    {
        mCashierBtn.gameObject.SetActive(LoginManager.GetInstance().IsVisitorAccount() == false);
        mCashierBtnV.gameObject.SetActive(LoginManager.GetInstance().IsVisitorAccount() == false);
    }

    /// <summary>
    /// Polls once the deadline has passed. Sending sets a 5-second retry deadline, and the reply
    /// handler replaces it with 20 seconds. With Initialize at t=100 and a reply at t=101, the next
    /// request goes out at t=121; if that one goes unanswered, it repeats at 126, 131 and so on.
    /// </summary>
    private void Update()
    {
        if (_nextRequireTime < Time.time && _nextRequireTime != -1f)
        {
            LobbyManager.GetInstance().subscribeRefreshRoom(GameID,-10);
            _nextRequireTime = Time.time + _waitServerTime;
        }
    }

    /// <summary>
    /// Opens the button panel for one group. It sets the title and player total, writes each room's
    /// blind label into its slot, and stores the group's list in dataLst for the table buttons.
    /// </summary>
    private void GetTableData(List<UIRoomCasinoRoulettePageItem.TableData> datas, enTableType type)
    {
        // A type missing from the dictionary leaves the panel closed.
        if (!RoomItemDataDic.ContainsKey(type))
        {
            return;
        }

        mButtonRoot.SetActive(true);
        mButtonRootV.SetActive(true);

        // Background clicks are listened to only while the panel is open; OnClickBkgBtn removes
        // the listener when it closes the panel.
        OpenCoordinateListener();

        switch (type)
        {
            case enTableType.T24:
                // For GameID "13" the T24 group uses a different title key.
                mTitleText.text = (LocManager.GetInstance().GetText(GameID == "13" ? LocKey.KEY_GAME13_TITLE : LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_24));
                mTitleTextV.text = (LocManager.GetInstance().GetText(GameID == "13" ? LocKey.KEY_GAME13_TITLE : LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_24));
                mPlayerNumText.text = CurTable24AllPlayerCount + string.Empty;
                mPlayerNumTextV.text = CurTable24AllPlayerCount + string.Empty;
                break;
            case enTableType.T36:
                mTitleText.text = (LocManager.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_36));
                mTitleTextV.text = (LocManager.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_36));
                mPlayerNumText.text = CurTable36AllPlayerCount + string.Empty;
                mPlayerNumTextV.text = CurTable36AllPlayerCount + string.Empty;
                break;
            case enTableType.T50:
                mTitleText.text = (LocManager.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_50));
                mTitleTextV.text = (LocManager.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_50));
                mPlayerNumText.text = CurTable50AllPlayerCount + string.Empty;
                mPlayerNumTextV.text = CurTable50AllPlayerCount + string.Empty;
                break;
            default:
                mTitleText.text = string.Empty;
                mTitleTextV.text = string.Empty;
                mPlayerNumText.text = string.Empty;
                mPlayerNumTextV.text = string.Empty;
                break;
        }

        dataLst = RoomItemDataDic[type];

        // Room i fills label slot i in each layout, but only while i is below that array's length.
        // Rooms past the slot count get no label, and a short array never throws.
        for (int i = 0; i < dataLst.Count; i++)
        {
            if (i < mTableIDRText.Length)
            {
                mTableIDRText[i].text = dataLst[i].str;
                UIGame7Config.AutoFixTextSize(mTableIDRText[i], 31);
            }

            if (i < mTableIDRTextV.Length)
            {
                mTableIDRTextV[i].text = dataLst[i].str;
                UIGame7Config.AutoFixTextSize(mTableIDRTextV[i], 31);
            }
        }

        // The width is set from preferredWidth after the text is written, so the player-count box
        // fits the new number; the height is kept.
        mPlayerNumText.rectTransform.sizeDelta = new Vector2(mPlayerNumText.preferredWidth, mPlayerNumText.rectTransform.sizeDelta.y);
        mPlayerNumTextV.rectTransform.sizeDelta = new Vector2(mPlayerNumTextV.preferredWidth, mPlayerNumTextV.rectTransform.sizeDelta.y);
    }

    /// <summary>
    /// Requests the room at position index in dataLst, the group opened last. An index at or past
    /// the list length, such as 3 for a group of three rooms, does nothing.
    /// </summary>
    private void EnterToRandomRoom(int index)
    {
        //index begin 0
        if (index < dataLst.Count)
        {
            // 进入放冲房间
            print("enter room : " + this.name);
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            LobbyManager.GetInstance().RequestRoom(GameID, dataLst[index].roomId.ToString(), -1);
        }
    }

    /// <summary>
    /// Sends the leave request as JSON and changes nothing locally. This page calls BackLobby only
    /// from OnLeaveRoomCallback, when the LeaveNumberGameLobby reply has isOk set.
    /// </summary>
    private void OnHomeBtnClick()
    {
        //直接退出房间
        ClientProto.CS_SUBS_LEAVE_NUMBERGAME_LOBBY reqData = new ClientProto.CS_SUBS_LEAVE_NUMBERGAME_LOBBY()
        {
            cmd = 91
        };
        string req = JsonUtility.ToJson(reqData);
        __GameNetManager.SendMsg(req, false);
    }

    /// <summary>
    /// Buttons 1 to 4 map to the zero-based indices 0 to 3, in both layouts.
    /// </summary>
    private void OnTable1BtnClick()
    {
        EnterToRandomRoom(0);
    }

    private void OnTable2BtnClick()
    {
        EnterToRandomRoom(1);
    }

    private void OnTable3BtnClick()
    {
        EnterToRandomRoom(2);
    }

    private void OnTable4BtnClick()
    {
        EnterToRandomRoom(3);
    }

    private void OnTable1BtnVClick()
    {
        EnterToRandomRoom(0);
    }

    private void OnTable2BtnVClick()
    {
        EnterToRandomRoom(1);
    }

    private void OnTable3BtnVClick()
    {
        EnterToRandomRoom(2);
    }

    private void OnTable4BtnVClick()
    {
        EnterToRandomRoom(3);
    }

    /// <summary>
    /// Closes the message box whatever result is passed; both boxes this page opens use it.
    /// </summary>
    private void OnMsgBoxOKPressed(MessageButtonType result)
    {
        UIManager.CloseUI(UIManager.GetMessageBoxUI());
    }

    /// <summary>
    /// Shared handler for all six summary items. It plays the click sound even when the type has no
    /// group, and otherwise opens that group's panel.
    /// </summary>
    private void OnRoomItemClickCallback(enTableType tableType)
    {
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        if (RoomItemDataDic.ContainsKey(tableType))
        {
            List<UIRoomCasinoRoulettePageItem.TableData> datas = RoomItemDataDic[tableType];
            GetTableData(datas, tableType);
        }
    }

    /// <summary>
    /// Must run after the page is enabled, because OnDisable removes both event handlers and only
    /// this method adds them again. Each handler is removed before it is added, so calling
    /// Initialize twice still leaves a single registration.
    /// </summary>
    public void Initialize(string gameId)
    {
        mButtonRoot.SetActive(false);
        mButtonRootV.SetActive(false);
        GameID = gameId;

        GlobalEventNotify.GetInstance().RemoveEvent(EventType.RoomListRefresh, OnSwitchHostNewCallback);
        GlobalEventNotify.GetInstance().AddEvent(EventType.RoomListRefresh, OnSwitchHostNewCallback);
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.LeaveNumberGameLobby, OnLeaveRoomCallback);
        GlobalEventNotify.GetInstance().AddEvent(EventType.LeaveNumberGameLobby, OnLeaveRoomCallback);

        // Requests the room list now and sets a 5-second deadline, so Update resends if no reply
        // arrives in time.
        LobbyManager.GetInstance().subscribeRefreshRoom(gameId,-10);
        _nextRequireTime = Time.time + _waitServerTime;
        // A non-empty reload tip from LobbyManager is shown for 2 seconds in the tips page, which
        // the first room-list reply closes.
        if (!string.IsNullOrEmpty(LobbyManager.GetInstance().GetReloadTip()))
        {
            //进入房间失败提示
            GameObject tipDialogPage = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (tipDialogPage)
            {
                UITipsPage tipPage = tipDialogPage.GetComponent<UITipsPage>();
                if (tipPage != null)
                {
                    tipPage.OpenTipsPage(LobbyManager.GetInstance().GetReloadTip(), 2.0f);
                }
            }
        }
    }

    /// <summary>
    /// Handles the reply to the leave request. On success it returns to the lobby through
    /// UILobby.Instance when one exists. On failure it fills the localized error template with the
    /// room details and shows it as a 2-second tip.
    /// </summary>
    private void OnLeaveRoomCallback(int nId, object param)
    {
        ClientProto.SC_SUBS_LEAVE_NUMBERGAME_LOBBY roleData = param as ClientProto.SC_SUBS_LEAVE_NUMBERGAME_LOBBY;
        ClientProto.SC_SUBS_LEAVE_NUMBERGAME_LOBBY enData = roleData;

        if (enData.isOk)
        {
            if (UILobby.Instance != null)
            {
                UILobby.Instance.BackLobby();
            }
            else if (UILobby.Instance != null)
            {
                UILobby.Instance.BackLobby();
            }
        }
        else
        {
            //提示进入失败
            GameObject msgtipDialogPage = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (msgtipDialogPage)
            {
                string  strMessage = LocManager.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_LEAVE_ERROR);
                // {ROOMID}, {BLINDMIN} and {BLINDMAX} are filled for every game id, the blinds
                // formatted the same way as the room labels.
                strMessage = strMessage.Replace("{ROOMID}", enData.inRoomId.ToString());
                strMessage = strMessage.Replace("{BLINDMIN}", UIGame7Config.GetKg(enData.blindMin));
                strMessage = strMessage.Replace("{BLINDMAX}", UIGame7Config.GetKg(enData.blindMax));

                string strRoomType = string.Empty;

                // Room types 2, 3 and 4 pick the same title keys as the three groups; any other
                // type leaves strRoomType empty.
                switch (enData.roomType)
                {
                    case 2:
                        strRoomType = LocManager.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_24);
                        break;
                    case 3:
                        strRoomType = LocManager.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_36);
                        break;
                    case 4:
                        strRoomType = LocManager.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_50);
                        break;
                    default:
                        break;
                }

                string game7Name = string.Empty;
                // Only inGameId "7" gets the game-name prefix and the {ROOMTYPE} replacement, and
                // for other ids that placeholder stays in the text. For example, "7" with roomType
                // 3 yields the game name, then " : ", then the template carrying the 36 title.
                switch (enData.inGameId)
                {
                    case "7":
                        game7Name = LocManager.GetInstance().GetText(LocKey.KEY_GAME7_GAME_NAME) + " : ";
                        strMessage = strMessage.Replace("{ROOMTYPE}", strRoomType);
                        break;
                    default:
                        break;
                }
                strMessage = game7Name + strMessage;
                UITipsPage tipPage = msgtipDialogPage.GetComponent<UITipsPage>();
                tipPage.OpenTipsPage(strMessage, 2.0f);
            }
        }
    }

    /// <summary>
    /// Paired with CloseCoordinateListener; opening the panel adds the listener to both layouts'
    /// background buttons.
    /// </summary>
    private void OpenCoordinateListener()
    {
        mBkgBtn.onClick.AddListener(OnClickBkgBtn);
        mBkgBtnV.onClick.AddListener(OnClickBkgBtn);
    }

    private void CloseCoordinateListener()
    {
        mBkgBtn.onClick.RemoveListener(OnClickBkgBtn);
        mBkgBtnV.onClick.RemoveListener(OnClickBkgBtn);
    }

    /// <summary>
    /// Closing the panel also detaches the background listener, so background clicks do nothing
    /// until a group item opens the panel again.
    /// </summary>
    void OnClickBkgBtn()
    {
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        mButtonRoot.SetActive(false);
        mButtonRootV.SetActive(false);
        CloseCoordinateListener();
    }

    /// <summary>
    /// Undoes OnEnable and Initialize: it clears the item delegates, unsubscribes both events,
    /// strips the button listeners and drops the room dictionary. A re-enabled page therefore holds
    /// no rooms until Initialize runs again and a new reply arrives.
    /// </summary>
    void OnDisable()
    {
        if (_tableScrollCor != null)
        {
            StopCoroutine(_tableScrollCor);
            _tableScrollCor = null;
        }
        mTable24Item.onClick = null;
        mTable24ItemV.onClick = null;
        mTable36Item.onClick = null;
        mTable36ItemV.onClick = null;
        mTable50Item.onClick = null;
        mTable50ItemV.onClick = null;

        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEvent(EventType.RoomListRefresh, OnSwitchHostNewCallback);
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEvent(EventType.LeaveNumberGameLobby, OnLeaveRoomCallback);
        }
        // RemoveAllListeners clears every listener added from script on these buttons, not only
        // the ones OnEnable added.
        mHomeBtn.onClick.RemoveAllListeners();
        mHomeBtnV.onClick.RemoveAllListeners();
        mCashierBtn.onClick.RemoveAllListeners();
        mCashierBtnV.onClick.RemoveAllListeners();
        mTransformBtn.onClick.RemoveAllListeners();
        mTransformBtnV.onClick.RemoveAllListeners();
        mTable1Btn.onClick.RemoveAllListeners();
        mTable1BtnV.onClick.RemoveAllListeners();
        mTable2Btn.onClick.RemoveAllListeners();
        mTable2BtnV.onClick.RemoveAllListeners();
        mTable3Btn.onClick.RemoveAllListeners();
        mTable3BtnV.onClick.RemoveAllListeners();
        mTable4Btn.onClick.RemoveAllListeners();
        mTable4BtnV.onClick.RemoveAllListeners();
        if (RoomItemDataDic != null)
        {
            RoomItemDataDic.Clear();
            RoomItemDataDic = null;
        }
    }
}
