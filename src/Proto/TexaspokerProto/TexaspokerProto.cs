using System;
using System.Collections.Generic;

// The game messages of Texas hold'em (cmd 9, gameid "4"): their sub-commands and bodies; the hand
// history (cmd 49). Cards are numbers: 1-13 diamonds, 17-29 hearts, 33-45 clubs, 49-61 spades (in each suit 1 the
// ace, 2-13 two to king), as PokerCardHelper draws them.
namespace TexaspokerProto
{
    public static class TexasProto
    {
        public const string GameId = "4";
    }

    /// <summary>Sub-commands of the game messages.</summary>
    public enum CMDTexas
    {
        /// <summary>The table as it now is (a seat taken or left, a bet, a street dealt), to everyone at it.</summary>
        TABLE_STATUS = 1,
        /// <summary>A bet of the player whose turn it is (CS_SUBS_USER_BET).</summary>
        USER_BET_REQ = 3,
        /// <summary>The hand is over: who won the pot, with what.</summary>
        GAME_RESULT = 4,
        /// <summary>A refused request: its error text.</summary>
        OPERATOR_ERROR = 7,
        /// <summary>Leaving the table for the room list.</summary>
        USER_LEAVE_REQ = 19,
        /// <summary>The room list.</summary>
        QUERY_ROOMLIST = 20,
    }

    /// <summary>A seat's bet of the hand (1 is a fold, as the hand history reads it).</summary>
    public enum enTPBetState
    {
        enTPBetState_WAIT = 0,
        enTPBetState_FOLD = 1,
        enTPBetState_CHECK = 2,
        enTPBetState_CALL = 3,
        enTPBetState_BET = 4,
        enTPBetState_RAISE = 5,
        enTPBetState_ALLIN = 6,
        enTPBetState_SMALLBLIND = 7,
        enTPBetState_BIGBLIND = 8,
        enTPBetState_BIGBLIND_NEWPLAYER = 9,
    }

    [Serializable]
    public class CS_SUBS_QUERY_ROOMLIST
    {
    }

    /// <summary>A table of the room list: its blinds, buy-in bounds, seats and speed.</summary>
    [Serializable]
    public class TexasRoomItem
    {
        public string roomId;
        public int roomType;
        public long smallBlind;
        public long bigBlind;
        public long minGold;
        public long maxGold;
        public int maxPlayer;
        public int memberCount;
        public bool isFast;
    }

    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public string gameId;
        public TexasRoomItem[] roomList;
    }

    /// <summary>A bet: the kind, and for a raise the chips added above the call.</summary>
    [Serializable]
    public class CS_SUBS_USER_BET
    {
        public enTPBetState betState;
        public long jetton;
    }

    /// <summary>A seated player at the table: the member, the bet of this street, the chips put in this hand, and
    /// whether the player is in the hand.</summary>
    [Serializable]
    public class TexasMember : ClientProto.RoomMember
    {
        public enTPBetState betState;
        public long turnBet;
        public bool isPlaying;
    }

    /// <summary>The table: its seats, the dealer's chair (button), the pot, the board, whose turn it is with its time,
    /// what the player may call and raise, the hand's number, the player's own chair and hole cards, and the room's
    /// jackpot.</summary>
    [Serializable]
    public class SC_SUBS_TABLE_STATUS
    {
        public int state;
        public int handId;
        public int maxPlayer;
        public TexasMember[] members;
        public int button;
        public int curChair;
        public int turnSeconds;
        public int turnRemain;
        public long pot;
        public int[] publicCards;
        public int myChair;
        public int[] myCards;
        public long toCall;
        public long minRaise;
        public int seq;
        public long JackPot;
    }

    /// <summary>A player of the showdown: the chair, the best five cards and their kind (1 high card ... 10 royal
    /// flush), the hole cards and what the player won.</summary>
    [Serializable]
    public class CmpPlayer
    {
        public int chairId;
        public int cardType;
        public int[] cardList;
        public int[] holeCards;
        public long winJetton;
    }

    /// <summary>A pot's showdown: the players compared (the winner first), the cards to show and the banner's kind.</summary>
    [Serializable]
    public class PotCmpRes
    {
        public CmpPlayer[] CmpPlayerList;
        public int[] ShowKeyCard;
        public int winNoticeType;
    }

    [Serializable]
    public class SC_SUBS_GAME_RESULT
    {
        public PotCmpRes potRes;
        public string winName;
        public TexasMember[] members;
        public int[] publicCards;
    }

    [Serializable]
    public class SC_SUBS_OPERATOR_ERROR
    {
        public string errmsg;
    }

    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public bool result;
        public long coin;
        public string reason;
    }

    /// <summary>A seat of a hand of the history.</summary>
    [Serializable]
    public class hisMemberInfo
    {
        public int iChairId;
        public string name;
        public string icon;
        public int[] handCards;
        public long winJetton;
        public long feeJetton;
        public int betState;
        public bool bIsSet;
        public bool bIsPlay;
    }

    /// <summary>A hand of the room's history as the player saw it.</summary>
    [Serializable]
    public class GameHistory
    {
        public string uniqueId;
        public int roomId;
        public int roomType;
        public int mxPlayer;
        public int smallBlindCount;
        public int bigBlindCount;
        public long JackPot;
        public int[] publicCardList;
        public int selfChair;
        public hisMemberInfo[] memList;
        public int Button;
        public int time;
    }

    /// <summary>The hand history's answer (cmd 49) handed to the history page: each hand as JSON, oldest first.</summary>
    public class HistoryInfoEvent
    {
        public List<string> Historeys;
    }
}

namespace ClientProto
{
    /// <summary>The Texas table as entering it tells (FixRoomInfo.fixRoomPrivate): blinds, buy-in bounds, seats,
    /// the jackpot's multipliers by hand, and the table's state.</summary>
    [Serializable]
    public class FixRoomTexasInfo
    {
        public long smallBlind;
        public long bigBlind;
        public long minGold;
        public long maxGold;
        public int maxPlayer;
        public int royalFlushTimes;
        public int straightFlushTimes;
        public int fourKindTimes;
        public int fullHouseTimes;
        public TexaspokerProto.SC_SUBS_TABLE_STATUS gameStatus;
    }

    /// <summary>Asking for the hand history of a game (cmd 49).</summary>
    [Serializable]
    public class CS_CMD_QUERY_GAMEHISTORY
    {
        public int cmd;
        public string gameid;
    }

    [Serializable]
    public class SC_CMD_QUERY_GAMEHISTORY
    {
        public int cmd;
        public string gameid;
        public string[] historys;
    }
}
