using UnityEngine;

namespace Game5
{
    /// <summary>How a domino is shown: its number is two digits, the pips of its halves.</summary>
    public static class Game5Helper
    {
        /// <summary>The domino's halves, as "3:5".</summary>
        public static string GetStrFromPoken(int card)
        {
            // 35 gives "3:5". Only the tens and ones digits count, so 135 also gives "3:5".
            return card / 10 % 10 + ":" + card % 10;
        }

        /// <summary>The flash image of a result row, by its index (the row's win type).</summary>
        public static Sprite GetFlashSpriteByIdx(int idx)
        {
            // Resources.Load returns null when no sprite exists for this index.
            return Resources.Load<Sprite>("Game5/Flash/" + idx);
        }
    }
}
