using System;

namespace ClientProto
{
    /// <summary>A game message to the server: cmd 9 (CMD_GAME_MESSAGE), the game, its sub-command and its own message as JSON.</summary>
    [Serializable]
    public class CS_CMD_GAME_MESSAGE
    {
        public int cmd;
        public string gameid;
        public int subcmd;
        public string data;
    }

    /// <summary>A room of fixed tables as the server describes it on entering: its table type and its game's own state
    /// (fixRoomPrivate, JSON of the game's room info, e.g. RouletteProto.PveRoomRouletteInfo).</summary>
    [Serializable]
    public class FixRoomInfo
    {
        public string roomid;
        public int roomtype;
        public string fixRoomPrivate;
    }

    /// <summary>The answer to entering a fixed room (cmd 41): the room, or why not; isReconnect when the player was
    /// already in it.</summary>
    [Serializable]
    public class SC_CMD_ROOM_ENTER_body
    {
        public bool result;
        public string errmsg;
        public string gameid;
        public string roomid;
        public bool isReconnect;
        public FixRoomInfo roomInfo;
        public RoomMember[] memberlist;
    }

    [Serializable]
    public class SC_CMD_ROOM_ENTER
    {
        public int cmd;
        public SC_CMD_ROOM_ENTER_body body;
    }

    /// <summary>Leaving the room for the lobby (cmd 32).</summary>
    [Serializable]
    public class CS_CMD_ROOM_BACKLOBBY
    {
        public int cmd;
    }

    /// <summary>A game message of a room as the table reads it: its sub-command and, filled for that sub-command, the message.</summary>
    public class PBGameRoomBroadCast
    {
        public int subCmd;
        public RouletteProto.SC_SUBS_SEND_BET SC_SUBS_SEND_BET;
        public RouletteProto.SC_SUBS_SEND_BET_CONFIRM SC_SUBS_SEND_BET_CONFIRM;
        public RouletteProto.SC_SUBS_SEND_BET_UNDO SC_SUBS_SEND_BET_UNDO;
        public RouletteProto.SC_SUBS_SEND_BET_CLEAR SC_SUBS_SEND_BET_CLEAR;
        public RouletteProto.SC_SUBS_SEND_SAME_GAME SC_SUBS_SEND_SAME_GAME;
        public RouletteProto.SC_SUBS_SEND_BET_2X SC_SUBS_SEND_BET_2X;
        public RouletteProto.SC_SUBS_GAME_RESULET SC_SUBS_GAME_RESULT;
        public RouletteProto.SC_SUBS_GAME_START SC_SUBS_GAME_START;
        public RouletteProto.SC_SUBS_GAME_STOP_BET SC_SUBS_GAME_STOP_BET;
        public RouletteProto.SC_SUBS_GAME_DEALING SC_SUBS_GAME_DEALING;
        public RouletteProto.SC_SUBS_ROOM_BACKLOBBY SC_SUBS_ROOM_BACKLOBBY;
        public RouletteProto.SC_SUBS_QUERY_HISTORY SC_SUBS_QUERY_HISTORY;
        public RouletteProto.SC_SUBS_QUERY_ROW_HISTORY SC_SUBS_QUERY_ROW_HISTORY;
        public RouletteProto.SC_SUBS_QUERY_HISTORY_Detail SC_SUBS_QUERY_HISTORY_Detail;
        public RouletteProto.SC_SUBS_BET_ERROR SC_SUBS_BET_ERROR;
    }
}
