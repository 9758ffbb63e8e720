using System.Collections.Generic;
using LMGame;
using UnityEngine;

/// <summary>Domino (game 5): the hall's room list (game message sub-command 20) goes to the hall page as an event;
/// entering a room (cmd 41) opens the table in the game state; the table's messages go to it as DominoGameMessage
/// events, the history and the jackpot as their own; leaving (19) brings the lobby back. The player's chair at the
/// table, the chat's emojis and preset phrases, and chat lines sent.</summary>
public partial class LobbyManager
{
    static readonly int[] Game5SubCmds =
    {
        (int)DominoProto.CMDDomino.SEAT_STATUS, (int)DominoProto.CMDDomino.GAME_START, (int)DominoProto.CMDDomino.NOTICE_BET,
        (int)DominoProto.CMDDomino.SEND_BET, (int)DominoProto.CMDDomino.COMP_CARDS_RES, (int)DominoProto.CMDDomino.PRE_SELECTION,
        (int)DominoProto.CMDDomino.CHAT, (int)DominoProto.CMDDomino.OPERATOR_ERROR, (int)DominoProto.CMDDomino.SHOW_LAST_CARD,
    };

    /// <summary>The emojis of the chat (their sprites' names) and the keys of its preset phrases.</summary>
    static readonly string[] ChatEmojNames = { "emoji_0", "emoji_1", "emoji_2", "emoji_3", "emoji_4", "emoji_5" };
    static readonly LocKey[] ChatCommonKeys =
    {
        LocKey.KEY_GAME5_CHAT_0, LocKey.KEY_GAME5_CHAT_1, LocKey.KEY_GAME5_CHAT_2, LocKey.KEY_GAME5_CHAT_3,
    };

    int mMeChair = -1;

    void InitGame5()
    {
        string gameId = DominoProto.DominoGame.GameId;
        __GameNetManager.AddNetCmdCallBackByString(gameId, (int)DominoProto.CMDDomino.QUERY_ROOMLIST,
            msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.DominoRoomList, msg.Parse<DominoProto.SC_SUBS_QUERY_ROOMLIST>()));
        foreach (int subCmd in Game5SubCmds)
        {
            int sub = subCmd;
            __GameNetManager.AddNetCmdCallBackByString(gameId, sub,
                msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.DominoGameMessage, new JokerPokerProto.PBGameMessage { subCmd = sub, data = msg.jsonData }));
        }
        __GameNetManager.AddNetCmdCallBackByString(gameId, (int)DominoProto.CMDDomino.HISTORY,
            msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.DominoHistory, msg.Parse<DominoProto.SC_SUBS_HISTORY>()));
        __GameNetManager.AddNetCmdCallBackByString(gameId, (int)DominoProto.CMDDomino.QUERY_JACKPOT, OnGame5Jackpot);
        __GameNetManager.AddNetCmdCallBackByString(gameId, (int)DominoProto.CMDDomino.ROOM_BACKLOBBY,
            msg => OnGame5Left(msg.Parse<DominoProto.SC_SUBS_ROOM_BACKLOBBY>()));
    }

    void OnEnterGame5Room(ClientProto.SC_CMD_ROOM_ENTER_body body)
    {
        if (body.gameid != DominoProto.DominoGame.GameId)
        {
            return;
        }
        if (RootForIxlaRio.GetInstance() == null)
        {
            __StateStack.SwitchState("CStateGame", false);
        }
        GameObject table = UIManager.OpenUI(UIManager.DominoTableUI, false);
        table.GetComponent<RootForIxlaRio>().MyStart();
    }

    /// <summary>Out of the domino table: the table goes, the lobby comes back with the wallet after the table's
    /// chips went back to it.</summary>
    void OnGame5Left(DominoProto.SC_SUBS_ROOM_BACKLOBBY left)
    {
        UIManager.CloseUI(UIManager.WaitingUI);
        if (left == null || !left.result)
        {
            return;
        }
        UIManager.CloseUI(UIManager.DominoTableUI);
        __StateStack.SwitchState("CStateHome", false);
        mCurrentGame = mCurrentRoom = null;
        mRoomEnterBody = null;
        mMeChair = -1;
        LMMonoSingleton<LoginManager>.GetInstance().setAllCoin(left.coin);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.UpdateCoin, null);
    }

    void OnGame5Jackpot(JsonWrapper msg)
    {
        if (RootForIxlaRio.GetInstance() != null)
        {
            RootForIxlaRio.GetInstance().SetJackpot(msg.Parse<DominoProto.SC_SUBS_QUERY_JACKPOT>().jackpot);
        }
    }

    /// <summary>The player's chair at the table of the game being played (-1: watching).</summary>
    public int GetMeChr()
    {
        return mMeChair;
    }

    public void SetMeChr(int chair)
    {
        mMeChair = chair;
    }

    /// <summary>Asks for the jackpot of the game being played.</summary>
    public void QueryJeackPot()
    {
        JokerPokerHandle.Send(mCurrentGame, (int)DominoProto.CMDDomino.QUERY_JACKPOT, JsonUtility.ToJson(new DominoProto.CS_SUBS_QUERY_JACKPOT()));
    }

    public List<ChatEmojItem> GetChatEmojList(string type)
    {
        List<ChatEmojItem> list = new List<ChatEmojItem>();
        foreach (string name in ChatEmojNames)
        {
            list.Add(new ChatEmojItem { mEmojName = name });
        }
        return list;
    }

    public List<ChatCommonItem> GetChatCommonList(string type)
    {
        List<ChatCommonItem> list = new List<ChatCommonItem>();
        foreach (LocKey key in ChatCommonKeys)
        {
            list.Add(new ChatCommonItem { mLocID = (int)key });
        }
        return list;
    }

    /// <summary>A chat line at the table of the game being played: a phrase (isText) or an emoji's name.</summary>
    public void SendChat(bool isText, string content)
    {
        JokerPokerHandle.Send(mCurrentGame, (int)DominoProto.CMDDomino.CHAT, JsonUtility.ToJson(new DominoProto.CS_SUBS_CHAT { isText = isText, content = content }));
    }
}
