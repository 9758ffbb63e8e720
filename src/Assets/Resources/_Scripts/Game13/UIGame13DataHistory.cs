/*
 * Fills the sic bo history page: SetData writes one text row per past round from the server's dice
 * history, and SetLimits writes the room's shown bet limits.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>The history page: the dice of the room's last rounds, newest first, and the room's limits.</summary>
    public class UIGame13DataHistory : UIGame13DataPage
    {
        [SerializeField]
        private Text mLimitText;
        [SerializeField]
        private Text[] mRowTexts;

        public void SetLimits(long min, long max, long minShow, long maxShow)
        {
            // Only minShow and maxShow are written, each formatted by the roulette table's GetKg
            // and joined by a dash.
            mLimitText.text = Game7.UIGame7Config.GetKg(minShow) + "-" + Game7.UIGame7Config.GetKg(maxShow);
        }

        public void SetData(DiceHistoryData data)
        {
            for (int i = 0; i < mRowTexts.Length; i++)
            {
                // Row i takes round i while i is below count and is blanked otherwise; its text
                // gets the round number, the three dice and their sum, e.g. 3, 5, 6 give 14.
                mRowTexts[i].text = i < data.count
                    ? Text(LocKey.KEY_GAME13_HISTORY_ROW, data.periodes[i], data.dice[i, 0], data.dice[i, 1], data.dice[i, 2], data.dice[i, 0] + data.dice[i, 1] + data.dice[i, 2])
                    : string.Empty;
            }
        }
    }
}
