using System;

namespace JokerPokerProto
{
    /// <summary>The room's own part of the enter answer (fixRoomPrivate): the logic sequence, the bets to choose
    /// from, the player's money, the hand table's ratios, the jackpots, the hand in play (state 0 none, 1 dealt: the
    /// five cards) and the win waiting to be gambled or saved.</summary>
    [Serializable]
    public class TableInfo
    {
        public int logicSeq;
        public long[] betList;
        public long myMoney;
        public int[] ratio;
        public long localJackpotScore;
        public long onlineJackpotScore;
        public int state;
        public int[] cardList;
        public long bet;
        public long winCoin;
    }

    /// <summary>The player's stake of a request: the bet of a deal, the win gambled, doubled or saved.</summary>
    [Serializable]
    public class CS_SUBS_GAME_START
    {
        public int iBet;
    }

    /// <summary>The dealt five cards (sub-command 1): 1-13 spades, 17-29 hearts, 33-45 clubs, 49-61 diamonds (suit*16
    /// + rank), 66 the joker; the money after the bet.</summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public bool result;
        public string errmsg;
        public long bet;
        public int[] cardList;
        public int cardType;
        public long myMoney;
    }

    /// <summary>The cards held before the draw (sub-command 2): their places 0-4.</summary>
    [Serializable]
    public class CS_SUBS_HOLD_CARD
    {
        public int[] holdList;
    }

    /// <summary>The draw's result: the five cards, the hand type (0 none ... 12 happy royal), the cards that made it,
    /// the win, the money, and a jackpot won (bigType 0 none, 1 local, 2 online).</summary>
    [Serializable]
    public class SC_SUBS_HOLD_CARD
    {
        public int logicSeq;
        public bool result;
        public string errmsg;
        public int[] cardList;
        public int cardType;
        public int[] winCardList;
        public long winCoin;
        public long myMoney;
        public int bigType;
        public long bigCoin;
    }

    /// <summary>The gamble's start (sub-command 12) and the doubled stake (14): the amount at stake, the dealer's card and the money (less the doubled stake).</summary>
    [Serializable]
    public class SC_SUBS_GAMBLE_START
    {
        public int logicSeq;
        public bool result;
        public string errmsg;
        public long GambleAmount;
        public int dealerCard;
        public long myMoney;
    }

    /// <summary>The player's pick of the gamble (sub-command 13): which of the four face-down cards.</summary>
    [Serializable]
    public class CS_SUBS_GAMBLE_SELECT
    {
        public int index;
    }

    /// <summary>The pick's result: the four cards, the dealer's, whether the player won, and the amount now at stake
    /// (0: lost).</summary>
    [Serializable]
    public class SC_SUBS_GAMBLE_SELECT
    {
        public int logicSeq;
        public int index;
        public int dealerCard;
        public int[] cardList;
        public int result; // 1 won, 0 draw, -1 lost
        public long GambleAmount;
    }

    /// <summary>The win saved to the money (sub-command 17).</summary>
    [Serializable]
    public class SC_SUBS_SAVE_WIN
    {
        public int logicSeq;
        public long saveCoin;
        public long myMoney;
    }

    /// <summary>The jackpots (sub-command 16, each 10 s, and on asking).</summary>
    [Serializable]
    public class SC_SUBS_QUERY_JACKPOT
    {
        public long localJackpotScore;
        public long onlineJackpotScore;
    }

    /// <summary>The developer message of the root's card panel (sub-command 18): the cards of the next deal; the
    /// answer shows them with their hand type.</summary>
    [Serializable]
    public class CS_SUBS_GM_MESSAGE
    {
        public int[] keyCardList;
    }

    [Serializable]
    public class SC_SUBS_GM_MESSAGE
    {
        public int[] keyCardList;
        public int cardType;
    }

    /// <summary>Leaving the table (sub-command 19 from the server): whether, why, and the money.</summary>
    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public bool result;
        public int reason; // RoomExitReason
        public long myMoney;
    }
}

/// <summary>Why the player left a room: of the player's own will, or sent out after a time without play.</summary>
public enum RoomExitReason
{
    RER_Normal = 0,
    RER_TimeOut = 1,
}

namespace JokerPokerProto
{
    /// <summary>A game message of the table as the table reads it: its sub-command and its data (JSON).</summary>
    public class PBGameMessage
    {
        public int subCmd;
        public string data;
    }
}
