/*
 * Keeps the lobby's share of the session and routes the lobby's network replies: Init clears the
 * current game and room, registers a callback per lobby command, then runs each game's own setup.
 * Requests go out as JSON through SendLobby or SendChangeAccount; the registered handlers update
 * the account, show a tip or box, close a page, or raise a GlobalEventNotify event so pages
 * redraw. Quick seat runs in steps: InquiringQuickSeatInfo records the game asked about,
 * EnterQuickSeatPage asks for its rooms, OnQuickSeatInfo keeps only that game's answer, and
 * ReqQuickSeatInfo asks for a seat, which OnQuickSeat turns into EnterGame.
 */
using ClientProto;
using UnityEngine;

/// <summary>The lobby's side of the session: the game the player is in, and changes to the player's account.</summary>
public partial class LobbyManager : LMMonoSingleton<LobbyManager>
{
    string mCurrentGame;
    string mCurrentRoom;

    public void Init()
    {
        mCurrentGame = null;
        mCurrentRoom = null;
        // Name and avatar changes share OnChangeAccount, since both replies carry the account's
        // whole name and icon.
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_CHANGE_NAME, OnChangeAccount);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_CHANGE_HEAD_ICON, OnChangeAccount);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_CHANGE_PASSWORD, OnChangePassword);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_SEND_MAIL, OnSendMail);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_QUERY_JACKPOT_WINLIST, OnQueryJackpotWinList);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_QUICKSEAT_INFO, OnQuickSeatInfo);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_QUICKSEAT, OnQuickSeat);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_STORE_RECEIPT, OnStoreReceipt);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_QUERY_ROOMLIST, OnRoomList);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_LEAVE_NUMBERGAME_LOBBY, OnLeaveNumberGameLobby);
        // Sitting down, entering a room and adding chips all reply to the same handler, OnTakeIn.
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_ROOM_SITDOWN, OnTakeIn);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_ROOM_ENTER, OnTakeIn);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_ADD_CHIPS, OnTakeIn);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_QUERY_BANK, OnQueryBank);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_QUERY_BANK_NAME_LENGTH, OnQueryBankNameLength);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_QUERY_BANK_DEPOSIT, OnQueryBankDeposit);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_QUERY_BANK_WITHDRAW, OnQueryBankWithdraw);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_QUERY_BANK_STATUS, OnQueryBankStatus);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_QUERY_BANK_BONUS, OnQueryBankBonus);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_BANK_INSERT, OnBankInsert);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_BANK_DEPOSIT, OnBankDeposit);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_BANK_WITHDRAW, OnBankWithdraw);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_QUERY_BANK_RECORD, OnQueryBankRecord);
        __GameNetManager.AddNetCmdCallBack(CmdType.CMD_BANK_RULE, OnBankRule);
        // The per-game setup runs inside this same call, so one Init prepares both the lobby's
        // commands and these games' parts.
        InitGame7();
        InitGame30();
        InitGame14();
        InitGame4();
        InitGame21();
        InitGame40();
        InitGame6();
        InitGame5();
        InitGame17();
    }

    /// <summary>The rooms open for quick seat in the game asked about (mInquiringGameId).</summary>
    public SC_CMD_QUICKSEAT_INFO_body mQuickSeatInfo;
    /// <summary>
    /// Empty until a game is asked about; replies for any other game are dropped in
    /// OnQuickSeatInfo.
    /// </summary>
    public string mInquiringGameId = string.Empty;

    public void SendMail(string title, string content)
    {
        SendLobby(CmdType.CMD_SEND_MAIL, new CS_CMD_LOBBY_body { title = title, content = content });
    }

    public void QueryJackpotWinList(string gameId)
    {
        SendLobby(CmdType.CMD_QUERY_JACKPOT_WINLIST, new CS_CMD_LOBBY_body { gameid = gameId });
    }

    public void InquiringQuickSeatInfo(string gameId)
    {
        mInquiringGameId = gameId;
        // The previous game's rooms are dropped here, so mQuickSeatInfo stays null until the reply
        // for this game arrives.
        mQuickSeatInfo = null;
    }

    public void EnterQuickSeatPage(string gameId)
    {
        SendLobby(CmdType.CMD_QUICKSEAT_INFO, new CS_CMD_LOBBY_body { gameid = gameId });
    }

    /// <summary>Asks for a seat at a table of that level (roomType), size (maxPlayer) and speed (1 = fast).</summary>
    public void ReqQuickSeatInfo(string gameId, int roomType, int maxPlayer, int speed)
    {
        // isFast is true only for speed 1; 0, 2 or any other value asks for a normal table.
        SendLobby(CmdType.CMD_QUICKSEAT, new CS_CMD_LOBBY_body { gameid = gameId, roomType = roomType, maxPlayer = maxPlayer, isFast = speed == 1 });
    }

    void SendLobby(CmdType cmd, CS_CMD_LOBBY_body body)
    {
        // Wraps the body with the numeric command into one CS_CMD_LOBBY and sends it as JSON; the
        // mail, jackpot and quick seat requests all go through here.
        __GameNetManager.SendMsg(JsonUtility.ToJson(new CS_CMD_LOBBY { cmd = (int)cmd, body = body }));
    }

    void OnSendMail(JsonWrapper msg)
    {
        SC_CMD_RESULT reply = msg.Parse<SC_CMD_RESULT>();
        // On success the mail page closes and a localized success tip shows; on failure the page
        // stays open and the server's errmsg becomes the tip.
        if (reply.body.result)
        {
            UIManager.CloseUI(UIManager.MailUI);
        }
        GameManager.tran(reply.body.result ? LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_MAIL_SEND_SUCCESS) : reply.body.errmsg, GameManager.MsgType.enType_Tip);
    }

    void OnQueryJackpotWinList(JsonWrapper msg)
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.QueryJackpotWinListResp, msg.Parse<SC_CMD_QUERY_JACKPOT_WINLIST>());
    }

    void OnQuickSeatInfo(JsonWrapper msg)
    {
        SC_CMD_QUICKSEAT_INFO reply = msg.Parse<SC_CMD_QUICKSEAT_INFO>();
        // Example: after InquiringQuickSeatInfo("5"), a reply for game "7" is ignored; only a
        // reply with gameid "5" is kept and raises OPEN_QUICK.
        if (reply.body.gameid == mInquiringGameId)
        {
            mQuickSeatInfo = reply.body;
            LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.OPEN_QUICK, null);
        }
    }

    /// <summary>The room the server picked: the player goes in; none fitting: its message.</summary>
    void OnQuickSeat(JsonWrapper msg)
    {
        SC_CMD_RESULT reply = msg.Parse<SC_CMD_RESULT>();
        if (reply.body.result)
        {
            UIManager.CloseUI(UIManager.QuickSeatUI);
            // The quick seat page closes before entering, and the buy-in -1 goes on to RequestRoom
            // unchanged.
            EnterGame(reply.body.gameid, reply.body.roomid, -1L);
        }
        else
        {
            GameManager.tran(reply.body.errmsg, GameManager.MsgType.enType_Tip);
        }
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
        // A failed change shows the server's error as a box and leaves the stored account as it
        // was.
        if (!reply.body.result)
        {
            GameManager.tran(reply.body.errmsg, GameManager.MsgType.enType_Box);
            return;
        }
        // The reply's data overwrites both name and icon, whichever was asked for, then the two
        // events let listening pages redraw the account.
        AccountBaseInfo account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        account.name = reply.body.data.name;
        account.icon = reply.body.data.icon;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.ON_LOGIN_BACK, null);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.UpdateAccountInfo, null);
    }

    void OnChangePassword(JsonWrapper msg)
    {
        SC_CMD_CHANGE_ACCOUNT reply = msg.Parse<SC_CMD_CHANGE_ACCOUNT>();
        // A password reply changes nothing stored: only a tip shows, localized on success, the
        // server's errmsg otherwise.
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
        // Game and room are cleared before LoginManager is reset, so nothing still points at the
        // old session's table.
        mCurrentGame = null;
        mCurrentRoom = null;
        LMMonoSingleton<LoginManager>.GetInstance().Init();
    }

    /// <summary>Into the room the server says the player is still in (or quick seat picked), asked for as the room
    /// pages ask: the answer opens the game's table.</summary>
    public void EnterGame(string gameId, string roomId, long buyIn)
    {
        Debug.Log("enter game " + gameId + " room " + roomId);
        // Only logs and forwards to RequestRoom; mCurrentGame is not set here.
        RequestRoom(gameId, roomId, buyIn);
    }
}
