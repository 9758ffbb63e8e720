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
        /// <summary>A seat's change: sat down, stood up (the seats of the table, to everyone at it).</summary>
        SEAT_STATUS = 1,
        /// <summary>A round starts: the dealer, the blinds, the seats playing and the player's own dominoes.</summary>
        GAME_START = 2,
        /// <summary>A seat's turn to bet: what it may do.</summary>
        NOTICE_BET = 3,
        /// <summary>A bet (the request, and the move of a seat to everyone).</summary>
        SEND_BET = 4,
        /// <summary>The round's end: the dominoes compared, the pot to the winner.</summary>
        COMP_CARDS_RES = 5,
        /// <summary>The move chosen ahead of the player's turn (the request, and its answer).</summary>
        PRE_SELECTION = 6,
        /// <summary>A chat line: a phrase or an emoji (the request, and the line to everyone).</summary>
        CHAT = 7,
        /// <summary>A refused request: its error text.</summary>
        OPERATOR_ERROR = 8,
        /// <summary>The table's past rounds.</summary>
        HISTORY = 9,
        /// <summary>Standing up from the seat.</summary>
        STAND_UP = 10,
        /// <summary>The jackpot of the game.</summary>
        QUERY_JACKPOT = 11,
        /// <summary>The player's last domino shown to the table.</summary>
        SHOW_LAST_CARD = 16,
        /// <summary>Leaving the table for the lobby.</summary>
        ROOM_BACKLOBBY = 19,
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


    /// <summary>The room's own part of the answer to entering it (fixRoomPrivate): buy-in range, blind, seats.</summary>
    [Serializable]
    public class FixRoomTexasInfo
    {
        public long minGold;
        public long maxGold;
        public long blind;
        public int maxPlayer;
        public bool fastBetMode;
    }

    /// <summary>A seat of the table: who sits, the money at the table, the bet of the turn, the state of the round
    /// (betState: EnBetState) and the dominoes when they are known.</summary>
    [Serializable]
    public class hisMemberInfo
    {
        public int iChairId;
        public bool bIsSet;
        public string playerid;
        public string name;
        public string icon;
        public long totalJetton;
        public long turnJetton;
        public int betState;
        public bool isPlaying;
        public long winJetton;
        public long feeJetton;
        public int[] handCards;
    }

    /// <summary>A seat as the 3D table's chair shows it.</summary>
    [Serializable]
    public class ChairStatus
    {
        public bool bIsSet;
        public string playerNickName;
        public long totalJetton;
        public bool isPlaying;
    }

    /// <summary>The seats of the table (SEAT_STATUS): each chair, and the chair that changed.</summary>
    [Serializable]
    public class SC_SUBS_SEAT_STATUS
    {
        public int changedChair;
        public bool sitDown;
        public hisMemberInfo[] members;
    }

    [Serializable]
    public class CS_SUBS_STAND_UP
    {
    }

    /// <summary>A round starts (GAME_START): its number, the dealer's chair, the blinds, the pot, the seats and the
    /// player's own four dominoes (none when watching).</summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int gameNum;
        public int dealerChair;
        public long blind;
        public long pot;
        public hisMemberInfo[] members;
        public int[] myCards;
    }

    /// <summary>A seat's turn (NOTICE_BET): the chair, the seconds, and what the player may do: check, bet, the amount
    /// to call, the all-in amount.</summary>
    [Serializable]
    public class SC_SUBS_NOTICE_BET
    {
        public int chair;
        public int seconds;
        public bool bShowCheck;
        public bool bShowBet;
        public long callValue;
        public long iAllInVal;
        public long minBet;
    }

    /// <summary>A bet (SEND_BET): its kind (EnBetState) and amount.</summary>
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public int betState;
        public long chip;
    }

    /// <summary>A seat's move (SEND_BET to everyone): the chair, its kind, the chips put in, the money left, the pot.</summary>
    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int chair;
        public int betState;
        public long chip;
        public long turnJetton;
        public long remain;
        public long pot;
    }

    /// <summary>The move chosen ahead (PRE_SELECTION): its index on the action bar (-1: none).</summary>
    [Serializable]
    public class CS_SUBS_PRE_SELECTION
    {
        public int index;
    }

    /// <summary>The answer to a move chosen ahead: its index (selectRes) and the seconds left of the turn.</summary>
    [Serializable]
    public class SC_SUBS_PRE_SELECTION
    {
        public int selectRes;
        public int seconds;
    }

    /// <summary>A seat's dominoes compared: its chair, id, dominoes, hand type (EN_PlayerLootCardsType), money after.</summary>
    [Serializable]
    public class CmpPlayer
    {
        public int CharId;
        public string playerid;
        public string name;
        public int[] handCards;
        public int winType;
        public long totalJetton;
        public long allPacketJetton;
    }

    /// <summary>A pot's result: the winner's chair and id, and what it won.</summary>
    [Serializable]
    public class PotCmpRes
    {
        public int winChair;
        public string playerid;
        public long winJetton;
        public long potJetton;
    }

    /// <summary>The round's end (COMP_CARDS_RES): each pot's winner and each seat's dominoes.</summary>
    [Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        public PotCmpRes[] GameResult;
        public CmpPlayer[] AllPlayerCmpRes;
    }

    /// <summary>A chat line: a phrase (isText) or an emoji's name; to everyone with the sender's chair.</summary>
    [Serializable]
    public class CS_SUBS_CHAT
    {
        public bool isText;
        public string content;
    }

    [Serializable]
    public class SC_SUBS_CHAT
    {
        public int chair;
        public string name;
        public bool isText;
        public string content;
    }

    [Serializable]
    public class CS_SUBS_SHOW_LAST_CARD
    {
    }

    /// <summary>A seat's last domino shown (SHOW_LAST_CARD): the chair and the domino.</summary>
    [Serializable]
    public class SC_SUBS_SHOW_LAST_CARD
    {
        public int chair;
        public int card;
    }

    [Serializable]
    public class SC_SUBS_OPERATOR_ERROR
    {
        public string errmsg;
    }

    [Serializable]
    public class CS_SUBS_HISTORY
    {
    }

    /// <summary>The table's past rounds, newest first: each round's number and its seats' dominoes and results.</summary>
    [Serializable]
    public class SC_SUBS_HISTORY
    {
        public HistoryRound[] rounds;
    }

    [Serializable]
    public class HistoryRound
    {
        public int gameNum;
        public CmpPlayer[] players;
    }

    [Serializable]
    public class CS_SUBS_QUERY_JACKPOT
    {
    }

    [Serializable]
    public class SC_SUBS_QUERY_JACKPOT
    {
        public long jackpot;
    }

    [Serializable]
    public class CS_SUBS_ROOM_BACKLOBBY
    {
    }

    /// <summary>Out of the table (ROOM_BACKLOBBY): whether it was done and the wallet after the table's chips went back.</summary>
    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public bool result;
        public long coin;
    }

    /// <summary>The hand types of four dominoes (CardTypeJudgeLogic): none, six gods (each pair sums to six), twin
    /// series (each pair a double), big series, small series.</summary>
    public enum EN_PlayerLootCardsType
    {
        DOMINO_NONE = 1,
        DOMINO_TIAN_GONG = 2,
        DOMINO_SHUANG_TIAN = 3,
        DOMINO_BIG_GROUP = 4,
        DOMINO_SMALL_GROUP = 5,
    }
}
