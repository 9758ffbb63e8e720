using UnityEngine;

/// <summary>Big Two (game 14): the room list (game message sub-command 20) goes to the room page as an event;
/// entering a room (cmd 41) opens the table in the game state; the table's messages (seats, deal, plays, the round's
/// end, refusals) go to it as Big2GameMessage events; leaving (19) brings the lobby back.</summary>
public partial class LobbyManager
{
    static readonly int[] Game14SubCmds =
    {
        (int)Big2Proto.CMDBigTwo.SEAT_STATUS, (int)Big2Proto.CMDBigTwo.GAME_START, (int)Big2Proto.CMDBigTwo.USER_OPERATOR_REQ,
        (int)Big2Proto.CMDBigTwo.GAME_RESULT, (int)Big2Proto.CMDBigTwo.OPERATOR_ERROR,
    };

    void InitGame14()
    {
        __GameNetManager.AddNetCmdCallBackByString(Big2Proto.GameId, (int)Big2Proto.CMDBigTwo.QUERY_ROOMLIST,
            msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.Big2RoomList, msg.Parse<Big2Proto.SC_SUBS_QUERY_ROOMLIST>()));
        foreach (int subCmd in Game14SubCmds)
        {
            int sub = subCmd;
            __GameNetManager.AddNetCmdCallBackByString(Big2Proto.GameId, sub,
                msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.Big2GameMessage, new JokerPokerProto.PBGameMessage { subCmd = sub, data = msg.jsonData }));
        }
        __GameNetManager.AddNetCmdCallBackByString(Big2Proto.GameId, (int)Big2Proto.CMDBigTwo.USER_LEAVE_REQ,
            msg => OnGame14Left(msg.Parse<Big2Proto.SC_SUBS_ROOM_BACKLOBBY>()));
    }

    void OnEnterGame14Room(ClientProto.SC_CMD_ROOM_ENTER_body body)
    {
        if (body.gameid != Big2Proto.GameId)
        {
            return;
        }
        if (UIGame14Root.GetInstance() != null)
        {
            UIGame14Root.GetInstance().MyStart();
            return;
        }
        __StateStack.SwitchState("CStateGame", false);
        GameObject table = UIManager.OpenUI(UIManager.Game14TableUI, false);
        table.GetComponent<UIGame14Root>().MyStart();
    }

    /// <summary>Out of the Big Two table: the table and its pages go, the lobby state comes back with the money
    /// after the table's chips went back to the wallet, and the room list, if open, is asked for again.</summary>
    void OnGame14Left(Big2Proto.SC_SUBS_ROOM_BACKLOBBY left)
    {
        UIManager.CloseUI(UIManager.WaitingUI);
        if (left == null || !left.result)
        {
            return;
        }
        UIManager.CloseUI(UIManager.Game14OptionsUI);
        UIManager.CloseUI(UIManager.Game14BuyInUI);
        UIManager.CloseUI(UIManager.Game14TableUI);
        __StateStack.SwitchState("CStateHome", false);
        mCurrentGame = mCurrentRoom = null;
        mRoomEnterBody = null;
        LMMonoSingleton<LoginManager>.GetInstance().setAllCoin(left.coin);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.UpdateCoin, null);
        if (GameObject.Find("UIRoot/UIBig2RoomPage") != null)
        {
            UIManager.OpenUI(UIManager.Big2RoomUI, false).SendMessage("Initialize", Big2Proto.GameId);
        }
        if (!string.IsNullOrEmpty(left.reason))
        {
            GameManager.tran(GameManager.tran(left.reason), GameManager.MsgType.enType_Tip);
        }
    }
}
