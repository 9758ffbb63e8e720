using Game6;
using Poker7Proto;
using UnityEngine;

/// <summary>The seven-poker room list as the room page reads it.</summary>
public class RoomListNotify
{
    public SC_SUBS_QUERY_ROOMLIST roomListData;
}

/// <summary>Seven poker (game 6): its room list (cmd 40, gameid "6") goes to the room page as an event; entering a
/// room (cmd 41) opens the machine in the game state (or refreshes the open one); the machine's game messages go to
/// it as Game6ServerMessage events, a room's history to the history page; leaving (13) brings back the lobby, and
/// the room list when the player left from it.</summary>
public partial class LobbyManager
{
    static readonly int[] Game6SubCmds =
    {
        Poker7Cmd.CALL_IN, Poker7Cmd.CALL_OUT, Poker7Cmd.SET_FUL, Poker7Cmd.SEND_BET, 5, Poker7Cmd.SEND_HAND_CARD,
        Poker7Cmd.COMP_CARDS, Poker7Cmd.SAVE, Poker7Cmd.GAME_START, Poker7Cmd.GAME_END, Poker7Cmd.REFRESH_BALANCE,
    };

    void InitGame6()
    {
        foreach (int subCmd in Game6SubCmds)
        {
            int sub = subCmd;
            __GameNetManager.AddNetCmdCallBackByString(Poker7Cmd.GameId, sub, msg => OnGame6Message(sub, msg));
        }
        __GameNetManager.AddNetCmdCallBackByString(Poker7Cmd.GameId, Poker7Cmd.BACK_LOBBY, OnGame6Left);
        __GameNetManager.AddNetCmdCallBackByString(Poker7Cmd.GameId, Poker7Cmd.ROOM_HISTORY,
            msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.Game6RoomHistory, msg.Parse<RSP_CMD_GAMEHISTORY_POKER7>()));
    }

    void OnGame6RoomList(JsonWrapper msg)
    {
        SC_SUBS_QUERY_ROOMLIST list = msg.Parse<SC_SUBS_QUERY_ROOMLIST>();
        if (list != null && list.gameid == Poker7Cmd.GameId)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.Game6RoomList, new RoomListNotify { roomListData = list });
        }
    }

    void OnEnterGame6Room(ClientProto.SC_CMD_ROOM_ENTER_body body)
    {
        if (body.gameid != Poker7Cmd.GameId)
        {
            return;
        }
        if (UIGame6Root.GetInstance() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.Game6RoomEnter, body);
            return;
        }
        __StateStack.SwitchState("CStateGame", false);
        GameObject table = UIManager.OpenUI(UIManager.Game6TableUI, false);
        table.GetComponent<UIGame6PositionChange>();
        table.GetComponent<UIGame6Root>().MyStart();
    }

    void OnGame6Message(int subCmd, JsonWrapper msg)
    {
        if (UIGame6Root.GetInstance() == null)
        {
            return;
        }
        Poker7ServerMessage message = new Poker7ServerMessage { subCmd = subCmd };
        switch (subCmd)
        {
            case Poker7Cmd.CALL_IN:
            case Poker7Cmd.CALL_OUT: message.callIn = msg.Parse<SC_SUBS_CALL_IN>(); break;
            case Poker7Cmd.SET_FUL: message.setFull = msg.Parse<SC_SUBS_SET_FULL>(); break;
            case Poker7Cmd.SEND_BET:
            case 5: message.sendBet = msg.Parse<SC_SUBS_SEND_BET>(); break;
            case Poker7Cmd.SEND_HAND_CARD: message.handCard = msg.Parse<SC_SUBS_SEND_HAND_CARD>(); break;
            case Poker7Cmd.COMP_CARDS: message.compareResult = msg.Parse<SC_SUBS_COMP_CARDS_RES>(); break;
            case Poker7Cmd.SAVE: message.compareResult2 = msg.Parse<SC_SUBS_COMP_CARDS_RES>(); break;
            case Poker7Cmd.GAME_START: message.gameStart = msg.Parse<SC_SUBS_GAME_START>(); break;
            case Poker7Cmd.GAME_END: message.gameEnd = msg.Parse<SC_SUBS_GAME_END>(); break;
            case Poker7Cmd.REFRESH_BALANCE: message.refreshBalance = msg.Parse<SC_SUBS_REFRESH_BALANCE>(); break;
        }
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.Game6ServerMessage, message);
    }

    /// <summary>Out of the machine: the machine reads its leaving (the money, the lobby state); then its pages go,
    /// and the room list comes back when the player left from it.</summary>
    void OnGame6Left(JsonWrapper msg)
    {
        SC_SUBS_ROOM_BACKLOBBY left = msg.Parse<SC_SUBS_ROOM_BACKLOBBY>();
        if (UIGame6Root.GetInstance() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.Game6ServerMessage, new Poker7ServerMessage { subCmd = Poker7Cmd.BACK_LOBBY, backLobby = left });
        }
        UIManager.CloseUI(UIManager.WaitingUI);
        if (left == null || !left.result || left.levelPlayerId != LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id)
        {
            return;
        }
        foreach (string page in UIGame6Config.S_GAME6_PREFABS)
        {
            UIManager.CloseUI(page);
        }
        UIManager.CloseUI(UIManager.Game6TableUI);
        mCurrentGame = mCurrentRoom = null;
        mRoomEnterBody = null;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.UpdateCoin, null);
        GameManager gameManager = LMMonoSingleton<GameManager>.GetInstance();
        if (gameManager.GetBackFunction() == EFunctionType.enFunc_SevenPage)
        {
            gameManager.SetBackFunction(EFunctionType.enFunc_None);
            UIManager.OpenUI(UIManager.SevenRoomUI, false).GetComponent<UIRoomSevenPage>().Initialize(gameManager.GetBackRoomGameID());
        }
    }
}
