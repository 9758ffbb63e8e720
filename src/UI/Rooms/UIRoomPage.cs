/*
 * Asks the server for the game's tables and fills the page's rows from the answer. Initialize
 * stores the game id, sets the title, hides every row, subscribes OnRoomList to the Game4RoomList
 * event and sends QUERY_ROOMLIST. OnRoomList fills rows only from answers whose game id matches.
 * The home button's listener follows the page's enable and disable, while the list subscription
 * lasts until the page is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The Texas hold'em (game 4) room list: a row for each table with its number, seats taken, blinds and
/// buy-in bounds; a row's tap enters the table. Opened from the lobby with the game's id; the list is asked for
/// again each time the page opens.</summary>
public class UIRoomPage : MonoBehaviour
{
    /// <summary>A table of the list as its row keeps it.</summary>
    public class StRoomInfo
    {
        public string roomId;
        public int iGradeType;
        public int iMarkPlayers;
        public int iMaxPlayers;
        public long i64SmallBlind;
        public long i64BigBlind;
        public long minCoin;
        public long iMaxRate;
        public bool isfastPlayer;
    }

    [SerializeField] private UIRoomPageItem[] mRoomItems;
    [SerializeField] private Button mHomeButton;
    [SerializeField] private Text mTitleText;

    /// <summary>
    /// This is the id answers are matched against until Initialize replaces it.
    /// </summary>
    private string mGameId = TexaspokerProto.TexasProto.GameId;

    public void Initialize(string gameId)
    {
        mGameId = gameId;
        mTitleText.text = Tools.GetLobbyNameByID(gameId);
        foreach (UIRoomPageItem item in mRoomItems)
        {
            item.gameObject.SetActive(false);
        }
        // Removing before adding keeps repeated Initialize calls from registering OnRoomList
        // twice.
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.Game4RoomList, OnRoomList);
        GlobalEventNotify.GetInstance().AddEvent(EventType.Game4RoomList, OnRoomList);
        JokerPokerHandle.Send(gameId, (int)TexaspokerProto.CMDTexas.QUERY_ROOMLIST, JsonUtility.ToJson(new TexaspokerProto.CS_SUBS_QUERY_ROOMLIST()));
    }

    /// <summary>
    /// Adding here and removing in OnDisable keeps one listener however often the page is shown and
    /// hidden.
    /// </summary>
    private void OnEnable()
    {
        mHomeButton.onClick.AddListener(OnHomeButtonClick);
    }

    private void OnDisable()
    {
        mHomeButton.onClick.RemoveListener(OnHomeButtonClick);
    }

    private void OnDestroy()
    {
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.Game4RoomList, OnRoomList);
    }

    private void OnRoomList(int id, object data)
    {
        TexaspokerProto.SC_SUBS_QUERY_ROOMLIST list = data as TexaspokerProto.SC_SUBS_QUERY_ROOMLIST;
        // An answer for another game, or one with no list, is ignored, so the rows stay as they
        // were (all hidden after Initialize).
        if (list == null || list.gameId != mGameId || list.roomList == null)
        {
            return;
        }
        // Rows pair with rooms by index: with 3 rooms and 5 rows, rows 0 to 2 are filled and rows
        // 3 and 4 are hidden; with 7 rooms and 5 rows, rooms 5 and 6 are not shown.
        for (int i = 0; i < mRoomItems.Length; i++)
        {
            bool shown = i < list.roomList.Length;
            mRoomItems[i].gameObject.SetActive(shown);
            if (!shown)
            {
                continue;
            }
            TexaspokerProto.TexasRoomItem row = list.roomList[i];
            // Fields are renamed on the way: roomType becomes iGradeType, memberCount becomes
            // iMarkPlayers, and minGold and maxGold become minCoin and iMaxRate.
            mRoomItems[i].InitItemData(mGameId, new StRoomInfo
            {
                roomId = row.roomId, iGradeType = row.roomType, iMarkPlayers = row.memberCount, iMaxPlayers = row.maxPlayer,
                i64SmallBlind = row.smallBlind, i64BigBlind = row.bigBlind, minCoin = row.minGold, iMaxRate = row.maxGold,
                isfastPlayer = row.isFast,
            });
        }
    }

    private void OnHomeButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // The lobby is shown again before this page closes.
        UIRoomFivePage.ShowLobby(true);
        UIManager.CloseUI(UIManager.Game4RoomUI);
    }
}
