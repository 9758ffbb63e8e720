using System;
using Game7;

/// <summary>
/// The roulette table's game messages (cmd 9, gameid "7"); the sub-command of each is in the comment. Amounts are
/// coins; times are milliseconds. betType is an enOddsType, betStart the spot's number (see UIGame7Config.BET_START_*).
/// </summary>
namespace RouletteProto
{
    /// <summary>One bet: the kind of spot, its number, the coins on it.</summary>
    [Serializable]
    public class oneBet
    {
        public int betType;
        public int betStart;
        public long betCount;
    }

    /// <summary>A spot that won: its kind, number and the coins paid back (stake included).</summary>
    [Serializable]
    public class oneWinBet
    {
        public enOddsType betType;
        public int betStart;
        public long winJetton;
    }

    /// <summary>The balls drawn in the room (newest first) with the even/odd and small/big counts of them.</summary>
    [Serializable]
    public class historyBallLists
    {
        public int[] balls;
        /// <summary>How many of the balls were even, odd.</summary>
        public int[] evenLists;
        /// <summary>How many of the balls were small, big.</summary>
        public int[] bigLists;
    }

    /// <summary>The player at the table: coins, unconfirmed and confirmed bets of the round.</summary>
    [Serializable]
    public class ChairStatus
    {
        public string playerid;
        public string playerNickName;
        public long jetton;
        public oneBet[] notSureBetList;
        public oneBet[] confirmBetLists;
    }

    /// <summary>The player's part of a result.</summary>
    [Serializable]
    public class ResultPlayer
    {
        public string playerid;
        public string nickName;
        public long confirmBet;
        public long bet;
        /// <summary>The player's coins after the stakes were taken, before the wins are paid.</summary>
        public long totalJetton;
        public long winLose;
    }

    /// <summary>The state of the room's round.</summary>
    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int logicSeq;
        public enGameState gameStatus;
        public string gameUniqueId;
        public ChairStatus nowPlayer;
        public historyBallLists bigBallList;
        public oneBet[] allConfirmBetLists;
        public SC_SUBS_GAME_RESULET lastResult;
        public string vedioAddress;
        public int curOpAllSce;
        public int curOpRemainSec;
    }

    /// <summary>The room's private part of the enter-room answer (FixRoomInfo.fixRoomPrivate, as JSON): limits, chips, odds.</summary>
    [Serializable]
    public class PveRoomRouletteInfo
    {
        public long blindMin;
        public long blindMax;
        /// <summary>The chip values of the chip buttons; the last one (-1) is the custom chip.</summary>
        public long[] blindShow;
        /// <summary>Per enOddsType: the least and the most coins on one spot.</summary>
        public long[] blindMinLists;
        public long[] blindMaxLists;
        /// <summary>Per enOddsType: what a spot pays for one coin (0: no such spot on this table).</summary>
        public float[] odds;
        public SC_SUBS_GAME_STATUS gameStatus;
    }

    /// <summary>1: a bet to place.</summary>
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public enOddsType betType;
        public int betStart;
        public long betCount;
    }

    /// <summary>1: a bet placed (not yet confirmed), and the player's coins left to bet.</summary>
    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int logicSeq;
        public string playerid;
        public oneBet bet;
        public long totalJetton;
    }

    /// <summary>2: confirm the unconfirmed bets (the request is empty); the answer lists the bets confirmed.</summary>
    [Serializable]
    public class SC_SUBS_SEND_BET_CONFIRM
    {
        public int logicSeq;
        public string playerid;
        public oneBet[] betConfirm;
    }

    /// <summary>3: take back the last unconfirmed bet; the answer lists the unconfirmed bets left.</summary>
    [Serializable]
    public class SC_SUBS_SEND_BET_UNDO
    {
        public int logicSeq;
        public string playerid;
        public oneBet[] newBetLists;
    }

    /// <summary>4: take back every unconfirmed bet.</summary>
    [Serializable]
    public class SC_SUBS_SEND_BET_CLEAR
    {
        public int logicSeq;
        public string playerid;
    }

    /// <summary>5: bet again what was confirmed last round; the answer lists the unconfirmed bets.</summary>
    [Serializable]
    public class SC_SUBS_SEND_SAME_GAME
    {
        public int logicSeq;
        public string playerid;
        public string errorMsg;
        public oneBet[] newBetLists;
    }

    /// <summary>6: double the unconfirmed bets; the answer lists them.</summary>
    [Serializable]
    public class SC_SUBS_SEND_BET_2X
    {
        public int logicSeq;
        public string playerid;
        public string errorMsg;
        public oneBet[] newBetLists;
    }

    /// <summary>7: the result: the ball, the player's stake and win, the spots that won.</summary>
    [Serializable]
    public class SC_SUBS_GAME_RESULET
    {
        public int logicSeq;
        public string gameUniqueId;
        public int ball;
        public ResultPlayer nowPlayer;
        public oneWinBet[] winBet;
        public historyBallLists bigBallList;
    }

    /// <summary>8: a round starts: bets are open for waitTime.</summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public string gameUniqueId;
        public int waitTime;
        public string vedioAddress;
    }

    /// <summary>9: no more bets.</summary>
    [Serializable]
    public class SC_SUBS_GAME_STOP_BET
    {
        public int logicSeq;
        public string gameUniqueId;
        public enGameState gameStatus;
    }

    /// <summary>10: the ball is thrown.</summary>
    [Serializable]
    public class SC_SUBS_GAME_DEALING
    {
        public int logicSeq;
        public string gameUniqueId;
        public enGameState gameStatus;
    }

    /// <summary>12: the answer to leaving the room (cmd 32): the player's coins after it, or why not.</summary>
    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public string levelPlayerId;
        public bool result;
        public long jetton;
        public string reason;
    }

    /// <summary>13: the room's statistics: the balls drawn lately.</summary>
    [Serializable]
    public class SC_SUBS_QUERY_HISTORY
    {
        public historyBallLists bigBallList;
    }

    /// <summary>A round of the player's history.</summary>
    [Serializable]
    public class oneHistory
    {
        public int periode;
        public string type;
        public long amount;
        public long finalJetton;
        public int historyUniqueId;
        public string gameId;
        public int roomType;
    }

    /// <summary>14: the player's history (the request is empty), oldest first.</summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROW_HISTORY
    {
        public oneHistory[] his;
    }

    /// <summary>15: the bets of one round of the history.</summary>
    [Serializable]
    public class CS_SUBS_QUERY_HISTORY_DETAIL
    {
        public int historyUniqueId;
    }

    /// <summary>A bet of a round of the history, with what it won.</summary>
    [Serializable]
    public class historyBet
    {
        public int betType;
        public int betStart;
        public long betCount;
        public long winJetton;
    }

    [Serializable]
    public class SC_SUBS_QUERY_HISTORY_Detail
    {
        public int historyUniqueId;
        public int ball;
        public string gameId;
        public historyBet[] betLists;
    }

    /// <summary>16: a bet refused (over the spot's limit, not enough coins, betting closed).</summary>
    [Serializable]
    public class SC_SUBS_BET_ERROR
    {
        public int logicSeq;
        public string errorMsg;
    }
}
