/*
 * Drives the score panel of a poker game screen built from Unity UI Text and DOTween: credit, bet,
 * cash, FUL, bonus and shadow values, two rows of chip texts, and a ten-row payout table whose row
 * order follows enJoppyType. Game state comes in through SetChipsInfo and SetChipsCount, which
 * write the stake texts and fill the payout rows by scaling UIGame6Root's CurWinGetList by the
 * stakes. The settlement methods named End... count a source text down through OnlyWinTextJump and
 * pass the returned seconds as costTime to SetTFCrditValue, so the credit climbs in step; they
 * then hand that duration back to the caller. Every number animation takes the text already on
 * screen as its start value, so those texts must hold numbers (commas are stripped before
 * parsing). Running tweens are tracked in lists and in mJappyTween so that Init, StopTweens and
 * OnDestroy can end them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Poker7Proto;
namespace Game6
{
    public class UIGame6Chips : MonoBehaviour
    {

        /// <summary>
        /// 一般文字
        /// </summary>
        [SerializeField]
        private Text mTFFULText;
        /// <summary>
        /// 分數文字
        /// </summary>
        [SerializeField]
        private Text mTFCrditText;
        /// <summary>
        /// 押注文字
        /// </summary>
        [SerializeField]
        private Text mTFBetText;

        /// <summary>
        /// 押注影子Bonus文字
        /// </summary>
        [SerializeField]
        private Text mBonusShadowText;

        /// <summary>
        /// 牌桌的玩家金額
        /// </summary>
        [SerializeField]
        private Text mCashText;

        /// <summary>
        /// 獎金數
        /// </summary>
        [SerializeField]
        private Text mBonusCountText;

        /// <summary>
        /// 現在牌
        /// </summary>
        [SerializeField]
        private Text mCurCardTypeText;
        /// <summary>
        /// 獎金數
        /// </summary>
        [SerializeField]
        private Text mJappyPointText;

        /// <summary>
        /// 賠率倍數
        /// </summary>
        [SerializeField]
        private Text[] mChipsCountTexts;
        /// <summary>
        /// 總賠率
        /// </summary>
        [SerializeField]
        private Text[] mChipsValueTexts;


        /// <summary>
        /// Value column of the payout table. Text i belongs to enJoppyType row i and is filled from
        /// source arrays in reverse, taking element 10 - i, so element 0 of those arrays is never
        /// shown.
        /// </summary>
        [SerializeField]
        private Text[] mJappyValueTexts;

        /// <summary>
        /// 獎金數
        /// </summary>
        [SerializeField]
        private GameObject mJackPotRoot;

        /// <summary>
        /// Handle of the running JappyBonusAnimation coroutine, set by PlayJappyBonusAnimation.
        /// StopCor stops it and nulls it; StopJappyTween only stops it.
        /// </summary>
        private UnityEngine.Coroutine mJappyAniCor;
        /// <summary>
        /// Like mJappyAniCor, this handle and FullAniCor are stopped and nulled in StopCor.
        /// </summary>
        private UnityEngine.Coroutine mJpTextAniCor;
        private UnityEngine.Coroutine FullAniCor;

        /// <summary>
        /// 文字閃爍的 tweenList
        /// </summary>
        private List<Tween> mTextFlashingTweenLst;
        /// <summary>
        /// 圖片閃爍的 tweenList
        /// </summary>
        private List<Tween> mImgFlashingTweenLst;

        /// <summary>
        /// 數字跳的 tweenList
        /// </summary>
        private List<Tween> mCountJumpTweenLst;

        /// <summary>
        /// jappy閃爍
        /// </summary>
        private Tween[] mJappyTween;
        /// <summary>
        /// FULL WIN 閃爍
        /// </summary>
        private Tween mFullWinTween;

        /// <summary>
        /// Rows of the payout table in display order. Each member's numeric value is used directly
        /// as the child index under mJackPotRoot and as the index into mJappyValueTexts, so the
        /// hierarchy order must match this order. Server indexes map onto it as 10 - index, so
        /// index 10 is RoyalFlush and index 1 is AcePair.
        /// </summary>
        public enum enJoppyType
        {
            RoyalFlush,
            FiveOfKind,
            StraightFlush,
            FourOfKind,
            FullHouse,
            Flush,
            Straight,
            ThreeOfKind,
            TwoPair,
            AcePair
        }


        private int mDefaultBlind;
        private int mCurBonusCount;

        /// <summary>
        /// Colour of the even payout rows (0, 2, 4 ...); odd rows are white, which gives
        /// alternating stripes in SetJappyText and SetJappyTextWithAni.
        /// </summary>
        private UnityEngine.Color TextColor_Yellow = new UnityEngine.Color(1f, 0.8f, 0.2f, 1f);

        /// <summary>
        /// Writes all payout values at once, with no animation. jappyValue needs at least 11
        /// entries: entry 10 lands on row 0 and entry 1 on row 9, so a 10-entry array throws on the
        /// first line.
        /// </summary>
        private void SetJappyText(int[] jappyValue)
        {
            mJappyValueTexts[0].text = NumberFormat.CoinFormat(jappyValue[10]);
            mJappyValueTexts[1].text = NumberFormat.CoinFormat(jappyValue[9]);
            mJappyValueTexts[2].text = NumberFormat.CoinFormat(jappyValue[8]);
            mJappyValueTexts[3].text = NumberFormat.CoinFormat(jappyValue[7]);
            mJappyValueTexts[4].text = NumberFormat.CoinFormat(jappyValue[6]);
            mJappyValueTexts[5].text = NumberFormat.CoinFormat(jappyValue[5]);
            mJappyValueTexts[6].text = NumberFormat.CoinFormat(jappyValue[4]);
            mJappyValueTexts[7].text = NumberFormat.CoinFormat(jappyValue[3]);
            mJappyValueTexts[8].text = NumberFormat.CoinFormat(jappyValue[2]);
            mJappyValueTexts[9].text = NumberFormat.CoinFormat(jappyValue[1]);

            // Recolours both the row label (child i of mJackPotRoot) and the value text, which
            // also clears any red left by SetCardType or SetValueRed. The loop runs over the value
            // array's length, so mJackPotRoot needs at least that many children.
            for (int i = 0; i < mJappyValueTexts.Length; i++)
            {
                if (i % 2 == 0)
                {
                    mJackPotRoot.transform.GetChild(i).GetComponent<Text>().color = TextColor_Yellow;
                    mJappyValueTexts[i].color = TextColor_Yellow;
                }
                else
                {
                    mJappyValueTexts[i].color = Color.white;
                    mJackPotRoot.transform.GetChild(i).GetComponent<Text>().color = Color.white;
                }
            }
        }

        public void HideCash()
        {
            mCashText.gameObject.SetActive(false);
        }

        public void ShowCash()
        {
            mCashText.gameObject.SetActive(true);
        }


        /// <summary>
        /// Blinks the "Mask" image of a row: alpha drops to 0 and fades to 1, restarting 2 or 3
        /// times. When the tween dies, including after its last loop, OnKill leaves the mask hidden
        /// (alpha 0) if isHide is set, and fully shown otherwise.
        /// </summary>
        void ControlImageFlashing(GameObject go, bool isHide = false)
        {
            if (null == mImgFlashingTweenLst)
            {
                mImgFlashingTweenLst = new List<Tween>();
            }


            // Each row root needs a child named "Mask" holding an Image; the Image is enabled here
            // before it fades.
            var targetImg = go.transform.Find("Mask").GetComponent<Image>();
            targetImg.enabled = true;
            var targetColor = targetImg.color;
            targetImg.color = new Color(targetColor.r, targetColor.g, targetColor.b, 0f);
            Tween tempTween = null;
            tempTween = targetImg.DOFade(1f, UIGame6Config.TWEEN_FLASHING_TIME_IMG).SetLoops(isHide ? 2 : 3, LoopType.Restart)
                .OnKill(() =>
                {
                    targetImg.color = new Color(targetImg.color.r, targetImg.color.g, targetImg.color.b, (isHide ? 0 : 1));
                    mImgFlashingTweenLst.Remove(tempTween); tempTween = null;
                });
        }

        /// <summary>
        /// 設定賠率文字
        /// </summary>
        /// <param name="jappyValue"></param>
        void SetJappyTextWithAni(int[] jappyValue)
        {

            // Uses the same row mapping as SetJappyText, but each value counts up or down from the
            // number currently shown. A row whose text does not parse as a number is left
            // unchanged by LetNumberJump.
            for (int i = 0; i < mJappyValueTexts.Length; i++)
            {
                if (i % 2 == 0)
                {
                    mJappyValueTexts[i].color = TextColor_Yellow;
                }
                else
                {
                    mJappyValueTexts[i].color = Color.white;
                }
            }

            LetNumberJump(jappyValue[10], mJappyValueTexts[0], true, false, null);
            LetNumberJump(jappyValue[9], mJappyValueTexts[1], true, false, null);
            LetNumberJump(jappyValue[8], mJappyValueTexts[2], true, false, null);
            LetNumberJump(jappyValue[7], mJappyValueTexts[3], true, false, null);
            LetNumberJump(jappyValue[6], mJappyValueTexts[4], true, false, null);
            LetNumberJump(jappyValue[5], mJappyValueTexts[5], true, false, null);
            LetNumberJump(jappyValue[4], mJappyValueTexts[6], true, false, null);
            LetNumberJump(jappyValue[3], mJappyValueTexts[7], true, false, null);
            LetNumberJump(jappyValue[2], mJappyValueTexts[8], true, false, null);
            LetNumberJump(jappyValue[1], mJappyValueTexts[9], true, false, null);
        }

        public void SetValueRed(int idx, long money)
        {
            // idx 10 is folded onto 9, so idx 10 shares the AcePair row instead of indexing one
            // past it.
            if (idx == 10)
            {
                idx = 9;
            }
            mJappyValueTexts[idx].color = Color.red;
            SetTextFormat(money, mJappyValueTexts[idx], true);
        }

        /// <summary>
        /// 設定牌型賠率文字並閃爍
        /// </summary>
        /// <param name="cardType"></param>
        /// <param name="money"></param>
        public void SetCardType(enJoppyType cardType, long money)
        {
            // The enum value picks both the label under mJackPotRoot and the value text. The label
            // starts an endless flash, which only StopTweens or Init ends.
            var target = mJackPotRoot.transform.GetChild((int)cardType).GetComponent<Text>();
            SetTextFormat(money, mJappyValueTexts[(int)cardType], true);
            mJappyValueTexts[(int)cardType].color = Color.red;
            ControlTextFlashing(target, true);
        }

        /// <summary>
        /// 設定數字文字格式
        /// </summary>
        /// <param name="count"></param>
        /// <param name="targetText"></param>
        /// <param name="isAddComma"></param>
        /// <param name="isAddLeftZero"></param>
        /// <param name="strs"></param>
        private void SetTextFormat(long count, Text targetText, bool isAddComma = false, bool isAddLeftZero = false, string[] strs = null)
        {
            // Left-zero padding wins over commas: with both flags set, 1234 becomes "000001234"
            // (nine digits). Numbers longer than nine digits are not cut.
            string result = string.Empty;
            if (isAddLeftZero)
            {
                result = count.ToString().PadLeft(9, '0');
            }
            else if (isAddComma)
            {
                result = NumberFormat.CoinFormat(count);
            }
            else
            {
                result = count.ToString();
            }

            // strs is the old text split on ':'. Passing it keeps a label prefix such as "CASH" in
            // front of the new number.
            if (strs != null && strs.Length != 0)
            {
                SetTargetTextLetfValue(strs, targetText, result);
            }
            else
            {
                targetText.text = result;
            }
        }

        /// <summary>
        /// 保留冒號左邊的文字並設定右邊的數值
        /// </summary>
        /// <param name="strs"></param>
        /// <param name="targetText"></param>
        /// <param name="value"></param>
        private void SetTargetTextLetfValue(string[] strs, Text targetText, string value)
        {
            // Joins every piece except the last one (the old number) and appends ": " plus the
            // value, so "CASH: 1,200" with value "900" gives "CASH: 900". The pieces are joined
            // without their colons, so "A:B:5" becomes "AB: 900". With no colon, the whole text is
            // replaced.
            if (strs.Length != 1)
            {
                targetText.text = "";
                for (int i = 0; i < strs.Length - 1; i++)
                {
                    targetText.text += strs[i];
                }
                targetText.text = targetText.text + ": " + value;
            }
            else
            {
                targetText.text = value;
            }
        }

        /// <summary>
        /// Stops each coroutine handle that is set and nulls it, so the next StopCor or
        /// StopJappyTween skips it.
        /// </summary>
        void StopCor()
        {
            if (mJappyAniCor != null)
            {
                StopCoroutine(mJappyAniCor);
                mJappyAniCor = null;
            }

            if (mJpTextAniCor != null)
            {
                StopCoroutine(mJpTextAniCor);
                mJpTextAniCor = null;
            }

            if (FullAniCor != null)
            {
                StopCoroutine(FullAniCor);
                FullAniCor = null;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="resetChips"></param>
        public void Init(bool resetChips = true)
        {
            // Resets the panel to its idle look. Coroutines and tweens stop first: StopTweens
            // completes count jumps, which writes their final numbers, and kills flashes where
            // they stand. Only then are masks hidden, the JP text faded out and colours reset, so
            // no running tween can overwrite those values afterwards.
            mCurBonusCount = 0;
            mDefaultBlind = 0;
            StopCor();
            StopTweens();
            HideAllChipsMask();
            mJappyPointText.color = new Color(mJappyPointText.color.r, mJappyPointText.color.g, mJappyPointText.color.b, 0f);
            // With resetChips set, SetChipsCount takes its default branch. The payout rows show
            // CurWinGetList at multiplier 1, the chip value texts are blanked because bonusCounts
            // is null, and the bonus text is cleared.
            if (resetChips)
            {
                SetChipsCount(enGameState.enGameState_noStart, false, null);
            }
            // ResetColor runs last, so the chip texts end at full alpha even if a flash was killed
            // halfway through a fade.
            ResetColor();
        }

        #region old

        /// <summary>
        /// Each mJappyTween slot (0 for the JP text, 1-2 for the start row, 3-4 for the landing
        /// row) is killed with completion requested and then cleared. After that, every row mask is
        /// hidden and the JP text is made transparent.
        /// </summary>
        void StopJappyTween()
        {
            if (mJappyAniCor != null)
            {
                StopCoroutine(mJappyAniCor);
            }
            if (mJpTextAniCor != null)
            {
                StopCoroutine(mJpTextAniCor);
            }

            if (mJappyTween != null)
            {
                for (int i = 0; i < mJappyTween.Length; i++)
                {
                    if (mJappyTween[i] != null)
                    {
                        mJappyTween[i].Kill(true);
                        mJappyTween[i] = null;
                    }
                }
            }

            HideAllChipsMask();
            mJappyPointText.color = new Color(mJappyPointText.color.r, mJappyPointText.color.g, mJappyPointText.color.b, 0f);
        }

        /// <summary>
        /// Chip count texts go back to green and chip value texts to amber (hex E9B305). Both
        /// arrays use the same index i, so mChipsValueTexts must be at least as long as
        /// mChipsCountTexts.
        /// </summary>
        void ResetColor()
        {
            for (int i = 0; i < mChipsCountTexts.Length; i++)
            {
                mChipsCountTexts[i].color = new Color(0, 238f / 255f, 0, 1);
                mChipsValueTexts[i].color = new Color(0xE9 / 255f, 0xB3 / 255f, 0x05 / 255f, 1);
            }
            mTFFULText.color = Color.white;
            mBonusCountText.color = Color.red;
        }

        /// <summary>
        /// 設定獎金文字
        /// </summary>
        /// <param name="blind"></param>
        /// <param name="need"></param>
        /// <param name="startTime"></param>
        private void SetBonusText(int blind, bool need, float startTime)
        {
            // SetChipsCount passes -1 on reset, and 0 comes from an empty stake sum. Both clear
            // the text instead of showing "0".
            if (blind == -1 || blind == 0)
            {
                mBonusCountText.text = "";
            }
            else
            {
                if (need)
                {
                    // LetNumberJump does nothing when the current text does not parse, so a blank
                    // text is first seeded with "0". The bonus then counts up from 0 to blind.
                    if (mBonusCountText.text.CompareTo("") == 0)
                    {
                        mBonusCountText.text = "0";
                    }

                    LetNumberJump(blind, mBonusCountText, false, false, null, startTime);
                }
                else
                {
                    SetTextFormat(blind, mBonusCountText);
                }
            }
        }

        /// <summary>
        /// 撥放賠率動畫
        /// </summary>
        /// <param name="startType"></param>
        /// <param name="jappyType"></param>
        /// <param name="jappyCount"></param>
        public void PlayJappyBonusAnimation(enJoppyType startType, enJoppyType jappyType, long jappyCount, System.Action soundAction)
        {
            // Order matters. StopJappyTween kills the previous run's flashes and hides the masks
            // and JP text before the new coroutine claims slots 1-4 of mJappyTween.
            // OnlyJPTextFlash runs after it, so the fresh JP flash in slot 0 is not killed or
            // hidden.
            StopJappyTween();

            mJappyAniCor = StartCoroutine(JappyBonusAnimation(startType, jappyType, jappyCount, soundAction));
            OnlyJPTextFlash();
        }

        /// <summary>
        /// 設定番號文字
        /// </summary>
        /// <param name="index"></param>
        public void SetFulShow(int index)
        {
            // Reads index as a card rank in cycles of 13: remainders 1, 11, 12 and 0 become A, J,
            // Q and K, and the others stay as digits. For example, 14 gives "A", 26 gives "K" and
            // 10 gives "10". A negative index leaves a negative remainder such as "-1".
            var value = (index % 13).ToString();
            switch (value)
            {
                case "1":
                    value = "A";
                    break;
                case "11":
                    value = "J";
                    break;
                case "12":
                    value = "Q";
                    break;
                case "0":
                    value = "K";
                    break;
                default:
                    break;
            }
            SetTFFulValue(value);
        }

        /// <summary>
        /// 設定押注影子Bonus文字
        /// </summary>
        public void SetShadowBonusValue(long value)
        {
            PriSetShadowBonusValue(value);
        }

        /// <summary>
        /// 設定押注影子Bonus文字
        /// </summary>
        private void PriSetShadowBonusValue(long value)
        {
            // Zero hides the shadow value. Its flash is killed without completion and the text is
            // emptied, so nothing shows at whatever alpha the flash was left.
            if (value == 0)
            {
                if (mFullWinTween != null)
                {
                    mFullWinTween.Kill();
                }

                mBonusShadowText.text = "";
            }
            else
            {
                // A non-zero value starts an endless flash and keeps the returned tween in
                // mFullWinTween, so a later zero can kill it.
                mBonusShadowText.text = $"{value}";
                mFullWinTween = ControlTextFlashing(mBonusShadowText);
            }
        }

        /// <summary>
        /// 設定賠率的數值 startType 起始值, jappyType 跳到的點數, 是否要跳號碼
        /// </summary>
        /// <param name="startType">起始值</param>
        /// <param name="jappyType">跳到的點數</param>
        /// <param name="needJump">是否有跳號碼 (有贏的狀態需跳)</param>
        /// <param name="chipsCount">根據籌碼算總賠率</param>
        public void SetJappyValue(int startType, enJoppyType jappyType, bool needJump, int chipsCount)
        {
            // One payout per entry of UIGame6Root's CurWinGetList, each scaled by the same
            // multiplier.
            int[] tmpResult = new int[UIGame6Root.GetInstance().CurWinGetList.Length];
            // startType -1 means reset, with multiplier 1. Otherwise startType is the number of
            // stakes and chipsCount is the last stake, both from SetChipsCount. Stakes [5,5,5]
            // give 3 × 5 = 15, so a list entry of 40 shows 600. An empty stake list gives 0, so
            // every row shows 0.
            var tmpChips = startType == -1 ? 1 : chipsCount * startType;

            for (int i = 0; i < tmpResult.Length; i++)
            {
                tmpResult[i] = UIGame6Root.GetInstance().CurWinGetList[i] * tmpChips;
            }

            if (needJump)
            {
                SetJappyTextWithAni(tmpResult);
            }
            else
            {
                SetJappyText(tmpResult);
            }
        }

        /// <summary>
        /// 最終結算賠率時，賠率文字的跳法
        /// </summary>
        /// <param name="minus"></param>
        /// <param name="index"></param>
        public float SetJappyWin(long minus, int index)
        {
            // The value on screen is the start point, so the row must hold a number (commas are
            // stripped) or long.Parse throws. The new value floors at zero: "1,000" minus 300
            // jumps to 700, and minus 1500 jumps to 0.
            long moneyValue = long.Parse(mJappyValueTexts[index].text.Replace(",", ""));
            moneyValue = moneyValue - minus < 0 ? 0 : moneyValue - minus;
            mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_TEXT_CRDIT);
            mJappyValueTexts[index].color = Color.red;

            // Returns the length of the stepped jump, so the caller can run the credit jump over
            // the same seconds.
            return OnlyWinTextJump(moneyValue, mJappyValueTexts[index], isAddComma: true);
        }

        /// <summary>
        /// 設定賠率文字
        /// </summary>
        /// <param name="jappyValue"></param>
        public void SetJappyValue(params int[] jappyValue)
        {
            SetJappyText(jappyValue);
        }

        /// <summary>
        /// 賠率文字變紅並閃爍JP文字
        /// </summary>
        /// <param name="idx"></param>
        public void SetJappyValue(int idx)
        {
            OnlyJPTextFlash();
            // Folds 10 onto 9 in the same way as SetValueRed. With a single int argument, C# picks
            // this overload over the params int[] one, because a normal-form match beats an
            // expanded params form.
            idx = idx == 10 ? 9 : idx;
            mJappyValueTexts[idx].color = Color.red;
        }

        /// <summary>
        /// 控制Text的閃爍
        /// </summary>
        /// <param name="needFlashing"></param>
        /// <param name="targetText"></param>
        private Tween ControlTextFlashing(Text targetText, bool needFlashing = true, float costTime = -1)
        {
            if (null == mTextFlashingTweenLst)
            {
                mTextFlashingTweenLst = new List<Tween>();
            }

            // -1 selects the configured default duration for each fade.
            costTime = (costTime == -1) ? UIGame6Config.TWEEN_FLASHING_TIME_TEXT : costTime;
            var tempColor = targetText.GetComponent<Text>().color;
            // Each loop restarts from fully transparent. With needFlashing the loop count is -1,
            // so the tween runs until killed and its OnComplete never fires.
            targetText.GetComponent<Text>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0f);
            Tween flashTween = null;
            flashTween = targetText.GetComponent<Text>().DOFade(1, costTime).SetLoops(needFlashing ? -1 : 1, LoopType.Restart)
                .OnComplete(() =>
                {
                    // On completion, restores the RGB captured before the flash started, at full
                    // alpha, so any colour set on the text while it flashed is replaced.
                    targetText.GetComponent<Text>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f);
                    if (mTextFlashingTweenLst != null && mTextFlashingTweenLst.Contains(flashTween))
                    {
                        mTextFlashingTweenLst.Remove(flashTween);
                        flashTween = null;
                    }
                });

            // Every flash goes into mTextFlashingTweenLst so StopTweens can kill it. The return
            // value lets callers also hold it in mJappyTween or mFullWinTween.
            mTextFlashingTweenLst.Add(flashTween);

            return flashTween;
        }

        /// <summary>
        /// 設定押注影子Bonus文字(targetText)
        /// </summary>
        public void SetShadowWin(long value)
        {
            Debug.Log("shadow bonus win");
            SetShadowBonusValue(value);
        }

        /// <summary>
        /// 最終結算押注影子Bonus時的跳法
        /// </summary>
        /// <param name="value"></param>
        public float EndShadowWin(long value)
        {
            float ret = 0f;
            SetShadowBonusValue(value);
            // SetShadowBonusValue has just written value, so this jump runs from value down to 0
            // without commas and returns its length in seconds.
            ret = OnlyWinTextJump(0, mBonusShadowText, false, false, null);
            // isCombine adds value to the credit already shown, and costTime = ret makes the
            // credit climb while the shadow text falls, so both end together.
            SetTFCrditValue(value, true, true, true, 0f, ret, true);
            return ret;
        }

        /// <summary>
        /// When run as a coroutine, shows the shadow value and then waits 1.5 seconds.
        /// </summary>
        private IEnumerator ENShadowWin(long value)
        {
            SetShadowBonusValue(value);
            yield return new WaitForSeconds(1.5f);
        }

        private void OnlyJPTextFlash()
        {
            if (mJappyTween == null)
            {
                // Five slots: 0 holds the JP text, 1 and 2 the start row label and its first
                // child, and 3 and 4 the landing row label and its first child.
                mJappyTween = new Tween[5];
            }

            mJappyTween[(int)0] = ControlTextFlashing(mJappyPointText, true, UIGame6Config.TWEEN_JPTEXT_TIME);
        }


        /// <summary>
        /// 撥放賠率動畫
        /// </summary>
        /// <param name="startType"></param>
        /// <param name="jappyType"></param>
        /// <param name="jappyCount"></param>
        public void PlayJappyBonus(enJoppyType startType, enJoppyType jappyType, long jappyCount, System.Action soundAction)
        {
            PlayJappyBonusAnimation(startType, jappyType, jappyCount, soundAction);
        }

        /// <summary>
        /// 設定主牌遊戲狀態
        /// </summary>
        /// <param name="curGameState"></param>
        /// <param name="needBonusJump"></param>
        /// <param name="bonusCounts"></param>
        public void SetChipsCount(enGameState curGameState, bool needBonusJump, int[] bonusCounts)
        {
            // Adds up all stakes. The loop also leaves start holding the last stake, which
            // SetJappyValue uses as chipsCount.
            int sum = 0;
            int start = 0;
            if (bonusCounts != null)
            {
                for (int i = 0; i < bonusCounts.Length; i++)
                {
                    sum += bonusCounts[i];
                    start = bonusCounts[i];
                }
            }

            // The bonus shown is ten times the stake sum, so stakes [2,2] give 40.
            sum *= 10;
            switch (curGameState)
            {
                // All four card/bet state pairs show the stakes, the bonus and the scaled payouts.
                // They read bonusCounts.Length, so these states need a non-null array.
                case enGameState.enGameState_sendCard_1:
                case enGameState.enGameState_waitBet_2:
                    SetChipsShow(bonusCounts, mChipsValueTexts, true);

                    SetBonus(sum, needBonusJump, 0);
                    SetJappyValue(bonusCounts.Length, enJoppyType.FourOfKind, needBonusJump, start);
                    break;
                case enGameState.enGameState_sendCard_2:
                case enGameState.enGameState_waitBet_3:
                    SetChipsShow(bonusCounts, mChipsValueTexts, true);

                    SetBonus(sum, needBonusJump, 0);
                    SetJappyValue(bonusCounts.Length, enJoppyType.FullHouse, needBonusJump, start);
                    break;
                case enGameState.enGameState_sendCard_3:
                case enGameState.enGameState_waitBet_4:
                    SetChipsShow(bonusCounts, mChipsValueTexts, true);

                    SetBonus(sum, needBonusJump, 0);
                    SetJappyValue(bonusCounts.Length, enJoppyType.FullHouse, needBonusJump, start);
                    break;
                case enGameState.enGameState_sendCard_4:
                case enGameState.enGameState_waitCompareCard:
                    SetChipsShow(bonusCounts, mChipsValueTexts, true);

                    SetBonus(sum, needBonusJump, 0);
                    SetJappyValue(bonusCounts.Length, enJoppyType.FullHouse, needBonusJump, start);
                    break;
                // Any other state resets the payouts to multiplier 1 and clears the bonus.
                // SetChipsShow still shows whatever bonusCounts holds.
                case enGameState.enGameState_sendCard_0:
                case enGameState.enGameState_waitBet_1:
                default:
                    //賠率重置
                    SetJappyValue(-1, enJoppyType.FullHouse, needBonusJump, 1);
                    SetChipsShow(bonusCounts, mChipsValueTexts, true);

                    SetBonus(-1, false, 0);
                    break;
            }
        }

        /// <summary>
        /// 根據遊戲邏輯傳值
        /// </summary>
        public void SetChipsInfo(SC_SUBS_GAME_STATUS scStatus)
        {
            // Fills the panel from one server status. Credit is set without animation, FUL resets
            // to "A", then chip prizes, stakes and payouts for the current state are written, the
            // shadow value is cleared, and cash is set without animation. SetChipsPrize writes
            // mChipsCountTexts and SetChipsCount writes mChipsValueTexts, so neither overwrites
            // the other.
            SetTFCrditValue(scStatus.nowPlayer.totalJetton, false, true);
            SetFulShow(1);
            SetChipsPrize(scStatus.bBet);
            SetChipsCount(scStatus.gameStatus, false, scStatus.nowPlayer.betLists);
            SetShadowBonusValue(0);

            SetCash(scStatus.nowPlayer.allPacketJetton, false);
        }

        #endregion

        public void SetMurinWin(long money, int index, long jp)
        {
            Debug.Log("murni win" + money);
            // Server index maps to row 10 - index. GetComponentsInParent includes the object
            // itself, so [0] is the value text and [1] is the nearest Text above it. jp / 2 is
            // integer division, so jp 1001 compares against 500.
            long curMoney = long.Parse(mJappyValueTexts[10 - index].GetComponentsInParent<Text>()[0].text.Replace(",", ""));
            if (curMoney == jp / 2)
            {
                mJappyValueTexts[10 - index].GetComponentsInParent<Text>()[1].color = Color.red;
            }
            ControlTextFlashing(mChipsCountTexts[10 - index]);
        }

        /// <summary>
        /// 設定主牌籌碼區籌碼
        /// </summary>
        /// <param name="chips"></param>
        /// <param name="chipTexts"></param>
        /// <param name="needFormat"></param>
        private void SetChipsShow(int[] chips, Text[] chipTexts, bool needFormat)
        {
            // A null array blanks every text. Otherwise, texts beyond the array's length are
            // blanked and extra array entries are ignored.
            if (chips == null)
            {
                for (int i = 0; i < chipTexts.Length; i++)
                {
                    chipTexts[i].text = "";
                }
            }
            else
            {
                for (int i = 0; i < chipTexts.Length; i++)
                {
                    if (i < chips.Length)
                    {
                        SetTextFormat(chips[i], chipTexts[i], needFormat);
                    }
                    else
                    {
                        chipTexts[i].text = "";
                    }
                }
            }
        }

        /// <summary>
        /// 設定申籍籌碼(targetText)
        /// </summary>
        /// <param name="value"></param>
        public void SetTFBetValue(string value)
        {
            mTFBetText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_TEXT_BET);
            // GetComponentsInChildren includes the object itself, so [0] is the label and [1] is
            // the first Text below it, which holds the number. An empty value shows "error".
            mTFBetText.GetComponentsInChildren<Text>()[1].text = string.IsNullOrEmpty(value) ? "error" : value + "X";
        }

        /// <summary>
        /// 設定FUL文字初始(mTFFULText)
        /// </summary>
        /// <param name="value"></param>
        public void SetTFFulValue(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                mTFFULText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_TEXT_FUL) + " " + value;
            }
            else
            {
                mTFFULText.text = "error";
            }
        }

        /// <summary>
        /// 改玩家金額文字
        /// </summary>
        /// <param name="value"></param>
        /// <param name="need"></param>
        private void SetPlayerCash(long value, bool need)
        {
            // Negative cash shows as 0.
            value = (value > 0) ? value : 0;
            if (need)
            {
                // mCashText keeps its "CASH: " prefix, so LetNumberJump splits on ':' and keeps
                // "CASH" while the number moves.
                LetNumberJump(value, mCashText, true, false, null);
            }
            else
            {
                mCashText.text = $"CASH: {NumberFormat.CoinFormat(value)}";
            }
        }

        /// <summary>
        /// 設定分數文字(targetText)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="scoreNeedFormat"></param>
        /// <param name="numberNeedAnimation"></param>
        public void SetTFCrditValue(long value, bool numberNeedAnimation, bool scoreNeedFormat, bool isCombine = false, float startTime = 0, float costTime = -1, bool noComma = false)
        {
            if (isCombine)
            {
                // Adds the credit already on screen, so the child text must hold a number. Once
                // scoreNeedFormat false has blanked it, long.Parse throws.
                value += long.Parse(mTFCrditText.GetComponentsInChildren<Text>()[1].text.Replace(",", ""));
            }
            mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_TEXT_CRDIT);
            if (scoreNeedFormat)
            {
                if (numberNeedAnimation)
                {
                    // noComma picks the stepped OnlyWinTextJump, which still formats through
                    // CoinFormat and matches the pace of the settlement jumps. Otherwise
                    // LetNumberJump eases over costTime.
                    if (noComma)
                    {
                        OnlyWinTextJump(value, mTFCrditText.GetComponentsInChildren<Text>()[1], true, false, null, startTime, costTime);
                    }
                    else
                    {
                        LetNumberJump(value, mTFCrditText.GetComponentsInChildren<Text>()[1], true, false, null, startTime, costTime);
                    }
                }
                else
                {
                    SetTextFormat(value, mTFCrditText.GetComponentsInChildren<Text>()[1], true);
                }
            }
            else
            {
                mTFCrditText.GetComponentsInChildren<Text>()[1].text = "";
            }
        }

        /// <summary>
        /// 設定主牌獎金
        /// </summary>
        /// <param name="chips"></param>

        public void SetChipsPrize(params int[] chips)
        {
            // Reverses the order: chips [1,2,3] show as 3, 2, 1 across mChipsCountTexts,
            // unformatted.
            int[] temp = new int[chips.Length];
            int i = 0;
            while (i < temp.Length)
            {
                temp[temp.Length - 1 - i] = chips[i];
                i++;
            }

            SetChipsShow(temp, mChipsCountTexts, false);

        }

        /// <summary>
        /// 控制 賠率 數字跳動
        /// </summary>
        /// <param name="count"></param>
        /// <param name="targetText"></param>
        /// <param name="isAddComma"></param>
        /// <param name="isAddLeftZero"></param>
        /// <param name="onCountJumpEvent"></param>
        /// <param name="startTime"></param>
        /// <param name="costTime"></param>
        private void LetNumberJump(long count, Text targetText, bool isAddComma, bool isAddLeftZero, UIGame6Config.CountJumpDelegate onCountJumpEvent, float startTime = 0f, float costTime = -1)
        {
            // -1 selects the configured default duration.
            if (costTime == -1)
            {
                costTime = UIGame6Config.TWEEN_PLAY_TIME;
            }

            long curCount = -1;
            var strs = targetText.text.Split(':');
            // The start value is the last ':' segment of the current text, with commas stripped.
            // If it is not a number, no tween is made and the text stays as it is.
            if (long.TryParse(strs[strs.Length - 1].Replace(",", ""), out curCount))
            {
                if (mCountJumpTweenLst == null)
                {
                    mCountJumpTweenLst = new List<Tween>();
                }

                Tween tempTween = null;
                // DOTween tweens a float from the current number to count. Each update floors the
                // value, rewrites the text with the same prefix and calls onCountJumpEvent. Floats
                // lose precision above 2^24, so OnComplete writes the exact count at the end.
                tempTween = DOTween
                    .To(it =>
                    {
                        long setValue = (long)Mathf.Floor(it);
                        SetTextFormat(setValue, targetText, isAddComma, isAddLeftZero, strs);
                        if (onCountJumpEvent != null)
                        {
                            onCountJumpEvent();
                        }
                    },
                    curCount,
                    count,
                    costTime)
                    .SetDelay(startTime)
                    .OnComplete(() => SetTextFormat(count, targetText, isAddComma, isAddLeftZero, strs));

                // Kept in the list so StopTweens can complete the jump, which writes its final
                // number at once.
                mCountJumpTweenLst.Add(tempTween);
            }
        }


        /// <summary>
        /// JAPPY賠率跳動
        /// </summary>
        /// <returns></returns>
        IEnumerator JappyBonusAnimation(enJoppyType startType, enJoppyType jappyType, long jappyCount, System.Action soundAction)
        {
            //分配JAPPY動畫階段每個步驟需要花費的時間(秒)
            float tmpJappyCostTime = UIGame6Config.TWEEN_JAPPY_TIME_ALL / (UIGame6Config.TWEEN_JAPPY_COUNT * 10f + (10 - (int)startType) + (int)jappyType);

            // The step time splits TWEEN_JAPPY_TIME_ALL by ten steps per lap plus (10 - startType)
            // + jappyType; from AcePair (9) to FourOfKind (3), the divisor is TWEEN_JAPPY_COUNT ×
            // 10 + 4. The tween array is created lazily, as in OnlyJPTextFlash.
            if (mJappyTween == null)
            {
                mJappyTween = new Tween[5];
            }

            // Row labels are children of mJackPotRoot in enJoppyType order. The start row's label
            // and its first child flash in slots 1 and 2 for the whole run.
            var startTarget = mJackPotRoot.transform.GetChild((int)startType).GetComponent<Text>();
            var jappyTarget = mJackPotRoot.transform.GetChild((int)jappyType).GetComponent<Text>();
            mJappyTween[(int)1] = ControlTextFlashing(startTarget);
            mJappyTween[(int)2] = ControlTextFlashing(startTarget.transform.GetChild(0).GetComponent<Text>());
            mJappyTween[(int)3] = null;
            mJappyTween[(int)4] = null;


            // Loop sound for the run; the win sound below plays only when the landing value
            // parses.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_JIPPY_LOOP);

            bool showLast = false;
            // Runs TWEEN_JAPPY_COUNT full laps and then one final partial lap, which showLast
            // marks.
            for (int i = 0; i <= UIGame6Config.TWEEN_JAPPY_COUNT; i++)
            {
                showLast = (i == UIGame6Config.TWEEN_JAPPY_COUNT);

                enJoppyType tempType = startType;
                // A highlight walks down the enum, wrapping from RoyalFlush to AcePair. Each step
                // sets the row mask to half alpha, waits one step time, then clears it. A full lap
                // stops after startType + 1 (RoyalFlush when starting at AcePair), so it visits
                // all ten rows; from ThreeOfKind a lap runs 7, 6 ... 0, 9, 8.
                while (true)
                {
                    mJackPotRoot.transform.GetChild((int)tempType).transform.Find("Mask").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);

                    yield return new WaitForSeconds(tmpJappyCostTime);

                    mJackPotRoot.transform.GetChild((int)tempType).transform.Find("Mask").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

                    // On the final lap the walk stops at jappyType and leaves that mask at half
                    // alpha. From ThreeOfKind to FullHouse it visits 7, 6, 5, 4.
                    if (showLast)
                    {
                        if (tempType == jappyType)
                        {
                            mJackPotRoot.transform.GetChild((int)jappyType).transform.Find("Mask").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                            // When the walk lands on a different row, that row's label and first
                            // child also flash, in slots 3 and 4. These flashes keep running after
                            // the coroutine ends.
                            if (startTarget != jappyTarget)
                            {
                                mJappyTween[(int)3] = ControlTextFlashing(jappyTarget);
                                mJappyTween[(int)4] = ControlTextFlashing(jappyTarget.transform.GetChild(0).GetComponent<Text>());
                            }
                            break;
                        }
                    }
                    else if (tempType == (startType == enJoppyType.AcePair ? enJoppyType.RoyalFlush : startType + 1))
                    {
                        break;
                    }

                    tempType = (tempType == enJoppyType.RoyalFlush) ? enJoppyType.AcePair : tempType - 1;
                }

                if (showLast)
                {
                    break;
                }
            }

            // Stops the start row's flashes, removes them from mTextFlashingTweenLst here, and
            // forces both texts back to full alpha.
            if (mJappyTween[(int)1] != null)
            {
                mJappyTween[(int)1].Kill(true);
                mTextFlashingTweenLst.Remove(mJappyTween[(int)1]);
                startTarget.GetComponent<Text>().color = new Color(startTarget.GetComponent<Text>().color.r, startTarget.GetComponent<Text>().color.g, startTarget.GetComponent<Text>().color.b, 1f);
            }

            if (mJappyTween[(int)2] != null)
            {
                mJappyTween[(int)2].Kill(true);
                mTextFlashingTweenLst.Remove(mJappyTween[(int)2]);
                startTarget.transform.GetChild(0).GetComponent<Text>().color = new Color(startTarget.transform.GetChild(0).GetComponent<Text>().color.r, startTarget.transform.GetChild(0).GetComponent<Text>().color.g, startTarget.transform.GetChild(0).GetComponent<Text>().color.b, 1f);
            }

            mJappyTween[(int)1] = null;
            mJappyTween[(int)2] = null;

            long curValue = 0;
            // The landing row's first child must hold a number. If it does, the start row's first
            // child turns red and counts to jappyCount, the win sound plays and soundAction runs.
            // The save button is shown either way.
            if (long.TryParse(mJackPotRoot.transform.GetChild((int)jappyType).GetChild(0).GetComponent<Text>().text.Replace(",", ""), out curValue))
            {
                Text target = startTarget.transform.GetChild(0).GetComponent<Text>();
                Color tmpColor = target.color;
                target.color = Color.red;
                LetNumberJump(jappyCount, target, true, false, null);
                LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_JIPPY_WIN);
                if (soundAction != null)
                {
                    soundAction();
                }
            }
            UIGame6Root.GetInstance().ShowSaveButton();
        }

        public void SetBonus(int blind, bool need, float startTime)
        {
            SetBonusText(blind, need, startTime);
        }

        public void SetCash(long value, bool isNeed)
        {
            SetPlayerCash(value, isNeed);
        }

        /// <summary>
        /// 設定youget獎金欄位跳號
        /// </summary>
        /// <param name="targetCount"></param>
        /// <param name="targetText"></param>
        /// <param name="isAddComma"></param>
        /// <param name="isAddLeftZero"></param>
        /// <param name="onCountJumpEvent"></param>
        /// <param name="startTime"></param>
        /// <param name="costTime"></param>
        private float OnlyWinTextJump(long targetCount, Text targetText, bool isAddComma = false, bool isAddLeftZero = false, UIGame6Config.CountJumpDelegate onCountJumpEvent = null, float startTime = 0, float costTime = -1)
        {
            // Moves through the difference in decimal bands and returns the total seconds. If the
            // text does not parse, it returns 0 and leaves the text unchanged.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_CHIPS_MOVETO_TABLE);
            float allTime = 0;
            long curCount = -1;
            var strs = targetText.text.Split(':');
            if (long.TryParse(strs[strs.Length - 1].Replace(",", ""), out curCount))
            {
                {
                    // Works on the absolute difference; the setter applies the direction.
                    long temp = (curCount - targetCount > 0 ? curCount - targetCount : targetCount - curCount);
                    List<float> tempList = new List<float>();
                    // Splits the difference into time segments. Each pass takes the low three
                    // digits at 100 counts per second, then drops one digit, so each later segment
                    // moves ten times as fast. A remainder below 100 has 1000 folded in, or is
                    // dropped when nothing higher is left. For example, 12345 gives segments of
                    // 3.45, 2.0 and 1.0 seconds, 6.45 in all.
                    while (temp > 0)
                    {
                        long tmpValue = (temp % 1000);
                        if (tmpValue < 100)
                        {
                            tmpValue = temp >= 1000 ? 1000 + tmpValue : 0;
                        }

                        allTime += tmpValue / 100f;
                        tempList.Add(tmpValue / 100f);

                        temp -= tmpValue;
                        temp /= 10;
                    }

                    // Only a zero difference leaves the list empty, so the text is written
                    // directly and no time is needed. A difference under 100 gives zero-length
                    // segments, so the tween has no duration and OnComplete writes the target
                    // straight away.
                    if (tempList.Count <= 0)
                    {
                        SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs);

                        return 0f;
                    }

                    Debug.Log("all time is " + allTime);

                    if (mCountJumpTweenLst == null)
                    {
                        mCountJumpTweenLst = new List<Tween>();
                    }



                    long nowCurCount = 0;
                    Tween tempTween = null;
                    // The tweened value is elapsed seconds, linear from 0 to allTime over allTime.
                    // Within the first segment the count moves 100 per second; each later segment
                    // i adds up to its seconds × 10^i × 100. Tracing 12345 at 6.45 s gives 345 +
                    // 2.0 × 1000 + 1.0 × 10000 = 12345.
                    tempTween = DOTween
                        .To(it =>
                        {
                            float allRate = it;

                            if (allRate <= tempList[0])
                            {
                                nowCurCount = (long)(allRate * 100);
                            }
                            else
                            {
                                allRate -= tempList[0];

                                nowCurCount = (long)(tempList[0] * 100);
                                int i = 1;
                                while (allRate > 0 && i < tempList.Count)
                                {
                                    if (tempList[i] - allRate > 0)
                                    {
                                        nowCurCount += (long)(allRate * Mathf.Pow(10, i) * 100);
                                    }
                                    else
                                    {
                                        nowCurCount += (long)(tempList[i] * Mathf.Pow(10, i) * 100);
                                    }
                                    allRate -= tempList[i];
                                    ++i;
                                }
                            }

                            // The counted amount is subtracted from or added to the start value
                            // and clamped at the target, so rounding never carries the display
                            // past it.
                            if (curCount > targetCount)
                            {
                                nowCurCount = curCount - nowCurCount;
                                if (nowCurCount < targetCount)
                                {
                                    nowCurCount = targetCount;
                                }
                            }
                            else if (curCount < targetCount)
                            {
                                nowCurCount = curCount + nowCurCount;
                                if (nowCurCount > targetCount)
                                {
                                    nowCurCount = targetCount;
                                }

                            }


                            SetTextFormat(nowCurCount, targetText, isAddComma, isAddLeftZero, strs);

                            if (onCountJumpEvent != null)
                            {
                                onCountJumpEvent();
                            }
                        },
                        0,
                        allTime,
                        allTime)
                        .SetDelay(startTime)
                        .SetEase(Ease.Linear)
                        .OnComplete(() =>
                        {
                            // The exact target is written at the end, and every sound effect is
                            // stopped, including the one started at the top.
                            SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs);
                            LMMonoSingleton<SoundManager>.GetInstance().StopAllSE();
                        });

                    mCountJumpTweenLst.Add(tempTween);

                }
            }
            // Callers use this duration as costTime for the matching credit jump.
            return allTime;
        }

        /// <summary>
        /// 最終結算籌碼區贏分並閃爍
        /// </summary>
        /// <param name="money"></param>
        /// <param name="index"></param>
        /// <param name="jp"></param>
        public float EndMurinWin(long money, int index, long jp)
        {
            float ret = 0;

            Debug.Log("murni win" + money);

            // Row 10 - index of the chip count texts falls by money, and the credit rises by money
            // over the same time.
            ret = SetChipsPrizeWin(money, 10 - index);
            SetTFCrditValue(money, true, true, true, 0f, ret, true); //最後贏分贏進總分數但不顯示

            // Same red marking as SetMurinWin.
            long curMoney = long.Parse(mJappyValueTexts[10 - index].GetComponentsInParent<Text>()[0].text.Replace(",", ""));
            if (curMoney == jp / 2)
            {
                mJappyValueTexts[10 - index].GetComponentsInParent<Text>()[1].color = Color.red;
            }
            ControlTextFlashing(mChipsCountTexts[10 - index]);

            return ret;
        }

        /// <summary>
        /// 設定贏分牌型
        /// </summary>
        /// <param name="money"></param>
        /// <param name="index"></param>
        public void SetOnlyWin(long money, int index)
        {
            // Only index 1 to 10 maps to a row (10 gives RoyalFlush, 1 gives AcePair); any other
            // index is ignored.
            if (10 - index >= 0 && 10 - index <= 9)
            {
                SetCardType((enJoppyType)(10 - index), money);
            }
        }

        /// <summary>
        /// 最終結算贏分牌型
        /// </summary>
        /// <param name="money"></param>
        /// <param name="index"></param>
        public float EndOnlyWin(long money, int index)
        {
            if (10 - index >= 0 && 10 - index <= 9)
            {
                SetCardType((enJoppyType)(10 - index), money);
            }
            // SetCardType has just written money into this row, so SetJappyWin parses it back and
            // jumps from money down to 0. Money 500 takes 5.00 seconds, and the credit rises by
            // 500 over the same time.
            float ret = SetJappyWin(money, 10 - index);
            SetTFCrditValue(money, true, true, true, 0f, ret, true);
            return ret;
        }

        /// <summary>
        /// 最終結算賠率時，賠率文字的跳法
        /// </summary>
        /// <param name="minus"></param>
        /// <param name="index"></param>
        public float SetChipsPrizeWin(long minus, int index)
        {
            float ret = 0f;

            // long.Parse needs a number here, so a text blanked by SetChipsShow throws. The value
            // floors at 0 as in SetJappyWin, but here the text keeps its colour.
            long moneyValue = long.Parse(mChipsCountTexts[index].text.Replace(",", ""));
            moneyValue = moneyValue - minus < 0 ? 0 : moneyValue - minus;
            mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_TEXT_CRDIT);

            ret = OnlyWinTextJump(moneyValue, mChipsCountTexts[index], isAddComma: true);

            return ret;
        }

        /// <summary>
        /// Full WIN的Text跳動
        /// </summary>
        /// <param name="value"></param>
        public void SetFullWin(long value)
        {
            // Shows the value and starts endless flashes on the FUL label and the bonus count.
            SetTextFormat(value, mBonusCountText, true);
            ControlTextFlashing(mTFFULText);
            ControlTextFlashing(mBonusCountText);
        }

        /// <summary>
        /// 最終結算full時，full text的跳法
        /// </summary>
        /// <param name="minus"></param>
        public void SetFulWinAni(long minus)
        {

            // The bonus text must hold a number. The fall to fullValue starts after a one-second
            // delay, and its duration is not returned.
            long fullValue = long.Parse(mBonusCountText.text.Replace(",", ""));
            fullValue = fullValue - minus < 0 ? 0 : fullValue - minus;
            OnlyWinTextJump(fullValue, mBonusCountText, true, false, null, 1);
        }

        /// <summary>
        /// 最終結算full時，full text的跳法
        /// </summary>
        /// <param name="minus"></param>
        public float EndFullWIn(long minus)
        {
            // Writes minus first and parses it back, so the jump runs from minus down to 0 while
            // the credit grows by minus over the same time.
            SetTextFormat(minus, mBonusCountText, true);

            var temp = 0f;
            ControlTextFlashing(mBonusCountText);
            long fullValue = long.Parse(mBonusCountText.text.Replace(",", ""));
            fullValue = fullValue - minus < 0 ? 0 : fullValue - minus;
            temp = OnlyWinTextJump(fullValue, mBonusCountText, true, false, null);
            SetTFCrditValue(minus, true, true, true, 0f, temp, true); //最後贏分贏進總分數但不顯示

            return temp;
        }

        public float EndJappyWin(enJoppyType startType, enJoppyType jappyType, long jp)
        {
            float ret = 0f;
            // target is the start row's label and target2 is the landing row's label.
            var target = mJackPotRoot.transform.GetChild((int)startType).GetComponent<Text>();
            var target2 = mJackPotRoot.transform.GetChild((int)jappyType).GetComponent<Text>();
            mJappyValueTexts[(int)startType].text = mJappyValueTexts[(int)jappyType].text;
            mJappyValueTexts[(int)startType].color = Color.red;
            // The landing row stays highlighted, and its label flashes endlessly.
            mJackPotRoot.transform.GetChild((int)jappyType).transform.Find("Mask").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            ControlTextFlashing(target2, true);


            // The start row's value now shows jp.
            SetTextFormat(jp, mJappyValueTexts[(int)startType], isAddComma: true);

            long curValue = jp;
            // If the start row's first child parses, the start value falls from jp to curValue -
            // jp (or to 0 when curValue ≤ jp) while the credit rises by jp over the same duration.
            // For example, curValue 1500 with jp 1000 falls to 500.
            if (long.TryParse(mJackPotRoot.transform.GetChild((int)startType).GetChild(0).GetComponent<Text>().text.Replace(",", ""), out curValue))
            {
                Text target4 = target.transform.GetChild(0).GetComponent<Text>();
                Color tmpColor = target4.color;
                target4.color = Color.red;

                ret = OnlyWinTextJump((curValue > jp ? curValue - jp : 0), mJappyValueTexts[(int)startType], isAddComma: true);
                SetTFCrditValue(jp, true, true, true, 0f, ret, true); //最後贏分贏進總分數但不顯示

                target4.color = tmpColor;
            }

            return ret;
        }

        /// <summary>
        /// Order matters. StopTweens reaches HideAllChipsMask through StopJappyTween, which reads
        /// mJackPotRoot, so it must run before DestroyGameObject nulls that field.
        /// </summary>
        void OnDestroy()
        {
            StopTweens();
            DestroyText();
            DestroyGameObject();
            StopCor();
        }

        void DestroyText()
        {
            mBonusShadowText = null;
            mCashText = null;
            mBonusCountText = null;
        }

        void DestroyGameObject()
        {
            mJackPotRoot = null;
        }

        private void Start()
        {

        }

        private void Update()
        {

        }

        /// <summary>
        /// Count jumps are killed with completion, so their OnComplete writes the final number.
        /// Flashes are killed without completion, so their OnComplete never edits
        /// mTextFlashingTweenLst while this loop walks it, and texts keep whatever alpha they had.
        /// Both lists are then nulled and recreated lazily on next use.
        /// </summary>
        void StopTweens()
        {
            if (mCountJumpTweenLst != null)
            {
                for (int i = 0; i < mCountJumpTweenLst.Count; i++)
                {
                    mCountJumpTweenLst[i].Kill(true);
                }
                mCountJumpTweenLst.Clear();
                mCountJumpTweenLst = null;
            }

            if (mTextFlashingTweenLst != null)
            {
                for (int i = 0; i < mTextFlashingTweenLst.Count; i++)
                {
                    mTextFlashingTweenLst[i].Kill(false);
                }
                mTextFlashingTweenLst.Clear();
                mTextFlashingTweenLst = null;
            }

            // Also ends the jackpot coroutines and the tweens in mJappyTween, and hides all masks.
            StopJappyTween();
        }

        /// <summary>
        /// Every child of mJackPotRoot needs a "Mask" child with an Image. Each mask is set to
        /// white at zero alpha.
        /// </summary>
        void HideAllChipsMask()
        {
            for (int i = 0; i < mJackPotRoot.transform.childCount; i++)
            {
                mJackPotRoot.transform.GetChild(i).transform.Find("Mask").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            }
        }
    }
}
