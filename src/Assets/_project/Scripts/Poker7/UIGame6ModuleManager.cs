using ClientProto;
using UnityEngine;

/// <summary>The pages (modules) of the seven-poker table: each opened and closed by its prefab path, the loading and
/// refresh pages shown while the server answers, the bank pages hidden in the machine's cashier, and the table's
/// game messages to the server.</summary>
public class UIGame6ModuleManager
{
    public string mLoadingPage = UIManager.WaitingUI;
    public string mRefreshPage = UIManager.WaitingUI;

    public GameObject OpenModule(string path, bool isAsync)
    {
        return UIManager.OpenUI(path, isAsync);
    }

    public void CloseModule(string path)
    {
        UIManager.CloseUI(path);
    }

    /// <summary>The cashier's bank page (the one the rule flag chooses).</summary>
    public string GetHideModuleForPay()
    {
        return UIManager.GetBankPageResPath();
    }

    /// <summary>The live app's withdraw-only bank page.</summary>
    public string GetHideModuleForIosPay()
    {
        return UIManager.BankGartaroUI;
    }

    public void SendClientMessage(CmdType cmd, string gameId, int subCmd, string data)
    {
        CS_CMD_GAME_MESSAGE msg = new CS_CMD_GAME_MESSAGE { cmd = (int)cmd, gameid = gameId, subcmd = subCmd, data = data };
        __GameNetManager.SendMsg(JsonUtility.ToJson(msg));
    }
}
