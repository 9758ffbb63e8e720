using JokerPokerProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The room list of game 25: its rooms by number, free ones to play, taken ones (with the player's name) to
/// view; a row's button enters the room.</summary>
public class UIRoom25Page : MonoBehaviour
{
    /// <summary>A row of the list as the item shows it.</summary>
    public class RoomInfo
    {
        public int RoomId;
        public bool IsEmpty;
        public string Name;
    }

    [SerializeField] private UIRoom25PageItem[] mItems;
    [SerializeField] private Button mBackButton;

    private string mGameId = string.Empty;

    /// <summary>Opened from the lobby with the game's id: asks for its rooms.</summary>
    public void Initialize(string gameId)
    {
        mGameId = gameId;
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.JokerRoomList, OnRooms);
        GlobalEventNotify.GetInstance().AddEvent(EventType.JokerRoomList, OnRooms);
        JokerPokerHandle.Send(gameId, (int)JokerPokerHandle.MessageType.CS_SubQueryRoomList, JsonUtility.ToJson(new CS_SUBS_QUERY_ROOMLIST()));
    }

    private void Awake()
    {
        foreach (UIRoom25PageItem item in mItems)
        {
            item.Init();
            item.gameObject.SetActive(false);
        }
        mBackButton.onClick.AddListener(() => UIManager.CloseUI(UIManager.Room25UI));
    }

    /// <summary>Opened by the slot room, with no game id: game 25's rooms.</summary>
    private void Start()
    {
        if (mGameId.Length == 0) Initialize("25");
    }

    private void OnDestroy()
    {
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.JokerRoomList, OnRooms);
    }

    private void OnRooms(int id, object data)
    {
        SC_SUBS_QUERY_ROOMLIST rooms = data as SC_SUBS_QUERY_ROOMLIST;
        if (rooms == null || rooms.gameId != mGameId)
        {
            return;
        }
        int shown = rooms.roomList == null ? 0 : rooms.roomList.Length;
        for (int i = 0; i < mItems.Length; i++)
        {
            mItems[i].gameObject.SetActive(i < shown);
            if (i < shown)
            {
                mItems[i].SetItemData(int.Parse(mGameId), new RoomInfo { RoomId = rooms.roomList[i].roomId, IsEmpty = string.IsNullOrEmpty(rooms.roomList[i].name), Name = rooms.roomList[i].name });
            }
        }
    }
}
