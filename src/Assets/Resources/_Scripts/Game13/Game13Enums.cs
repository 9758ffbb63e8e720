namespace Game13
{
    /// <summary>The kinds of spot of the sic bo table, in the order of the room's odds and limit lists. A total's
    /// kind is enOdds_Sum4 + (total - 4); its betStart is the total.</summary>
    public enum enSicBoOddsType
    {
        /// <summary>Small (betStart 4: totals 4-10) or big (17: totals 11-17); a triple loses.</summary>
        enOdds_BigSmall,
        /// <summary>Any triple.</summary>
        enOdds_3sameIn1,
        /// <summary>A given triple (betStart: the face).</summary>
        enOdds_3sameIn6,
        /// <summary>Two given faces (betStart: the two faces as digits, 12 to 56).</summary>
        enOdds_2In15,
        /// <summary>One face (betStart: the face), paid once for each die showing it.</summary>
        enOdds_1In6,
        /// <summary>Odd (betStart 5) or even (6); a triple loses.</summary>
        enOdds_OddEven,
        /// <summary>A given pair (betStart: the face).</summary>
        enOdds_2sameIn6,
        enOdds_Sum4, enOdds_Sum5, enOdds_Sum6, enOdds_Sum7, enOdds_Sum8, enOdds_Sum9, enOdds_Sum10,
        enOdds_Sum11, enOdds_Sum12, enOdds_Sum13, enOdds_Sum14, enOdds_Sum15, enOdds_Sum16, enOdds_Sum17,
    }

    /// <summary>What the house takes when the dice are a triple ("leopard"): big/small and odd/even always lose;
    /// EAT_EXCEPT_DICE: the totals lose too; EAT_EXCEPT_NUMBER_DICE: the totals are paid.</summary>
    public enum enLeopardType
    {
        EAT_ALL,
        EAT_EXCEPT_DICE,
        EAT_EXCEPT_NUMBER_DICE,
    }

    /// <summary>The data pages beside the table.</summary>
    public enum enDataPanel
    {
        History,
        Record,
        Payment,
        Rule,
        CloseAll,
    }

    /// <summary>The sic bo table's sounds, played by name when the sound list has them.</summary>
    public enum SicBoSound
    {
        SICBO_BG,
        SICBO_CHIPS_ADD,
        SICBO_WIN,
        SICBO_WIN_LUCK,
    }

    public static class UIGame13Config
    {
        /// <summary>The faces of a die.</summary>
        public const int DiceFaces = 6;
        /// <summary>The spots of the table: small, big, odd, even, 6 pairs, 6 triples, any triple, 14 totals, 15 two-face
        /// combinations, 6 single faces.</summary>
        public const int SpotCount = 52;

        /// <summary>The dice of a round as the history detail carries them: three digits, e.g. 356.</summary>
        public static int[] DiceOf(int packed)
        {
            return new int[] { packed / 100 % 10, packed / 10 % 10, packed % 10 };
        }

        /// <summary>The name of a spot; betStart 0 names the kind (e.g. "Pair", "Small / Big").</summary>
        public static string SpotName(enSicBoOddsType type, int start)
        {
            LocManager loc = LMMonoSingleton<LocManager>.GetInstance();
            string number = start == 0 ? string.Empty : start.ToString();
            switch (type)
            {
                case enSicBoOddsType.enOdds_BigSmall:
                    return start == 4 ? loc.GetText(LocKey.KEY_GAME13_SPOT_SMALL) : start == 17 ? loc.GetText(LocKey.KEY_GAME13_SPOT_BIG)
                        : loc.GetText(LocKey.KEY_GAME13_SPOT_SMALL) + " / " + loc.GetText(LocKey.KEY_GAME13_SPOT_BIG);
                case enSicBoOddsType.enOdds_OddEven:
                    return start == 5 ? loc.GetText(LocKey.KEY_GAME13_SPOT_ODD) : start == 6 ? loc.GetText(LocKey.KEY_GAME13_SPOT_EVEN)
                        : loc.GetText(LocKey.KEY_GAME13_SPOT_ODD) + " / " + loc.GetText(LocKey.KEY_GAME13_SPOT_EVEN);
                case enSicBoOddsType.enOdds_3sameIn1:
                    return loc.GetText(LocKey.KEY_GAME13_SPOT_ANY_TRIPLE);
                case enSicBoOddsType.enOdds_2sameIn6:
                    return string.Format(loc.GetText(LocKey.KEY_GAME13_SPOT_PAIR), number).Trim();
                case enSicBoOddsType.enOdds_3sameIn6:
                    return string.Format(loc.GetText(LocKey.KEY_GAME13_SPOT_TRIPLE), number).Trim();
                case enSicBoOddsType.enOdds_2In15:
                    return string.Format(loc.GetText(LocKey.KEY_GAME13_SPOT_COMBO), start == 0 ? string.Empty : start / 10 + "-" + start % 10).Trim();
                case enSicBoOddsType.enOdds_1In6:
                    return string.Format(loc.GetText(LocKey.KEY_GAME13_SPOT_SINGLE), number).Trim();
                default:
                    return string.Format(loc.GetText(LocKey.KEY_GAME13_SPOT_TOTAL), number).Trim();
            }
        }
    }

    /// <summary>The dice of the rounds of the room, newest first, for the history page.</summary>
    public class DiceHistoryData
    {
        public int[,] dice;
        public int[] periodes;
        public int count;
    }

    /// <summary>The room's statistics for the record page: totals of the rounds (newest first), even/odd and small/big counts.</summary>
    public class RecordData
    {
        public int[] evenLists;
        public int[] bigLists;
        public int[] balls;
    }
}
