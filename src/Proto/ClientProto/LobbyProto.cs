/*
 * Lobby messages, each an envelope of a command number cmd and a body: a room request carrying
 * game, room, title, content and room settings, a generic result with success, error text, ids and
 * coins, the jackpot win list grouped by jackpot type, and quick-seat info. With JsonUtility,
 * which the game-message sender uses, each public field's name is its JSON key, so renaming a
 * field changes the message.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_LOBBY_body
    {
        public string gameid;
        public string roomid;
        public string title;
        public string content;
        public int roomType;
        public int maxPlayer;
        public bool isFast;
    }

    [Serializable]
    public class CS_CMD_LOBBY
    {
        public int cmd;
        public CS_CMD_LOBBY_body body;
    }

    [Serializable]
    public class SC_CMD_RESULT_body
    {
        public bool result;
        public string errmsg;
        public string gameid;
        public string roomid;
        public long coin;
    }

    [Serializable]
    public class SC_CMD_RESULT
    {
        public int cmd;
        public SC_CMD_RESULT_body body;
    }

    [Serializable]
    public class JackPotItem
    {
        public string date;
        public string name;
        public long win;
        public int roomId;
    }

    [Serializable]
    public class JackPotGroup
    {
        public int jackPotType;
        public int nextSaveIndex;
        public JackPotItem[] itemList;
    }

    [Serializable]
    public class SC_CMD_QUERY_JACKPOT_WINLIST_body
    {
        public string gameid;
        public JackPotGroup[] jackpotGroupList;
    }

    [Serializable]
    public class SC_CMD_QUERY_JACKPOT_WINLIST
    {
        public int cmd;
        public SC_CMD_QUERY_JACKPOT_WINLIST_body body;
    }

    /// <summary>
    /// roomType, maxPlayer and isFast have the same names and types as the last three fields of
    /// CS_CMD_LOBBY_body.
    /// </summary>
    [Serializable]
    public class QuickSeatRoom
    {
        public int roomType;
        public int maxPlayer;
        public bool isFast;
    }

    [Serializable]
    public class SC_CMD_QUICKSEAT_INFO_body
    {
        public string gameid;
        public QuickSeatRoom[] openThings;
    }

    [Serializable]
    public class SC_CMD_QUICKSEAT_INFO
    {
        public int cmd;
        public SC_CMD_QUICKSEAT_INFO_body body;
    }
}
