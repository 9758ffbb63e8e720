/*
 * Requests, lists and shows past hands of game 4. open and OpenHistoryPageNoOn hide both panes,
 * register HanldeQueryHistoryEvent for the history event, show the waiting UI and then send a JSON
 * query. The handler stores the reply's entries as raw JSON strings in mHistoryList in reversed
 * order, fills one row per entry and shows the first entry. Clicking a row re-parses that entry
 * into a GameHistory, and UpdateGameHisInfo lays it out: room label, blinds, jackpot, public cards
 * and players. Seats are mapped through UIGame4Root.mSetOpenSet, so that the viewer's own chair
 * lands on the first open seat slot.
 */
using System;
using System.Collections.Generic;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;

public class UIHistoryPage : MonoBehaviour
{
    /// <summary>
    /// The handler must be registered on this event before the query goes out, which is why open
    /// adds it before calling SendMsg.
    /// </summary>
    private const EventType HistoryMsgEvent = EventType.Game4History;

    /// <summary>
    /// Sent as the cmd field of the history query JSON.
    /// </summary>
    private const int QueryGameHistoryCmd = 49;

    [SerializeField]
    private Button mBackButton = null;
    [SerializeField]
    private Image[] mPublicPokerArray;
    [SerializeField]
    private Text mRoomInfoIDText;
    [SerializeField]
    private Text mRoomInfoValueText;

    [SerializeField]
    private Text mGameUniqueId;

    [SerializeField]
    private UIGame4Player[] mGame4PlayerAray;

    /// <summary>
    /// Row i shows mHistoryList[i]. ChooseOnClick reads a row's index from its GameObject name, so
    /// rows must be named "0", "1" and so on, in array order.
    /// </summary>
    [SerializeField]
    private UIHistoryPageItem[] mHistoryPageItemArray;

    [SerializeField]
    private GameObject mLeftRoot;
    [SerializeField]
    private GameObject mRightRoot;
    [SerializeField]
    private Text mJackpotValue;

    /// <summary>
    /// Seat number labels, indexed in parallel with mGame4PlayerAray. The index found for a seat
    /// view is used directly here.
    /// </summary>
    [SerializeField]
    private Text[] mTableNum;

    /// <summary>
    /// Holds the raw JSON of each entry in the last reply. The order is reversed from the reply,
    /// and list index and row index refer to the same entry.
    /// </summary>
    List<string> mHistoryList = new List<string>();

    //玩家
    public UIGame4Player GetUIByNumber(int iSyncCnt, int iMaxPlayer)
    {
        // Counts only the slots that mSetOpenSet marks 1 for this table size, and returns the slot
        // where the count equals iSyncCnt. For example, with open flags 1,0,1,1, iSyncCnt 2 passes
        // slots 0 and 2 and returns slot 3.
        int Syncindex = 0;

        for (int index = 0; index < mGame4PlayerAray.Length; index++)
        {
            if (UIGame4Root.mSetOpenSet[iMaxPlayer, index] == 1)
            {
                if (iSyncCnt == Syncindex)
                {
                    return mGame4PlayerAray[index];
                }
                Syncindex++;
            }
        }

        // Reached when iSyncCnt is negative or is not less than the number of open slots; the
        // caller then gets null.
        Debug.LogError("收到比实际大的iChairId:" + iSyncCnt + " MaxPlayer:" + iMaxPlayer);
        return null;
    }
    //玩家
    public UIGame4Player GetUIByNumberSitIn(int iSyncCnt, int iMaxPlayer)
    {
        // Uses the same open-slot counting as GetUIByNumber.
        int Syncindex = 0;

        for (int index = 0; index < mGame4PlayerAray.Length; index++)
        {
            if (UIGame4Root.mSetOpenSet[iMaxPlayer, index] == 1)
            {
                if (iSyncCnt == Syncindex)
                {
                    return mGame4PlayerAray[index];
                }
                Syncindex++;
            }
        }

        Debug.LogError("收到比实际大的iChairId:" + iSyncCnt + " MaxPlayer:" + iMaxPlayer);
        return null;
    }
    void HanldeQueryHistoryEvent(int iEvent, object oEventArgs)
    {
        Debug.Log("HandleQueryHistoryEvent:" + Time.realtimeSinceStartup);

        // The cast throws if the event carries any other argument type.
        HistoryInfoEvent args = (HistoryInfoEvent)oEventArgs;

        // Clearing first makes a later reply replace the list instead of appending to it.
        mHistoryList.Clear();

        if (args.Historeys != null)
        {
            // Reverses the order, so the last entry in the reply becomes row 0 and is shown first.
            // For example, A,B,C is stored as C,B,A.
            for (int index = args.Historeys.Count -1; index >= 0 ; index--)
            {
                mHistoryList.Add(args.Historeys[index]);
            }
        }

        // With no entries, the rows keep their old state and both panes stay hidden, as open left
        // them.
        if (mHistoryList.Count > 0)
        {
            // Rows beyond the list length are hidden, and entries beyond the number of rows are
            // never shown.
            for (int index = 0; index < mHistoryPageItemArray.Length; index++)
            {
                if (index < mHistoryList.Count)
                {
                    mHistoryPageItemArray[index].gameObject.SetActive(true);

                    mHistoryPageItemArray[index].SetItemInfo(mHistoryList[index]);
                }
                else
                {
                    mHistoryPageItemArray[index].gameObject.SetActive(false);
                }
            }

            // Fills in the details of row 0 but changes no row highlight.
            SetChooseInfo(0);

            mLeftRoot.SetActive(true);
            mRightRoot.SetActive(true);
        }
    }

