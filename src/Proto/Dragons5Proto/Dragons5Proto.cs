using System;

/// <summary>Five Dragon's (game 17) game messages: cmd 9 with gameid "17", the sub-command and the body as JSON.
/// Reels: five reels of three rows, the symbols by their number in the symbol table (Dragon_SymbolList), row by row.</summary>
namespace Dragons5Proto
{
    /// <summary>Sub-commands of the room list (20) and the slot room's game list (21).</summary>
    public enum RoomListCmd
    {
        QUERY_ROOMLIST = 20,
        SLOT_GAMELIST = 21,
    }

    /// <summary>The client's requests by sub-command.</summary>
    public enum ActionType
    {
        GAME_OPT_START = 1,
        GAME_OPT_START_FREE_GAME = 2,
        GAME_OPT_SET_AUTO_TIMES = 3,
        GAME_OPT_SELECT_DRAGON = 6,
        GAME_OPT_JACKPOT_TURNOVER_DRAGON = 7,
        GAME_OPT_CR = 9,
        GAME_OPT_CHANGE_BET = 10,
        GAME_OPT_GAMBLE_START = 15,
        GAME_OPT_GAMBLE_SELECT = 13,
        GAME_OPT_GAMBLE_COLLECT = 14,
        GAME_OPT_REFRESH_BALANCE = 18,
        GAME_OPT_LEAVE = 19,
    }

    /// <summary>The server's messages by sub-command.</summary>
    public enum PT_SUB
    {
        SUBS_GAME_START = 1,
        SUBS_GAME_SMALLGAME_START = 2,
        SUBS_SET_AUTO_TIMES = 3,
        SUBS_UPDATE_JACKPOT_POOL = 4,
        SUBS_GAME_START_JACKPOT = 5,
        SUBS_GAME_SMALLGAME_SELECT_DRAGON = 6,
        SUBS_GAME_JACKPOT_TURNOVER_DRAGON = 7,
        SUBS_BROAD_CHANGE_BET = 10,
        SUBS_BROAD_CHANGE_LINE = 11,
        SUBS_GAMBLE_SELECT_START = 15,
        SUBS_GAMBLE_SELECT = 13,
        SUBS_GAMBLE_SELECT_CLOSE_WINDOW = 14,
        SUBS_REFRESH_BALANCE = 18,
        SUBS_LEAVE = 19,
    }

    /// <summary>The five rooms: each with its player (none: free to play) and its minor and mini jackpots.</summary>
    [Serializable]
    internal class SC_SUBS_QUERY_ROOMLIST
    {
        public string gameId;
        public Game17New.UIRoomDragonNewPage.Setting[] roomList;
    }

    /// <summary>The room as it stands on entering (FixRoomInfo.fixRoomPrivate).</summary>
    [Serializable]
    public class TableInfo
    {
        public int logicSeq;
        public double roomType;
        public int lineCnt;
        public int betCnt;
        public int[] betArry;
        public bool bOpenGamble;
        public long curTimestamp;
        public long GrandScore, MajorScore, MinorScore, MiniScore;
        public long gameUniqueId;
        public int gameStatus;
        public int playerState;
        public string sceneInfo;
        public string lastSubMessage;
    }

    /// <summary>A winning line: its number, symbol, the symbol's pay and the dragon's multiplier.</summary>
    [Serializable]
    public class WinPayLineInfo
    {
        public int iLineNum;
        public int WinSymbol;
        public int iCount;
        public int winScore;
        public int SelectMultiplier;
    }

    [Serializable]
    public class CS_SUBS_GAME_START
    {
        public int LineCount;
        public int iBet;
        public bool bIsAuto;
    }

