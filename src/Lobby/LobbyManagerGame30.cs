using JokerPokerProto;
using UnityEngine;

/// <summary>Joker poker (game 30) and the room-25 list: the room lists (game message sub-command 20) and a room's big
/// hands (21) go to the room pages as events; entering a game-30 room (cmd 41) opens the table in the game state; the
/// table's messages go to it as JokerGameMessage events, leaving (19) as JokerRoomExit.</summary>
public partial class LobbyManager
{
    /// <summary>The table's messages by sub-command: deal, draw, gamble (and double), the pick, jackpots, save, the
    /// developer's cards.</summary>
    static readonly int[] Game30SubCmds = { 1, 2, 12, 13, 16, 17, 18 };

    void InitGame30()
    {
        foreach (string gameId in new[] { JokerPokerHandle.GameId, "25" })
        {
            __GameNetManager.AddNetCmdCallBackByString(gameId, (int)JokerPokerHandle.MessageType.CS_SubQueryRoomList,
                msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.JokerRoomList, msg.Parse<SC_SUBS_QUERY_ROOMLIST>()));
        }
        __GameNetManager.AddNetCmdCallBackByString(JokerPokerHandle.GameId, (int)JokerPokerHandle.MessageType.CS_SubQueryRoomHistroyDetail,
            msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.JokerRoomHistory, msg.Parse<SC_SUBS_QUERY_ROOM_HISTROY_DETAIL>()));
        foreach (int subCmd in Game30SubCmds)
        {
            int sub = subCmd;
            __GameNetManager.AddNetCmdCallBackByString(JokerPokerHandle.GameId, sub,
                msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.JokerGameMessage, new PBGameMessage { subCmd = sub, data = msg.jsonData }));
        }
        __GameNetManager.AddNetCmdCallBackByString(JokerPokerHandle.GameId, (int)JokerPokerHandle.MessageType.SC_SubRoomBackLobby,
            msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.JokerRoomExit, msg.Parse<SC_SUBS_ROOM_BACKLOBBY>()));
    }

    void OnEnterGame30Room(ClientProto.SC_CMD_ROOM_ENTER_body body)
    {
        if (body.gameid != JokerPokerHandle.GameId)
        {
            return;
        }
        if (UIGame30Root.GetInstance() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.GameRoomRevert, body);
            return;
        }
        __StateStack.SwitchState("CStateGame", false);
        GameObject table = UIManager.OpenUI(UIManager.Game30TableUI, false);
        table.GetComponent<UIGame30Root>().MyStart();
    }

    /// <summary>Out of the game's room for the lobby: the table goes, the lobby state comes back (the room list, if
    /// open, on top, asked for again); then as from the roulette table: the money is asked for again and the reason
    /// for being sent out, if any, is shown.</summary>
    public void ForceSkipOutRoom(string gameId)
    {
        UIManager.CloseUI(UIManager.Game30TableUI);
        __StateStack.SwitchState("CStateHome", false);
        UIRoomFivePage.ShowLobby(true);
        if (GameObject.Find("UIRoot/UIRoomFivePage") != null)
        {
            UIManager.OpenUI(UIManager.JokerRoomUI, false).SendMessage("Initialize", gameId);
        }
        OnGame7Left(new RouletteProto.SC_SUBS_ROOM_BACKLOBBY { result = true });
    }
}
