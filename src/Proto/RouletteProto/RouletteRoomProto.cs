/*
 * Roulette's room list, giving each room's limits, player count and balls, and leaving the
 * number-game lobby, whose answer gives the room the player is in along with its type and limits.
 */
using System;

namespace RouletteProto
{
    /// <summary>A room of the roulette room list: its table (roomType 2, 3, 4 = 24, 36, 50 balls), limits and players.</summary>
    [Serializable]
    public class oneRoom
    {
        public int roomType;
        public long blindMin;
        public long blindMax;
        public int playerCount;
        public int roomId;
        public int balls;
    }

    /// <summary>
    /// Unlike JokerPokerProto.SC_SUBS_QUERY_ROOMLIST, this one carries cmd and spells the key
    /// gameid, not gameId.
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public int cmd;
        public string gameid;
        public string willShowMessage;
        public oneRoom[] roomList;
    }
}

namespace ClientProto
{
    [Serializable]
    public class CS_SUBS_LEAVE_NUMBERGAME_LOBBY
    {
        public int cmd;
    }

    [Serializable]
    public class SC_SUBS_LEAVE_NUMBERGAME_LOBBY
    {
        public int cmd;
        public bool isOk;
        public string inGameId;
        public int inRoomId;
        public int roomType;
        public long blindMin;
        public long blindMax;
    }
}
