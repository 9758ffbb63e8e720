/*
 * Sets the table's texts from values given by the root and runs the countdown for each phase.
 * StartCount shows the phase's label and its seconds. Update then takes off one second per real
 * second, unaffected by time scale, and at zero asks the root to show its time-is-up tip. Phases
 * without seconds (stop, dealing) pass -1, which hides the number and leaves Update idle.
 */
using Game7;
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>The sic bo table's texts: title, round, player and coins, confirmed bet, limits, win/lose, and the
    /// countdown of the round's phase (at its end the table says no more bets).</summary>
    public class UIGame13TextInfo : MonoBehaviour
    {
        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Text mPeriodeText;
        [SerializeField]
        private Text mPlayerInfoText;
        [SerializeField]
        private Text mPlayerNumbText;
        [SerializeField]
        private Text mConfirmBetText;
        [SerializeField]
        private Text mLimitInfoText;
        [SerializeField]
        private Text mWinLoseText;
        [SerializeField]
        private Text mDaojishiInfoText;
        [SerializeField]
        private Text mDaojishiNumText;

        /// <summary>
        /// -1 means no countdown is running, and Update returns at once.
        /// </summary>
        int mSecondsLeft = -1;
        /// <summary>
        /// The value of realtimeSinceStartup at which the next second is taken off.
        /// </summary>
        float mNextTick;

        public void SetTitle(string title)
        {
            mTitleText.text = title;
        }

        public void SetPeriodeText(string periode)
        {
            mPeriodeText.text = periode;
        }

        /// <summary>The player's name and coins (animate and delay: the number would run to its value; here it is set).</summary>
        public void SetPlayerInfoText(string name, long coins, bool animate = false, float delay = 0)
        {
            mPlayerInfoText.text = name;
            mPlayerNumbText.text = NumberFormat.CoinFormat(coins);
        }

        public void SetConfirmBetText(long confirmed, bool animate = false, float delay = 0)
        {
            mConfirmBetText.text = NumberFormat.CoinFormat(confirmed);
        }

        public void SetLimitText(long min, long max)
        {
            mLimitInfoText.text = UIGame7Config.GetKg(min) + "-" + UIGame7Config.GetKg(max);
        }

        public void SetWinLose(long winLose)
        {
            mWinLoseText.text = NumberFormat.CoinFormat(winLose);
        }

        public void StopTween()
        {
        }

        /// <summary>Waiting for the round: the seconds left of the wait.</summary>
        public void CountForWaite(int all, int remain)
        {
            // all, the phase's full length, is not used; the count starts from the remaining
            // seconds.
            StartCount(LocKey.KEY_GAME7_TIME_WAITE, remain);
        }

        /// <summary>Betting is open: the seconds left to bet.</summary>
        public void CountForStart(int all, int remain)
        {
            StartCount(LocKey.KEY_GAME7_TIME_START, remain);
        }

        public void StopCount()
        {
            StartCount(LocKey.KEY_GAME7_TIME_STOP, -1);
        }

        public void StartDealing()
        {
            StartCount(LocKey.KEY_GAME13_TIME_DEALING, -1);
        }

        public void HideForResult()
        {
            mSecondsLeft = -1;
            mDaojishiInfoText.gameObject.SetActive(false);
            mDaojishiNumText.gameObject.SetActive(false);
        }

        void StartCount(LocKey what, int seconds)
        {
            mDaojishiInfoText.gameObject.SetActive(true);
            mDaojishiInfoText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(what);
            mSecondsLeft = seconds;
            // The first tick comes one second after the call, so with 10 remaining the text shows
            // 10 for a second, then 9.
            mNextTick = Time.realtimeSinceStartup + 1;
            mDaojishiNumText.gameObject.SetActive(seconds >= 0);
            mDaojishiNumText.text = seconds.ToString();
        }

        void Update()
        {
            if (mSecondsLeft < 0 || Time.realtimeSinceStartup < mNextTick)
            {
                return;
            }
            // The tick time moves forward from the last tick, not from now, so a late frame does
            // not stretch the count. After a stall, one second is taken off per frame until the
            // count catches up.
            mNextTick += 1;
            mSecondsLeft--;
            // Clamped at 0: the tick after 0 sets mSecondsLeft to -1, which shows 0 and stops the
            // count.
            mDaojishiNumText.text = Mathf.Max(0, mSecondsLeft).ToString();
            // The tip fires only on the tick that reaches 0, and only if the table root still
            // exists.
            if (mSecondsLeft == 0 && UIGame13Root.GetInstance() != null)
            {
                UIGame13Root.GetInstance().ShowTipsWithTime0();
            }
        }
    }
}
