using UnityEngine;
using UnityEngine.UI;

/// <summary>The domino (game 5) hall: each room with its number, seats taken of its seats, blind and buy-in range;
/// an item enters its room. Opened from the lobby with the game's id; the list is asked for each time it opens.</summary>
public class UIIxlaRioHallPage : MonoBehaviour
{
    /// <summary>A room as its item keeps it: the item's own copy of a row of the server's list.</summary>
    [System.Serializable]
    public class FixRoomInfo : DominoProto.DominoRoomItem
    {
        public static FixRoomInfo From(DominoProto.DominoRoomItem row)
        {
            // The JSON round trip builds a new object of the derived type holding the row's
            // serialized fields, so the item owns a copy separate from the server's list.
            return JsonUtility.FromJson<FixRoomInfo>(JsonUtility.ToJson(row));
        }
    }

    [SerializeField] private UIIxlaRioHallPageItem[] mRoomItems;
    [SerializeField] private Button mHomeButton;
    [SerializeField] private Text mTitleText;

    private string mGameId = DominoProto.DominoGame.GameId;

    /// <summary>
    /// Items stay hidden until the list arrives. Removing before adding keeps a single subscription
    /// when the page is opened again.
    /// </summary>
    public void Initialize(string gameId)
    {
        mGameId = gameId;
        mTitleText.text = Tools.GetLobbyNameByID(gameId);
        foreach (UIIxlaRioHallPageItem item in mRoomItems)
        {
            item.gameObject.SetActive(false);
        }
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.DominoRoomList, OnRoomList);
        GlobalEventNotify.GetInstance().AddEvent(EventType.DominoRoomList, OnRoomList);
        JokerPokerHandle.Send(gameId, (int)DominoProto.CMDDomino.QUERY_ROOMLIST, JsonUtility.ToJson(new DominoProto.CS_SUBS_QUERY_ROOMLIST()));
    }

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
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.DominoRoomList, OnRoomList);
    }

    private void OnRoomList(int id, object data)
    {
        DominoProto.SC_SUBS_QUERY_ROOMLIST list = data as DominoProto.SC_SUBS_QUERY_ROOMLIST;
        // A list for another game, or one without rooms, leaves the items as they are.
        if (list == null || list.gameId != mGameId || list.roomList == null)
        {
            return;
        }
        // Slot i shows row i, so with 3 rows and 5 items, items 3 and 4 are hidden. Rows past the
        // last item are not shown.
        for (int i = 0; i < mRoomItems.Length; i++)
        {
            bool shown = i < list.roomList.Length;
            bool wasShown = mRoomItems[i].gameObject.activeSelf;
            mRoomItems[i].gameObject.SetActive(shown);
            if (!shown)
            {
                continue;
            }
            FixRoomInfo info = FixRoomInfo.From(list.roomList[i]);
            // When the same room is still showing in the same slot, only its count is refreshed;
            // anything else is filled in full.
            if (wasShown && mRoomItems[i].mFixRoomInfo != null && mRoomItems[i].mFixRoomInfo.roomId == info.roomId)
            {
                mRoomItems[i].mFixRoomInfo = info;
                mRoomItems[i].RefreshMemberCount();
            }
            else
            {
                mRoomItems[i].SetRoomInfo(mGameId, info);
            }
        }
    }

    private void OnHomeButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIRoomFivePage.ShowLobby(true);
        UIManager.CloseUI(UIManager.DominoHallUI);
    }
}
