/// <summary>The sounds of seven poker (game 6), by the clip names the sound manager plays (from entering the room to
/// the jackpot's loop, the last).</summary>
public enum ESoundType
{
    SevenPoker_GAME_IN,
    SevenPoker_GAME_OUT,
    SevenPoker_BG,
    SevenPoker_CLICK,
    SevenPoker_CLOSE,
    SevenPoker_GAME_BET,
    SevenPoker_GAME_FOLD,
    SevenPoker_CHIPS_REDEEM,
    SevenPoker_CHIPS_TAKEOUT,
    SevenPoker_CHIPS_MOVETO_TABLE,
    SevenPoker_FUL_GOLD,
    SevenPoker_CARDTYPE_4OFKIND,
    SevenPoker_CARDTYPE_STRAIGHTFLUSH,
    SevenPoker_CARDTYPE_5OFKIND,
    SevenPoker_CARDTYPE_ROYALFLUSH,
    SevenPoker_GAME_WIN,
    SevenPoker_GAME_WIN_BIG,
    SevenPoker_GAME_LOSE,
    SevenPoker_JIPPY_WIN,
    SevenPoker_JIPPY_LOOP,
}
