using System;
using Game7;
using Game13;

/// <summary>
/// The sic bo table's game messages (cmd 9, gameid "13"); the sub-command of each is in the comment. Amounts are
/// coins; times are milliseconds. betType is an enSicBoOddsType, betStart the spot's number. Where a message is the
/// roulette's own, it is that message. The player's history (14) and a round's detail (15) are the roulette's
/// (RouletteProto.SC_SUBS_QUERY_ROW_HISTORY, SC_SUBS_QUERY_HISTORY_Detail; its ball holds the three dice as digits).
/// </summary>
namespace SICBOProto
{
    /// <summary>One bet: the kind of spot, its number, the coins on it.</summary>
    [Serializable]
    public class oneBet
    {
        public enSicBoOddsType betType;
        public int betStart;
        public long betCount;
    }

    /// <summary>A spot that won: its kind, number and the coins paid back (stake included).</summary>
    [Serializable]
    public class oneWinBet
    {
        public enSicBoOddsType betType;
        public int betStart;
        public long winJetton;
    }

    /// <summary>The totals of the room's rounds (newest first), with the even/odd and small/big counts of them.</summary>
    [Serializable]
    public class historyBallLists : RouletteProto.historyBallLists { }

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

    /// <summary>The state of the room's round.</summary>
    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int logicSeq;
        public enGameState gameStatus;
        public string gameUniqueId;
        public ChairStatus nowPlayer;
        public oneBet[] allConfirmBetLists;
        public SC_SUBS_GAME_RESULET lastResult;
        public string vedioAddress;
        public int curOpAllSce;
        public int curOpRemainSec;
        public enLeopardType leopardType;
    }

    /// <summary>The room's private part of the enter-room answer (FixRoomInfo.fixRoomPrivate, as JSON): limits, chips, odds.</summary>
    [Serializable]
    public class PveRoomSICBOInfo
    {
        public int blindMin;
        public int blindMax;
        /// <summary>The chip values of the chip buttons.</summary>
        public int[] blindShow;
        /// <summary>Per enSicBoOddsType: the least and the most coins on one spot.</summary>
        public int[] blindMinLists;
        public int[] blindMaxLists;
        /// <summary>Per enSicBoOddsType: what a spot pays for one coin.</summary>
        public float[] odds;
        public SC_SUBS_GAME_STATUS gameStatus;
    }

    /// <summary>1: a bet to place.</summary>
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public enSicBoOddsType betType;
        public int betStart;
        public long betCount;
    }

    /// <summary>1: a bet placed (not yet confirmed), and the player's coins.</summary>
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
    public class SC_SUBS_SEND_BET_CLEAR : RouletteProto.SC_SUBS_SEND_BET_CLEAR { }

    /// <summary>5: bet again what was confirmed last round; the answer lists the unconfirmed bets.</summary>
    [Serializable]
    public class SC_SUBS_SEND_SAME_GAME : SC_SUBS_SEND_BET_UNDO
    {
        public string errorMsg;
    }

    /// <summary>6: double the unconfirmed bets; the answer lists them.</summary>
    [Serializable]
    public class SC_SUBS_SEND_BET_2X : SC_SUBS_SEND_SAME_GAME { }

    /// <summary>7: the result: the three dice, the player's stake and win, the spots that won.</summary>
    [Serializable]
    public class SC_SUBS_GAME_RESULET
    {
        public int logicSeq;
        public string gameUniqueId;
        public int[] ball;
        public RouletteProto.ResultPlayer nowPlayer;
        public oneWinBet[] winBet;
    }

    /// <summary>8: a round starts: bets are open for waitTime.</summary>
    [Serializable]
    public class SC_SUBS_GAME_START : RouletteProto.SC_SUBS_GAME_START { }

    /// <summary>9: no more bets.</summary>
    [Serializable]
    public class SC_SUBS_GAME_STOP_BET : RouletteProto.SC_SUBS_GAME_STOP_BET { }

    /// <summary>10: the dice are shaken.</summary>
    [Serializable]
    public class SC_SUBS_GAME_DEALING : RouletteProto.SC_SUBS_GAME_DEALING { }

    /// <summary>12: the answer to leaving the room (cmd 32).</summary>
    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY : RouletteProto.SC_SUBS_ROOM_BACKLOBBY { }

    /// <summary>13: the room's statistics (the request is empty).</summary>
    [Serializable]
    public class SC_SUBS_QUERY_HISTORY
    {
        public historyBallLists bigBallList;
    }

    /// <summary>14: the request for the player's history (empty); answered with RouletteProto.SC_SUBS_QUERY_ROW_HISTORY.</summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROW_HISTORY : RouletteProto.SC_SUBS_QUERY_ROW_HISTORY { }

    /// <summary>A round of the room: its number and dice.</summary>
    [Serializable]
    public class oneBallHistory
    {
        public int periode;
        public int[] ball;
    }

    /// <summary>16: the dice of the room's last rounds (the request is empty), newest first.</summary>
    [Serializable]
    public class SC_SUBS_QUERY_BALL_HISTORY
    {
        public oneBallHistory[] his;
    }

    /// <summary>17: a bet refused (over the spot's limit, not enough coins, betting closed).</summary>
    [Serializable]
    public class SC_SUBS_BET_ERROR : RouletteProto.SC_SUBS_BET_ERROR { }

    /// <summary>A game message of a sic bo room as the table reads it: its sub-command and, filled for that sub-command, the message.</summary>
    public class PBGameRoomBroadCast
    {
        public int subCmd;
        public SC_SUBS_SEND_BET SC_SUBS_SEND_BET;
        public SC_SUBS_SEND_BET_CONFIRM SC_SUBS_SEND_BET_CONFIRM;
        public SC_SUBS_SEND_BET_UNDO SC_SUBS_SEND_BET_UNDO;
        public SC_SUBS_SEND_BET_CLEAR SC_SUBS_SEND_BET_CLEAR;
        public SC_SUBS_SEND_SAME_GAME SC_SUBS_SEND_SAME_GAME;
        public SC_SUBS_SEND_BET_2X SC_SUBS_SEND_BET_2X;
        public SC_SUBS_GAME_RESULET SC_SUBS_GAME_RESULT;
        public SC_SUBS_GAME_START SC_SUBS_GAME_START;
        public SC_SUBS_GAME_STOP_BET SC_SUBS_GAME_STOP_BET;
        public SC_SUBS_GAME_DEALING SC_SUBS_GAME_DEALING;
        public SC_SUBS_ROOM_BACKLOBBY SC_SUBS_ROOM_BACKLOBBY;
        public SC_SUBS_QUERY_HISTORY SC_SUBS_QUERY_HISTORY;
        public RouletteProto.SC_SUBS_QUERY_ROW_HISTORY SC_SUBS_QUERY_ROW_HISTORY;
        public RouletteProto.SC_SUBS_QUERY_HISTORY_Detail SC_SUBS_QUERY_HISTORY_Detail;
        public SC_SUBS_QUERY_BALL_HISTORY SC_SUBS_QUERY_BALL_HISTORY;
        public SC_SUBS_BET_ERROR SC_SUBS_BET_ERROR;
    }
}
