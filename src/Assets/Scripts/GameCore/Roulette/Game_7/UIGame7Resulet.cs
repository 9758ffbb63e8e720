/*
 * Fills and shows the roulette round's result panel. SetResult writes the ball number, its colour
 * and the win or lose line. Show and Hide then switch the panel on and off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>The result of a round: the ball with its colour, and what the player won or lost.</summary>
    public class UIGame7Resulet : MonoBehaviour
    {
        [SerializeField]
        private Text mBallText;
        [SerializeField]
        private Image mBallImage;
        [SerializeField]
        private Text mWinLoseText;
        [SerializeField]
        private GameObject mWinEffect;

        public void SetResult(bool isWin, int ball, long winLose, bool hasBet)
        {
            // Adding an empty string turns the ball into its digits, e.g. 17 shows "17".
            mBallText.text = ball + string.Empty;
            // The colour comes from the table root's GetNumberColor. It is white when no root
            // instance exists.
            mBallImage.color = UIGame7Root.Instance != null ? UIGame7Root.Instance.GetNumberColor(ball) : Color.white;
            // The no-bet case is checked first, so a round without a bet shows the no-bet text in
            // white even if isWin is true.
            if (!hasBet)
            {
                mWinLoseText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_RESULT_NOBET);
                mWinLoseText.color = Color.white;
            }
            else if (isWin)
            {
                mWinLoseText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_RESULT_WIN), NumberFormat.CoinFormat(winLose));
                mWinLoseText.color = Color.green;
            }
            else
            {
                // winLose is negated here, so -200 shows as 200 in the lose text.
                mWinLoseText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_RESULT_LOSE), NumberFormat.CoinFormat(-winLose));
                mWinLoseText.color = Color.red;
            }
        }

        /// <summary>Shows the result; the win effect too when a bet won.</summary>
        public void Show(bool showWin)
        {
            gameObject.SetActive(true);
            // The effect is set on each Show, so one round's win effect is not left on for the
            // next.
            mWinEffect.SetActive(showWin);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
