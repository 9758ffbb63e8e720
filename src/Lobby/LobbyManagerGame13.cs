using System.Collections.Generic;
using System.Reflection;
using ClientProto;
using Game13;
using UnityEngine;

/// <summary>The sic bo table (game 13): entering one of its rooms (cmd 41, answered as for roulette) opens the table
/// page in the game state; its game messages (cmd 9, gameid "13") go to it as Game13RoomBroadCast events; leaving
/// (sub-command 12) goes back as from the roulette table.</summary>
public partial class LobbyManager
{
    public const string Game13Id = "13";

    /// <summary>The table's messages by sub-command, as the field of the broadcast that carries each: bet, confirm,
    /// undo, clear, same, 2x, result, start, stop bet, dealing, leave, statistics, the player's history, a round's
    /// detail, the dice history, bet error.</summary>
    static readonly Dictionary<int, string> Game13Messages = new Dictionary<int, string>
    {
        { 1, "SC_SUBS_SEND_BET" }, { 2, "SC_SUBS_SEND_BET_CONFIRM" }, { 3, "SC_SUBS_SEND_BET_UNDO" }, { 4, "SC_SUBS_SEND_BET_CLEAR" },
        { 5, "SC_SUBS_SEND_SAME_GAME" }, { 6, "SC_SUBS_SEND_BET_2X" }, { 7, "SC_SUBS_GAME_RESULT" }, { 8, "SC_SUBS_GAME_START" },
        { 9, "SC_SUBS_GAME_STOP_BET" }, { 10, "SC_SUBS_GAME_DEALING" }, { 12, "SC_SUBS_ROOM_BACKLOBBY" }, { 13, "SC_SUBS_QUERY_HISTORY" },
        { 14, "SC_SUBS_QUERY_ROW_HISTORY" }, { 15, "SC_SUBS_QUERY_HISTORY_Detail" }, { 16, "SC_SUBS_QUERY_BALL_HISTORY" }, { 17, "SC_SUBS_BET_ERROR" },
    };

    void InitGame13()
    {
        foreach (int subCmd in Game13Messages.Keys)
        {
            // Each callback keeps its own copy of the sub-command, so the handler always gets the
            // one it was registered under.
            int sub = subCmd;
            __GameNetManager.AddNetCmdCallBackByString(Game13Id, sub, msg => OnGame13Message(sub, msg));
        }
    }

    void OnEnterGame13Room(SC_CMD_ROOM_ENTER_body body)
    {
        if (body.gameid != Game13Id)
        {
            return;
        }
        // If the table is already open, re-entering only raises GameRoomRevert with the body, and
        // no second table is opened.
        if (UIGame13Root.GetInstance() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.GameRoomRevert, body);
            return;
        }
        // The game state is switched before the table page is opened and started.
        __StateStack.SwitchState("CStateGame", false);
        GameObject table = UIManager.OpenUI(UIManager.Game13TableUI, false);
        table.GetComponent<UIGame13Root>().MyStart();
    }

    void OnGame13Message(int subCmd, JsonWrapper msg)
    {
        SICBOProto.PBGameRoomBroadCast broadCast = new SICBOProto.PBGameRoomBroadCast { subCmd = subCmd };
        // Each name in Game13Messages must match a public field of PBGameRoomBroadCast, since the
        // JSON is parsed into that field's type.
        FieldInfo field = typeof(SICBOProto.PBGameRoomBroadCast).GetField(Game13Messages[subCmd]);
        field.SetValue(broadCast, JsonUtility.FromJson(msg.jsonData, field.FieldType));
        // Messages are parsed but dropped while no table is open.
        if (UIGame13Root.GetInstance() == null)
        {
            return;
        }
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.Game13RoomBroadCast, broadCast);
        // Leaving closes the table only when the result is true and the state is already
        // CStateHome. The rest is handled as for game 7.
        if (subCmd == 12 && broadCast.SC_SUBS_ROOM_BACKLOBBY.result && __StateStack._NowStateScriptName() == "CStateHome")
        {
            UIManager.CloseUI(UIManager.Game13TableUI);
            OnGame7Left(broadCast.SC_SUBS_ROOM_BACKLOBBY);
        }
    }
}
