using System;

/// <summary>The game messages of domino (IxlaRio "Point", game 5; cmd 9, gameid "5"): their sub-commands and bodies.</summary>
namespace DominoProto
{
    public static class DominoGame
    {
        public const string GameId = "5";
    }

    /// <summary>Sub-commands of the game messages.</summary>
    public enum CMDDomino
    {
        /// <summary>The room list of the hall.</summary>
        QUERY_ROOMLIST = 20,
    }

    /// <summary>A room of the hall: its number, seats taken of its seats (5 or 7), blind, buy-in range, whether fast.</summary>
    [Serializable]
    public class DominoRoomItem
    {
        public string roomId;
        public int RoomType;
        public int CurNum;
        public int ConfigNum;
        public long BlindAmount;
        public long minCoin;
        public long MaxCoin;
        public bool FastBetMode;
    }

    [Serializable]
    public class CS_SUBS_QUERY_ROOMLIST
    {
    }

    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public string gameId;
        public DominoRoomItem[] roomList;
    }
}
