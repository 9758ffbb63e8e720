using ClientProto;
using RouletteProto;
using UnityEngine;

/// <summary>The room lists of the games: subscribing to a game's rooms (the server sends the list again each time
/// it is asked), asking to enter a room, and leaving a game's room list.</summary>
public partial class LobbyManager
{
    /// <summary>Why the last try to enter a room failed, shown when the room list opens again.</summary>
    string mReloadTip = string.Empty;

    /// <summary>Asks for the rooms of a game, of one room type (-10: all of them).</summary>
    public void subscribeRefreshRoom(string gameId, int roomType)
    {
        SendLobby(CmdType.CMD_QUERY_ROOMLIST, new CS_CMD_LOBBY_body { gameid = gameId, roomType = roomType });
    }

    public void RequestRoom(string gameId, string roomId, long buyIn)
    {
        mReloadTip = string.Empty;
        SendLobby(CmdType.CMD_ENTER_FIXROOM, new CS_CMD_LOBBY_body { gameid = gameId, roomid = roomId });
    }

    public string GetReloadTip()
    {
        return mReloadTip;
    }

    void OnRoomList(JsonWrapper msg)
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.RoomListRefresh, msg.Parse<SC_SUBS_QUERY_ROOMLIST>());
        OnGame6RoomList(msg);
    }

    void OnLeaveNumberGameLobby(JsonWrapper msg)
    {
        SC_SUBS_LEAVE_NUMBERGAME_LOBBY left = msg.Parse<SC_SUBS_LEAVE_NUMBERGAME_LOBBY>();
        if (left.isOk)
        {
            mCurrentGame = mCurrentRoom = null;
        }
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.LeaveNumberGameLobby, left);
    }
}
