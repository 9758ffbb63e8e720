using System;

namespace Game17New
{
    /// <summary>Five Dragon's timings, in seconds: a request unanswered before it may go again, the jackpots asked
    /// for again, the pause before the next auto or free spin, a stage's show (free games, their total, the gamble's
    /// end), the old choice page's dragon and its fire.</summary>
    internal static class Game17NewConfig
    {
        internal static float RequestInterval = 5f;
        internal static float JackpotPoolUpdateInterval = 10f;
        internal static float AutoSpinInterval = 0.5f;
        internal static float StageDelay = 1.5f;
        internal static float DragonAniTime = 1f;
        internal static float DragonFireTime = 0.5f;
    }

    /// <summary>Amounts in the room's coin rate.</summary>
    internal static class Dragons5Utt
    {
        /// <summary>An amount rounded half up to whole coins.</summary>
        internal static long HHPoXiao5(double value)
        {
            return (long)Math.Floor(value + 0.5);
        }
    }
}
