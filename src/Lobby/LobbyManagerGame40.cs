using ClientProto;
using UnityEngine;

/// <summary>The 4D lottery (game 40): entering a draw's room (cmd 41) opens the lottery table in the game state, its
/// layout as the device is held (PlayerPrefs "Screen": 1 landscape); the table's messages (bets 1, leaving 12, the
/// balance 14) go to it as Game40Message events; the draw (2) goes to it to roll; leaving brings the lobby back.</summary>
public partial class LobbyManager
{
    public const string Game40Id = "40";

    void InitGame40()
    {
        foreach (int subCmd in new[] { 1, 12, 14 })
        {
            int sub = subCmd;
            __GameNetManager.AddNetCmdCallBackByString(Game40Id, sub, msg => OnGame40Message(sub, msg));
        }
        __GameNetManager.AddNetCmdCallBackByString(Game40Id, 2, msg =>
        {
            if (UIGame40Root.Instance() != null)
            {
                UIGame40Root.Instance().OnGameResult(msg.Parse<LotteryProto.SC_SUBS_GAME_RESULT>());
            }
        });
    }

    void OnEnterGame40Room(SC_CMD_ROOM_ENTER_body body)
    {
        if (body.gameid != Game40Id)
        {
            return;
        }
        PlayerPrefs.SetInt("Screen", LMMonoSingleton<GameManager>.GetInstance().IsLandscape() ? 1 : 0);
        if (UIGame40Root.Instance() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(body.isReconnect ? EventType.Game40Reconnect : EventType.Game40Revert, body);
            return;
        }
        __StateStack.SwitchState("CStateGame", false);
        UIManager.CloseUI(UIManager.LotteryUI);
        GameObject table = UIManager.OpenUI(UIManager.Game40TableUI, false);
        table.GetComponent<UIGame40Root>().MyStart();
    }

    void OnGame40Message(int subCmd, JsonWrapper msg)
    {
        UIManager.CloseUI(UIManager.WaitingUI);
        LotteryGamePacket packet = new LotteryGamePacket { cmd = subCmd };
        switch (subCmd)
        {
            case 1: packet.sendBet = msg.Parse<LotteryProto.SC_SUBS_SEND_BET>(); break;
            case 12: packet.backLobby = msg.Parse<LotteryProto.SC_SUBS_ROOM_BACKLOBBY>(); break;
            case 14: packet.refreshBalance = msg.Parse<LotteryProto.SC_SUBS_REFRESH_BALANCE>(); break;
        }
        if (UIGame40Root.Instance() == null)
        {
            return;
        }
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.Game40Message, packet);
        if (subCmd == 12 && packet.backLobby.result && __StateStack._NowStateScriptName() == "CStateHome")
        {
            OnGame40Left();
        }
    }

    /// <summary>The table has handled its leaving: the table and its receipt go, the lobby comes back with the money,
    /// and the reason the server gave is shown.</summary>
    void OnGame40Left()
    {
        UIManager.CloseUI(UIManager.LotteryDetailsUI);
        UIManager.CloseUI(UIManager.Game40TableUI);
        UIRoomFivePage.ShowLobby(true);
        mCurrentGame = mCurrentRoom = null;
        mRoomEnterBody = null;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.UpdateCoin, null);
        if (!string.IsNullOrEmpty(mBackReason))
        {
            GameManager.tran(mBackReason, GameManager.MsgType.enType_Tip);
            mBackReason = string.Empty;
        }
    }
}
