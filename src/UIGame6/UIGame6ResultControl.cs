/*
 * Plays out one round's result over time. SetResultData stores the result message and reveals any
 * new cards. It then schedules the first step after the card reveal time, or after one second if
 * there are no new cards. Update then runs one step per due time. Each step raises one callback,
 * in this priority: card reveal, jackpot win, full win, murni win, shadow win, plain win. After
 * raising a category it zeroes that category in the stored message. When nothing remains, it shows
 * the save button or plays the lose sound, based on the total won, and stops.
 */
using System.Timers;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Poker7Proto;

namespace Game6
{
    public class UIGame6ResultControl : MonoBehaviour
    {
        /// <summary>
        /// Callback types for the steps; every invocation is null-checked, so any of them may be
        /// left unassigned.
        /// </summary>
        public delegate void ShowDelegate(int[] CardList, int[] CardType);
        public delegate void WinDelegate(long del);
        public delegate void MurniDelegate(long num, int type, long winj);
        public delegate void JappyDelegate(int jkind, int jtype, long Jnum);
        public delegate void OnlyWDelegate(long del, int type);
        public delegate void VoidDelegate();
        public ShowDelegate OnShowCard;
        public MurniDelegate mMurniWin;
        public JappyDelegate mJpWin;
        public WinDelegate mFullWin;
        public OnlyWDelegate mOnlyWin;
        public WinDelegate mShadowWin;
        private SC_SUBS_COMP_CARDS_RES mResultData = null;
        private UIGame6Root mGameRoot = null;
        /// <summary>
        /// Time.time after which Update runs the next step; steps are normally one second apart.
        /// </summary>
        private float mNextToThingTime = -1;
        private bool mIsDoTing = false;
        private long mBigWinCount = 100000;
        private bool mIsJappyWin = false;

        /// <summary>
        /// False while new cards are still being revealed, so the first step raises OnShowCard
        /// instead of a win.
        /// </summary>
        private bool isDirectWin = true;
        private int mStepIndex = 0;
        private long AllWin;
        private long JattenWin;
        private bool IsNotWait = false;

        public void Stop()
        {
        }

