/*
 * Drives a nine-digit rolling counter. A value passed to JumpToValue or bkai starts a coroutine
 * that, every mJumpTime, steps each unsettled digit up by one and shows the result through
 * ShowDigits. ShowDigits slides each changed digit by pairing a visible label from mCenterText
 * with a spare from mOtherText, then swapping the two after the tween starts. A per-digit state
 * array decides when each digit stops, and mCurJumpValue and mToJumpValue carry the start and
 * target values between calls. Starting a new jump stops any running coroutine first, so only one
 * roll runs at a time.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game4
{
    internal sealed class UIGame4Jackpot : MonoBehaviour
    {
        /// <summary>
        /// Labels currently on screen, one per digit, with index 0 as the ones place. Entries are
        /// swapped with mOtherText as digits roll, so this list always names the visible labels.
        /// </summary>
        [SerializeField]
        private List<Text> mCenterText;



        /// <summary>
        /// Spare labels, indexed like mCenterText, placed one label height off to the side and slid
        /// in carrying the new digit.
        /// </summary>
        [SerializeField]
        private List<Text> mOtherText;
        public float mAllJumpTime = 1.3f;

        /// <summary>
        /// Duration of each slide tween and also the wait between coroutine ticks, in seconds.
        /// </summary>
        public float mJumpTime = 0.1f;

        public float mJumpDelay = 0.02f;

        public long mCurJumpValue;

        public long mToJumpValue;

        /// <summary>
        /// Chooses the coroutine's stepping mode: true stops digits one at a time from the left,
        /// false lets each digit stop on its own.
        /// </summary>
        public bool mJumpTemp = true;

        /// <summary>
        /// Set to +1 when the target is above the current value, otherwise -1. It only sets which
        /// way the labels slide, since digits always count upward.
        /// </summary>
        private int mJumpSpeed;

        private Coroutine mJumpCor;

        public int mStopChar = 5;

        /// <summary>
        /// Tweens started by JumpTo that may still be running. ShowDigits completes and clears them
        /// before starting a new tick.
        /// </summary>
        private List<Tweener> mJumpTweenerLst = new List<Tweener>();

        /// <summary>
        /// The coroutine's code up to its first yield runs inside StartCoroutine, so it reads the
        /// old mCurJumpValue before the last line records the target as current. A later call
        /// therefore rolls from this target even if the animation has not finished.
        /// </summary>
        internal void JumpToValue(long value)
        {
            mToJumpValue = value;
            long num = mToJumpValue - mCurJumpValue;
            mJumpSpeed = ((num > 0) ? 1 : (-1));
            if (mJumpCor != null)
            {
                StopCoroutine(mJumpCor);
            }
            mJumpCor = StartCoroutine(JumpRoutine());
            mCurJumpValue = value;
        }
        /// <summary>
        /// Tweens only the label's anchored Y to toY over mJumpTime, keeping X unchanged, and
        /// records the tween so it can be completed early.
        /// </summary>
        private DG.Tweening.Tween JumpTo(UnityEngine.UI.Text target, float toY, float delay)
        {
            Tweener tweener = DG.Tweening.DOTween.To(() => target.rectTransform.anchoredPosition, delegate (Vector2 position)
            {
                target.rectTransform.anchoredPosition = position;
            }, new Vector2(target.rectTransform.anchoredPosition.x, toY), mJumpTime);
            mJumpTweenerLst.Add(tweener);
            return tweener;
        }
        /// <summary>
        /// Expects digits with the most significant first. Reversing puts the ones digit at index 0
        /// to match the label order, so "000001234" shows 4 on mCenterText[0]. Labels past the text
        /// length show 0.
        /// </summary>
        private void ShowDigits(char[] digits, bool animate)
        {
            char[] array = new char[digits.Length];
            digits.CopyTo(array, 0);
            System.Array.Reverse(array);
            string text = new string(array);
            if (!animate)
            {
                for (int i = 0; i < mCenterText.Count; i++)
                {
                    if (i < text.Length)
                    {
                        mCenterText[i].text = text[i] + string.Empty;
                    }
                    else
                    {
                        mCenterText[i].text = "0";
                    }
                }
                return;
            }
            // Forces any unfinished slide to its end position, so the position reset below starts
            // from settled labels.
            while (mJumpTweenerLst.Count > 0)
            {
                mJumpTweenerLst[0].Complete();
                mJumpTweenerLst.RemoveAt(0);
            }
            // One label height is the slide distance. The spare starts above for an increase and
            // below for a decrease, and the old label leaves the opposite way.
            float num = mCenterText[0].rectTransform.sizeDelta.y;
            for (int j = 0; j < mCenterText.Count; j++)
            {
                if (j < text.Length)
                {
                    mOtherText[j].text = text[j] + string.Empty;
                }
                else
                {
                    mOtherText[j].text = "0";
                }
                mCenterText[j].rectTransform.anchoredPosition = new Vector2(mCenterText[j].rectTransform.anchoredPosition.x, 0f);
                mOtherText[j].rectTransform.anchoredPosition = new Vector2(mCenterText[j].rectTransform.anchoredPosition.x, (mJumpSpeed > 0 ? 1 : -1) * num);
                // Unchanged digits are not animated. The swap keeps the new label in mCenterText
                // for the next tick's comparison.
                if (mCenterText[j].text != mOtherText[j].text)
                {
                    JumpTo(mCenterText[j], (mJumpSpeed > 0 ? -1 : 1) * num, mJumpDelay * j);
                    JumpTo(mOtherText[j], 0f, mJumpDelay * j);
                    Text text2 = mCenterText[j];
                    mCenterText[j] = mOtherText[j];
                    mOtherText[j] = text2;
                }
            }
        }
        /// <summary>
        /// Same steps as JumpToValue.
        /// </summary>
        internal void bkai(long value)
        {
            mToJumpValue = value;
            long num = mToJumpValue - mCurJumpValue;
            mJumpSpeed = ((num > 0) ? 1 : (-1));
            if (mJumpCor != null)
            {
                StopCoroutine(mJumpCor);
            }
            mJumpCor = StartCoroutine(JumpRoutine());
            mCurJumpValue = value;
        }
        private IEnumerator JumpRoutine()
        {
            // Values are padded to nine digits, which also keeps the int.Parse at the end of each
            // tick within int range.
            long j = mCurJumpValue;
            char[] array = mToJumpValue.ToString().PadLeft(9, '0').ToCharArray();
            char[] array2 = mCurJumpValue.ToString().PadLeft(9, '0').ToCharArray();
            int num = 0;
            // Per-digit state: 0 has not yet come back to its starting digit, 1 has and now waits
            // for its target digit, 2 is settled. Leading digits shared by start and target are
            // settled at once, unless the start value is 0.
            int[] state = new int[array.Length];
            for (int i = 0; i < state.Length && j != 0; i++)
            {
                if (array[i] == array2[i])
                {
                    state[i] = 2;
                    num++;
                    continue;
                }
                break;
            }
            // num counts settled digits, and the roll ends once all nine are settled.
            while (num < array.Length)
            {
                char[] array3 = j.ToString().PadLeft(9, '0').ToCharArray();
                int curJumpSpeed;
                if (mJumpTemp)
                {
                    // Every unsettled digit steps up by one, wrapping 9 to 0, but state changes
                    // only at index num, the first unsettled digit, so digits stop from left to
                    // right. A digit must come back round to its start before it can stop. For
                    // start 3 and target 5, the digit runs 4 through 9, 0, 1, 2, 3, reaching state
                    // 1 on the tenth tick, then settles on 5 at the twelfth. Equal start and
                    // target digits pass both checks on the same tick.
                    for (curJumpSpeed = 0; curJumpSpeed < array3.Length; curJumpSpeed++)
                    {
                        if (state[curJumpSpeed] != 2)
                        {
                            array3[curJumpSpeed]++;
                            array3[curJumpSpeed] = ((array3[curJumpSpeed] > '9' || array3[curJumpSpeed] < '0') ? '0' : array3[curJumpSpeed]);
                        }

                        if (curJumpSpeed == num)
                        {
                            if (array3[curJumpSpeed] == array2[curJumpSpeed] && state[curJumpSpeed] == 0)
                            {
                                state[curJumpSpeed] = 1;
                            }
                            if (array3[curJumpSpeed] == array[curJumpSpeed] && state[curJumpSpeed] == 1)
                            {
                                state[curJumpSpeed] = 2;
                                num++;
                            }
                        }
                    }
                }
                else
                {
                    // In this mode every digit is checked each tick, so each one stops
                    // independently once it has come back to its start digit and then reached its
                    // target.
                    for (int i = 0; i < array3.Length; i++)
                    {
                        curJumpSpeed = i;
                        if (state[curJumpSpeed] != 2)
                        {
                            array3[i]++;
                            array3[i] = ((array3[i] > '9' || array3[i] < '0') ? '0' : array3[i]);
                            if ('9' - array3[i] + array[i] > 5 && state[curJumpSpeed] == 2)
                            {
                                array3[i]++;
                                array3[i] = ((array3[i] > '9' || array3[i] < '0') ? '0' : array3[i]);
                            }
                        }
                        if (array3[curJumpSpeed] == array2[curJumpSpeed] && state[curJumpSpeed] == 0)
                        {
                            state[curJumpSpeed] = 1;
                        }
                        if (array3[curJumpSpeed] == array[curJumpSpeed] && state[curJumpSpeed] == 1)
                        {
                            state[curJumpSpeed] = 2;
                            num++;
                        }
                    }
                    
                }
                
                // The stepped digits become the next tick's starting value.
                ShowDigits(array3, true);
                j = int.Parse(new string(array3));
                yield return new WaitForSeconds(mJumpTime);
            }
            // The roll finished normally. Clearing the handle tells JumpToValue there is no
            // coroutine left to stop.
            mCurJumpValue = mToJumpValue;
            mJumpCor = null;
        }
    }

}
