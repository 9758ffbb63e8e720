/*
 * Shows one machine of the seven-poker room list and acts on its two buttons. Init wires both
 * buttons and hides the item. UpdateUI then stores the game id and room info that the click
 * handlers later read, and writes the jackpots and hand counts into the texts. Entering opens the
 * waiting page and asks the lobby manager for the room. The history button opens the game-6
 * history page for that room.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>A machine of the seven-poker room list: its number, its player, the jackpots of its four big hands and
/// the big hands of today and yesterday; the item enters the room, its history button shows the room's last hands.</summary>
public class UIRoomSevenPageItem : MonoBehaviour
{
    [SerializeField]
    private Button mEnterButton;
    [SerializeField]
    private Button mHistoryButton;
    [SerializeField]
    private Image mBackgroundImage;
    [SerializeField]
    private Text mRoomIdText;
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mRoyalText;
    [SerializeField]
    private Text mFiveText;
    [SerializeField]
    private Text mStraightText;
    [SerializeField]
    private Text mFourText;
    [SerializeField]
    private Text mTodayText;
    [SerializeField]
    private Text mYesterdayText;

    private int mGameId;
    private UIRoomSevenPage.RoomInfo mRoomInfo;

    /// <summary>
    /// Each call adds the listeners again, so Init is expected to run once, before the first
    /// UpdateUI.
    /// </summary>
    public void Init()
    {
        mEnterButton.onClick.AddListener(OnEnterClicked);
        mHistoryButton.onClick.AddListener(OnHistoryClicked);
        gameObject.SetActive(false);
    }

    public UIRoomSevenPage.RoomInfo GetRoomInfo()
    {
        return mRoomInfo;
    }

    public void UpdateUI(int gameId, UIRoomSevenPage.RoomInfo roomInfo)
    {
        mGameId = gameId;
        mRoomInfo = roomInfo;
        mRoomIdText.text = roomInfo.roomID.ToString();
        mNameText.text = roomInfo.name;
        mRoyalText.text = NumberFormat.CoinFormat(roomInfo.royal);
        mFiveText.text = NumberFormat.CoinFormat(roomInfo.five);
        mStraightText.text = NumberFormat.CoinFormat(roomInfo.straight);
        mFourText.text = NumberFormat.CoinFormat(roomInfo.four);
        // Each label shows the sum of an array of counts: a legal of {1, 0, 2} shows 3, and a null
        // year shows 0.
        mTodayText.text = Count(roomInfo.legal).ToString();
        mYesterdayText.text = Count(roomInfo.year).ToString();
    }

    /// <summary>Rows alternate their background.</summary>
    public void SetOddEven(bool isEven)
    {
        mBackgroundImage.color = isEven ? Color.white : Color.gray;
    }

    private static int Count(int[] hands)
    {
        int count = 0;
        if (hands != null)
        {
            foreach (int n in hands)
            {
                count += n;
            }
        }
        return count;
    }

    /// <summary>
    /// This reads mRoomInfo, so UpdateUI must have run before the button can be clicked.
    /// </summary>
    private void OnEnterClicked()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // The waiting page opens before the request goes out, so it is already up while the answer
        // is awaited.
        UIManager.OpenUI(UIManager.WaitingUI, false);
        LMMonoSingleton<LobbyManager>.GetInstance().RequestRoom(mGameId.ToString(), mRoomInfo.roomID.ToString(), 0);
    }

    private void OnHistoryClicked()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // The history page gets this item's game id and room number. It must carry a
        // UIGame6HistoryPage component, or GetComponent returns null.
        UIManager.OpenUI(Game6.UIGame6Config.S_GAME6_HISTORYPAGE, false).GetComponent<Game6.UIGame6HistoryPage>().OpenHistoryPage(mGameId, mRoomInfo.roomID);
    }
}
