/*
 * Shows a jackpot win list for two games. Each game has four tabs, one per jackpot type, and a
 * fixed set of rows filled from a server response. Awake wires the buttons and the response event,
 * labels the tabs and marks Texas as chosen. onShowSecondMenu hides the rows, shows the wait
 * circle and queries with "4". The Texas and Domino buttons set mENCurGame and query with "4" or
 * "5". The reply reaches HandleQueryJackpotWinList through GlobalEventNotify; it stores mShowData,
 * relabels the tabs for mENCurGame and fills the first tab.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIJackpotPage : MonoBehaviour
{
    [SerializeField]
    private Button mBackButton;

    [SerializeField]
    private GameObject mWaitCircle;

    [SerializeField]
    private Transform[] mTapBar;

    [SerializeField]
    private Transform[] mContent;

    [SerializeField]
    private Button mTexasItemButton;
    [SerializeField]
    private Button mDuominoButton;

    private Color mBarTextChooseColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    /// <summary>
    /// Unselected tab text colour, about (0.373, 0.557, 0.871, 1) from 95/255, 142/255 and 222/255.
    /// </summary>
    private Color mBarTextNotChooseColor = new Color(95 / 255.0f, 142 / 255.0f, 222 / 255.0f, 1.0f);

    /// <summary>
    /// Stays DEFAULT (0) until a game button is clicked; initWinTypeStrList labels DEFAULT the same
    /// as TEXAS.
    /// </summary>
    private CurGame mENCurGame;

    /// <summary>
    /// Four tab labels: entry i titles tab i, and OnSelectBar also writes it into each row's prize
    /// column.
    /// </summary>
    private string[] mWinTypeStrs;
    /// <summary>
    /// Latest response; null means no data yet, and then OnSelectBar only repaints the tabs when
    /// forced.
    /// </summary>
    ClientProto.SC_CMD_QUERY_JACKPOT_WINLIST mShowData;

    /// <summary>
    /// Paired with the removal in OnDisable, so enabling the page again does not add a second back
    /// listener.
    /// </summary>
    void OnEnable()
    {
        mBackButton.onClick.AddListener(OnBackButtonClicked);
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackButtonClicked);
    }

    void Awake()
    {
        mTexasItemButton.gameObject.transform.Find("Value").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_TITLE);
        mDuominoButton.gameObject.transform.Find("Value").GetComponent<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_TITLE);

        // Registered once in Awake and removed in OnDestroy, so replies are handled even while the
        // page is disabled.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.QueryJackpotWinListResp, HandleQueryJackpotWinList);

        // Assumes mTapBar has at least four entries; fewer would throw here.
        mTapBar[0].GetComponent<Button>().onClick.AddListener(OnTap1Clicked);
        mTapBar[1].GetComponent<Button>().onClick.AddListener(OnTap2Clicked);
        mTapBar[2].GetComponent<Button>().onClick.AddListener(OnTap3Clicked);
        mTapBar[3].GetComponent<Button>().onClick.AddListener(OnTap4Clicked);

        mTexasItemButton.onClick.AddListener(OnTexasItemButtonClicked);
        mDuominoButton.onClick.AddListener(OnDuominoButtonClicked);

        // Must precede initRankingList, which reads mWinTypeStrs.
        initWinTypeStrList();
        initRankingList();
        SelectButton(mTexasItemButton.gameObject);
    }

    void initRankingList()
    {
        // mWinTypeStrs has four entries, so more than four tabs would throw when i reaches 4.
        for (int i = 0; i < mTapBar.Length; i++)
        {
            mTapBar[i].Find("Text").GetComponent<Text>().text = mWinTypeStrs[i];
        }
    }

    void OnTap1Clicked()
    {
        OnSelectBar(0);
    }

    void OnTap2Clicked()
    {
        OnSelectBar(1);
    }

    void OnTap3Clicked()
    {
        OnSelectBar(2);
    }

    void OnTap4Clicked()
    {
        OnSelectBar(3);
    }

    /// <summary>
    /// Highlights tab idx, then fills the rows from the group whose jackPotType is idx + 1, newest
    /// entry first.
    /// </summary>
    void OnSelectBar(int idx, bool forceSelect = false)
    {
        Debug.LogError("SelectBar：" + idx + ":" + mShowData);
        // A tab click before any data arrives is ignored, leaving the current highlight in place.
        if (!forceSelect && mShowData == null)
        {
            return;
        }

        for (int i = 0; i < mTapBar.Length; i++)
        {
            Transform trans = mTapBar[i];
            if (i == idx)
            {
                trans.Find("Image").gameObject.SetActive(true);
                trans.Find("Text").GetComponent<Text>().color = mBarTextChooseColor;
            }
            else
            {
                trans.Find("Image").gameObject.SetActive(false);
                trans.Find("Text").GetComponent<Text>().color = mBarTextNotChooseColor;
            }
        }

        if (mShowData != null)
        {
            int listCount = 0;
            ClientProto.JackPotGroup jp = null;
            if (mShowData.body != null && mShowData.body.jackpotGroupList != null)
            {
                for (int i = 0; i < mShowData.body.jackpotGroupList.Length; ++i)
                {
                    // If several groups share a type, the last match in the array is used.
                    if (mShowData.body.jackpotGroupList[i].jackPotType == idx + 1)
                    {
                        jp = mShowData.body.jackpotGroupList[i];
                        listCount = mShowData.body.jackpotGroupList[i].itemList == null ? 0 : mShowData.body.jackpotGroupList[i].itemList.Length;
                    }
                }
            }
            int index = 0;
            string winName = mWinTypeStrs[idx];
            if (jp != null)
            {
                // itemList is read as a ring buffer where nextSaveIndex is the slot after the
                // newest entry. With 5 items and nextSaveIndex 2, rows read slots 1, 0, 4, 3, 2;
                // with nextSaveIndex 0 the start wraps to slot 4.
                index = jp.nextSaveIndex - 1;
                if (index < 0)
                {
                    index = listCount - 1;
                }
            }

            for (int i = 0; i < mContent.Length; i++)
            {
                // Rows past the item count are hidden: 3 items and 5 rows show rows 0 to 2 and
                // hide rows 3 and 4.
                if (listCount > i)
                {
                    ClientProto.JackPotItem tmp = jp.itemList[index];
                    mContent[i].Find("date").GetComponent<Text>().text = tmp.date;
                    mContent[i].Find("name").GetComponent<Text>().text = tmp.name;
                    mContent[i].Find("prize").GetComponent<Text>().text = winName;
                    mContent[i].Find("win").GetComponent<Text>().text = tmp.win.ToString();
                    mContent[i].Find("roomId").GetComponent<Text>().text = tmp.roomId.ToString();
                    mContent[i].gameObject.SetActive(true);
                    index--;
                    // Wraps back to the last slot after slot 0, keeping the walk inside the array.
                    if (index < 0)
                    {
                        index = listCount - 1;
                    }
                }
                else
                {
                    mContent[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// value must be a SC_CMD_QUERY_JACKPOT_WINLIST, or the cast throws.
    /// </summary>
    public void HandleQueryJackpotWinList(int type, object value)
    {
        Debug.LogError("HandleQueryJackpotWinList");
        mShowData = (ClientProto.SC_CMD_QUERY_JACKPOT_WINLIST)value;

        mWaitCircle.gameObject.SetActive(false);
        // Labels are rebuilt because mENCurGame may have changed since the last reply.
        initWinTypeStrList();
        initRankingList();
        // Each reply resets the view to the first tab, whatever tab was open before.
        OnSelectBar(0);
    }

    void OnBackButtonClicked()
    {
        Debug.Log("关闭 Jackpot");
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.JackpotUI);
    }

    void OnDestroy()
    {
        mBackButton = null;
        // Without this, the event singleton would keep calling into a destroyed page.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.QueryJackpotWinListResp, HandleQueryJackpotWinList);
    }

    /// <summary>
    /// Allocates a new array on each call, so earlier label arrays are not changed.
    /// </summary>
    void initWinTypeStrList()
    {
        mWinTypeStrs = new string[4];

        switch (mENCurGame)
        {
            case CurGame.TEXAS:
                mWinTypeStrs[0] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_CARDTYPE_ROYAL_FLUSH);
                mWinTypeStrs[1] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_CARDTYPE_STRAIGHT_FLUSH);
                mWinTypeStrs[2] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_CARDTYPE_4KIND);
                mWinTypeStrs[3] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_CARDTYPE_FULL_HOUSE);
                break;
            case CurGame.DOMINO:
                mWinTypeStrs[0] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_WIN_TYPE_SIX_GOD);
                mWinTypeStrs[1] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
                mWinTypeStrs[2] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_WIN_TYPE_BIG_SERIES);
                mWinTypeStrs[3] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
                break;

            default:
                mWinTypeStrs[0] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_CARDTYPE_ROYAL_FLUSH);
                mWinTypeStrs[1] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_CARDTYPE_STRAIGHT_FLUSH);
                mWinTypeStrs[2] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_CARDTYPE_4KIND);
                mWinTypeStrs[3] = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_CARDTYPE_FULL_HOUSE);
                break;
        }
        
    }

    /// <summary>
    /// Clears the view before querying, so old rows are hidden until the new reply arrives.
    /// </summary>
    public void onShowSecondMenu()
    {
        initUI();
        LMMonoSingleton<LobbyManager>.GetInstance().QueryJackpotWinList("4");
    }

    void initUI()
    {
        Debug.LogError("initUI");
        mShowData = null;
        // Forced because mShowData was just cleared; it highlights tab 0 and skips the row
        // filling.
        OnSelectBar(0, true);
        for (int i = 0; i < mContent.Length; ++i)
        {
            mContent[i].gameObject.SetActive(false);
        }
        mWaitCircle.gameObject.SetActive(true);
    }

    private void SelectTexas(GameObject go)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        SelectButton(go);
        mWaitCircle.gameObject.SetActive(true);
        // Set before the query so the reply handler labels the tabs for this game.
        mENCurGame = CurGame.TEXAS;
        LMMonoSingleton<LobbyManager>.GetInstance().QueryJackpotWinList("4");
    }

    private void SelectDomino(GameObject go)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        SelectButton(go);
        mWaitCircle.gameObject.SetActive(true);
        mENCurGame = CurGame.DOMINO;
        LMMonoSingleton<LobbyManager>.GetInstance().QueryJackpotWinList("5");
    }

    /// <summary>
    /// Any object other than the Texas button marks Domino as chosen.
    /// </summary>
    private void SelectButton(GameObject go)
    {
        if (go == mTexasItemButton.gameObject)
        {
            mTexasItemButton.transform.Find("Mark").gameObject.SetActive(true);
            mDuominoButton.transform.Find("Mark").gameObject.SetActive(false);
        }
        else
        {
            mTexasItemButton.transform.Find("Mark").gameObject.SetActive(false);
            mDuominoButton.transform.Find("Mark").gameObject.SetActive(true);
        }
    }

    void OnTexasItemButtonClicked()
    {
        SelectTexas(mTexasItemButton.gameObject);
    }

    void OnDuominoButtonClicked()
    {
        SelectDomino(mDuominoButton.gameObject);
    }

    /// <summary>
    /// DEFAULT is the zero value the field starts with, and it is labelled like TEXAS.
    /// </summary>
    private enum CurGame
    {
        DEFAULT = 0,
        TEXAS = 1,
        DOMINO = 2,
    }
}
