using System;

/// <summary>Five Dragon's (game 17) game messages: cmd 9 with gameid "17", the sub-command and the body as JSON.</summary>
namespace Dragons5Proto
{
    /// <summary>Sub-commands of the room list (20) and the slot room's game list (21).</summary>
    public enum RoomListCmd
    {
        QUERY_ROOMLIST = 20,
        SLOT_GAMELIST = 21,
    }

    /// <summary>The Five Dragon rooms: each with its player (none: free to play) and its minor and mini jackpots.</summary>
    [Serializable]
    internal class SC_SUBS_QUERY_ROOMLIST
    {
        public string gameId;
        public Game17New.UIRoomDragonNewPage.Setting[] roomList;
    }
}
