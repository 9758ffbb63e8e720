using System;

namespace JokerPokerProto
{
    /// <summary>A big hand of a room's list row: t 0 this room's, 1 the online jackpot's, 2 none shown; c the hand
    /// type (6 full house ... 12 happy royal).</summary>
    [Serializable]
    public class RoomResult
    {
        public int t;
        public int c;
    }

    /// <summary>A room of the Joker poker (or room-25) list: its number, who plays in it (empty: free), that player's
    /// money, and the room's last big hands.</summary>
    [Serializable]
    public class OneRoom
    {
        public int roomId;
        public string name;
        public long money;
        public RoomResult[] results;
    }

    /// <summary>Asks for the rooms of the game (game message sub-command CS_SubQueryRoomList).</summary>
    [Serializable]
    public class CS_SUBS_QUERY_ROOMLIST
    {
    }

    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public string gameId;
        public OneRoom[] roomList;
    }

    /// <summary>Asks for the big hands of a room (sub-command CS_SubQueryRoomHistroyDetail).</summary>
    [Serializable]
    public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL
    {
        public int roomId;
    }

    /// <summary>A big hand of a room: who, the hand type, bet, score, the five cards and the cards that made the hand,
    /// the jackpot period (0: none) and when (Unix seconds).</summary>
    [Serializable]
    public class RoomHistroy
    {
        public int roomId;
        public int cardType;
        public string nickName;
        public long Bet;
        public long score;
        public int[] cardList;
        public int[] WinCardList;
        public int periode;
        public int timeStamp;
    }

    [Serializable]
    public class SC_SUBS_QUERY_ROOM_HISTROY_DETAIL
    {
        public int roomId;
        public RoomHistroy[] histroyList;
    }
}
