/*
 * Counts down the current turn: StartCountDown stores the chair and end time, Update rewrites the
 * text while a chair is set, and ClearPlayerCountDown stops it with chair -1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
    /// <summary>Whose turn it is at the domino table and the seconds it has left.</summary>
    public class UIPointTurnBar : MonoBehaviour
    {
        [SerializeField] private Text mCountDownText;

        private int mChair = -1;
        private float mEndTime;

        public void StartCountDown(int chair, int seconds)
        {
            mChair = chair;
            mEndTime = Time.time + seconds;
        }

        public void ClearPlayerCountDown()
        {
            mChair = -1;
            mCountDownText.text = string.Empty;
        }

        private void Update()
        {
            if (mChair >= 0)
            {
                // Rounds up and stops at zero: 2.1 seconds left shows 3, and a past end time shows
                // 0.
                mCountDownText.text = Mathf.CeilToInt(Mathf.Max(0f, mEndTime - Time.time)).ToString();
            }
        }
    }
}