    private void SetChooseInfo(int iChooseIndex)
    {
        // Precondition: iChooseIndex is less than mHistoryList.Count. Callers pass 0 or a clicked
        // row, and only rows that have an entry are active.
        if (mHistoryList != null && mHistoryList.Count > 0)
        {
            string strChooseInfo = mHistoryList[iChooseIndex];

            // Each selection parses the string again, since only the raw JSON is kept. A null
            // result leaves the previous details on screen.
            GameHistory gameHisInfo = JsonUtility.FromJson<GameHistory>(strChooseInfo);

            if (gameHisInfo != null)
            {
                UpdateGameHisInfo(gameHisInfo);
            }
        }
    }
    private void UpdateGameHisInfo(GameHistory gameHisInfo)
    {
        mGameUniqueId.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_HISTORY_ROOMID_PRE) + gameHisInfo.uniqueId;

        int tableId = gameHisInfo.roomId;

        int type = gameHisInfo.roomType;
        int iMaxPlayer = gameHisInfo.mxPlayer;


        // Pads the table id to three digits: 7 becomes "007", 42 becomes "042" and 123 stays
        // "123".
        int info = tableId;
        string infostr = string.Empty;
        if (info < 10)
        {
            infostr = "00" + info.ToString();
        }
        else if (info >= 10 && info < 100)
        {
            infostr = "0" + info.ToString();
        }
        else
        {
            infostr = info.ToString();
        }

