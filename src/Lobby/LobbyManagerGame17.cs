using System;
using ClientProto;
using Dragons5Proto;
using Game17New;
using UnityEngine;

/// <summary>The slot room and Five Dragon (game 17): the slot room's game list (game message of game 17, sub-command
/// 21) goes to the slot room as an event, Five Dragon's room list (20) to its room page; entering a room (cmd 41)
/// opens the table in the game state; the table's messages go to it as Dragon5GameMessage events (each read for its
/// sub-command, with its logic sequence); out of the room, the table goes and the room list shows again.</summary>
public partial class LobbyManager
{
    internal const string Game17Id = "17";
    internal const int SubSlotGameList = 21;

    static readonly PT_SUB[] Game17SubCmds =
    {
        PT_SUB.SUBS_GAME_START, PT_SUB.SUBS_GAME_SMALLGAME_START, PT_SUB.SUBS_SET_AUTO_TIMES, PT_SUB.SUBS_UPDATE_JACKPOT_POOL,
        PT_SUB.SUBS_GAME_START_JACKPOT, PT_SUB.SUBS_GAME_SMALLGAME_SELECT_DRAGON, PT_SUB.SUBS_GAME_JACKPOT_TURNOVER_DRAGON,
        PT_SUB.SUBS_BROAD_CHANGE_BET, PT_SUB.SUBS_GAMBLE_SELECT_START, PT_SUB.SUBS_GAMBLE_SELECT,
        PT_SUB.SUBS_GAMBLE_SELECT_CLOSE_WINDOW, PT_SUB.SUBS_REFRESH_BALANCE, PT_SUB.SUBS_LEAVE,
    };

    /// <summary>The logic sequence a table message carries.</summary>
    [Serializable]
    class Game17Numbered
    {
        public int logicSeq;
    }

    void InitGame17()
    {
        __GameNetManager.AddNetCmdCallBackByString(Game17Id, SubSlotGameList,
            msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.SlotMachineGameListRet, msg.Parse<MC2S_SoltGameList>()));
        __GameNetManager.AddNetCmdCallBackByString(Game17Id, (int)RoomListCmd.QUERY_ROOMLIST,
            msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.DragonRoomList, msg.Parse<Dragons5Proto.SC_SUBS_QUERY_ROOMLIST>()));
        foreach (PT_SUB subCmd in Game17SubCmds)
        {
            PT_SUB sub = subCmd;
            __GameNetManager.AddNetCmdCallBackByString(Game17Id, (int)sub, msg => OnGame17Message(sub, msg));
        }
    }

    /// <summary>Asks for the slot room's games, their players and jackpots.</summary>
    public void RequestSlotMachineGameList()
    {
        JokerPokerHandle.Send(Game17Id, SubSlotGameList, "{}");
    }

    void OnGame17Message(PT_SUB sub, JsonWrapper msg)
    {
        Variable_ForServerReconnect message = new Variable_ForServerReconnect { subCMD = (int)sub };
        switch (sub)
        {
            case PT_SUB.SUBS_GAME_START: message.BroadGameMessage = msg.Parse<SC_SUBS_GAME_START>(); break;
            case PT_SUB.SUBS_GAME_SMALLGAME_START: message.SmallGameMessage = msg.Parse<SC_SUBS_GAME_SMALLGAME_START>(); break;
            case PT_SUB.SUBS_SET_AUTO_TIMES: message.AutoGameMessage = msg.Parse<SC_SUBS_SET_AUTO_TIMES>(); break;
            case PT_SUB.SUBS_UPDATE_JACKPOT_POOL: message.UpgradeJackpotPool = msg.Parse<SC_SUBS_UPDATE_JACKPOT_POOL>(); break;
            case PT_SUB.SUBS_GAME_START_JACKPOT: message.JackpotInfoMessage = msg.Parse<SC_SUBS_GAME_START_JACKPOT>(); break;
            case PT_SUB.SUBS_GAME_SMALLGAME_SELECT_DRAGON: message.SmallGameSelectMessage = msg.Parse<SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON>(); break;
            case PT_SUB.SUBS_GAME_JACKPOT_TURNOVER_DRAGON: message.JackpotTrunoverDragon = msg.Parse<SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(); break;
            case PT_SUB.SUBS_BROAD_CHANGE_BET: message.ChangeBetMessage = msg.Parse<SC_SUBS_BROAD_CHANGE_BET>(); break;
            case PT_SUB.SUBS_REFRESH_BALANCE: message.BalanceMessage = msg.Parse<SC_SUBS_REFRESH_BALANCE>(); break;
            case PT_SUB.SUBS_LEAVE: message.LevelMesage = msg.Parse<SC_SUBS_LEAVE>(); break;
            default: message.GambleMessage = msg.Parse<SC_SUBS_GAMBLE_SELECT>(); break;
        }
        GameOptMessage.OptObj numbered = new GameOptMessage.OptObj { logicSeq = msg.Parse<Game17Numbered>().logicSeq };
        GameOptMessage opt = new GameOptMessage { optType = (int)sub, message = message };
        opt.startObj = opt.moneyExchangeObj = opt.backLobbyObj = opt.jackpotPoolObj = opt.startFreeGameObj = opt.reachJackpotObj =
            opt.joinInGameObj = opt.turnOverDragonSceneObj = opt.freeGameResultObj = opt.turnOverDragonObj = numbered;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.Dragon5GameMessage, opt);
    }

    void OnEnterGame17Room(SC_CMD_ROOM_ENTER_body body)
    {
        if (body.gameid != Game17Id)
        {
            return;
        }
        if (UIGame17NewRoot.Instance != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.GameRoomRevert, body);
            return;
        }
        __StateStack.SwitchState("CStateGame", false);
        UIManager.OpenUI(UIManager.Game17TableUI, false).GetComponent<UIGame17NewRoot>().MyStart();
    }

    /// <summary>Out of the Five Dragon room: the table and its pages go, the lobby state comes back with the money,
    /// and the room list, if open, is asked for again.</summary>
    internal void OnGame17Left()
    {
        UIManager.CloseUI(UIManager.Game17GambleUI);
        UIManager.CloseUI(UIManager.Game17RuleUI);
        UIManager.CloseUI(UIManager.Game17SelectDragonUI);
        UIManager.CloseUI(UIManager.Game17TableUI);
        __StateStack.SwitchState("CStateHome", false);
        mCurrentGame = mCurrentRoom = null;
        mRoomEnterBody = null;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.UpdateCoin, null);
        GameObject roomList = GameObject.Find("UIRoot/UIRoomDragonNewPage");
        if (roomList != null)
        {
            roomList.SetActive(false);
            roomList.SetActive(true);
        }
    }
}
