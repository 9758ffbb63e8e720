/*
 * Sitting down: the request names the game, room, chair and money taken to the table, and
 * SC_CMD_ROOM_SITDOWN_body echoes them back; CS_OPEN_INPUT_MONEY is flat and carries a seat
 * number.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_OPEN_INPUT_MONEY
    {
        public int cmd;
        public string gameid;
        public int sitNum;
    }

    [Serializable]
    public class CS_CMD_ROOM_SITDOWN_body
    {
        public string gameid;
        public int chair;
        public string roomid;
        public long takeInJetton;
    }

    [Serializable]
    public class CS_CMD_ROOM_SITDOWN
    {
        public int cmd;
        public CS_CMD_ROOM_SITDOWN_body body;
    }
}
