using System;

/// <summary>The messages of seven poker (game 6), a one-seat video-poker machine that others may watch: the room list
/// (cmd 40, gameid "6"), the room's state on entering (cmd 41, fixRoomPrivate), and the game messages (cmd 9,
/// gameid "6") by sub-command.</summary>
namespace Poker7Proto
{
    /// <summary>The game's id and the sub-commands of its game messages.</summary>
    public static class Poker7Cmd
    {
        public const string GameId = "6";

        /// <summary>Cash to credits (the reply: SC_SUBS_CALL_IN).</summary>
        public const int CALL_IN = 1;
        /// <summary>Credits back to cash (the reply: SC_SUBS_CALL_IN).</summary>
        public const int CALL_OUT = 2;
        /// <summary>The rank of the FUL bonus (full house of that rank).</summary>
        public const int SET_FUL = 3;
        /// <summary>A bet (betType 5) or a fold (1).</summary>
        public const int SEND_BET = 4;
        /// <summary>The cards dealt so far.</summary>
        public const int SEND_HAND_CARD = 6;
        /// <summary>The hand compared with the paytable: the result sequence.</summary>
        public const int COMP_CARDS = 7;
        /// <summary>Save: the player stops the deal and keeps the hand (the reply: the win to take, as COMP_CARDS).</summary>
        public const int SAVE = 8;
        /// <summary>A new round (or the machine waiting for credits).</summary>
        public const int GAME_START = 9;
        /// <summary>The round is over.</summary>
        public const int GAME_END = 10;
        /// <summary>Leaving the room.</summary>
        public const int BACK_LOBBY = 13;
        /// <summary>Take the win into the credits.</summary>
        public const int GET_WIN = 14;
        /// <summary>The cash as the server has it now.</summary>
        public const int REFRESH_BALANCE = 15;
        /// <summary>The last hands of a room.</summary>
        public const int ROOM_HISTORY = 16;
    }

    /// <summary>The states of a round: waiting for credits (waitStart_0), for the first bet, the deal card by card with
    /// a bet between, the compare and the win.</summary>
    public enum enGameState
    {
        enGameState_noStart = 0,
        enGameState_waitStart_0 = 1,
        enGameState_sendCard_0 = 2,
        enGameState_waitBet_1 = 3,
        enGameState_sendCard_1 = 4,
        enGameState_waitBet_2 = 5,
        enGameState_sendCard_2 = 6,
        enGameState_waitBet_3 = 7,
        enGameState_sendCard_3 = 8,
        enGameState_waitBet_4 = 9,
        enGameState_sendCard_4 = 10,
        enGameState_waitCompareCard = 11,
        enGameState_CompareCard = 12,
        enGameState_CompareCard_2 = 13,
        enGameState_bet = 14,
        enGameState_dealing = 15,
        enGameState_waitDealing = 16,
        enGameState_result = 17,
    }

    /// <summary>The player of the machine (the one seat): who, the cards, the credits (totalJetton), the cash
    /// (allPacketJetton), the bets of the round, the FUL rank and the wins of the last compare.</summary>
    [Serializable]
    public class ChairStatus
    {
        public string playerid;
        public string playerNickName;
        public int[] holeCards;
        public long totalJetton;
        public long allPacketJetton;
        public int[] betLists;
        public int fullSet;
        public long winJetton;
        public long jpWin;
        public long murniWin;
        public long fullWin;
        public long shadowWin;
    }

    /// <summary>The result of a hand: the seven cards, the ones that make the hand (ShowKeyCard), its type (10 royal
    /// flush ... 1 ace pair, 0 nothing; the paytable's index) and the player's wins.</summary>
    [Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        public int logicSeq;
        public int[] cardList;
        public int[] ShowKeyCard;
        public int cardType;
        public int jPCardType;
        public ChairStatus nowPlayer;
    }

