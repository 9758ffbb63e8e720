using ClientProto;
using UnityEngine;

/// <summary>The lobby's side of the session: the game the player is in, and changes to the player's account.</summary>
public class LobbyManager : LMMonoSingleton<LobbyManager>
{
    string mCurrentGame;
    string mCurrentRoom;

    public void Init()
    {
        mCurrentGame = null;
        mCurrentRoom = null;
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_CHANGE_NAME, OnChangeAccount);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_CHANGE_HEAD_ICON, OnChangeAccount);
    }

    public void RequestChangeName(string name)
    {
        SendChangeAccount(CmdType.CMD_CHANGE_NAME, name, null);
    }

    public void RequestChangeHeadIcon(string icon)
    {
        SendChangeAccount(CmdType.CMD_CHANGE_HEAD_ICON, null, icon);
    }

    void SendChangeAccount(CmdType cmd, string name, string icon)
    {
        CS_CMD_CHANGE_ACCOUNT request = new CS_CMD_CHANGE_ACCOUNT();
        request.cmd = (int)cmd;
        request.body = new CS_CMD_CHANGE_ACCOUNT_body();
        request.body.name = name;
        request.body.icon = icon;
        __GameNetManager.SendMsg(JsonUtility.ToJson(request));
    }

    /// <summary>The server's answer to a name or avatar change: the account as it now is.</summary>
    void OnChangeAccount(JsonWrapper msg)
    {
        SC_CMD_CHANGE_ACCOUNT reply = msg.Parse<SC_CMD_CHANGE_ACCOUNT>();
        if (!reply.body.result)
        {
            GameManager.tran(reply.body.errmsg, GameManager.MsgType.enType_Box);
            return;
        }
        AccountBaseInfo account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        account.name = reply.body.data.name;
        account.icon = reply.body.data.icon;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.ON_LOGIN_BACK, null);
    }

    public string getCurrentGame()
    {
        return mCurrentGame;
    }

    public void setCurrentGame(string gameId)
    {
        mCurrentGame = gameId;
    }

    /// <summary>Back into the room the server says the player is still in.</summary>
    public void EnterGame(string gameId, string roomId, long buyIn)
    {
        Debug.Log("enter game " + gameId + " room " + roomId);
        mCurrentGame = gameId;
        mCurrentRoom = roomId;
        __StateStack.SwitchState("CStateGame", false);
    }
}
