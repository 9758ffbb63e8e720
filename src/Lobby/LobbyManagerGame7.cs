using System.Collections.Generic;
using ClientProto;
using Game7;
using RouletteProto;
using UnityEngine;

/// <summary>The roulette table (game 7): the answer to entering a room (cmd 41) opens the table page in the game
/// state; the table's game messages (cmd 9, gameid "7") go to it as GameRoomBroadCast events; leaving (sub-command 12)
/// goes back to the roulette room page if it is open, else to the lobby.</summary>
public partial class LobbyManager
{
    public const string Game7Id = "7";

    /// <summary>The game messages of the table, by sub-command: bet, confirm, undo, clear, same, 2x, result, start,
    /// stop bet, dealing, leave, statistics, history, round detail, bet error.</summary>
    static readonly int[] Game7SubCmds = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 13, 14, 15, 16 };

    SC_CMD_ROOM_ENTER_body mRoomEnterBody;
    readonly List<PBGameRoomBroadCast> mCachedGameMessages = new List<PBGameRoomBroadCast>();
    string mBackReason = string.Empty;

    void InitGame7()
    {
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_ENTER_FIXROOM, OnEnterFixRoom);
        foreach (int subCmd in Game7SubCmds)
        {
            int sub = subCmd;
            __GameNetManager.AddNetCmdCallBackByString(Game7Id, sub, msg => OnGame7Message(sub, msg));
        }
        InitGame13();
    }

    /// <summary>The room the player entered last, as the server described it.</summary>
    public SC_CMD_ROOM_ENTER_body GetRoomEnterBody()
    {
        return mRoomEnterBody;
    }

    /// <summary>The table's messages that came while no table was open to read them.</summary>
    public List<PBGameRoomBroadCast> GetCachedGameMessages()
    {
        return mCachedGameMessages;
    }

    /// <summary>Why the player was sent back from the table (empty: the player left), shown once back.</summary>
    public void SetBackReason(string reason)
    {
        mBackReason = reason ?? string.Empty;
    }

    public string GetBackReason()
    {
        return mBackReason;
    }

    void OnEnterFixRoom(JsonWrapper msg)
    {
        SC_CMD_ROOM_ENTER reply = msg.Parse<SC_CMD_ROOM_ENTER>();
        UIManager.CloseUI(UIManager.WaitingUI);
        if (reply.body == null || !reply.body.result)
        {
            GameManager.tran(GameManager.tran(reply.body == null ? string.Empty : reply.body.errmsg), GameManager.MsgType.enType_Tip);
            return;
        }
        mRoomEnterBody = reply.body;
        mCurrentGame = reply.body.gameid;
        mCurrentRoom = reply.body.roomid;
        if (reply.body.gameid != Game7Id)
        {
            OnEnterGame13Room(reply.body);
            OnEnterGame30Room(reply.body);
            OnEnterGame14Room(reply.body);
            OnEnterGame4Room(reply.body);
            OnEnterGame21Room(reply.body);
            OnEnterGame40Room(reply.body);
            OnEnterGame6Room(reply.body);
            OnEnterGame5Room(reply.body);
            OnEnterGame17Room(reply.body);
            return;
        }
        if (UIGame7Root.Instance != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.GameRoomRevert, reply.body);
            return;
        }
        __StateStack.SwitchState("CStateGame", false);
        GameObject table = UIManager.OpenUI(UIManager.Game7TableUI, false);
        table.GetComponent<UIGame7Root>().MyStart();
    }

    void OnGame7Message(int subCmd, JsonWrapper msg)
    {
        PBGameRoomBroadCast broadCast = new PBGameRoomBroadCast { subCmd = subCmd };
        switch (subCmd)
        {
            case 1: broadCast.SC_SUBS_SEND_BET = msg.Parse<SC_SUBS_SEND_BET>(); break;
            case 2: broadCast.SC_SUBS_SEND_BET_CONFIRM = msg.Parse<SC_SUBS_SEND_BET_CONFIRM>(); break;
            case 3: broadCast.SC_SUBS_SEND_BET_UNDO = msg.Parse<SC_SUBS_SEND_BET_UNDO>(); break;
            case 4: broadCast.SC_SUBS_SEND_BET_CLEAR = msg.Parse<SC_SUBS_SEND_BET_CLEAR>(); break;
            case 5: broadCast.SC_SUBS_SEND_SAME_GAME = msg.Parse<SC_SUBS_SEND_SAME_GAME>(); break;
            case 6: broadCast.SC_SUBS_SEND_BET_2X = msg.Parse<SC_SUBS_SEND_BET_2X>(); break;
            case 7: broadCast.SC_SUBS_GAME_RESULT = msg.Parse<SC_SUBS_GAME_RESULET>(); break;
            case 8: broadCast.SC_SUBS_GAME_START = msg.Parse<SC_SUBS_GAME_START>(); break;
            case 9: broadCast.SC_SUBS_GAME_STOP_BET = msg.Parse<SC_SUBS_GAME_STOP_BET>(); break;
            case 10: broadCast.SC_SUBS_GAME_DEALING = msg.Parse<SC_SUBS_GAME_DEALING>(); break;
            case 12: broadCast.SC_SUBS_ROOM_BACKLOBBY = msg.Parse<SC_SUBS_ROOM_BACKLOBBY>(); break;
            case 13: broadCast.SC_SUBS_QUERY_HISTORY = msg.Parse<SC_SUBS_QUERY_HISTORY>(); break;
            case 14: broadCast.SC_SUBS_QUERY_ROW_HISTORY = msg.Parse<SC_SUBS_QUERY_ROW_HISTORY>(); break;
            case 15: broadCast.SC_SUBS_QUERY_HISTORY_Detail = msg.Parse<SC_SUBS_QUERY_HISTORY_Detail>(); break;
            case 16: broadCast.SC_SUBS_BET_ERROR = msg.Parse<SC_SUBS_BET_ERROR>(); break;
        }
        if (UIGame7Root.Instance == null)
        {
            mCachedGameMessages.Add(broadCast);
            return;
        }
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.GameRoomBroadCast, broadCast);
        if (subCmd == 12)
        {
            OnGame7Left(broadCast.SC_SUBS_ROOM_BACKLOBBY);
        }
    }

    /// <summary>The table has handled its leaving: once in the lobby state, the table page goes and the roulette
    /// room page, if open, comes back on top (the player stays in its game until its home is answered); the reason
    /// the server gave is shown.</summary>
    void OnGame7Left(SC_SUBS_ROOM_BACKLOBBY left)
    {
        if (left == null || !left.result || __StateStack._NowStateScriptName() != "CStateHome")
        {
            return;
        }
        UIManager.CloseUI(UIManager.WaitingUI);
        UIManager.CloseUI(UIManager.Game7TableUI);
        mCurrentRoom = null;
        mRoomEnterBody = null;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.UpdateCoin, null);
        if (GameObject.Find("UIRoot/UIRoomCasinoRoulettePage") != null)
        {
            UIManager.OpenUI(UIManager.RouletteRoomUI, false);
        }
        else
        {
            mCurrentGame = null;
        }
        if (!string.IsNullOrEmpty(mBackReason))
        {
            GameManager.tran(mBackReason, GameManager.MsgType.enType_Tip);
            mBackReason = string.Empty;
        }
    }
}