    /// <summary>The machine as it is: the round's state and number, the paytable (mWinGet, by card type), the bet
    /// steps, the FUL rank and the last result.</summary>
    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int logicSeq;
        public enGameState gameStatus;
        public int gameUniqueId;
        public int[] mWinGet;
        public int[] bBet;
        public int fullSet;
        public ChairStatus nowPlayer;
        public SC_SUBS_COMP_CARDS_RES gameResult;
    }

    /// <summary>The room's own part of entering (fixRoomPrivate): the blind, the cash for one credit, the credits of
    /// one call-in step and the machine.</summary>
    [Serializable]
    public class PveRoomPoker7Info
    {
        public int blind;
        public int coinToCash;
        public int callInCoin;
        public SC_SUBS_GAME_STATUS gameStatus;
    }

    [Serializable]
    public class CS_SUBS_CALL_IN
    {
        public long nowCoin;
        public int callCoinCount;
    }

    [Serializable]
    public class SC_SUBS_CALL_IN
    {
        public int logicSeq;
        public long nowCoin;
        public long allPacketJetton;
    }

    [Serializable]
    public class CS_SUBS_SET_FULL
    {
        public int card;
    }

    [Serializable]
    public class SC_SUBS_SET_FULL
    {
        public int logicSeq;
        public int card;
    }

    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public int betType;
    }

    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int logicSeq;
        public int betType;
        public int[] betLists;
        public long totalJetton;
        public long allPacketJetton;
        public int mGameState;
        public int[] murniWinGet;
    }

    [Serializable]
    public class SC_SUBS_SEND_HAND_CARD
    {
        public int logicSeq;
        public int[] cardList;
    }

    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public enGameState gameStatus;
        public int gameUniqueId;
        public int[] murniWinGet;
        public ChairStatus nowPlayer;
    }

    [Serializable]
    public class SC_SUBS_GAME_END
    {
        public int logicSeq;
    }

    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public int logicSeq;
        public long allPacketJetton;
    }

    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public bool result;
        public string reason;
        public string levelPlayerId;
        public long jetton;
    }

    /// <summary>A game message of the room as the table reads it: its sub-command and, filled for it, the message.</summary>
    public class Poker7ServerMessage
    {
        public int subCmd;
        public SC_SUBS_CALL_IN callIn;
        public SC_SUBS_SET_FULL setFull;
        public SC_SUBS_SEND_BET sendBet;
        public SC_SUBS_SEND_HAND_CARD handCard;
        public SC_SUBS_COMP_CARDS_RES compareResult;
        public SC_SUBS_COMP_CARDS_RES compareResult2;
        public SC_SUBS_GAME_START gameStart;
        public SC_SUBS_GAME_END gameEnd;
        public SC_SUBS_REFRESH_BALANCE refreshBalance;
        public SC_SUBS_ROOM_BACKLOBBY backLobby;
    }

    /// <summary>A room of the list: its number and name, the jackpots of its four big hands, and the big hands of
    /// today and yesterday (counts by kind).</summary>
    [Serializable]
    public class Poker7Room
    {
        public int roomId;
        public string nowName;
        public long royal;
        public long k5;
        public long str;
        public long k4;
        public int[] hisToday;
        public int[] hisYesterday;
    }

    /// <summary>The room list (cmd 40, gameid "6"): the rooms of one type, the types open, a message to show.</summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public string gameid;
        public string willShowMessage;
        public int roomType;
        public int[] roomTypeList;
        public Poker7Room[] roomList;
    }

    /// <summary>A hand of the room's history (one JSON string each in the history's reply).</summary>
    [Serializable]
    public class GameHistory
    {
        public int roomId;
        public int uniqueId;
        public string tipe;
        public string name;
        public long bet;
        public long score;
        public int[] cardList;
        public int[] ShowKeyCard;
        public long time;
    }

    /// <summary>Asking for a room's history.</summary>
    [Serializable]
    public class CS_CMD_QUERY_GAMEHISTORY_POKER7
    {
        public int cmd;
        public string gameid;
        public int roomid;
    }

    /// <summary>A room's history: its last hands, oldest first, each a GameHistory as JSON.</summary>
    [Serializable]
    public class RSP_CMD_GAMEHISTORY_POKER7
    {
        public System.Collections.Generic.List<string> msg;
    }
}
