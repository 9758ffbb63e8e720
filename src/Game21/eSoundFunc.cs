/// <summary>Birds Party's sounds: the background of each stage (by the stage's number) and of the free game, and the
/// effects of the table.</summary>
public enum eSoundFunc
{
    BIRDSPARTY_BG_LEVEL1 = 1,
    BIRDSPARTY_BG_LEVEL2 = 2,
    BIRDSPARTY_BG_LEVEL3 = 3,
    BIRDSPARTY_BG_FREE,
    BIRDSPARTY_BUTTON_SPIN,
    BIRDSPARTY_BET,
    BIRDSPARTY_BET_ADD,
    BIRDSPARTY_LEVEL_CHANGE,
    BIRDSPARTY_COIN_RAINING,
    BIRDSPARTY_WIN_FREE,
}
