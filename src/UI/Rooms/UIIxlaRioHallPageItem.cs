/*
 * Shows one room in the IxlaRio hall room list. Fix_Refresh or SetRoomInfo store a FixRoomInfo
 * with its game and room IDs, then fill in the room number, player count, blind, buy-in range and
 * fast-mode marker. IxlaRioRefreshView and RefreshMemberCount later redraw only the player count
 * from the stored info. OnEnable adds the button's click listener and OnDisable removes it. A
 * click plays the button sound and asks LobbyManager for this room using the stored game and room
 * IDs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奇幻秘境百搭游戏大厅 房间列表 项
/// </summary>
public class UIIxlaRioHallPageItem : MonoBehaviour
{
    [SerializeField]
    private Button mRoomPageItemButton;
    [SerializeField]
    private Text mIndexText;//编号
    [SerializeField]
    private Text mTableMemberCountText;//人数
    [SerializeField]
    private Text mBlindText;//盲注
    [SerializeField]
    private Text mMinMaxText;//最少最大买入
    [SerializeField]
    private GameObject mFastImg;//急速图
    public UIIxlaRioHallPage.FixRoomInfo mFixRoomInfo;//房间信息
    private string mGameID = string.Empty;//游戏ID
    private string mRoomID = string.Empty;//房间ID
    private RoomType mRoomtype = RoomType.enRoomType_Smallest;//房型

    /// <summary>
    /// 刷新房间状态
    /// </summary>
    public void IxlaRioRefreshView()
    {
        mTableMemberCountText.text = string.Format("{0}/{1}", mFixRoomInfo.CurNum, mFixRoomInfo.ConfigNum);
    }

    public void Fix_Refresh(string gameID, UIIxlaRioHallPage.FixRoomInfo mOut)
    {
        mFixRoomInfo = mOut;
        mGameID = gameID;
        mRoomID = mOut.roomId;
        mRoomtype = (RoomType)mOut.RoomType;

        // The info and IDs are stored before this parse, and int.Parse throws on a null,
        // non-numeric or out-of-range roomId, which leaves every label unchanged. A parsed number
        // is padded to three digits: 7 becomes "007", 42 becomes "042" and 123 stays "123".
        int iOut = int.Parse(mRoomID);
        string strOut = string.Empty;

        if (iOut < 10)
        {
            strOut = "00" + iOut.ToString();
        }
        else if (iOut >= 10 && iOut < 100)
        {
            strOut = "0" + iOut.ToString();
        }
        else
        {
            strOut = iOut.ToString();
        }

        mIndexText.text = strOut;

        mTableMemberCountText.text = string.Format("{0}/{1}", mOut.CurNum, mOut.ConfigNum);
        mBlindText.text = IxlaRioUtils.IxlaRioFormatMoney2(mOut.BlindAmount, 1);
        long minCoin = mOut.minCoin;
        long maxCoin = mOut.MaxCoin;
        mMinMaxText.text = IxlaRioUtils.IxlaRioFormatMoney2(minCoin, 1) + "/" + IxlaRioUtils.IxlaRioFormatMoney2(maxCoin, 1);
        if (mOut.FastBetMode)
        {
            mFastImg.gameObject.SetActive(true);
        }
        else
        {
            mFastImg.gameObject.SetActive(false);
        }
    }
    void OnDestroy()
    {
        mRoomPageItemButton = null;

        mIndexText = null;
        mTableMemberCountText = null;
        mBlindText = null;
        mMinMaxText = null;
    }
    private void OnDoubleClick()
    {
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        LobbyManager.GetInstance().RequestRoom(mGameID, mRoomID, -1);
    }
    /// <summary>
    /// Does the same work as Fix_Refresh but builds the player count with string.Concat instead of
    /// string.Format. Both produce text such as "3/6".
    /// </summary>
    public void SetRoomInfo(string gameID, UIIxlaRioHallPage.FixRoomInfo mOut)
    {
        mFixRoomInfo = mOut;
        mGameID = gameID;
        mRoomID = mOut.roomId;
        mRoomtype = (RoomType)mOut.RoomType;

        int iOut = int.Parse(mRoomID);
        string strOut = string.Empty;

        if (iOut < 10)
        {
            strOut = "00" + iOut.ToString();
        }
        else if (iOut >= 10 && iOut < 100)
        {
            strOut = "0" + iOut.ToString();
        }
        else
        {
            strOut = iOut.ToString();
        }

        mIndexText.text = strOut;

        mTableMemberCountText.text = string.Concat(mOut.CurNum, "/", mOut.ConfigNum);
        mBlindText.text = IxlaRioUtils.IxlaRioFormatMoney2(mOut.BlindAmount, 1);
        long minCoin = mOut.minCoin;
        long maxCoin = mOut.MaxCoin;
        mMinMaxText.text = IxlaRioUtils.IxlaRioFormatMoney2(minCoin, 1) + "/" + IxlaRioUtils.IxlaRioFormatMoney2(maxCoin, 1);
        if (mOut.FastBetMode)
        {
            mFastImg.gameObject.SetActive(true);
        }
        else
        {
            mFastImg.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The listener is added here and removed in OnDisable, so only one registration exists while
    /// the item is enabled. Disabling and re-enabling the item therefore does not make one click
    /// call RequestRoom twice.
    /// </summary>
    void OnEnable()
    {
        mRoomPageItemButton.onClick.AddListener(OnDoubleClick);
    }

    void Start()
    {

    }
    private void OnDisable()
    {
        mRoomPageItemButton.onClick.RemoveListener(OnDoubleClick);
    }

    /// <summary>
    /// Gives the same result as IxlaRioRefreshView. Both read mFixRoomInfo as last stored, so a new
    /// count appears only after Fix_Refresh, SetRoomInfo or a direct write to the public field has
    /// updated it.
    /// </summary>
    public void RefreshMemberCount()
    {
        mTableMemberCountText.text = string.Concat(mFixRoomInfo.CurNum, "/", mFixRoomInfo.ConfigNum);
    }
}
