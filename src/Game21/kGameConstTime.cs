namespace Game21
{
    /// <summary>Birds Party's stages and times: three stages of the board (4, 5 and 6 columns, as many rows; the free
    /// game is shown as stage kMaxLevel + 1), the pause before an automatic spin, and the pause before a stage's or
    /// the free game's change is shown.</summary>
    static class kGameConstTime
    {
        public const int kMaxLevel = 3;
        public const float fAutoSpinInterval = 1f;
        public const float fPlaySleepTime = 0.5f;

        public static int GetColumnCount(int level)
        {
            return UnityEngine.Mathf.Clamp(level, 1, kMaxLevel) + 3;
        }
    }
}
