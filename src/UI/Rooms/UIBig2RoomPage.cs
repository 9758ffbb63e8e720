using UnityEngine;
using UnityEngine.UI;

/// <summary>The Big Two (game 14) room list: each table with its number, small stake, whether it is fast and who sits
/// at its four seats; a table's item enters it. Opened from the lobby with the game's id; the list is asked for again
/// each time the page opens.</summary>
public class UIBig2RoomPage : MonoBehaviour
{
    /// <summary>A table of the list as its item keeps it: a row of the server's room list (the item's own copy,
    /// which the page does not hand on when it is copied).</summary>
    public class RoomInfo : Big2Proto.Big2RoomItem
    {
        public static RoomInfo From(Big2Proto.Big2RoomItem row)
        {
            return JsonUtility.FromJson<RoomInfo>(JsonUtility.ToJson(row));
        }
    }

    [SerializeField] private UIBig2RoomPageItem[] mRoomItems;
    [SerializeField] private Button mHomeButton;
    [SerializeField] private Button mRuleButton;
    [SerializeField] private Text mTitleText;

    private string mGameId = Big2Proto.GameId;

    public void Initialize(string gameId)
    {
        mGameId = gameId;
        mTitleText.text = Tools.GetLobbyNameByID(gameId);
        foreach (UIBig2RoomPageItem item in mRoomItems)
        {
            item.gameObject.SetActive(false);
        }
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.Big2RoomList, OnRoomList);
        GlobalEventNotify.GetInstance().AddEvent(EventType.Big2RoomList, OnRoomList);
        JokerPokerHandle.Send(gameId, (int)Big2Proto.CMDBigTwo.QUERY_ROOMLIST, JsonUtility.ToJson(new Big2Proto.CS_SUBS_QUERY_ROOMLIST()));
    }

    private void OnEnable()
    {
        mHomeButton.onClick.AddListener(OnHomeButtonClick);
        mRuleButton.onClick.AddListener(OnRuleButtonClick);
    }

    private void OnDisable()
    {
        mHomeButton.onClick.RemoveListener(OnHomeButtonClick);
        mRuleButton.onClick.RemoveListener(OnRuleButtonClick);
    }

    private void OnDestroy()
    {
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.Big2RoomList, OnRoomList);
    }

    private void OnRoomList(int id, object data)
    {
        Big2Proto.SC_SUBS_QUERY_ROOMLIST list = data as Big2Proto.SC_SUBS_QUERY_ROOMLIST;
        if (list == null || list.gameId != mGameId || list.roomList == null)
        {
            return;
        }
        for (int i = 0; i < mRoomItems.Length; i++)
        {
            bool shown = i < list.roomList.Length;
            bool wasShown = mRoomItems[i].gameObject.activeSelf;
            mRoomItems[i].gameObject.SetActive(shown);
            if (!shown)
            {
                continue;
            }
            RoomInfo info = RoomInfo.From(list.roomList[i]);
            if (wasShown && mRoomItems[i].mFixRoomInfo != null && mRoomItems[i].mFixRoomInfo.roomId == info.roomId)
            {
                mRoomItems[i].OnUpdateInfo(mGameId, info);
            }
            else
            {
                mRoomItems[i].OnInitMyself(mGameId, info);
            }
        }
    }

    private void OnRuleButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.OpenUI(UIManager.Big2RuleUI, false);
    }

    private void OnHomeButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIRoomFivePage.ShowLobby(true);
        UIManager.CloseUI(UIManager.Big2RoomUI);
    }
}
