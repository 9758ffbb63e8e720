/*
 * Fills one room tile of a room list: a zero-padded room number, up to four seat slots each with a
 * head sprite and a name, a full or not-full marker, the blind amount and a fast-table marker.
 * OnInitMyself and OnUpdateInfo store the game id, room id and RoomInfo and redraw everything,
 * while UpdateItemInfo and UpdateMyPage redraw only the seats and the full marker. A click plays
 * the button sound and passes the stored game id and room id to LobbyManager.RequestRoom. Until
 * one of the two storing methods runs, both ids are empty strings and a click sends those. The
 * click listener is added in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBig2RoomPageItem : MonoBehaviour
{
    [SerializeField] private Button mRoomPageItemButton;
    [SerializeField] private Text mIndexText;
    /// <summary>
    /// Read by seat index 0 to 3, so it needs at least four entries, each with children at
    /// "People", "People/Text" and "People/Image".
    /// </summary>
    [SerializeField] private Transform[] mTableMemberCount; //用于存储桌子上的人数
    [SerializeField] private Sprite[] mTableMemberImg; //用于存储不同的头像
    /// <summary>
    /// Index 0 is shown when memberCount is exactly 4 and index 1 otherwise, so two entries are
    /// needed.
    /// </summary>
    [SerializeField] private Sprite[] mTableFullImg; //用于存储是否坐满的图片
    [SerializeField] private Text mBlindText; //用于存储底注
    [SerializeField] private GameObject mFastImg; //用于存储是否是快速
    [SerializeField] private GameObject mTableMemberFull; //用于存储是否满人

    private string mGameID = string.Empty;
    private string mRoomID = string.Empty;
    private RoomType mRoomtype; // the room's table kind (RoomInfo.roomType)

    /// <summary>
    /// Holds the RoomInfo last given to OnInitMyself or OnUpdateInfo; UpdateItemInfo and
    /// UpdateMyPage leave it unchanged.
    /// </summary>
    public UIBig2RoomPage.RoomInfo mFixRoomInfo;

    /// <summary>
    /// Stores the identifiers first because the click handler reads mGameID and mRoomID later, then
    /// redraws every part of the tile.
    /// </summary>
    public void OnInitMyself(string GameId, UIBig2RoomPage.RoomInfo rInfo)
    {
        mFixRoomInfo = rInfo;
        mGameID = GameId;
        mRoomID = rInfo.roomId.ToString();
        mRoomtype = (RoomType)rInfo.roomType;
        // The room number is parsed back to an int so it can be padded to three digits: 7 becomes
        // "007", 42 becomes "042", and 123 or more stays as it is.
        int roomIndex = int.Parse(mRoomID);
        string indexText = string.Empty;
        if (roomIndex < 10)
        {
            indexText = "00" + roomIndex.ToString();
        }
        else if (roomIndex >= 10 && roomIndex < 100)
        {
            indexText = "0" + roomIndex.ToString();
        }
        else
        {
            indexText = roomIndex.ToString();
        }
        mIndexText.text = indexText;
        // Each of the four slots is hidden first, then shown only when seatman[i] is zero or more,
        // so a negative entry leaves that seat blank; seatman and seatmanName need at least four
        // entries.
        for (int i = 0; i < 4; i++)
        {
            mTableMemberCount[i].gameObject.SetActive(false);
            if (rInfo.seatman[i] >= 0)
            {
                mTableMemberCount[i].gameObject.SetActive(true);
                // The head sprite is chosen by the seatman value itself through
                // UIUtility.GetHeadSprite.
                mTableMemberCount[i].transform.Find("People").GetComponent<Image>().sprite
                    = UIUtility.GetHeadSprite(rInfo.seatman[i]);
                mTableMemberCount[i].transform.Find("People/Text")
                    .GetComponent<Text>().text = rInfo.seatmanName[i];
                float textWidth = mTableMemberCount[i].transform.Find("People/Text")
                    .GetComponent<Text>().preferredWidth;
                float textHeight = mTableMemberCount[i].transform.Find("People/Text")
                    .GetComponent<Text>().preferredHeight;
                // The name backdrop gets the text's preferred width plus 10 and keeps its own
                // height, so a name measuring 86 px gets a backdrop 96 px wide.
                mTableMemberCount[i].transform.Find("People/Image")
                    .GetComponent<RectTransform>().sizeDelta = new Vector2(textWidth + 10f,
                    mTableMemberCount[i].transform.Find("People/Image")
                    .GetComponent<RectTransform>().sizeDelta.y);
            }
        }
        // Only a count of exactly 4 picks the full sprite; any other count, including one above 4,
        // picks index 1.
        if (rInfo.memberCount == 4)
        {
            mTableMemberFull.GetComponent<Image>().sprite = mTableFullImg[0];
        }
        else
        {
            mTableMemberFull.GetComponent<Image>().sprite = mTableFullImg[1];
        }
        // The fast marker is active exactly when isFast is true.
        mBlindText.text = NumberFormat.CoinFormat(rInfo.leftBlind);
        mFastImg.gameObject.SetActive(rInfo.isFast);
    }

    /// <summary>
    /// Runs the same steps as OnInitMyself, so it also replaces the ids a later click will use.
    /// </summary>
    public void OnUpdateInfo(string GameId, UIBig2RoomPage.RoomInfo rInfo)
    {
        mFixRoomInfo = rInfo;
        mGameID = GameId;
        mRoomID = rInfo.roomId.ToString();
        mRoomtype = (RoomType)rInfo.roomType;
        int roomIndex = int.Parse(mRoomID);
        string indexText = string.Empty;
        if (roomIndex < 10)
        {
            indexText = "00" + roomIndex.ToString();
        }
        else if (roomIndex >= 10 && roomIndex < 100)
        {
            indexText = "0" + roomIndex.ToString();
        }
        else
        {
            indexText = roomIndex.ToString();
        }
        mIndexText.text = indexText;
        for (int i = 0; i < 4; i++)
        {
            mTableMemberCount[i].gameObject.SetActive(false);
            if (rInfo.seatman[i] >= 0)
            {
                mTableMemberCount[i].gameObject.SetActive(true);
                mTableMemberCount[i].transform.Find("People").GetComponent<Image>().sprite
                    = UIUtility.GetHeadSprite(rInfo.seatman[i]);
                mTableMemberCount[i].transform.Find("People/Text")
                    .GetComponent<Text>().text = rInfo.seatmanName[i];
                float textWidth = mTableMemberCount[i].transform.Find("People/Text")
                    .GetComponent<Text>().preferredWidth;
                float textHeight = mTableMemberCount[i].transform.Find("People/Text")
                    .GetComponent<Text>().preferredHeight;
                mTableMemberCount[i].transform.Find("People/Image")
                    .GetComponent<RectTransform>().sizeDelta = new Vector2(textWidth + 10f,
                    mTableMemberCount[i].transform.Find("People/Image")
                    .GetComponent<RectTransform>().sizeDelta.y);
            }
        }
        if (rInfo.memberCount == 4)
        {
            mTableMemberFull.GetComponent<Image>().sprite = mTableFullImg[0];
        }
        else
        {
            mTableMemberFull.GetComponent<Image>().sprite = mTableFullImg[1];
        }
        mBlindText.text = NumberFormat.CoinFormat(rInfo.leftBlind);
        mFastImg.gameObject.SetActive(rInfo.isFast);
    }

    /// <summary>
    /// Redraws only the seat slots and the full marker; the room number, blind text, fast marker,
    /// stored ids and mFixRoomInfo keep their earlier values.
    /// </summary>
    public void UpdateItemInfo(UIBig2RoomPage.RoomInfo rInfo)
    {
        for (int i = 0; i < 4; i++)
        {
            mTableMemberCount[i].gameObject.SetActive(false);
            if (rInfo.seatman[i] >= 0)
            {
                mTableMemberCount[i].gameObject.SetActive(true);
                mTableMemberCount[i].transform.Find("People").GetComponent<Image>().sprite
                    = UIUtility.GetHeadSprite(rInfo.seatman[i]);
                mTableMemberCount[i].transform.Find("People/Text")
                    .GetComponent<Text>().text = rInfo.seatmanName[i];
                float textWidth = mTableMemberCount[i].transform.Find("People/Text")
                    .GetComponent<Text>().preferredWidth;
                mTableMemberCount[i].transform.Find("People/Image")
                    .GetComponent<RectTransform>().sizeDelta = new Vector2(textWidth + 10f,
                    mTableMemberCount[i].transform.Find("People/Image")
                    .GetComponent<RectTransform>().sizeDelta.y);
            }
        }
        if (rInfo.memberCount == 4)
        {
            mTableMemberFull.GetComponent<Image>().sprite = mTableFullImg[0];
        }
        else
        {
            mTableMemberFull.GetComponent<Image>().sprite = mTableFullImg[1];
        }
    }

    /// <summary>
    /// UnityEvent keeps every listener that is added, so calling this while the item is enabled
    /// makes one click run the handler twice.
    /// </summary>
    void AddBtnEvent()
    {
        mRoomPageItemButton.onClick.AddListener(HandleClickRoomPageItem);
    }

    /// <summary>
    /// Paired with OnDisable, so the handler is registered once for each period the item is
    /// enabled.
    /// </summary>
    private void OnEnable()
    {
        mRoomPageItemButton.onClick.AddListener(HandleClickRoomPageItem);
    }

    /// <summary>
    /// Drops the references to the button and the two texts when the object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        mRoomPageItemButton = null;
        mIndexText = null;
        mBlindText = null;
    }

    private void OnDisable()
    {
        mRoomPageItemButton.onClick.RemoveListener(HandleClickRoomPageItem);
    }

    // Use this for initialization
    void Start()
    {
    }

    void RemoveAllListener()
    {

    }

    /// <summary>
    /// Performs the same partial redraw as UpdateItemInfo.
    /// </summary>
    public void UpdateMyPage(UIBig2RoomPage.RoomInfo rInfo)
    {
        for (int i = 0; i < 4; i++)
        {
            mTableMemberCount[i].gameObject.SetActive(false);
            if (rInfo.seatman[i] >= 0)
            {
                mTableMemberCount[i].gameObject.SetActive(true);
                mTableMemberCount[i].transform.Find("People").GetComponent<Image>().sprite
                    = UIUtility.GetHeadSprite(rInfo.seatman[i]);
                mTableMemberCount[i].transform.Find("People/Text")
                    .GetComponent<Text>().text = rInfo.seatmanName[i];
                float textWidth = mTableMemberCount[i].transform.Find("People/Text")
                    .GetComponent<Text>().preferredWidth;
                mTableMemberCount[i].transform.Find("People/Image")
                    .GetComponent<RectTransform>().sizeDelta = new Vector2(textWidth + 10f,
                    mTableMemberCount[i].transform.Find("People/Image")
                    .GetComponent<RectTransform>().sizeDelta.y);
            }
        }
        if (rInfo.memberCount == 4)
        {
            mTableMemberFull.GetComponent<Image>().sprite = mTableFullImg[0];
        }
        else
        {
            mTableMemberFull.GetComponent<Image>().sprite = mTableFullImg[1];
        }
    }

    void AddListener()
    {
        mRoomPageItemButton.onClick.AddListener(HandleClickRoomPageItem);
    }

    /// <summary>
    /// The third argument, -1L, is passed to RequestRoom unchanged.
    /// </summary>
    private void HandleClickRoomPageItem()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        LobbyManager.GetInstance().RequestRoom(mGameID, mRoomID, -1L);
    }

    /// <summary>
    /// OnDisable reads mRoomPageItemButton, so running this before the object is disabled makes
    /// that later call throw.
    /// </summary>
    void ClearUI()
    {
        mRoomPageItemButton = null;
        mIndexText = null;
        mBlindText = null;
    }

    /// <summary>
    /// Plays the click sound and requests the room exactly as a tile click does.
    /// </summary>
    void Game14BigtwoRoom_LanguageChange()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        LobbyManager.GetInstance().RequestRoom(mGameID, mRoomID, -1L);
    }
}
