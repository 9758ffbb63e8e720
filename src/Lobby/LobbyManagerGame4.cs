using System.Collections.Generic;
using TexaspokerProto;
using UnityEngine;

/// <summary>Texas hold'em (game 4): the room list (game message sub-command 20) goes to the room page as an event;
/// entering a room (cmd 41) opens the table in the game state; the table's messages (its state, the hand's result,
/// refusals) go to it as Game4GameMessage events; the hand history (cmd 49) to the history page; leaving (19) brings
/// the room list back.</summary>
public partial class LobbyManager
{
    static readonly int[] Game4SubCmds =
    {
        (int)CMDTexas.TABLE_STATUS, (int)CMDTexas.GAME_RESULT, (int)CMDTexas.OPERATOR_ERROR,
    };

    void InitGame4()
    {
        __GameNetManager.AddNetCmdCallBackByString(TexasProto.GameId, (int)CMDTexas.QUERY_ROOMLIST,
            msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.Game4RoomList, msg.Parse<SC_SUBS_QUERY_ROOMLIST>()));
        foreach (int subCmd in Game4SubCmds)
        {
            int sub = subCmd;
            __GameNetManager.AddNetCmdCallBackByString(TexasProto.GameId, sub,
                msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.Game4GameMessage, new JokerPokerProto.PBGameMessage { subCmd = sub, data = msg.jsonData }));
        }
        __GameNetManager.AddNetCmdCallBackByString(TexasProto.GameId, (int)CMDTexas.USER_LEAVE_REQ,
            msg => OnGame4Left(msg.Parse<SC_SUBS_ROOM_BACKLOBBY>()));
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_QUERY_GAMEHISTORY, OnGame4History);
    }

    void OnEnterGame4Room(ClientProto.SC_CMD_ROOM_ENTER_body body)
    {
        if (body.gameid != TexasProto.GameId)
        {
            return;
        }
        if (UIGame4Root.GetInstance() != null)
        {
            UIGame4Root.GetInstance().MyStart();
            return;
        }
        __StateStack.SwitchState("CStateGame", false);
        GameObject table = UIManager.OpenUI(UIManager.Game4TableUI, false);
        table.GetComponent<UIGame4Root>().MyStart();
    }

    void OnGame4History(JsonWrapper msg)
    {
        UIManager.CloseUI(UIManager.WaitingUI);
        ClientProto.SC_CMD_QUERY_GAMEHISTORY reply = msg.Parse<ClientProto.SC_CMD_QUERY_GAMEHISTORY>();
        HistoryInfoEvent args = new HistoryInfoEvent { Historeys = new List<string>(reply.historys ?? new string[0]) };
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.Game4History, args);
    }

    /// <summary>Out of the Texas table: the table and its pages go, the lobby state comes back with the money after
    /// the table's chips went back to the wallet, and the room list opens again.</summary>
    void OnGame4Left(SC_SUBS_ROOM_BACKLOBBY left)
    {
        UIManager.CloseUI(UIManager.WaitingUI);
        if (left == null || !left.result)
        {
            return;
        }
        UIManager.CloseUI(UIManager.TakeCoinUI);
        UIManager.CloseUI(UIManager.Game4HistoryUI);
        UIManager.CloseUI(UIManager.Game4JackpotUI);
        UIManager.CloseUI(UIManager.Game4ProfileUI);
        UIManager.CloseUI(UIManager.Game4TableUI);
        __StateStack.SwitchState("CStateHome", false);
        mCurrentGame = mCurrentRoom = null;
        mRoomEnterBody = null;
        LMMonoSingleton<LoginManager>.GetInstance().setAllCoin(left.coin);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.UpdateCoin, null);
        UIManager.OpenUI(UIManager.Game4RoomUI, false).SendMessage("Initialize", TexasProto.GameId);
        if (!string.IsNullOrEmpty(left.reason))
        {
            GameManager.tran(GameManager.tran(left.reason), GameManager.MsgType.enType_Tip);
        }
    }
}
