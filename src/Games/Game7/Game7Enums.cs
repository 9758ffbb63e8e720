namespace Game7
{
    /// <summary>The kinds of spot of the roulette table, in the order of the room's odds and limit lists.</summary>
    public enum enOddsType
    {
        enOdds_straightSingle,
        enOdds_redBlack,
        enOdds_smallBig,
        enOdds_evenOdd,
        enOdds_dozen,
        enOdds_2to1,
        enOdds_head,
        enOdds_bigEvenOdd,
        enOdds_smallEvenOdd,
    }

    /// <summary>The round of a roulette room: waiting for players, betting, bets closed, the ball thrown, the result.</summary>
    public enum enGameState
    {
        enGameState_noStart,
        enGameState_bet,
        enGameState_waitDealing,
        enGameState_dealing,
        enGameState_result,
    }

    /// <summary>How the table is held: landscape or portrait. Idle is the table's resting way, landscape.</summary>
    public enum enSceneStatus
    {
        HorizontalScreen,
        VerticalScreen,
        Idle = HorizontalScreen,
    }

    /// <summary>The outside spots of the table by their index on it (60-80): the number spots come before them.</summary>
    public enum enExternalType
    {
        Begin = 59,
        Red,
        Black,
        Small,
        Big,
        Even,
        Odd,
        TwoToOne1,
        TwoToOne2,
        TwoToOne3,
        BigEven,
        BigOdd,
        SmallEven,
        SmallOdd,
        Head0,
        Head1,
        Head2,
        Head3,
        Head4,
        FirstTwelve,
        SecondTwelve,
        ThirdTwelve,
        End,
    }

    /// <summary>The roulette table's sounds, played by name when the sound list has them.</summary>
    public enum RouletteSound
    {
        ROULETTE_BG,
        ROULETTE_CLICK2,
        ROULETTE_CHIPS,
        ROULETTE_CHIPADDON,
        ROULETTE_BETCONFIRM,
        ROULETTE_PLACEYOURBETS,
        ROULETTE_NOMOREBET,
        ROULETTE_STARTDEALING,
        ROULETTE_BETWIN,
        ROULETTE_LUCKYWIN,
        ROULETTE_TICK,
        /// <summary>The ball's number is said: ROULETTE_BALL + ball - 1.</summary>
        ROULETTE_BALL = 11,
    }
}

/// <summary>The table types of the rooms of fixed tables (FixRoomInfo.roomtype).</summary>
public enum RoomType
{
    /// <summary>The domino hall's rooms of the smallest stakes.</summary>
    enRoomType_Smallest = 1,
    enRoomType_24ball = 2,
    enRoomType_36ball = 3,
    enRoomType_50ball = 4,
}
