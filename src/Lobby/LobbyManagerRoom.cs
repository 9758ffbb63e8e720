/*
 * Sends the requests that move coins to a table and reads the answer. Entering a room and adding
 * chips both go through SendTakeIn as one sit-down message. OnTakeIn either shows the server's
 * error or sets the wallet to the coin total it sends back, then raises UpdateCoin.
 */
using ClientProto;
using UnityEngine;

/// <summary>Coins taken to a table: entering a room, sitting down and adding chips; the server answers with the
/// wallet's coins after the move.</summary>
public partial class LobbyManager
{
    public void SendRoomEnter(string gameId, string roomId, long takeMoney)
    {
        SendTakeIn(CmdType.CMD_ROOM_ENTER, gameId, roomId, takeMoney);
    }

    public void SendAddChip(string gameId, long takeMoney)
    {
        // Adding chips names a game but no room, so roomid goes out as null.
        SendTakeIn(CmdType.CMD_ADD_CHIPS, gameId, null, takeMoney);
    }

    void SendTakeIn(CmdType cmd, string gameId, string roomId, long takeMoney)
    {
        CS_CMD_ROOM_SITDOWN request = new CS_CMD_ROOM_SITDOWN();
        request.cmd = (int)cmd;
        request.body = new CS_CMD_ROOM_SITDOWN_body();
        request.body.gameid = gameId;
        request.body.roomid = roomId;
        request.body.takeInJetton = takeMoney;
        // Neither request picks a chair: both always send -1.
        request.body.chair = -1;
        __GameNetManager.SendMsg(JsonUtility.ToJson(request));
    }

    void OnTakeIn(JsonWrapper msg)
    {
        SC_CMD_RESULT reply = msg.Parse<SC_CMD_RESULT>();
        if (!reply.body.result)
        {
            GameManager.tran(reply.body.errmsg, GameManager.MsgType.enType_Tip);
            return;
        }
        // The wallet is replaced by the server's total, not adjusted by the amount taken.
        LMMonoSingleton<LoginManager>.GetInstance().setAllCoin(reply.body.coin);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.UpdateCoin, null);
    }
}
