using System.Collections.Generic;
using BirdsPartyProto;
using UnityEngine;

/// <summary>Birds Party (game 21): entering its room (cmd 41, the slot room's request) opens the table in the game
/// state (on coming back to an open table, the table takes the room again: GameRoomRevert); the table's messages
/// (spin, free spin, bet, balance, leaving) go to it as BirdsPartyGameMessage events; back out, the page the player
/// came from comes back on top (the slot room with its game list again).</summary>
public partial class LobbyManager
{
    public const string Game21Id = "21";
    public const string Game21RoomId = "2101";

    static readonly int[] Game21SubCmds =
    {
        (int)eSubCmd.SUBS_GAME_START, (int)eSubCmd.SUBS_GAME_SMALLGAME_START, (int)eSubCmd.SUBS_BROAD_CHANGE_BET,
        (int)eSubCmd.SUBS_LEAVE, (int)eSubCmd.SUBS_REFRESH_BALANCE, (int)eSubCmd.SUBS_STOP_SHOWRESULT,
    };

    /// <summary>The chat of the room entered last.</summary>
    public readonly List<string> lastRoomChat = new List<string>();

    /// <summary>The page on top when the table opened (the slot room), shown again on leaving.</summary>
    string mGame21FromPage = string.Empty;

    void InitGame21()
    {
        foreach (int subCmd in Game21SubCmds)
        {
            int sub = subCmd;
            __GameNetManager.AddNetCmdCallBackByString(Game21Id, sub, msg => OnGame21Message(sub, msg));
        }
    }

    /// <summary>Asks to enter Birds Party's room.</summary>
    public void EnterGame21()
    {
        RequestRoom(Game21Id, Game21RoomId, 0);
    }

    void OnEnterGame21Room(ClientProto.SC_CMD_ROOM_ENTER_body body)
    {
        if (body.gameid != Game21Id)
        {
            return;
        }
        if (Game21.UIGame21Root.Instance != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.GameRoomRevert, body);
            return;
        }
        mGame21FromPage = UIManager.GetStackTopUiName();
        __StateStack.SwitchState("CStateGame", false);
        GameObject table = UIManager.OpenUI(UIManager.Game21TableUI, false);
        table.GetComponent<Game21.UIGame21Root>().MyStart();
    }

    void OnGame21Message(int subCmd, JsonWrapper msg)
    {
        GameMessageData data = new GameMessageData { subCmd = subCmd };
        switch ((eSubCmd)subCmd)
        {
            case eSubCmd.SUBS_GAME_START: data.startData = msg.Parse<SC_SUBS_GAME_START>(); break;
            case eSubCmd.SUBS_GAME_SMALLGAME_START: data.smallStartData = msg.Parse<SC_SUBS_GAME_SMALLGAME_START>(); break;
            case eSubCmd.SUBS_BROAD_CHANGE_BET: data.changeBetData = msg.Parse<SC_SUBS_BROAD_CHANGE_BET>(); break;
            case eSubCmd.SUBS_LEAVE: data.leaveData = msg.Parse<SC_SUBS_LEAVE>(); break;
            case eSubCmd.SUBS_REFRESH_BALANCE: data.refreshBalanceData = msg.Parse<SC_SUBS_REFRESH_BALANCE>(); break;
        }
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.BirdsPartyGameMessage, data);
    }

    /// <summary>Out of the Birds Party table, in the lobby state: the table goes, the page the player came from comes
    /// back on top if still open, and, as from the roulette table, the money is shown again with the reason given.</summary>
    public void RequestReturnLobby(string reason)
    {
        UIManager.CloseUI(UIManager.Game21TableUI);
        string from = mGame21FromPage;
        mGame21FromPage = string.Empty;
        if (!string.IsNullOrEmpty(from) && GameObject.Find("UIRoot/" + System.IO.Path.GetFileName(from)) != null)
        {
            UIManager.OpenUI(from, false);
        }
        if (UIRoomSlotMachine.GetInstance() != null)
        {
            UIRoomSlotMachine.GetInstance().RefreshSlotMachineEnter();
        }
        SetBackReason(reason);
        OnGame7Left(new RouletteProto.SC_SUBS_ROOM_BACKLOBBY { result = true });
    }
}
