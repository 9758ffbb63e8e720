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
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_CHANGE_PASSWORD, OnChangePassword);
    }

    public void RequestChangeName(string name)
    {
        SendChangeAccount(CmdType.CMD_CHANGE_NAME, new CS_CMD_CHANGE_ACCOUNT_body { name = name });
    }

    public void RequestChangeHeadIcon(string icon)
    {
        SendChangeAccount(CmdType.CMD_CHANGE_HEAD_ICON, new CS_CMD_CHANGE_ACCOUNT_body { icon = icon });
    }

    public void RequestChangePassword(string oldPassword, string newPassword)
    {
        SendChangeAccount(CmdType.CMD_CHANGE_PASSWORD, new CS_CMD_CHANGE_ACCOUNT_body { oldPassword = oldPassword, newPassword = newPassword });
    }

    void SendChangeAccount(CmdType cmd, CS_CMD_CHANGE_ACCOUNT_body body)
    {
        CS_CMD_CHANGE_ACCOUNT request = new CS_CMD_CHANGE_ACCOUNT();
        request.cmd = (int)cmd;
        request.body = body;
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
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.UpdateAccountInfo, null);
    }

    void OnChangePassword(JsonWrapper msg)
    {
        SC_CMD_CHANGE_ACCOUNT reply = msg.Parse<SC_CMD_CHANGE_ACCOUNT>();
        string text = reply.body.result ? LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_PROFILE_PASSWORD_CHANGED) : reply.body.errmsg;
        GameManager.tran(text, GameManager.MsgType.enType_Tip);
    }

    public string getCurrentGame()
    {
        return mCurrentGame;
    }

    public void setCurrentGame(string gameId)
    {
        mCurrentGame = gameId;
    }

    /// <summary>The player leaves the session: no game, and no account until the next login.</summary>
    public void Logout()
    {
        mCurrentGame = null;
        mCurrentRoom = null;
        LMMonoSingleton<LoginManager>.GetInstance().Init();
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
