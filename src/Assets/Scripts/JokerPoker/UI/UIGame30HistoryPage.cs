/*
 * Shows one room's hand history for game "30". ShowHistory sends a JSON query and subscribes
 * OnServerMessageUpdate, which fills mHistoryList from the reply, sorts it newest first and labels
 * up to ten left buttons. Clicking a button calls SelectIndex, which passes the entry to
 * UpdateCardPanel together with the field lastIndex, so the previous button can be un-highlighted.
 * Button listeners are added in OnEnable and removed in OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using JokerPokerProto;

public class UIGame30HistoryPage : MonoBehaviour {

    [SerializeField]
    Button mCloseButton;

    [SerializeField]
    Button[] mLeftButtonArray;

    [SerializeField]
    Image[] mCardImage;

    [SerializeField]
    Sprite[] mCardAll;

    [SerializeField]
    Text mPlayerNameText, mTypeText, mBetText, mScoreText, mDateText, mHistoryIdText, mPeriodeText;
    [SerializeField] GameObject playInfo;
    [SerializeField] GameObject playCard;

    /// <summary>
    /// Indexed by hand type minus 6, so types 6 to 12 map to these seven labels; for example type 9
    /// gives "STR".
    /// </summary>
    string[] cardType = new string[] { "FUL", "FUL", "4K", "STR", "5K", "ROYAL", "H ROYAL" };

    private List<HistoryInfo> mHistoryList;

    /// <summary>
    /// Index of the currently highlighted left button. UpdateCardPanel sets it, and SelectIndex
    /// reads it.
    /// </summary>
    private int lastIndex;

    public  struct HistoryInfo
    {
        public string playerName;
        public int type;
        public long bet;
        public long score;
        public string date;
        public int periode;
        public int[] Card;
        public int[] WinCard;
        /// <summary>
        /// Seconds since the Unix epoch. It is used both for the newest-first sort and to build
        /// date.
        /// </summary>
        public int timeStamp; //用于时间排序
    }

    /// <summary>
    /// Rescales Root every frame: to 1.2 when the screen is wider than tall, otherwise to 2.
    /// </summary>
    void Update()
    {
        if (Screen.width > Screen.height)
        {
            this.transform.Find("Root").GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1f);
        }
        else
        {
            this.transform.Find("Root").GetComponent<RectTransform>().localScale = new Vector3(2f, 2f, 1f);
        }

    }


    void OnEnable()
    {
        mCloseButton.onClick.AddListener(OnClickCloseButton);

        for (int i = 0; i < mLeftButtonArray.Length; i++)
        {
            // Copying i into a local gives each closure its own index; capturing i directly would
            // give every button the loop's final value.
            int index = i;
            mLeftButtonArray[index].onClick.AddListener(() =>
            {
                SelectIndex(index);
            });
        }
    }

    private void OnDestroy()
    {
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.JokerRoomHistory, OnServerMessageUpdate);
    }
    /// <summary>
    /// 数据监听
    /// </summary>
    private void OnServerMessageUpdate(int id, object obj)
    {
        UIManager.CloseUI(UIManager.WaitingUI);
        SC_SUBS_QUERY_ROOM_HISTROY_DETAIL historyList = (SC_SUBS_QUERY_ROOM_HISTROY_DETAIL)obj;

        // The list is replaced before the null check, so an empty reply still clears the previous
        // history.
        mHistoryList = new List<HistoryInfo>();

        if (historyList == null)
        {
            Debug.LogError("empty history");
            return;
        }

        int roomID = 0;

        if (historyList.histroyList.Length > 0)
        {
            playInfo.SetActive(true);
            playCard.SetActive(true);
        }

        mHistoryIdText.text = "Room" + historyList.roomId.ToString() + " History";

        Debug.Log("当前我的历史记录为" + historyList.histroyList.Length);

        // Only the first ten buttons are activated, because the loop below labels at most ten.
        SetBtnNumber(historyList.histroyList.Length > 10 ? 10 : historyList.histroyList.Length);

        for (int i = 0; i < historyList.histroyList.Length; i++)
        {
            var his = historyList.histroyList[i];
            roomID = his.roomId;
            HistoryInfo info = new HistoryInfo();

            info.type = his.cardType;
            info.playerName = his.nickName;
            info.bet = his.Bet;
            info.score = his.score;
            info.Card = his.cardList;
            info.WinCard = his.WinCardList;
            info.periode = his.periode;
            info.timeStamp = his.timeStamp;
            // Adds the epoch seconds to 1970-01-01 and then adds 7 hours. For example, timeStamp 0
            // gives "01-01-1970    07:00".
            info.date = new System.DateTime(1970, 1, 1).AddSeconds(his.timeStamp).AddHours(7).ToString("dd-MM-yyyy    HH:mm");
            mHistoryList.Add(info);
            Debug.Log("当前按钮的类型为" + cardType[his.cardType - 6]);
        }

        // Larger timestamps sort first, so index 0 is the newest record and matches the top
        // button.
        mHistoryList.Sort(
                (HistoryInfo a, HistoryInfo b) =>
                {
                    if (a.timeStamp > b.timeStamp)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            );
        if (mHistoryList.Count > 0)
        {
            for (int i = 0; i < (mHistoryList.Count > 10 ? 10 : mHistoryList.Count); i++)
            {
                mLeftButtonArray[i].transform.Find("Text").GetComponent<Text>().text = cardType[mHistoryList[i].type - 6];
            }
            //刷新右侧历史记录
            UpdateCardPanel(mHistoryList[0], 0, 0);
        }
    }

    /// <summary>
    /// Shows the waiting UI, which OnServerMessageUpdate closes. The room query is serialized to
    /// JSON and wrapped in a game message whose data field is itself a JSON string.
    /// </summary>
    public void ShowHistory(int roomId)
    {
        UIManager.OpenUI(UIManager.WaitingUI, false);
        CS_CMD_GAME_MESSAGE msg = new CS_CMD_GAME_MESSAGE() { cmd = (int)CmdType.CMD_GAME_MESSAGE };
        msg.gameid = "30";
        msg.subcmd = (int)JokerPokerHandle.MessageType.CS_SubQueryRoomHistroyDetail;
        msg.data = JsonUtility.ToJson(new CS_SUBS_QUERY_ROOM_HISTROY_DETAIL { roomId = roomId });
        var mes = JsonUtility.ToJson(msg);
        __GameNetManager.SendMsg(mes, false);

        GlobalEventNotify.GetInstance().RemoveEvent(EventType.JokerRoomHistory, OnServerMessageUpdate);
        GlobalEventNotify.GetInstance().AddEvent(EventType.JokerRoomHistory, OnServerMessageUpdate);
    }

    void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(OnClickCloseButton);

        for (int i = 0; i < mLeftButtonArray.Length; i++)
        {
            mLeftButtonArray[i].onClick.RemoveAllListeners();
        }
    }

    /// <summary>
    /// 按下close按钮
    /// </summary>
    void OnClickCloseButton()
    {
        Debug.Log("退出页面");
        UIManager.CloseUI(UIManager.Game30HistoryUI);
    }

   

    /// <summary>
    /// 设置可显示的按钮个数
    /// </summary>
    private void SetBtnNumber(int a)
    {
        for (int i = 0; i < a; i++)
        {
            mLeftButtonArray[i].gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// 刷新右侧展示的信息
    /// </summary>
    private void UpdateCardPanel(HistoryInfo his, int a, int lastIndex)
    {
        Debug.Log(mLeftButtonArray[a].name + " 000000000000000000");
        //上一个按钮状态隐藏
        if (lastIndex != a)
        {
            mLeftButtonArray[lastIndex].transform.Find("button_on").gameObject.SetActive(false);
            mLeftButtonArray[lastIndex].transform.Find("Text").GetComponent<Text>().color = new Color(0, 0.8f, 1);
        }
        //显示刷新哪个按钮的状态
        mLeftButtonArray[a].transform.Find("button_on").gameObject.SetActive(true);
        mLeftButtonArray[a].transform.Find("Text").GetComponent<Text>().color = new Color(1, 1, 1);

        this.lastIndex = a;
        Debug.Log("his.Card.Length" + his.Card.Length);
        for (int i = 0; i < his.Card.Length; i++)
        {
            // Value 66 uses sprite 52, the slot after the 52 sprites reached by the formula below.
            if (his.Card[i] == 66)
            {
                Debug.Log("是大王");
                mCardImage[i].sprite = mCardAll[52];
            }
            else
            {
                // The card value divided by 16 selects a row of 13 sprites, and the value modulo
                // 16 minus 1 gives the position within it. For example, value 35 gives 2*13 + 3 -
                // 1 = 28.
                mCardImage[i].sprite =mCardAll[(his.Card[i] / 16 * 13 + his.Card[i] % 16 - 1)];
            }
            
            mCardImage[i].transform.Find("Shadow").gameObject.SetActive(true);
            mCardImage[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(mCardImage[i].GetComponent<RectTransform>().anchoredPosition.x, -10);
        }

        for (int c = 0; c < his.WinCard.Length; c++)
        {
            // Each winning card is compared with the first five dealt cards, and every match is
            // raised to y 0.
            for (int d = 0; d < 5; d++)
            {
                if (his.WinCard[c] == his.Card[d])
                {
                    mCardImage[d].transform.Find("Shadow").gameObject.SetActive(false);
                    mCardImage[d].GetComponent<RectTransform>().anchoredPosition = new Vector2(mCardImage[d].GetComponent<RectTransform>().anchoredPosition.x, 0);
                }
            }
        }

        mPlayerNameText.text = his.playerName;

        mTypeText.text = "Tipe: " + cardType[his.type - 6];

        mBetText.text = "Bet: " + NumberFormat.CoinFormat(his.bet);

        mScoreText.text = "Score: " + NumberFormat.CoinFormat(his.score);

        mDateText.text = "Date: " + his.date;
        mPeriodeText.text = "P: " + his.periode;

        // The period label is hidden when periode is 0.
        mPeriodeText.gameObject.SetActive(his.periode == 0 ? false : true);
    }

    /// <summary>
    /// Reads the history entry at the clicked index and passes the field lastIndex as the button to
    /// un-highlight.
    /// </summary>
    private void SelectIndex(int index)
    {
        HistoryInfo his = mHistoryList[index];
        UpdateCardPanel(his, index, lastIndex);
    }
}
