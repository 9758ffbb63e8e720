/*
 * Keeps one WebSocket connection to a game server alive from static state that Update, driven each
 * frame by the state machine, moves through connecting, heartbeats and reconnection. Init must run
 * first so the socket layer's open, close, send-error and message callbacks reach OnOpen,
 * OnClosed, onSendError and OnRevMsg. Any received message refreshes the receive timestamp, and
 * Update sends a heartbeat every 2.5 seconds. After 5 silent seconds Update starts a reconnect
 * cycle, which ends in a reconnect-login request or, after three failed attempts, a switch to the
 * login state. Command handlers are kept in two registries keyed by command type or by a string
 * and int pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using ClientProto;
using System.Security.Cryptography;
using DG.Tweening;
public static partial class __GameNetManager
{
    /// <summary>
    /// All three are seconds on Time.realtimeSinceStartup: the gap between reconnect attempts, the
    /// heartbeat send interval, and how long without any received message before the link counts as
    /// lost.
    /// </summary>
    public const float COMMONRECONNECTTIMER = 3f;
    public const float HEARTBEATTIMER = 2.5f;
    public const float HEARTBEATDELAYTIMER = 5f;

    /// <summary>
    /// Makes Init wire the socket callbacks once, however often it is called.
    /// </summary>
    static bool bInited = false;

    static Queue<string> m_msgQueue = new Queue<string>();

    static myConnectStatus m_connectStatus = myConnectStatus.enConnectStatus_DisConnected;

    /// <summary>
    /// Set by StartReconnect and cleared by ConnectTo and by a successful open; while true, Update
    /// runs timed reconnect attempts instead of the heartbeat checks.
    /// </summary>
    public static bool NeedReconnect = false;

    /// <summary>
    /// Holds one handler per command type; a later AddNetCmdCallBack for the same type replaces the
    /// earlier one.
    /// </summary>
    static Dictionary<CmdType, NetEventDelegate> cs_NetCmdCallBackDictionary = new Dictionary<CmdType, NetEventDelegate>();
    /// <summary>
    /// Two-level registry: the outer string key maps to handlers keyed by int, and the inner
    /// dictionary is created on the first add for that string.
    /// </summary>
    static Dictionary<string, Dictionary<int,NetEventDelegate>> NetCmdCallBackDictionaryByString = new Dictionary<string, Dictionary<int, NetEventDelegate>>();

    #region
    /// <summary>
    /// Once set by ConnectTo it is kept, so Reconnect and later ConnectTo calls reuse the first
    /// stored address and port.
    /// </summary>
    public static string serverIp = string.Empty;
    public static int serverPort = 0;

    //判断是否得到服务器心跳
    static float lastGetHeartBeatTime = -1;
    /// <summary>
    /// Time of the last heartbeat send or wait refresh; Update sends a heartbeat once now passes
    /// this value plus 2.5.
    /// </summary>
    static float lastCheckTime = -1;
    /// <summary>
    /// Attempts made in the current reconnect cycle; once it is above 2, Update gives up and goes
    /// to login, and a successful open resets it to 0.
    /// </summary>
    static int reconnectCount = 0;
    /// <summary>
    /// Earliest time the next reconnect attempt may run; a successful open resets it to -1.
    /// </summary>
    static float nextReconnectTime = -1;

    /// <summary>
    /// True from SendReconnectLogin until the 3-second window expires, the login state is current,
    /// or StopWaitingReconnectLogin clears it.
    /// </summary>
    static bool isWaitingReconnectLogin = false;
    static float waitingReconnectLoginExpireTime = 0;

    public delegate void NetOpenDelegate(bool bSuccess);
    public delegate void NetCloseDelegate(string jsdata);
    public delegate void NetEventDelegate(JsonWrapper jwrapper);

    /// <summary>
    /// 状态机里update
    /// </summary>
    public static void Update()
    {
        #region 网络监听
        __GameWebSocket.NowDetectSocketMsg();

        if (isWaitingReconnectLogin)
        {
            // Refreshing the send timer during the wait means the first heartbeat comes 2.5
            // seconds after the wait ends, not at once.
            lastCheckTime = Time.realtimeSinceStartup;

            //如果是在登录界面，说明发送了正常的登录，那么就不再监听等待了
            if (__StateStack._NowStateScriptName() != "CStateLogin")
            {

                // Example: the request is sent at t=40, so the deadline is 43; at t=43.1, outside
                // the login state, the lock scene is closed and the login state opens.
                if (Time.realtimeSinceStartup > waitingReconnectLoginExpireTime)
                {
                    //重连登录总时间超过延时，返回登录
                    Debug.LogError("goToLogin:" + waitingReconnectLoginExpireTime + ":" + Time.realtimeSinceStartup);
                    isWaitingReconnectLogin = false;
                    __SceneManager.ExecuteDestroyScene(__SceneManager.kNetworkLockStr);
                    __StateStack.SwitchState ("CStateLogin", false);
                }
                // Returning here skips the reconnect and heartbeat checks for as long as the wait
                // lasts.
                return;
            }
            isWaitingReconnectLogin = false;
        }

        if (NeedReconnect)
        {
            // Attempts are spaced 3 seconds apart. After StartReconnect(false) the count goes 0,
            // 1, 2, 3 with an attempt each time, and at the fourth check 3 > 2 sends the player to
            // login; StartReconnect(true) makes its first attempt at once with the count at 1.
            if (State != myConnectStatus.enConnectStatus_Connected && Time.realtimeSinceStartup > nextReconnectTime)
            {
                nextReconnectTime = Time.realtimeSinceStartup + COMMONRECONNECTTIMER;
                // The retry time is moved forward even here, so in the login state no further
                // attempts are made until NeedReconnect changes.
                if (reconnectCount > 2)
                {
                    if (__StateStack._NowStateScriptName() != "CStateLogin")
                    {
                        //进入登录界面
                        __SceneManager.ExecuteDestroyScene(__SceneManager.kNetworkLockStr);
                        LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_RECONNECT_FAIL_TO_LOGIN_PAGE);

                        __StateStack.SwitchState("CStateLogin", false);
                    }
                }
                else
                {
                    ++reconnectCount;
                    Reconnect();
                    return;
                }
            }
        }
        else
        {
            // The positive check skips this until something has been received. Example: the last
            // message arrives at t=100, so at t=105.1, outside the login state, the lock scene is
            // shown and an immediate reconnect starts.
            if (lastGetHeartBeatTime > 0 && Time.realtimeSinceStartup > lastGetHeartBeatTime + HEARTBEATDELAYTIMER && __StateStack._NowStateScriptName() != "CStateLogin")
            {
                if (__SceneManager._NowSceneName() != __SceneManager.kNetworkLockStr)
                {
                    __SceneManager.ExecuteLoadScene(__SceneManager.kNetworkLockStr, false);
                }
                Debug.Log("lastGetHeartBeatTime" + lastGetHeartBeatTime + ":" + Time.realtimeSinceStartup);
                StartReconnect(true);
                return;
            }

            if (State == myConnectStatus.enConnectStatus_Connected)
            {
                // Example: with the last send at t=10, the next heartbeat goes out on the first
                // frame after t=12.5.
                if (Time.realtimeSinceStartup > lastCheckTime + (HEARTBEATTIMER))
                {
                    lastCheckTime = Time.realtimeSinceStartup;
                    SendHeartBeat();
                }
            }
        }
        #endregion
    }

    public static void Init()
    {
        if (!bInited)
        {
            bInited = true;
            __GameWebSocket.OnOpenCallBack = OnOpen;
            __GameWebSocket.OnCloseCallBack = OnClosed;
            __GameWebSocket.OnSendErrorCallBack = onSendError;
            __GameWebSocket.OnWebMessageCallBack = OnRevMsg;
        }
    }


    /// <summary>
    /// This moves the heartbeat send timer, not the receive timestamp, so the next heartbeat goes
    /// out 2.5 seconds after the given time.
    /// </summary>
    public static void SetGetHeartTime(float time)
    {
       lastCheckTime = time;
    }


    public static void ExitGame()
    {
        Application.Quit();
    }

    public static void Reconnect()
    {
        // Does nothing until ConnectTo has stored an address.
        if (serverIp == null || String.Empty.Equals(serverIp))
        {
            return;
        }
        // Any old socket is closed first, so only one connection is pending, and its status
        // becomes Connecting.
        Disconnect();
        string strUrl = "ws://" + serverIp + ":" + serverPort;
        __GameWebSocket.ConnectToService(strUrl, false);
        m_connectStatus = myConnectStatus.enConnectStatus_Connecting;
    }

    public static void StartReconnect(bool bImmediately)
    {
        Debug.LogError("StartReconnect:" + bImmediately);
        // Clears the receive block set by ToggleRecTimeOut, so messages on the new connection are
        // handled again.
        bRecTimeOut = false;
        Disconnect();
        NeedReconnect = true;
        // Either way the next timed attempt in Update is 3 seconds away; the immediate path has
        // already used one of the three attempts.
        if (bImmediately)
        {
            reconnectCount = 1;
            nextReconnectTime = Time.realtimeSinceStartup + 3;
            Reconnect();
        }
        else
        {
            reconnectCount = 0;
            nextReconnectTime = Time.realtimeSinceStartup + 3;
        }
    }

    public static myConnectStatus State
    {
        get { return m_connectStatus; }
    }

    public static void StopWaitingReconnectLogin()
    {
        isWaitingReconnectLogin = false;
    }

    #endregion

    #region
    public static void SetGetHeartBeatTimer()
    {
        lastGetHeartBeatTime = Time.realtimeSinceStartup;
    }

    #region reconnect

    /// <summary>
    /// login网发送重连请求
    /// </summary>
    public static void SendReconnectLogin()
    {
        Debug.LogError("SendReconnectLogin" + Time.realtimeSinceStartup);
        CS_CMD_RECONNECT_LOGIN cs_reconnect = new CS_CMD_RECONNECT_LOGIN();
        cs_reconnect.cmd = (int)CmdType.CMD_RECONNECT_LOGIN;

        cs_reconnect.body = new CS_CMD_RECONNECT_LOGIN_body();

        cs_reconnect.body.gameid = "4";
        // The id and token come from the account info that LoginManager keeps.
        cs_reconnect.body.playerId = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id;
        cs_reconnect.body.token = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().token;

        string s = JsonUtility.ToJson(cs_reconnect);

        // Opens a 3-second window in which Update waits for the reply instead of running its
        // reconnect and heartbeat checks.
        isWaitingReconnectLogin = true;
        lastCheckTime = Time.realtimeSinceStartup;
        waitingReconnectLoginExpireTime = Time.realtimeSinceStartup + 3;
        // Sent with content logging off, so the token does not reach the log.
        SendMsg(s, false, false);
    }

    /// <summary>
    /// 发送login网请求
    /// </summary>
    public static void SendReconnectConfirm()
    { 
        CS_CMD_REVERT_GAME revert = new CS_CMD_REVERT_GAME();
        revert.cmd = (int)CmdType.CMD_REVERT_GAME;

        string s = JsonUtility.ToJson(revert);

        SendMsg(s);
    }

    #endregion
    #endregion

    /// <summary>
    /// 心跳包
    /// </summary>
    public static void SendHeartBeat()
    {
        CS_HEARTBEAT hb = new CS_HEARTBEAT();

        hb.cmd = (int)CmdType.CMD_HEARTBEAT;

        // The sequence is -1000 in the login state; otherwise it comes from the first game root
        // found with a live instance, then from the registered supplement function, and falls back
        // to -1.
        int seq = -1;

        if (__StateStack._NowStateScriptName() == "CStateLogin")
        {
            seq = -1000;
        }
        else
        {
            // The order of these checks decides which root wins when more than one instance
            // exists.
            if (UIGame4Root.GetInstance() != null)
            {
                seq = UIGame4Root.GetInstance().mHeartBeatLogicSeq;
            }
            else if (RootForIxlaRio.GetInstance() != null)
            {
                seq = RootForIxlaRio.GetInstance().mHeartBeatLogicSeq;
            
            }else if (UIGame6Root.GetInstance() != null)
            {
                seq = UIGame6Root.GetInstance().GetLogicSeq();
            }
            else if (Game7.UIGame7Root.Instance != null)
            {
                seq = Game7.UIGame7Root.Instance.LogicSeq;
            }
            else if (UIGame8Root.GetInstance() != null)
            {
                seq = UIGame8Root.GetInstance().mHeartBeatLogicSeq;
            }
            else if (UIGame9Root.GetInstance() != null)
            {
                seq = UIGame9Root.GetInstance().mHeartBeatLogicSeq;
            }
            else if (UIGame10Root.GetInstance() != null)
            {
                seq = UIGame10Root.GetInstance().mHeartBeatLogicSeq;
            }
            else if (UIGame11Root.GetInstance() != null)
            {
                seq = UIGame11Root.GetInstance().mHeartBeatLogicSeq;
            }
            else if (Game12.UIGame12Root.Instance != null)
            {
                seq = Game12.UIGame12Root.Instance.LogicSeq;
            }
            else if (Game13.UIGame13Root.GetInstance() != null)
            {
                seq = Game13.UIGame13Root.GetInstance().GetLogicSeq();
            }
            else if (UIGame14Root.GetInstance() != null)
            {
                seq = UIGame14Root.GetInstance().mHeartBeatLogicSeq;
            }
			else if (Game17New.UIGame17NewRoot.Instance != null)
            {
                seq = Game17New.UIGame17NewRoot.Instance.GetCurGameSequence();
            }
            else if (Game18.UIGame18Root.Instance != null)
            {
                seq = Game18.UIGame18Root.Instance.LogicSeq;
            }
            else if (Game19.UIGame19Root.Instance != null)
            {
                seq = Game19.UIGame19Root.Instance.LogicSeq;
            }
            else if (Game20.UIGame20Root.Instance != null)
            {
                seq = Game20.UIGame20Root.Instance.LogicSeq;
            }
            else if (Game21.UIGame21Root.Instance != null)
            {
                seq = Game21.UIGame21Root.Instance.LogicSeq;
            }
            else if (UIGame25Root.GetInstance() != null)
            {
                seq = UIGame25Root.GetInstance().mHeartBeatLogicSeq;
            }
            else if (UIGame30Root.GetInstance() != null)
            {
                seq = UIGame30Root.GetInstance().mHeartBeatLogicSeq;
            }
            else if (UIGame40Root.Instance() != null)
            {
                seq = UIGame40Root.Instance().MyGetCurLogicSeq();
            }
            else if (RootForIxlaRio.GetInstance() != null)
            {
                seq = RootForIxlaRio.GetInstance().mHeartBeatLogicSeq;
            }
            else if (onGetHeartBeatLogicSeq != null)
            {
                seq = onGetHeartBeatLogicSeq();
            }
            else
            {
                seq = -1;
            }
        }
        hb.logicSeq = seq;

        // Reports 1 only while the CStateGame state is current.
        hb.isInRoom = (__StateStack._NowStateScriptName() == "CStateGame" ? 1 : 0);

        Debug.LogError("heartBeatLogicSeq:" +hb.logicSeq + UIGame4Root.GetInstance());

        string s = JsonUtility.ToJson(hb);

        SendMsg(s);
    }


    /// <summary>
    /// While true, OnRevMsg drops messages without refreshing the receive time, so Update's
    /// 5-second check will start a reconnect.
    /// </summary>
    static bool bRecTimeOut = false;
    /// <summary>
    /// 指定一个服务器进行连接
    /// </summary>
    /// <param name="ip">地址</param>
    /// <param name="port">端口</param>
    public static void ConnectTo(string ip, int port)
    {
        // A new ip is taken only when no address is stored yet; later calls reuse the stored
        // address and ignore their arguments.
        if (serverIp==null || serverIp==string.Empty)
        {
            if (ip == null || ip == string.Empty)
            {
                // With neither a stored nor a given address, the application quits.
                Application.Quit();
                return;
            }
            serverIp = ip;
            serverPort = port;
        }

        // Clears any pending reconnect cycle before starting a new connection.
        m_connectStatus = myConnectStatus.enConnectStatus_DisConnected;
        NeedReconnect = false;

        string strUrl = "ws://" + serverIp + ":" + serverPort;
        Debug.LogError("strUrl:" + strUrl);
        
        __GameWebSocket.ConnectToService(strUrl, false);
        m_connectStatus = myConnectStatus.enConnectStatus_Connecting;
    }

    public static void ToggleRecTimeOut()
    {
        bRecTimeOut = !bRecTimeOut;
    }

    public static void Disconnect()
    {
        m_connectStatus = myConnectStatus.enConnectStatus_DisConnected;
        __GameWebSocket.DisconnectService();
    }

    public static string DecodeBase64(Encoding encoding, string base64)
    {
        string result = string.Empty;
        // Conversion runs outside the try, so malformed base64 throws to the caller, while a
        // failed character decode leaves the empty result.
        byte[] bytes = Convert.FromBase64String(base64);
        try
        {
            result = encoding.GetString(bytes);
        }
        catch
        {
        }
        return result;
    }

    /// <summary>
    /// 收到消息
    /// </summary>
    /// <param name="jsdata"></param>
    static void OnRevMsg(string jsdata)
    {
        if (bRecTimeOut)
        {
            return;
        }
        // Any message, not only heartbeat replies, counts as proof that the link is alive.
        lastGetHeartBeatTime = Time.realtimeSinceStartup;

        if (jsdata != null && jsdata.Length > 0)
        {
            DispatchMsg(jsdata);
        }
        else
        {
            Debug.LogError("OnWebSocketRcvStringMsg rev null msg !!!!");
        }
    }

    public static void SupplementLogicSeqFunc(Func<int> SupplementLogicSeq)
    {
        // Supplies the heartbeat sequence when none of the listed game roots has an instance; the
        // Revert method removes the same function.
        onGetHeartBeatLogicSeq += SupplementLogicSeq;
    }

    public static void RevertSupplementLogicSeqFunc(Func<int> RevertSupplementLogicSeq)
    {
        onGetHeartBeatLogicSeq -= RevertSupplementLogicSeq;
    }

    static Func<int> onGetHeartBeatLogicSeq;

    /// <summary>
    /// 发送消息
    /// </summary>
    /// <param name="msg">消息json字符串</param>
    public static void SendMsg(string msg, bool isByte = false)
    {
        SendMsg(msg, isByte, true);
    }

    /// <summary>
    /// Both public sends go through here with logging on; only the reconnect-login request hides
    /// its content. Send exceptions are logged and not rethrown.
    /// </summary>
    static void SendMsg(string msg, bool isByte, bool logContent)
    { 
        Debug.Log("Send : " + (logContent ? msg : "<hidden>")); 
        try
        {
            if (isByte)
            {
                // Encoding.Default depends on the platform, so the bytes for non-ASCII text can
                // differ between devices.
                byte[] datas = Encoding.Default.GetBytes(msg);
                __GameWebSocket.WS_SendData(datas);
            }
            else
            {
                __GameWebSocket.WS_SendString(msg);
            }
         
        }
        catch (Exception ex)
        {
            Debug.LogError("Send Fail|" + ex);
        }
    }

    static void OnOpen(string jsdata)
    {
        if (m_iNetOpenDelegate != null)
        {
            // An empty or null payload counts as success; any other text is treated as an error.
            bool bSuccess = jsdata == null || jsdata.Length == 0;
            if (bSuccess)
            {
                Debug.LogError("bSuccess:" + lastGetHeartBeatTime);
                // Resets the heartbeat and retry timers so the new connection starts with a full
                // 5-second grace period and a fresh attempt count.
                lastGetHeartBeatTime = Time.realtimeSinceStartup;
                nextReconnectTime = -1;
                reconnectCount = 0;
                m_connectStatus = myConnectStatus.enConnectStatus_Connected;
                // A reconnect-login is requested only if this open ended a reconnect cycle in the
                // game or home state, and only the home state closes the lock scene here.
                if (__StateStack._NowStateScriptName() == "CStateGame" || __StateStack._NowStateScriptName() == "CStateHome")
                {
                    if (NeedReconnect)
                    {
                        SendReconnectLogin();
                    }
                    if (__StateStack._NowStateScriptName() == "CStateHome")
                    {
                        __SceneManager.ExecuteDestroyScene(__SceneManager.kNetworkLockStr);
                    }
                }
                NeedReconnect = false;
            }
            else
            {
                m_connectStatus = myConnectStatus.enConnectStatus_DisConnected;
            }
            m_iNetOpenDelegate(bSuccess);
        }
        else if (__StateStack._NowStateScriptName() == "CStateLogin")
        {
            GameObject go = __SceneManager.ExecuteLoadScene(__SceneManager._GetTipsSceneName(), false);
            if (go != null)
            {
                UITipsPage ui = go.GetComponent<UITipsPage>();
                if (ui != null)
                {
                    ui.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_LOGINPAGE_CONNECT_ERROR), 1);
                }
            }
        }
    }

    static void OnClosed(string jsdata)
    {
        if (__StateStack._NowStateScriptName() == "CStateLogin")
        {
            GameObject go = __SceneManager.ExecuteLoadScene(__SceneManager._GetTipsSceneName(), false);
            if (go != null)
            {
                UITipsPage ui = go.GetComponent<UITipsPage>();
                if (ui != null)
                {
                    ui.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_LOGINPAGE_CONNECT_ERROR), 1);
                }
            }
        }

        // The status is set to disconnected only when a close handler is registered.
        if (m_iNetCloseDelegate != null)
        {
            m_connectStatus = myConnectStatus.enConnectStatus_DisConnected;
            m_iNetCloseDelegate(jsdata);
        }
    }

    static void onSendError(byte[] jsp)
    {
    }


    static NetOpenDelegate m_iNetOpenDelegate;
    public static event NetOpenDelegate HandleNetOpenEvent
    {
        // Subscribers are combined into one multicast delegate, and remove is skipped when nothing
        // is registered.
        add
        {
            if (m_iNetOpenDelegate == null)
            {
                m_iNetOpenDelegate = value;
            }
            else
            {
                m_iNetOpenDelegate += value;
            }
        }

        remove
        {
            if (m_iNetOpenDelegate != null)
            {
                m_iNetOpenDelegate -= value;
            }
        }
    }

    static NetCloseDelegate m_iNetCloseDelegate;
    public static event NetCloseDelegate HandleNetCloseEvent
    {
        add
        {
            if (m_iNetCloseDelegate == null)
            {
                m_iNetCloseDelegate = value;
            }
            else
            {
                m_iNetCloseDelegate += value;
            }
        }

        remove
        {
            if (m_iNetCloseDelegate != null)
            {
                m_iNetCloseDelegate -= value;
            }
        }
    }

    #region net callback set

    public static void AddNetCmdCallBack(CmdType destination, NetEventDelegate cmdCallBack)
    {
        if (cs_NetCmdCallBackDictionary != null)
        {
            if (cmdCallBack != null)
            {
                // A null handler is ignored.
                cs_NetCmdCallBackDictionary[destination] = cmdCallBack;
            }
        }
    }

    public static void RevertNetCmdCallBack(CmdType destination, NetEventDelegate cmdCallBack)
    {
        if (cs_NetCmdCallBackDictionary != null)
        {
            if (cmdCallBack != null)
            {
                // The key is kept with a null handler, whatever non-null handler is passed in.
                cs_NetCmdCallBackDictionary[destination] = null;
            }
        }
    }

    public static void AddNetCmdCallBackByString(string strKey, int iKey, NetEventDelegate cmdCallBack)
    {
        if (NetCmdCallBackDictionaryByString != null)
        {
            if (cmdCallBack != null)
            {
                // Creates the inner dictionary on the first handler for this string key.
                if (!NetCmdCallBackDictionaryByString.ContainsKey(strKey))
                {
                    NetCmdCallBackDictionaryByString[strKey] = new Dictionary<int, NetEventDelegate>();
                }
                NetCmdCallBackDictionaryByString[strKey][iKey] = cmdCallBack;
            }
        }
    }

    public static void RevertNetCmdCallBackByString(string strKey, int iKey, NetEventDelegate cmdCallBack)
    {
        if (NetCmdCallBackDictionaryByString != null)
        {
            if (cmdCallBack != null)
            {
                if (NetCmdCallBackDictionaryByString.ContainsKey(strKey))
                {
                    // Nulls the inner entry and keeps its key; nothing happens when the string key
                    // was never added.
                    NetCmdCallBackDictionaryByString[strKey][iKey] = null;
                }
            }
        }
    }

    #endregion
}