        private void Update()
        {
            // Each pass handles exactly one category, because the categories are chained with
            // else-if and each one zeroes its own amount.
            if (mIsDoTing && mNextToThingTime < Time.time)
            {
                mStepIndex++;
                mNextToThingTime = Time.time + 1;
                if (!isDirectWin)
                {
                    isDirectWin = true;
                    if (OnShowCard != null)
                    {
                        OnShowCard(mResultData.cardList, mResultData.ShowKeyCard);
                    }
                    mStepIndex = 0;

                    print("select" + Time.time);
                }
                else if (mResultData.nowPlayer.jpWin > 0)
                {
                    if (mJpWin != null)
                    {
                        // The amount is jackpot plus plain win, e.g. jpWin 1000 and winJetton 50
                        // give 1050. Both are then zeroed, so the plain-win step is skipped
                        // afterwards.
                        mJpWin(mResultData.cardType, mResultData.jPCardType, mResultData.nowPlayer.jpWin + mResultData.nowPlayer.winJetton);
                    }
                    mResultData.nowPlayer.jpWin = 0;
                    mResultData.nowPlayer.winJetton = 0;
                    // Marks the round as a jackpot so the ending branches do not show the save
                    // button.
                    mIsJappyWin = true;
                }
                else if (mResultData.nowPlayer.fullWin > 0)
                {
                    if (mFullWin != null)
                    {
                        mFullWin(mResultData.nowPlayer.fullWin);
                    }
                    mResultData.nowPlayer.fullWin = 0;
                }
                else if (mResultData.nowPlayer.murniWin > 0)
                {
                    if (mMurniWin != null)
                    {
                        mMurniWin(mResultData.nowPlayer.murniWin, mResultData.cardType, mResultData.nowPlayer.winJetton);
                    }
                    mResultData.nowPlayer.murniWin = 0;
                }
                else if (mResultData.nowPlayer.shadowWin > 0)
                {
                    if (mShadowWin != null)
                    {
                        mShadowWin(mResultData.nowPlayer.shadowWin);
                    }
                    mResultData.nowPlayer.shadowWin = 0;
                    mNextToThingTime = Time.time + 1;
                }
                else if (mResultData.nowPlayer.winJetton > 0)
                {
                    if (mOnlyWin != null)
                    {
                        print("only win");
                        mOnlyWin(mResultData.nowPlayer.winJetton, mResultData.cardType);
                    }

					// AllWin was summed before any category was zeroed, so it still reflects the
					// whole round here.
					if (AllWin > 0 && !mIsJappyWin)
					{
						mGameRoot.ShowSaveButton();
					}

					// The plain win is the last category, so the sequence ends without another
					// step.
					mIsDoTing = false;

				}
                else
                {
					// Reached when no category is left, for example right after a jackpot has
					// zeroed winJetton.
					if(AllWin > 0)
					{
						if(!mIsJappyWin)mGameRoot.ShowSaveButton();
					}
					else
					{
						// Only a round with a total win of zero plays the lose sound.
						LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_GAME_LOSE);
					}

                    print("not win");

					mIsDoTing = false;
                }
                // When IsNotWait is set, the next step is due at time zero and so runs on the next
                // frame.
                mNextToThingTime = IsNotWait ? 0 : mNextToThingTime;
            }
        }
        /// <summary>
        /// 儲存本來SC_SUBS_COMP_CARDS_RES的指標，好在途中更動指標來得到值
        /// </summary>
        /// <param name="resultData"></param>
        public void SetResultData(SC_SUBS_COMP_CARDS_RES resultData, UIGame6Root gameRoot, bool IsNotWait = false)
        {
            // The message is kept by reference, and Update zeroes its win fields as each step is
            // shown.
            mResultData = resultData;
            mGameRoot = gameRoot;

            this.IsNotWait = false;

            isDirectWin = true;
            // Total of every category, e.g. winJetton 500 and murniWin 200 give 700, which later
            // decides save button versus lose sound.
            AllWin = resultData.nowPlayer.winJetton + resultData.nowPlayer.fullWin + resultData.nowPlayer.jpWin + resultData.nowPlayer.murniWin + resultData.nowPlayer.shadowWin;
            JattenWin = resultData.nowPlayer.winJetton;
            mStepIndex = 0;
            // With no cards shown yet, all cards are revealed, and the first step waits one
            // TWEEN_SHOWCARD_TIME per card.
            if (gameRoot.CurCard == null && resultData.cardList != null)
            {
                print("执行1");
                isDirectWin = false;
                gameRoot.ShowCard(6, resultData.cardList);
                mNextToThingTime = Time.time + resultData.cardList.Length * UIGame6Config.TWEEN_SHOWCARD_TIME;
            }
            else if (resultData.cardList != null && resultData.cardList.Length > gameRoot.CurCard.Length)
            {
                print("执行2" + Time.time);
                // Only the extra cards need reveal time, e.g. 7 cards against 5 shown waits two
                // TWEEN_SHOWCARD_TIME.
                mNextToThingTime = Time.time + (resultData.cardList.Length - gameRoot.CurCard.Length) * UIGame6Config.TWEEN_SHOWCARD_TIME;
                isDirectWin = false;
                gameRoot.ShowCard(6, resultData.cardList);
            }

            // No new cards: OnShowCard fires at once and the first win step follows one second
            // later.
            if (isDirectWin)
            {
                if (OnShowCard != null)
                {
                    print("执行3");
                    OnShowCard(mResultData.cardList, mResultData.ShowKeyCard);
                }
                mStepIndex = 0;
                mNextToThingTime = Time.time + 1;
            }
            // Starts the Update sequence and clears the jackpot flag from the previous round.
            mIsDoTing = true;
            mIsJappyWin = false;
            mNextToThingTime = IsNotWait ? 0 : mNextToThingTime;
        }
    }
}
