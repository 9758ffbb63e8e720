/// <summary>Five Dragon's sounds (names in the game's sound table, 5DragonNewSound).</summary>
public enum FiveDragonNewSoundID
{
    FIVEDRAGON_BG_LOBBY,
}
