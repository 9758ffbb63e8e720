/*
 * Shows one room entry in a room list. InitItemData must run first: it stores the game id and the
 * room info record, then fills the texts with a zero-padded room number, the current and maximum
 * player counts, the formatted blinds and the min/max coin range, and it also shows or hides the
 * fast-play marker. Clicking the entry asks LobbyManager to request that room, passing -1 as the
 * third argument. SetTalbeMemberDelay redraws only the player count from the stored record, so it
 * picks up later changes made to that same object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Item 组件
/// </summary>
public class UIRoomPageItem : MonoBehaviour
{
    #region inspector
    [SerializeField]
    private Button mRoomPageItemButton;
    [SerializeField]
    private Text mIndexText;
    [SerializeField]
    private Text mTableMemberCountText;
    [SerializeField]
    private Text mBlindText;
    [SerializeField]
    private Text mMinMaxText;
    [SerializeField]
    private GameObject mFastImg;

    #endregion
    private string mGameID = String.Empty;
    private string mRoomID = String.Empty;
    private ROOM_TYPE mRoomtype = ROOM_TYPE.enRoomType_Smallest;
    public UIRoomPage.StRoomInfo mFixRoomInfo;

    public void SetTalbeMemberDelay()
    {
        // Skips the update if InitItemData has not stored a record yet.
        if (mFixRoomInfo != null)
        {
            // Shows marked and maximum players, e.g. 3 and 9 become "3/9".
            mTableMemberCountText.text = mFixRoomInfo.iMarkPlayers + "/" + mFixRoomInfo.iMaxPlayers;
        }
    }
    
    /// <summary>
    /// 点击按钮
    /// </summary>
    private void OnClickItemButton()
    {
        //发送请求，换桌
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // Uses the ids stored by InitItemData; before that call both are empty strings.
        LobbyManager.GetInstance().RequestRoom(mGameID, mRoomID, -1);
    }

    /// <summary>
    /// fixRoomInfo is dereferenced at once and must not be null, and roomId must parse as a decimal
    /// integer or Int32.Parse throws.
    /// </summary>
    public void InitItemData(string gameId, UIRoomPage.StRoomInfo fixRoomInfo)
    {
        mFixRoomInfo = fixRoomInfo;
        mGameID = gameId;
        mRoomID = fixRoomInfo.roomId;
        mRoomtype = (ROOM_TYPE)fixRoomInfo.iGradeType;
        
        //序列号
        int index = Int32.Parse(mRoomID);
        String indexString = String.Empty;
        
        //标识
        if (index < 10)
        {
            // The room number is padded to three digits: 7 becomes "007", 42 becomes "042", and
            // 123 stays "123".
            indexString = "00" + index.ToString();
        }
        else if (index >= 10 && index < 100)
        {
            indexString = "0" + index.ToString();
        }
        else
        {
            indexString = index.ToString();
        }
        mIndexText.text = indexString;

        //人数
        mTableMemberCountText.text = fixRoomInfo.iMarkPlayers + "/" + fixRoomInfo.iMaxPlayers;
        
        //盲注
        mBlindText.text = "Blind:" + NumberFormat.CoinFormat(fixRoomInfo.i64SmallBlind) + "/" + NumberFormat.CoinFormat(fixRoomInfo.i64BigBlind);

        //最小/最大
        long minCoin = fixRoomInfo.minCoin;
        long maxCoin = fixRoomInfo.iMaxRate;
        // Both the minimum and the maximum go through NumberFormat.CoinFormat, just like the
        // blinds above.
        mMinMaxText.text = "Min/Max:" + NumberFormat.CoinFormat(minCoin) + "/" + NumberFormat.CoinFormat(maxCoin);

        if (fixRoomInfo.isfastPlayer)
        {
            mFastImg.gameObject.SetActive(true);
        }
        else
        {
            mFastImg.gameObject.SetActive(false);
        }
    }
    
    private void Start()
    {
    }

    private void OnEnable()
    {
        mRoomPageItemButton.onClick.AddListener(OnClickItemButton);
    }

    private void OnDestroy()
    {
        mRoomPageItemButton = null;
        mIndexText = null;
        mTableMemberCountText = null;
        mBlindText = null;
        mMinMaxText = null;
    }

    private void OnDisable()
    {
        mRoomPageItemButton.onClick.RemoveListener(OnClickItemButton);
    }
}