        mRoomInfoIDText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_TABLE) + GetRoomType((ROOM_TYPE)type) + " " + infostr;
        // Shows the blinds as "small/big"; for example, 500 and 1000 give "500/1k".
        mRoomInfoValueText.text = GetMoneyStr(gameHisInfo.smallBlindCount) + "/" + GetMoneyStr(gameHisInfo.bigBlindCount);

        // The jackpot line is shown only for a positive value.
        if (gameHisInfo.JackPot > 0)
        {
            mJackpotValue.gameObject.SetActive(true);

            mJackpotValue.text = "Bought Jackpot : " + gameHisInfo.JackPot;
        }
        else
        {
            mJackpotValue.gameObject.SetActive(false);
        }



        // Every card slot is hidden first, so a hand with fewer public cards than the one shown
        // before leaves no old cards behind. publicCardList must not be longer than
        // mPublicPokerArray.
        for (int index = 0; index < mPublicPokerArray.Length; index++)
        {
            mPublicPokerArray[index].gameObject.SetActive(false);
        }

        int[] cardInfoArray = gameHisInfo.publicCardList;

        for (int index = 0; index < cardInfoArray.Length; index++)
        {
            mPublicPokerArray[index].gameObject.SetActive(true);

            mPublicPokerArray[index].sprite = PokerCardHelper.GetSPSprteByType(cardInfoArray[index]);
        }




      
        // Builds playArray so that index = chair. Seat views are taken by logical seat starting at
        // selfIndex and wrapping. For example, with 6 players and selfChair 2, selfIndex is 4 and
        // the logical seats are 4,5,0,1,2,3, so chair 2 gets logical seat 0.
        List<UIGame4Player> playArray = new List<UIGame4Player>();
        int selfIndex = GetIframes(gameHisInfo.selfChair, iMaxPlayer);
        Debug.LogError("IFrs:" + selfIndex + ":" + gameHisInfo.selfChair + ":" + gameHisInfo.mxPlayer);
        // Only the slots open for this table size are shown before seats are labelled.
        SetPlayerVis(iMaxPlayer);
        playArray.Clear();
        for (int index = selfIndex; index < iMaxPlayer; index++)
        {
            playArray.Add(GetUIByNumber(index, iMaxPlayer));
        }
        for (int index = 0; index < selfIndex; index++)
        {
            playArray.Add(GetUIByNumber(index, iMaxPlayer));
        }
        // Clears every seat number, then gives each placed seat view its chair number plus one. In
        // the example above, the first open slot shows "3".
        for (int index = 0; index < mTableNum.Length; index++)
        {
            mTableNum[index].gameObject.SetActive(false);
        }

        //这才是真实的数据额
        for (int index = 0; index < playArray.Count; index++)
        {
            // Finds the slot that holds this seat view, so that the label at the same index in
            // mTableNum can be used. It stays -1 when no slot matches, for example when the view
            // is null.
            int iLocIndex = -1;
            for (int jindex = 0; jindex < mGame4PlayerAray.Length; jindex++)
            {
                if (playArray[index] == mGame4PlayerAray[jindex])
                {
                    iLocIndex = jindex;
                    break;
                }
            }

            if (iLocIndex >= 0)
            {
                mTableNum[iLocIndex].gameObject.SetActive(true);
                mTableNum[iLocIndex].text = (index + 1).ToString();
            }
        }


        //自己所在的位置
        int selfChair = gameHisInfo.selfChair;

        // Each member goes to playArray at iChairId, which must lie in 0..iMaxPlayer-1. The second
        // argument is true for the member whose chair equals Button.
        hisMemberInfo[] info2 = gameHisInfo.memList;

        if (info2 != null)
        {

            for (int index = 0; index < info2.Length; index++)
            {
                //所有真实玩家的数据
                Debug.LogError("memList:" + index + ":" + info2[index].iChairId + ":" + playArray.Count);
                Debug.LogError("memList:" + playArray[info2[index].iChairId] + ":" + info2.Length);
                playArray[info2[index].iChairId].SetHistoryInfo(info2[index], (info2[index].iChairId == gameHisInfo.Button));
            }
        }

    }

    /// <summary>
    /// mSetOpenSet must have a column for every slot. A value of 0 hides the slot and any other
    /// value shows it.
    /// </summary>
    private void SetPlayerVis(int iMaxPlayer)
    {
        for (int index = 0; index < mGame4PlayerAray.Length; index++)
        {
            if (UIGame4Root.mSetOpenSet[iMaxPlayer, index] == 0)
            {
                mGame4PlayerAray[index].gameObject.SetActive(false);
            }
            else
            {
                mGame4PlayerAray[index].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// A type not matched below gives an empty string, so the room label has only the space and the
    /// padded id.
    /// </summary>
    private string GetRoomType(ROOM_TYPE type)
    {
        string str = string.Empty;

        switch (type)
        {
            case ROOM_TYPE.enRoomType_Smallest:
                str = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_SAMLLEST);
                break;
            case ROOM_TYPE.enRoomType_Small:
                str = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_SAMLL);
                break;
            case ROOM_TYPE.enRoomType_Medium:
                str = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_MEDIUM);
                break;
            case ROOM_TYPE.enRoomType_Large:
                str = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_LARGE);
                break;
            case ROOM_TYPE.enRoomType_VIP:
                str = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ROOMLIST_TAP_VIP);
                break;
        }

        return str;
    }

    private void Back()
    {
        Debug.Log("关闭历史");

        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);

        UIManager.CloseUI(UIManager.Game4HistoryUI);
    }
    /// <summary>
    /// Values of 1000 and up are shown in thousands, millions or billions, rounded to one decimal
    /// with k, m or b added. For example, 1500 gives "1.5k" and 2345678 gives "2.3m". Smaller
    /// values are shown as they are.
    /// </summary>
    private string GetMoneyStr(int iNum)
    {
        string str = string.Empty;

        if (iNum < 1000)
        {
            str = iNum.ToString();
        }
        else if (iNum >= 1000 && iNum < 1000000)
        {
            str = (Math.Round(iNum / 1000f, 1)).ToString() + "k";
        }
        else if (iNum >= 1000000 && iNum < 1000000000)
        {
            str = (Math.Round(iNum / 1000000f, 1)).ToString() + "m";
        }
        else if (iNum >= 1000000000)
        {
            str = (Math.Round(iNum / 1000000000f, 1)).ToString() + "b";
        }

        return str;
    }



    // Use this for initialization
    void Start()
    {
        Debug.Log("historyInStart:" + Time.realtimeSinceStartup);
    }

    public void open()
    {
        Debug.Log("openhistoryIn:" + Time.realtimeSinceStartup);
        //先注册，然后再发协议
        mLeftRoot.SetActive(false);
        mRightRoot.SetActive(false);

        // The handler is removed before it is added, so calling open again does not register it
        // twice.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(HistoryMsgEvent, HanldeQueryHistoryEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(HistoryMsgEvent, HanldeQueryHistoryEvent);

        UIManager.OpenUI(UIManager.WaitingUI, false);



        //查询历史结果
        ClientProto.CS_CMD_QUERY_GAMEHISTORY query = new ClientProto.CS_CMD_QUERY_GAMEHISTORY()
        {
            cmd = QueryGameHistoryCmd,
            gameid = "4"

        };

        // The query is sent only after the handler is registered, in the order the Chinese comment
        // above asks for.
        string queryStr = JsonUtility.ToJson(query);

        __GameNetManager.SendMsg(queryStr, false);
    }


    private void OnEnable()
    {
        //绑定按钮事件
        mBackButton.onClick.AddListener(Back);

        for (int index = 0; index < mHistoryPageItemArray.Length; index++)
        {
            // Row clicks arrive through EventTriggerListener. OnDisable removes the same delegate,
            // so re-enabling the page does not stack handlers.
            EventTriggerListener.Get(mHistoryPageItemArray[index].gameObject).onClick += ChooseOnClick;
        }
    }


    private void OnDisable()
    {
        //解除绑定按钮事件
        mBackButton.onClick.RemoveListener(Back);

        for (int index = 0; index < mHistoryPageItemArray.Length; index++)
        {
            EventTriggerListener.Get(mHistoryPageItemArray[index].gameObject).onClick -= ChooseOnClick;
        }
    }

    private void ChooseOnClick(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // The row index comes from the GameObject name, and int.Parse throws if the name is not a
        // number.
        int iClickIndex = int.Parse(go.name);

        // Clearing every highlight before setting the clicked one leaves exactly one row marked.
        for (int index = 0; index < mHistoryPageItemArray.Length; index++)
        {
            mHistoryPageItemArray[index].SetNoChoose();
        }

        mHistoryPageItemArray[iClickIndex].SetIsChoose();

        SetChooseInfo(iClickIndex);
    }

    private void OnDestroy()
    {
        // The handler is unregistered only when a notifier instance exists.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEvent(HistoryMsgEvent, HanldeQueryHistoryEvent);
        }
        mBackButton = null;

        mPublicPokerArray = null;

        mRoomInfoIDText = null;

        mRoomInfoValueText = null;

        mGame4PlayerAray = null;

        mHistoryPageItemArray = null;

        mLeftRoot = null;

        mRightRoot = null;

        mJackpotValue = null;
    }

    /// <summary>
    /// Chair 0 gives 0; any other chair gives iMaxPlayer minus the chair, so 6 and 2 give 4.
    /// playArray starts its rotation at this logical seat, which puts the viewer's own chair on
    /// logical seat 0.
    /// </summary>
    private int GetIframes(int iSeriverGetPlayer, int iMaxPlayer)
    {
        if (iSeriverGetPlayer == 0)
        {
            return 0;
        }
        else
        {
            return iMaxPlayer - iSeriverGetPlayer;
        }
    }


    /// <summary>
    /// Follows the same steps as open: hide both panes, re-register the handler, show the waiting
    /// UI and send the query.
    /// </summary>
    public void OpenHistoryPageNoOn()
    {
        Debug.Log("openhistoryIn:" + Time.realtimeSinceStartup);
        //先注册，然后再发协议
        mLeftRoot.SetActive(false);
        mRightRoot.SetActive(false);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(HistoryMsgEvent, HanldeQueryHistoryEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(HistoryMsgEvent, HanldeQueryHistoryEvent);

        UIManager.OpenUI(UIManager.WaitingUI, false);


        //查询历史结果
        ClientProto.CS_CMD_QUERY_GAMEHISTORY query = new ClientProto.CS_CMD_QUERY_GAMEHISTORY()
        {
            cmd = QueryGameHistoryCmd,
            gameid = "4"

        };

        string queryStr = JsonUtility.ToJson(query);

        __GameNetManager.SendMsg(queryStr, false);
    }


}
