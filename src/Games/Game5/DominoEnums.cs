/// <summary>Where a domino seat shows its cards: at the table (the player's own seat, game) or watched (the others).</summary>
public enum EnPlayerMode
{
    enPlayerMode_Game,
    enPlayerMode_Watch,
}

/// <summary>A domino player's move in a betting turn, as the messages carry it (betState).</summary>
public enum EnBetState
{
    enTPBetState_WAIT = 0,
    enTPBetState_SMALLBLIND = 1,
    enTPBetState_BIGBLIND = 2,
    enTPBetState_CHECK = 3,
    enTPBetState_CALL = 4,
    enTPBetState_BET = 5,
    enTPBetState_RAISE = 6,
    enTPBetState_ALLIN = 7,
    enTPBetState_FOLD = 8,
}

/// <summary>What a seat's chip heap says it came from (the word shown over the chips).</summary>
public enum EnChipOpType
{
    NONE,
    MIN_BLIND,
    BIG_BLIND,
    CHECK,
    CALL,
    RIASE,
    FOLD,
}
