/*
 * Fills and shows the sic bo round's result panel. SetResult writes the dice, their total and the
 * win or lose line. Show and Hide then switch the panel on and off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>The result of a round: the three dice and their total, and what the player won or lost.</summary>
    public class UIGame13Resulet : MonoBehaviour
    {
        [SerializeField]
        private Text mDiceText;
        [SerializeField]
        private Text mSumText;
        [SerializeField]
        private Text mWinLoseText;
        [SerializeField]
        private GameObject mWinEffect;

        public void SetResult(bool isWin, int[] dice, long winLose, bool hasBet)
        {
            // The dice are joined by spaces, e.g. {3, 5, 6} shows "3 5 6".
            mDiceText.text = string.Join(" ", dice);
            // Adds the first three entries, so dice needs at least three; 3 + 5 + 6 shows 14.
            mSumText.text = (dice[0] + dice[1] + dice[2]).ToString();
            LocManager loc = LMMonoSingleton<LocManager>.GetInstance();
            if (!hasBet)
            {
                mWinLoseText.text = loc.GetText(LocKey.KEY_GAME7_RESULT_NOBET);
            }
            else if (isWin)
            {
                mWinLoseText.text = string.Format(loc.GetText(LocKey.KEY_GAME7_RESULT_WIN), NumberFormat.CoinFormat(winLose));
            }
            else
            {
                // winLose is negated here, so a result of -500 shows as 500 in the lose text.
                mWinLoseText.text = string.Format(loc.GetText(LocKey.KEY_GAME7_RESULT_LOSE), NumberFormat.CoinFormat(-winLose));
            }
            // Without a bet the line is white whatever isWin says; otherwise it is green for a win
            // and red for a loss.
            mWinLoseText.color = !hasBet ? Color.white : isWin ? Color.green : Color.red;
        }

        /// <summary>Shows the result; the win effect too when a bet won.</summary>
        public void Show(bool showWin)
        {
            gameObject.SetActive(true);
            // The effect is set on every Show, so a previous win's effect does not stay on for a
            // later round.
            mWinEffect.SetActive(showWin);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
