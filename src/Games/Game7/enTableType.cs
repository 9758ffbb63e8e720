namespace Game7
{
    /// <summary>The roulette tables: 24, 36 and 50 balls (room types 2, 3 and 4 of the room list).</summary>
    public enum enTableType
    {
        T24,
        T36,
        T50,
    }
}
