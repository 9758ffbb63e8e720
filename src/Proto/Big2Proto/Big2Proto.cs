using System;

/// <summary>The kinds of play of Big Two, weakest first (five-card hands: straight, flush, full house, four of a kind
/// with a card, straight flush); zero: none (a free lead). The hand (CardDataManager) and the table compare by them.</summary>
public enum Big2CardType
{
    zero,
    single,
    pair,
    triple,
    straight,
    flush,
    fullHouse,
    fourKind,
    SFlush,
}

/// <summary>The game messages of Big Two (cmd 9, gameid "14"): their sub-commands and bodies.</summary>
public static class Big2Proto
{
    public const string GameId = "14";

    /// <summary>Sub-commands of the game messages.</summary>
    public enum CMDBigTwo
    {
        /// <summary>A seat's change (sat down, ready, left) with the table's seats.</summary>
        SEAT_STATUS = 1,
        /// <summary>The deal: the player's 13 cards, who leads.</summary>
        GAME_START = 2,
        /// <summary>A play or a pass of a seat (the reply to USER_OPERATOR_REQ, to everyone at the table).</summary>
        USER_OPERATOR_REQ = 3,
        /// <summary>The round is over: the winner and each seat's money.</summary>
        GAME_RESULT = 4,
        /// <summary>Sitting down with a buy-in (chairId, buyIn).</summary>
        USER_SITDOWN_REQ = 5,
        /// <summary>Ready for the next deal.</summary>
        USER_READY_REQ = 6,
        /// <summary>A refused request: its error text.</summary>
        OPERATOR_ERROR = 7,
        /// <summary>Leaving the table for the lobby.</summary>
        USER_LEAVE_REQ = 19,
        /// <summary>The room list.</summary>
        QUERY_ROOMLIST = 20,
    }

    /// <summary>The kind of an operation (CS_SUBS_USER_OPERATOR.opType).</summary>
    public const int OP_PLAY = 1;
    public const int OP_PASS = 2;

    /// <summary>A player's request at the table (USER_OPERATOR_REQ): ready (WAIT), a play of cards, or a pass.</summary>
    public enum BET_TYPE
    {
        enTPBetState_WAIT = 0,
        enTPBetState_PLAY = 1,
        enTPBetState_PASS = 2,
    }

    /// <summary>The kind of a play as the messages carry it: the same numbers as Big2CardType.</summary>
    public enum PLAY_CARD_TYPE
    {
        CT_INVALID = Big2CardType.zero,
        CT_SINGLE = Big2CardType.single,
        CT_PAIR = Big2CardType.pair,
        CT_TRIPLE = Big2CardType.triple,
        CT_STRAIGHT = Big2CardType.straight,
        CT_FLUSH = Big2CardType.flush,
        CT_FULLHOUSE = Big2CardType.fullHouse,
        CT_FOURKIND = Big2CardType.fourKind,
        CT_SFLUSH = Big2CardType.SFlush,
    }

    /// <summary>The request at the table: its kind, and for a play the cards (the server's numbers) and their kind.</summary>
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public BET_TYPE betType;
        public PLAY_CARD_TYPE playCardType;
        public int[] cardList;
    }

    /// <summary>A seat of the table. Cards are the server's numbers: 1-13 clubs, 17-29 spades, 33-45 hearts, 49-61
    /// diamonds (in each suit 1 the ace, 2 the two, 3-13 three to king).</summary>
    [Serializable]
    public class ChairStatus
    {
        public int chair;
        public string id;
        public string name;
        public string icon;
        public long jetton;
        public bool isReady;
        public bool isPlaying;
        /// <summary>The seat's last action this trick: 0 none, 1 a play, 2 a pass.</summary>
        public int playerAction;
        public int[] playCardList;
        public int cardCount;
        /// <summary>Filled by the server's own simple players.</summary>
        public bool isRobot;
    }

    /// <summary>The table: the stake, state (0 waiting for players to be ready, 1 playing), whose turn, the play to
    /// beat and who made it, the seats; for the receiver, its hand.</summary>
    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int logicSeq;
        public long smallStake;
        public int status;
        public int curChair = -1;
        public int lastChair = -1;
        public int lastCardType;
        public int[] lastCards;
        public ChairStatus[] chairList;
        public int[] myCards;
        public int myChair = -1;
        /// <summary>What happened: the seat and what it did (BET_TYPE for plays and passes; 3 sat down, 4 ready,
        /// 5 left, 6 the deal, 7 the round won), the cards played.</summary>
        public int opChair = -1;
        public int opType;
        public int[] opCards;
        public int opCardType;
        /// <summary>A round won: the winner and each seat's money moved (by chair).</summary>
        public int winChair = -1;
        public long[] winCoins;
        /// <summary>A refused request: why.</summary>
        public string errmsg;
    }

    /// <summary>The room as entering it tells (FixRoomInfo.fixRoomPrivate).</summary>
    [Serializable]
    public class FixRoomBig2Info
    {
        public long smallStake;
        public int maxmember = 4;
        public SC_SUBS_GAME_STATUS gameStatus;
    }

    /// <summary>The room the player is in, as the table's option page reads it: its id, its members, its kind.</summary>
    public class Big2FixRoomInfo
    {
        public int roomtype;
        public int maxmember;
        public string fixRoomPrivate;
    }

    public class Big2EnterBody
    {
        public string roomid;
        public ClientProto.RoomMember[] memberlist;
        public Big2FixRoomInfo roomInfo;
    }

    /// <summary>Leaving the table (USER_LEAVE_REQ): done, and why if the server sent the player out.</summary>
    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public bool result;
        public string reason;
        public long coin;
    }

    [Serializable]
    public class CS_SUBS_QUERY_ROOMLIST
    {
    }

    /// <summary>A table of the room list: its number, kind, small stake (the buy-in is at least 37 of them), whether
    /// it is fast, how many sit there and each seat's avatar number (-1 when empty) and name.</summary>
    [Serializable]
    public class Big2RoomItem
    {
        public int roomId;
        public int roomType;
        public long leftBlind;
        public bool isFast;
        public int memberCount;
        public int[] seatman;
        public string[] seatmanName;
    }

    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public string gameId;
        public Big2RoomItem[] roomList;
    }
}
