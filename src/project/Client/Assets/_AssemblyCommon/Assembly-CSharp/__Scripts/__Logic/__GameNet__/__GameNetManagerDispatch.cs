using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The connection states, and the dispatch of each received message to the handler registered for its cmd
/// (game messages: for their game id and sub-command); the answer to a reconnect login is the transport's own.
/// </summary>
public enum myConnectStatus
{
    enConnectStatus_DisConnected,
    enConnectStatus_Connecting,
    enConnectStatus_Connected,
}

public static partial class __GameNetManager
{
    [System.Serializable]
    class MsgHead
    {
        public int cmd;
        public string gameid;
        public int subcmd;
        public string data;
        public ReconnectResult body;
    }

    [System.Serializable]
    class ReconnectResult
    {
        public bool result;
    }

    /// <summary>True when the client itself closed the connection.</summary>
    public static bool isManualDis
    {
        get { return __GameWebSocket.ClosedByClient; }
    }

    static void DispatchMsg(string jsdata)
    {
        MsgHead head = JsonUtility.FromJson<MsgHead>(jsdata);
        CmdType destination = (CmdType)head.cmd;
        NetEventDelegate handler = null;
        JsonWrapper wrapper = new JsonWrapper { destination = destination, jsonData = jsdata };
        if (destination == CmdType.CMD_RECONNECT_LOGIN)
        {
            OnReconnectLogin(head.body != null && head.body.result);
            return;
        }
        if (destination == CmdType.CMD_GAME_MESSAGE)
        {
            Dictionary<int, NetEventDelegate> game;
            if (head.gameid != null && NetCmdCallBackDictionaryByString.TryGetValue(head.gameid, out game))
            {
                game.TryGetValue(head.subcmd, out handler);
            }
            wrapper.jsonData = head.data;
        }
        else
        {
            cs_NetCmdCallBackDictionary.TryGetValue(destination, out handler);
        }
        if (handler != null)
        {
            handler(wrapper);
        }
        else if (destination != CmdType.CMD_HEARTBEAT)
        {
            Debug.Log("no handler for message " + head.cmd + (head.gameid != null ? " game " + head.gameid + "/" + head.subcmd : string.Empty));
        }
    }

    /// <summary>The server took the session back: stop waiting, and go back to the table if the player was at one.</summary>
    static void OnReconnectLogin(bool result)
    {
        if (!result)
        {
            return;
        }
        StopWaitingReconnectLogin();
        if (__StateStack._NowStateScriptName() == "CStateGame")
        {
            SendReconnectConfirm();
        }
    }
}
