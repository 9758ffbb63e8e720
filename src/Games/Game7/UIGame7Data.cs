namespace Game7
{
    /// <summary>What the payout page shows per kind of spot: {1, odds}; the limit page: {least, most}. A 0 second value hides the row.</summary>
    public class PayoutData
    {
        /// <summary>
        /// Each field follows the two-value layout in the summary above: index 0 is 1 or the least
        /// bet, index 1 the odds or the most bet.
        /// </summary>
        public float[] straight;
        public float[] redblack;
        public float[] smallbig;
        public float[] evenodd;
        public float[] dozen;
        public float[] head;
        public float[] evenoddbig;
        public float[] evenoddsmall;
    }

    /// <summary>A row of the history page: a round the player bet in; roomId is the round's history id (for its detail).</summary>
    public class HistoryData
    {
        public string game;
        public string periode;
        public string type;
        public long amount;
        public long balance;
        public int roomId;
        /// <summary>Added under the rows shown; false clears them first.</summary>
        public bool isAdd;
    }

    /// <summary>The statistic page: even/odd and small/big counts, and the balls drawn (newest first).</summary>
    public class StatisticData
    {
        public int[] evenLst;
        public int[] bigLst;
        public int[] historys;
    }
}
