namespace Game17New
{
    /// <summary>The table's state: the main game, choosing a dragon, the free games, turning over the jackpot's dragons,
    /// the gamble.</summary>
    internal enum GameState
    {
        enGameState_Init,
        enGameState_In_CommonGame,
        enGameState_In_Select_Dragons,
        enGameState_In_SmallGame,
        enGameState_In_TURNOVER_DRAGON,
        enGameState_In_GAMBLE,
    }

    /// <summary>The player's state in the room as the server tells it on entering.</summary>
    internal enum PlayerState
    {
        enPlayerState_None,
        enPlayerState_Init,
        enPlayerState_Sit,
        enPlayerState_Playing_CommonGame_Show,
        enPlayerState_Playing_Small_Game_Show,
        enPlayerState_TurnOver_Dragon,
        enPlayerState_Gamble,
        enPlayerState_OffLine,
    }

    /// <summary>A gamble guess: the next card's suit (four times the stake) or colour (twice).</summary>
    internal enum CardSuit
    {
        Spade,
        Heart,
        Club,
        Diamond,
        Red,
        Black,
    }
}
