using JokerPokerProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The Joker poker (game 30) room list: five rooms, each with who plays in it, that player's money and the
/// room's last big hands; a row's history opens the room's big hands, its button enters the room.</summary>
public class UIRoomFivePage : MonoBehaviour
{
    /// <summary>A row of the list as the item shows it.</summary>
    public class RoomItemInfo
    {
        public int roomId;
        public string name;
        public long money;
        public RoomResult[] results;
    }

    [SerializeField] private UIRoomFivePageItem[] mRoomItems;
    [SerializeField] private Button mHomeButton;
    [SerializeField] private Text mTitleText;

    private int mGameId;

    /// <summary>Shows or hides the lobby under the room pages (hidden while a room's history is open).</summary>
    public static void ShowLobby(bool show)
    {
        Transform lobby = UIManager.GetUIRoot().Find("UILobby");
        if (lobby != null)
        {
            lobby.gameObject.SetActive(show);
        }
    }

    /// <summary>Opened from the lobby with the game's id: asks for its rooms.</summary>
    public void Initialize(string gameId)
    {
        mGameId = int.Parse(gameId);
        mTitleText.text = Tools.GetLobbyNameByID(gameId);
        foreach (UIRoomFivePageItem item in mRoomItems)
        {
            item.gameObject.SetActive(false);
        }
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.JokerRoomList, OnRoomList);
        GlobalEventNotify.GetInstance().AddEvent(EventType.JokerRoomList, OnRoomList);
        JokerPokerHandle.Send(gameId, (int)JokerPokerHandle.MessageType.CS_SubQueryRoomList, JsonUtility.ToJson(new CS_SUBS_QUERY_ROOMLIST()));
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
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.JokerRoomList, OnRoomList);
    }

    private void OnRoomList(int id, object data)
    {
        SC_SUBS_QUERY_ROOMLIST list = data as SC_SUBS_QUERY_ROOMLIST;
        if (list == null || list.gameId != mGameId.ToString() || list.roomList == null)
        {
            return;
        }
        for (int i = 0; i < mRoomItems.Length; i++)
        {
            mRoomItems[i].gameObject.SetActive(i < list.roomList.Length);
            if (i < list.roomList.Length)
            {
                OneRoom room = list.roomList[i];
                mRoomItems[i].SetRoomInfo(mGameId, new RoomItemInfo { roomId = room.roomId, name = room.name, money = room.money, results = room.results ?? new RoomResult[0] });
            }
        }
    }

    private void OnHomeButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        ShowLobby(true);
        UIManager.CloseUI(UIManager.JokerRoomUI);
    }
}
