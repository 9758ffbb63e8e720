using System;

/// <summary>
/// Birds Party (game 21), a cascading slot: the board's symbols by column (posx) and row (posy, 0 at the bottom);
/// each spin's groups of alike symbols go (a stage of the cascade, DelSymbolList), the ones above drop and new ones
/// fall in (addPoint), until no group is left. The game message sub-commands (eSubCmd), what the table sends and
/// what the server answers, and the table's state on entering the room (TableInfo, the room's fixRoomPrivate).
/// </summary>
namespace BirdsPartyProto
{
    public enum eSubCmd
    {
        SUBS_GAME_START = 1,
        SUBS_GAME_SMALLGAME_START = 2,
        SUBS_BROAD_CHANGE_BET = 10,
        SUBS_LEAVE = 11,
        SUBS_REFRESH_BALANCE = 12,
        SUBS_STOP_SHOWRESULT = 13,
    }

    /// <summary>The table's state: the base game or the free game.</summary>
    public enum eGameState
    {
        enGameState_Init,
        enGameState_In_CommonGame,
        enGameState_In_SmallGame,
    }

    /// <summary>The player's state at the table.</summary>
    public enum ePlayerState
    {
        enPlayerState_None,
        enPlayerState_Init,
        enPlayerState_Sit,
        enPlayerState_Playing_CommonGame_Show,
        enPlayerState_Playing_Small_Game_Show,
        enPlayerState_OffLine,
    }

    /// <summary>A spin (sub-command 1; the free spins, 2, send it empty): the bet.</summary>
    [Serializable]
    public class CS_SUBS_GAME_START
    {
        public int LineCount;
        public int iBet;
        public bool bIsAuto;
    }

    /// <summary>Changing the bet (sub-command 10) to one of the table's bets.</summary>
    [Serializable]
    public class CS_SUBS_BROAD_CHANGE_BET
    {
        public int bet;
    }

    [Serializable]
    public class SymbolInfo
    {
        public int posx;
        public int posy;
        public int symbol;
    }

    /// <summary>One stage of the cascade: the symbols that go (allPoint), what they win, and the symbols that fall in
    /// from the top once the rest has dropped (addPoint, at their places after the drop).</summary>
    [Serializable]
    public class DelSymbolList
    {
        public SymbolInfo[] allPoint;
        public long winScore;
        public SymbolInfo[] addPoint;
    }

    /// <summary>The stage of the board (1 to 3, more columns each) and the progress to the next: the stage's symbol
    /// and how many of its groups went of the total the stage needs.</summary>
    [Serializable]
    public class StageInfo
    {
        public int curStage;
        public int curStageSymbol;
        public int curStageSymbolCnt;
        public int curStageSymbolTotal;
    }

    [Serializable]
    public class TableInfo
    {
        public int logicSeq;
        public int roomType;
        public int betCnt;
        public int[] betArry;
        public StageInfo stageInfo;
        public eGameState gameStatus;
        public int playerState;
        public string sceneInfo;
        public string gameUniqueId;
        public string lastSubMessage;
    }

    /// <summary>A spin's result: the board as it landed, the stages of its cascade, the whole win, the money after it,
    /// the stage before and after, and whether it won the free game.</summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public int iBet;
        public string periode;
        public long curJetton;
        public long iTotalWinScore;
        public bool bHaveSmallGame;
        public int freeGameOverride;
        public int lastStage;
        public int curStage;
        public int curStageSymbol;
        public int curStageSymbolCnt;
        public int curStageSymbolTotal;
        public SymbolInfo[] allSymbol;
        public DelSymbolList[] delInfo;
    }

    /// <summary>A free spin's result: as a spin's, with the free spins used of the total, the free game's whole win so
    /// far, and whether more free spins were won.</summary>
    [Serializable]
    public class SC_SUBS_GAME_SMALLGAME_START
    {
        public int logicSeq;
        public long curJetton;
        public long iTotalWinScore;
        public int curTotalFreeTimes;
        public int curUseFreeTimes;
        public bool bAddSmallGame;
        public int freeGameOverride;
        public int curStage;
        public int curStageSymbol;
        public int curStageSymbolCnt;
        public int curStageSymbolTotal;
        public SymbolInfo[] allSymbol;
        public DelSymbolList[] delInfo;
    }

    [Serializable]
    public class SC_SUBS_BROAD_CHANGE_BET
    {
        public int logicSeq;
        public int bet;
    }

    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public int logicSeq;
        public long allPacketJetton;
    }

    /// <summary>Out of the table (sub-command 11): who, the money after it, why; or (result false) a refusal.</summary>
    [Serializable]
    public class SC_SUBS_LEAVE
    {
        public string levelPlayerId;
        public bool result;
        public long jetton;
        public string reason;
        public bool bMustOut;
    }

    /// <summary>The free game the player is in when coming back to the table (TableInfo.sceneInfo).</summary>
    [Serializable]
    public class FreeGame_Scene
    {
        public long totalWin;
        public int curFreeTimes;
        public int TotalFreeTimes;
    }

    /// <summary>A game message of the table as the table reads it: its sub-command and, filled for that one, the message.</summary>
    public class GameMessageData
    {
        public int subCmd;
        public SC_SUBS_GAME_START startData;
        public SC_SUBS_GAME_SMALLGAME_START smallStartData;
        public SC_SUBS_BROAD_CHANGE_BET changeBetData;
        public SC_SUBS_REFRESH_BALANCE refreshBalanceData;
        public SC_SUBS_LEAVE leaveData;
    }
}
