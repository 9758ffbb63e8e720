/*
 * Drives a Game7 info panel. It writes player, chip, bet, limit and period values into paired
 * horizontal (H) and vertical (V) Text fields, and runs a countdown that steps once per second
 * with colours, a tick sound and a status overlay. Setters given an animate flag go through
 * LetTextNumberJump, which tweens from the number currently shown and records each tween so
 * StopTween can kill it. The public phase methods (StartCount, RectCount, StopCount, StartDealing,
 * HideForResult, PauseCount) only set shared fields and visibility. Update reads those fields to
 * advance the countdown, refresh the clock text and hide the status overlay three seconds after
 * StopCount or StartDealing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
#pragma warning disable 0219

namespace Game7
{
    /// <summary>
    /// Most texts come in H and V pairs that always receive the same value; null checks on optional
    /// fields let a layout omit one side.
    /// </summary>
    public class UIGame7TextInfo : MonoBehaviour
    {
        #region UI component
        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Text mPlayerInfoTextH;
        [SerializeField]
        private Text mPlayerInfoTextV;
        [SerializeField]
        private Text mPlayerNumbTextH;
        [SerializeField]
        private Text mPlayerNumbTextV;
        [SerializeField]
        private Image mPlayerHeadImage;

        [SerializeField]
        private Text mTotalChipsTextH;
        [SerializeField]
        private Text mTotalChipsTextV;
        [SerializeField]
        private Text mConfirmBetTextH;
        [SerializeField]
        private Text mConfirmBetTextV;
        [SerializeField]
        private Text mLimitInfoTextH;
        [SerializeField]
        private Text mLimitInfoTextV;

        [SerializeField]
        private Text mPeriodeTextH;
        [SerializeField]
        private Text mPeriodeTextV;
        [SerializeField]
        private Text mPeriodeLiveText;
        [SerializeField]
        private Text mTimeInfoText;
        [SerializeField]
        private Text mDaojishiInfoTextH;
        [SerializeField]
        private Text mDaojishiInfoTextV;
        [SerializeField]
        private Text mDaojishiStopTextH;
        [SerializeField]
        private Text mDaojishiStopTextV;
        [SerializeField]
        private Text mDaojishiNumTextH;
        [SerializeField]
        private Text mDaojishiNumTextV;
        [SerializeField]
        private Text mWinLoseText;

        [SerializeField]
        private Image mDaojishiLeftImg;
        [SerializeField]
        private Image mDaojishiRightImg;
        [SerializeField]
        private Image mDaojishiQuanImg;
        [SerializeField]
        private Image mDaojishiVerticalBKGImg;
        [SerializeField]
        private GameObject mBuzhidaoshishaRoot;
        #endregion

        /// <summary>
        /// Real-time moment, in Time.realtimeSinceStartup seconds, at which Update next advances
        /// the countdown.
        /// </summary>
        private float CurCount;
        /// <summary>
        /// Real-time moment of the next clock refresh; starting at 0 makes the first frame refresh
        /// the clock.
        /// </summary>
        private float TimeCount;
        private bool IsChangeColor;
        /// <summary>
        /// When true, Update advances the countdown on its next frame without waiting for CurCount;
        /// Update clears it on that pass.
        /// </summary>
        private bool IsRecetCount;
        private bool IsCount;
        /// <summary>
        /// Stays false on the first countdown pass after a stop, so no tick sound plays on that
        /// pass.
        /// </summary>
        private bool IsTick;
        private bool IsTimer;
        /// <summary>
        /// Set by StopCount so the next colour pass paints the vertical background in
        /// StartDealingBgImgColor instead of the countdown colour, then cleared.
        /// </summary>
        private bool IsResultBgImgColor;
        private bool IsStartDealing;
        /// <summary>
        /// Real-time moment after which Update hides the status overlay while IsStartDealing is
        /// set.
        /// </summary>
        private float CountForDealingSHow;

        /// <summary>
        /// Countdown thresholds in seconds: [0] is the top of the accepted range and the scale of
        /// the bar width, [1] and [2] are where the colour moves from green to yellow and from
        /// yellow to red, [3] is the bottom of the range RectCount accepts.
        /// </summary>
        private float[] TimeClip = new float[4] { 80, 40, 15, 0 };
        /// <summary>
        /// Seconds left. It is set to 0 to end a running count on its next pass and to -1 to freeze
        /// it without the end callback.
        /// </summary>
        private float CurTimeCount = 80;
        /// <summary>
        /// Seconds the status overlay stays visible after StopCount or StartDealing.
        /// </summary>
        private float StartDealingShowTextTime = 3;

        /// <summary>
        /// Background colour shown by HideForResult.
        /// </summary>
        private Color ResultStatusBgImgColor = new Color(255.0f / 255.0f, 194.0f / 255.0f, 0.0f / 255.0f);
        /// <summary>
        /// Background colour for the status overlay of StartDealing and StopCount.
        /// </summary>
        private Color StartDealingBgImgColor = new Color(6.0f / 255.0f, 185.0f / 255.0f, 191.0f / 255.0f);

        /// <summary>
        /// Tweens created by LetTextNumberJump, kept so StopTween can kill them together.
        /// </summary>
        private List<Tweener> TweenerLst = new List<Tweener>();       

        #region public interface
        public void SetTitle(string a)
        {
            mTitleText.text = a;
        }

        /// <summary>
        /// Each target is optional; the live text gets the localized label in front of the value.
        /// </summary>
        public void SetPeriodeText(string a)
        {
            if (mPeriodeTextH)
            {
                mPeriodeTextH.text = a;
            }
            if (mPeriodeTextV)
            {
                mPeriodeTextV.text = a;
            }
            if (mPeriodeLiveText)
            {
                mPeriodeLiveText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_TEXT_PERIODE) + a;
            }
        }

        /// <summary>
        /// The number texts are only touched when their matching info text exists; with c set the
        /// number animates after a delay of d seconds using the default duration.
        /// </summary>
        public void SetPlayerInfoText(string a, long b, bool c = false, float d = 0)
        {
            if (mPlayerInfoTextH)
            {
                mPlayerInfoTextH.text = a;
                if (mPlayerNumbTextH)
                {
                    if (c)
                    {
                        this.LetTextNumberJump(mPlayerNumbTextH, b, d, -1);
                    }
                    else
                    {
                        mPlayerNumbTextH.text = NumberFormat.CoinFormat(b);
                    }
                }
            }
            if (mPlayerInfoTextV)
            {
                mPlayerInfoTextV.text = a;
                if (mPlayerNumbTextV)
                {
                    if (c)
                    {
                        this.LetTextNumberJump(mPlayerNumbTextV, b, d, -1);
                    }
                    else
                    {
                        mPlayerNumbTextV.text = NumberFormat.CoinFormat(b);
                    }
                }
            }
        }

        /// <summary>
        /// Zero counts as a win and is shown in green; only negative amounts are red.
        /// </summary>
        public void SetWinLose(long a = 0)
        {
            mWinLoseText.text = NumberFormat.CoinFormat(a);
            if (a >= 0)
            {
                mWinLoseText.color = Color.green;
            }
            else
            {
                mWinLoseText.color = Color.red;
            }
        }

        /// <summary>
        /// Does nothing unless both texts exist; when animating, both tweens start with no delay.
        /// </summary>
        public void SetTotalBetText(long a, bool b = false, float c = 0)
        {
            if (mTotalChipsTextH && mTotalChipsTextV)
            {
                if (b)
                {
                    this.LetTextNumberJump(mTotalChipsTextH, a, 0, -1);
                    this.LetTextNumberJump(mTotalChipsTextV, a, 0, -1);
                }
                else
                {
                    mTotalChipsTextH.text = NumberFormat.CoinFormat(a);
                    mTotalChipsTextV.text = NumberFormat.CoinFormat(a);
                }
            }
        }

        /// <summary>
        /// Like SetTotalBetText, but the animation waits c seconds before starting.
        /// </summary>
        public void SetConfirmBetText(long a, bool b, float c = 0)
        {
            if (mConfirmBetTextH && mConfirmBetTextV)
            {
                if (b)
                {
                    this.LetTextNumberJump(mConfirmBetTextH, a, c, -1);
                    this.LetTextNumberJump(mConfirmBetTextV, a, c, -1);
                }
                else
                {
                    mConfirmBetTextH.text = NumberFormat.CoinFormat(a);
                    mConfirmBetTextV.text = NumberFormat.CoinFormat(a);
                }
            }
        }

        /// <summary>
        /// Both ends go through UIGame7Config.GetKg and are joined with a hyphen.
        /// </summary>
        public void SetLimitText(long a, long b)
        {
            if (mLimitInfoTextH)
            {
                mLimitInfoTextH.text = UIGame7Config.GetKg(a) + "-" + UIGame7Config.GetKg(b);
            }
            if (mLimitInfoTextV)
            {
                mLimitInfoTextV.text = UIGame7Config.GetKg(a) + "-" + UIGame7Config.GetKg(b);
            }
        }

        /// <summary>
        /// Only the label differs from CountForStart; both then start the countdown from b seconds.
        /// </summary>
        public void CountForWaite(int a, int b)
        {
            mDaojishiInfoTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_TIME_WAITE);
            mDaojishiInfoTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_TIME_WAITE);
            StartCount(a, b);
        }

        public void CountForStart(int a, int b)
        {
            mDaojishiInfoTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_TIME_START);
            mDaojishiInfoTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_TIME_START);
            StartCount(a, b);
        }

        /// <summary>
        /// Replaces the countdown with the dealing status text on a StartDealingBgImgColor
        /// background; Update removes the overlay after StartDealingShowTextTime seconds.
        /// </summary>
        public void StartDealing()
        {
            mDaojishiVerticalBKGImg.enabled = true;
            IsRecetCount = false;
            // IsRecetCount is cleared, so a running count reaches 0 on its next one-second
            // boundary rather than on the next frame, and then calls the end callback.
            CurTimeCount = 0;

            IsStartDealing = true;
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;

            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;

            if (mDaojishiQuanImg)
            {
                mDaojishiQuanImg.rectTransform.parent.gameObject.SetActive(false);
            }
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;

            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextH.color = Color.black;

            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextV.color = Color.black;

            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mBuzhidaoshishaRoot.gameObject.SetActive(true);
        }

        /// <summary>
        /// Resynchronises the remaining seconds; values outside 0 to 80 are ignored. Inside that
        /// range it also restarts counting and forces an immediate refresh, even if the count was
        /// paused.
        /// </summary>
        public void RectCount(int a)
        {
            if (TimeClip[0] >= a && a >= TimeClip[3])
            {
                CurTimeCount = a;
                IsRecetCount = true;
                IsCount = true;
            }
        }

        /// <summary>
        /// Ends the countdown at once and shows the stop text with the same three-second overlay as
        /// StartDealing.
        /// </summary>
        public void StopCount()
        {
            mDaojishiVerticalBKGImg.enabled = true;
            CurTimeCount = 0;
            // With IsCount still set, the next frame steps 0 to -1, which ends the count and calls
            // ShowTipsWithTime0; IsResultBgImgColor keeps that pass from painting the background
            // red.
            IsRecetCount = true;
            IsResultBgImgColor = true;

            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;

            if (mDaojishiQuanImg)
            {
                mDaojishiQuanImg.rectTransform.parent.gameObject.SetActive(false);
            }
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;

            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_TIME_STOP);
            mDaojishiStopTextH.color = Color.black;

            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_TIME_STOP);
            mDaojishiStopTextV.color = Color.black;

            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mBuzhidaoshishaRoot.gameObject.SetActive(true);

            IsStartDealing = true;
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;
        }

        /// <summary>
        /// Hides the countdown and the status texts and leaves the vertical background visible in
        /// the result colour; the overlay is not auto-hidden because IsStartDealing is cleared.
        /// </summary>
        public void HideForResult()
        {
            mDaojishiVerticalBKGImg.enabled = true;
            // At -1 a still-running count never decrements again, so ShowTipsWithTime0 is not
            // called; the number text just clamps to 0.
            CurTimeCount = -1;
            IsRecetCount = false;
            IsStartDealing = false;

            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;

            if (mDaojishiQuanImg)
            {
                mDaojishiQuanImg.rectTransform.parent.gameObject.SetActive(false);
            }
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;

            mDaojishiStopTextH.enabled = false;
            mDaojishiStopTextV.enabled = false;
            mDaojishiVerticalBKGImg.color = ResultStatusBgImgColor;
            mBuzhidaoshishaRoot.gameObject.SetActive(true);
        }

        /// <summary>
        /// Kills every recorded number tween, leaving texts at their current intermediate values,
        /// and forgets them.
        /// </summary>
        public void StopTween()
        {
            print("text info stop tween now");
            for (int i = 0; i < TweenerLst.Count; i++)
            {
                if (TweenerLst[i] != null)
                {
                    TweenerLst[i].Kill();
                }
            }
            TweenerLst.Clear();
        }
        #endregion
 
        private void Update()
        {
            // Refreshes the clock with local time at most once per real-time second.
            if (TimeCount <= Time.realtimeSinceStartup)
            {
                TimeCount = Time.realtimeSinceStartup + 1;
                mTimeInfoText.text = DateTime.Now.ToString("HH:mm:ss");
            }

            if (IsCount)
            {
                // A pass runs when the one-second step is due or a reset was requested.
                if (CurCount <= Time.realtimeSinceStartup || IsRecetCount)
                {
                    IsRecetCount = false;

                    // The check happens before the decrement, so ticks play while the displayed
                    // result goes from 10 down to 0.
                    if (1 <= CurTimeCount && CurTimeCount <= 11 && IsTick)
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_TICK);

                    }
                    else
                    {
                        if (!IsTick)
                        {
                            IsTick = true;
                        }
                        if (!IsTimer)
                        {
                            IsTimer = true;
                        }
                    }

                    // Example: StartCount with b = 30 sets 30, and the first pass shows 29; when 0
                    // is decremented to -1 the count stops and ShowTipsWithTime0 is called once.
                    if (CurTimeCount >= 0)
                    {
                        CurTimeCount--;
                        if (CurTimeCount < 0)
                        {
                            IsCount = false;
                            IsTick = false;
                            UIGame7Root.Instance.ShowTipsWithTime0();
                        }
                        IsChangeColor = true;
                        CurCount = Time.realtimeSinceStartup + 1;
                    }
                    else
                    {
                        IsChangeColor = false;
                    }

                    // Keeps the displayed value from going below 0 after the final decrement or a
                    // -1 set by HideForResult.
                    CurTimeCount = Mathf.Clamp(CurTimeCount, 0, CurTimeCount);
                    mDaojishiNumTextH.text = CurTimeCount + string.Empty;
                    mDaojishiNumTextV.text = CurTimeCount + string.Empty;

                    if (IsChangeColor)
                    {
                        Color TargetColor = Color.green;
                        float TempCrevalue = 0;
                        // Green band above 40 up to 80: red rises with elapsed time, so 60 gives r
                        // = (80 - 60) / 40 = 0.5 on full green.
                        if (TimeClip[0] >= CurTimeCount && CurTimeCount > TimeClip[1])
                        {
                            TargetColor = Color.green;
                            TempCrevalue = 1 * (TimeClip[0] - CurTimeCount) / (TimeClip[0] - TimeClip[1]);
                            TargetColor.r = TempCrevalue;
                        }
                        else if (TimeClip[1] >= CurTimeCount && CurTimeCount > TimeClip[2])
                        {
                            // Yellow band above 15 up to 40: green falls toward the red band, so
                            // 20 gives g = 1 - (40 - 20) / 25 = 0.2.
                            TargetColor = new Color(1, 1, 0);
                            TempCrevalue = 1 - 1 * (TimeClip[1] - CurTimeCount) / (TimeClip[1] - TimeClip[2]);
                            TargetColor.g = TempCrevalue;
                        }
                        else
                        {
                            TargetColor = Color.red;
                        }
                        mDaojishiInfoTextH.color = TargetColor;
                        if (mDaojishiLeftImg)
                        {
                            mDaojishiLeftImg.color = TargetColor;
                        }
                        if (mDaojishiRightImg)
                        {
                            mDaojishiRightImg.color = TargetColor;
                        }
                        mDaojishiQuanImg.color = TargetColor;
                        // Consumes the one-shot override from StopCount; later passes follow the
                        // countdown colour again.
                        mDaojishiVerticalBKGImg.color = IsResultBgImgColor ? StartDealingBgImgColor : TargetColor;
                        if (IsResultBgImgColor)
                        {
                            IsResultBgImgColor = false;
                        }
                        mDaojishiNumTextH.color = TargetColor;

                        // Bar width is proportional to the seconds left out of 80, so 40 seconds
                        // gives 65 * 0.5 = 32.5.
                        float tempvalue = 65f * (CurTimeCount / TimeClip[0]);
                        if (mDaojishiLeftImg)
                        {
                            mDaojishiLeftImg.rectTransform.sizeDelta = new Vector2(tempvalue, 18);
                        }
                        if (mDaojishiRightImg)
                        {
                            mDaojishiRightImg.rectTransform.sizeDelta = new Vector2(tempvalue, 18);
                        }
                    }
                }
            }

            // Only the V stop text is hidden here; the H stop text stays until StartCount or
            // HideForResult.
            if (IsStartDealing && CountForDealingSHow < Time.realtimeSinceStartup)
            {
                mDaojishiStopTextV.enabled = false;
                mDaojishiVerticalBKGImg.enabled = false;
                mBuzhidaoshishaRoot.gameObject.SetActive(false);
                IsStartDealing = false;
            }
        }

        /// <summary>
        /// b is the starting number of seconds. Setting CurCount to now makes the first step happen
        /// on the next frame, and clearing IsStartDealing cancels a pending overlay hide.
        /// </summary>
        public void StartCount(int a, int b)
        {
            CountForDealingSHow = 0;
            IsStartDealing = false;
            CurCount = Time.realtimeSinceStartup;
            IsCount = true;
            CurTimeCount = b;

            mDaojishiInfoTextH.enabled = true;
            mDaojishiInfoTextV.enabled = true;

            if (mDaojishiQuanImg)
            {
                mDaojishiQuanImg.rectTransform.parent.gameObject.SetActive(true);
            }
            mDaojishiNumTextH.enabled = true;
            mDaojishiNumTextV.enabled = true;

            mDaojishiStopTextH.enabled = false;
            mDaojishiStopTextV.enabled = false;

            mBuzhidaoshishaRoot.gameObject.SetActive(true);
            mDaojishiVerticalBKGImg.enabled = true;
        }

        #region controller
        /// <summary>
        /// Drops the references to the scene objects and to the tween list when the component is
        /// destroyed.
        /// </summary>
        private void OnDestroy()
        {
            mPlayerInfoTextH = null;
            mPlayerInfoTextV = null;
            mPlayerNumbTextH = null;
            mPlayerNumbTextV = null;
            mTotalChipsTextH = null;
            mTotalChipsTextV = null;
            mConfirmBetTextH = null;
            mConfirmBetTextV = null;
            mLimitInfoTextH = null;
            mLimitInfoTextV = null;
            mPeriodeTextH = null;
            mPeriodeTextV = null;
            mTimeInfoText = null;
            mDaojishiInfoTextH = null;
            mDaojishiInfoTextV = null;
            mDaojishiStopTextH = null;
            mDaojishiStopTextV = null;
            mDaojishiNumTextH = null;
            mDaojishiNumTextV = null;
            mDaojishiLeftImg = null;
            mDaojishiRightImg = null;
            mDaojishiQuanImg = null;
            mDaojishiVerticalBKGImg = null;
            mBuzhidaoshishaRoot = null;
            TweenerLst = null;
        }
        /// <summary>
        /// Loads the head sprite for the logged-in account; with no account info, or a null or
        /// empty icon, icon id 0 is used.
        /// </summary>
        private void Start()
        {
            if (mPlayerHeadImage)
            {
                int HeadIconId = 0;
                ClientProto.AccountBaseInfo mUserBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
                if (mUserBaseInfo != null)
                {
                    string HeadIconIdStr = mUserBaseInfo.icon;
                    if (HeadIconIdStr == null || (HeadIconIdStr != null && HeadIconIdStr.Length == 0))
                    {
                        HeadIconId = 0;
                    }
                    else
                    {
                        // The icon string must be numeric here, since int.Parse throws on anything
                        // else.
                        HeadIconId = int.Parse(HeadIconIdStr);
                    }
                }
                Sprite tempImg = UIUtility.GetHeadSprite(HeadIconId);
                mPlayerHeadImage.sprite = tempImg;
            }

            if (mDaojishiRightImg)
            {
                mDaojishiRightImg = null;
            }

            if (mDaojishiLeftImg)
            {
                mDaojishiLeftImg = null;
            }
        }
        #endregion

        #region count control
        /// <summary>
        /// True suspends the countdown in Update. CurCount is not moved, so after a pause longer
        /// than a second the next step happens on the first frame after resuming.
        /// </summary>
        public void PauseCount(bool a)
        {
            IsCount = !a;
        }
        #endregion

        #region visual effect function
        /// <summary>
        /// Returns the created tween, or null when no animation was needed; d = -1 selects
        /// UIGame7Config.TWEEN_TIME_TEXTJUMP as the duration and c is the start delay.
        /// </summary>
        private Tweener LetTextNumberJump(Text a, long b, float c = 0, float d = -1)
        {
            long endCount = b;
            Text target = a;

            if (d == -1)
            {
                d = UIGame7Config.TWEEN_TIME_TEXTJUMP;
            }

            long TempCount = 0;
            // The start value is read back from the text itself. Only the part after the last
            // colon counts, with commas removed, so a shown "Bet:1,200" starts the tween at 1200.
            string[] TempArray = target.text.Split(':');
            if (long.TryParse(TempArray[TempArray.Length - 1].Replace(",", string.Empty), out TempCount))
            {
                if (TempCount == endCount)
                {
                    // Already showing the target: the text is left as is and no tween is made.
                    return null;
                }
                Tweener TempTweener = null;
                // Interpolates in float and truncates each frame, so intermediate values of very
                // large amounts are approximate.
                TempTweener = DOTween.To(delegate (float x)
                {
                    long final = (long)x;
                    long temp = final;
                    target.text = NumberFormat.CoinFormat(temp);
                }, TempCount, endCount, d).SetDelay(c).OnComplete(delegate ()
                {
                    target.text = NumberFormat.CoinFormat(endCount);
                });
                // Recorded so StopTween can cancel it; the list only grows until StopTween clears
                // it.
                TweenerLst.Add(TempTweener);
                return TempTweener;
            }
            // If the current text doesn't parse as a number, the target value is written directly
            // without animation.
            target.text = NumberFormat.CoinFormat(endCount);
            return null;
        }
        #endregion
    }
}