    /// <summary>A spin's result: the reels, the winning lines, the win, the wallet after it, whether free games
    /// follow, the jackpots.</summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int iBet;
        public int iLineCnt;
        public int[] iLineBolck;
        public WinPayLineInfo[] winPayLineInfo;
        public long iTotalWinScore;
        public long curJetton;
        public bool bHaveJackPot;
        public bool bHaveSmallGame;
        public bool bOpenGamble;
        public long timestamp;
        public long periode;
        public long GrandScore, MajorScore, MinorScore, MiniScore;
    }

    /// <summary>A free spin's result; the free games' win so far and how many are used of how many.</summary>
    [Serializable]
    public class SC_SUBS_GAME_SMALLGAME_START
    {
        public int[] iLineBolck;
        public WinPayLineInfo[] winPayLineInfo;
        public long iTotalWinScore;
        public long curJetton;
        public int curUseFreeTimes;
        public int curTotalFreeTimes;
        public int rmaindSelectDragonTimes;
        public int PayLineNum;
        public int RedEnvelopeTimes;
        public bool bAddSmallGame;
        public int bHaveJackPot;
        public bool bOpenGamble;
        public long timestamp;
        public long GrandScore, MajorScore, MinorScore, MiniScore;
    }

    [Serializable]
    public class CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON
    {
        public string SelectWildName;
    }

    /// <summary>The dragon chosen for the free games: its free games and the bet.</summary>
    [Serializable]
    public class SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON
    {
        public string SelectWildName;
        public int rmaindSelectDragonTimes;
        public int curFreeTimes;
        public int curTotalFreeTimes;
        public int PayLineNum;
        public int iBet;
        public bool bOpenGamble;
        public long GrandScore, MajorScore, MinorScore, MiniScore;
    }

    [Serializable]
    public class SC_SUBS_UPDATE_JACKPOT_POOL
    {
        public long GrandScore, MajorScore, MinorScore, MiniScore;
    }

    [Serializable]
    public class SC_SUBS_GAME_START_JACKPOT
    {
        public long GrandScore, MajorScore, MinorScore, MiniScore;
    }

    [Serializable]
    public class CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON
    {
        public int dragonSeqIndex;
        public int posX;
        public int posY;
    }

    [Serializable]
    public class SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON
    {
        public int posX;
        public int dragonSeqIndex;
        public int dragon;
        public long curJetton;
        public bool bAward;
        public int JackPotDragon;
        public long totalWin;
        public long jackPotScore;
        public bool bOpenGamble;
    }

    [Serializable]
    public class CS_SUBS_BROAD_CHANGE_BET
    {
        public int bet;
    }

    [Serializable]
    public class SC_SUBS_BROAD_CHANGE_BET
    {
        public int bet;
    }

    [Serializable]
    public class CS_SUBS_SET_AUTO_TIMES
    {
        public int autoTimes;
    }

    [Serializable]
    public class SC_SUBS_SET_AUTO_TIMES
    {
        public int autoTimes;
    }

    /// <summary>Gamble: the colour or suit the next card is guessed to have (CardSuit; 0 to 3 suits, 4 red, 5 black).</summary>
    [Serializable]
    public class CS_SUBS_GAMBLE_SELECT
    {
        public int selectNextCardSuit;
    }

    /// <summary>Gamble's state or a guess's result: the card shown, the cards before it, the amount at stake (0: lost),
    /// the wallet.</summary>
    [Serializable]
    public class SC_SUBS_GAMBLE_SELECT
    {
        public int card;
        public bool win;
        public int[] cardColorHistory;
        public long GambleAmount;
        public long curJetton;
    }

    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public long curJetton;
    }

    [Serializable]
    public class SC_SUBS_LEAVE
    {
        public string levelPlayerId;
        public bool result;
        public long jetton;
        public string reason;
        public bool bMustOut;
    }

    [Serializable]
    public class HaveTurnOverDragon
    {
        public int posX;
        public int Dragon;
    }

    [Serializable]
    public class TurnOverDragon_Scene
    {
        public long totalWin;
        public HaveTurnOverDragon[] haveTurnOver;
    }

    [Serializable]
    public class FreeGame_Scene
    {
        public long totalWin;
        public int curFreeTimes;
        public int TotalFreeTimes;
        public int rmaindSelectDragonTimes;
        public string selectDragonName;
    }

    [Serializable]
    public class Gamble_Scene
    {
        public long GambleAmount;
        public int[] cardColorHistory;
        public int haveShowCard;
    }

    [Serializable]
    public class CommonGame_Show_Scene
    {
        public int[] iLineBolck;
    }
}
