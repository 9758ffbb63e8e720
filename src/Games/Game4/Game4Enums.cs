/// <summary>How a Texas seat shows its player: Game while the player sits at the table (free seats invite),
/// Watch while the player watches (free seats offer to sit down).</summary>
public enum en_UIGame4PlayerMode
{
    enPlayerMode_Game,
    enPlayerMode_Watch,
}

/// <summary>A seat's bet as the seat shows it: the same numbers as TexaspokerProto.enTPBetState.</summary>
public enum en_PlayerBetType
{
    enPlayerBetType_WAIT = TexaspokerProto.enTPBetState.enTPBetState_WAIT,
    enPlayerBetType_FOLD = TexaspokerProto.enTPBetState.enTPBetState_FOLD,
    enPlayerBetType_CHECK = TexaspokerProto.enTPBetState.enTPBetState_CHECK,
    enPlayerBetType_CALL = TexaspokerProto.enTPBetState.enTPBetState_CALL,
    enPlayerBetType_BET = TexaspokerProto.enTPBetState.enTPBetState_BET,
    enPlayerBetType_RAISE = TexaspokerProto.enTPBetState.enTPBetState_RAISE,
    enPlayerBetType_ALLIN = TexaspokerProto.enTPBetState.enTPBetState_ALLIN,
    enPlayerBetType_SMALLBLIND = TexaspokerProto.enTPBetState.enTPBetState_SMALLBLIND,
    enPlayerBetType_BIGBLIND = TexaspokerProto.enTPBetState.enTPBetState_BIGBLIND,
}

/// <summary>The mark of a seat's bet chip, the index of its picture (UIGame4PlayerChip.mTypeArray): call, check,
/// fold, raise, big blind, small blind.</summary>
public enum ChipBeatType
{
    CALL = 0,
    CHECK = 1,
    FOLD = 2,
    RIASE = 3,
    BIG_BLIND = 4,
    MIN_BLIND = 5,
}

/// <summary>The levels of the Texas tables (the room list's iGradeType, the history's roomType).</summary>
public enum ROOM_TYPE
{
    enRoomType_Smallest = 1,
    enRoomType_Small = 2,
    enRoomType_Medium = 3,
    enRoomType_Large = 4,
    enRoomType_VIP = 5,
}
