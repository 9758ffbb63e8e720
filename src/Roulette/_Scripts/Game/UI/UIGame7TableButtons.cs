/*
 * Drives the button bar of a roulette table. Bet-action and data-panel clicks are forwarded to
 * UIGame7Root.Instance, each followed by a click sound. A row of chip denomination buttons marks
 * the selected chip by raising it, and the button panels slide in and out with DOTween. MyStart
 * must run first to wire the custom-amount popup and all click listeners; Init then labels the
 * chips from a value array, greys out those below the root's minimum, and selects the first usable
 * one. The last chip button takes a custom amount through mInputChips, whose confirm and close
 * callbacks either label it or return the selection to the previous chip. All running tweens are
 * kept in BtnTweenerLst so that StopTween can kill them before a reset, show or hide.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{

    public class UIGame7TableButtons : MonoBehaviour
    {



        #region 点击事件

        /// <summary>
        /// Each click handler below forwards the request to UIGame7Root.Instance and then plays the
        /// shared click sound.
        /// </summary>
        private void HandleLeaveButtonClick()
        {
            UIGame7Root.Instance.SendLeaveRequest();

            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        }

        private void HandleLimitButtonClick()
        {
            UIGame7Root.Instance.HandleLimitClick();
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        }

        private void HandleStatisticButtonClick()
        {
            // "统计" here and "历史" in the history handler are the same keys ShowDataClickImg
            // switches on to highlight the matching button.
            UIGame7Root.Instance.SendDataRequest("统计", true);
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        }

        private void HanldeHistoryButtonClick()
        {
            UIGame7Root.Instance.SendDataRequest("历史", true);
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        }

        private void HandlePayoutButtonClick()
        {
            // Payout and limit go through dedicated root handlers rather than SendDataRequest.
            UIGame7Root.Instance.HandlePayoutClick();
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        }

        private void HandleUndoButtonClick()
        {
            UIGame7Root.Instance.SendUndoBet();
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        }

        private void HandleClearButtonClick()
        {
            UIGame7Root.Instance.SendClearBet();
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);

        }

        /// <summary>
        /// Same and 2x each have two button copies, H and V, wired to one handler in
        /// AddClickListener.
        /// </summary>
        private void HanldleSameButtonClick()
        {
            UIGame7Root.Instance.SendSameBet();
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        }

        private void Handle2XButtonClick()
        {
            UIGame7Root.Instance.Send2XBet();
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        }

        private void HandleConfirmButtonClick()
        {
            UIGame7Root.Instance.SendConfirmBet();
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        }
        #endregion

        /// <summary>
        /// Chip denomination buttons in display order; button i pairs with OneChips[i], and the
        /// last button is the custom-amount button, which shows "?" until an amount is entered
        /// through mInputChips.
        /// </summary>
        [SerializeField]
        private Button[] mBetChipsButtonsK = null;



        /// <summary>
        /// Every bet action below comes as an H and V pair; both copies get the same listener and
        /// are always enabled, disabled and greyed together.
        /// </summary>
        [SerializeField]
        private Button mUndoButtonH = null;

        [SerializeField]
        private Button mUndoButtonV = null;

        [SerializeField]
        private Button mClearButtonH = null;

        [SerializeField]
        private Button mClearButtonV = null;

        [SerializeField]
        private Button mSameButtonH = null;

        [SerializeField]
        private Button mSameButtonV = null;

        [SerializeField]
        private Button mBet2xButtonH = null;

        [SerializeField]
        private Button mBet2xButtonV = null;

        [SerializeField]
        private Button mConfirmButtonH = null;

        [SerializeField]
        private Button mConfirmButtonV = null;

        /// <summary>
        /// 历史按钮
        /// </summary>
        [SerializeField]
        private Button mHistoryButton = null;

        /// <summary>
        /// 统计按钮
        /// </summary>
        [SerializeField]
        private Button mStatisticButton = null;

        /// <summary>
        /// 赔率按钮
        /// </summary>
        [SerializeField]
        private Button mPayoutButton = null;

        /// <summary>
        /// 限制按钮
        /// </summary>
        [SerializeField]
        private Button mLimitButton = null;

        /// <summary>
        /// 退出按钮
        /// </summary>
        [SerializeField]
        private Button mLeaveButton;

        /// <summary>
        /// Popup for entering a custom chip amount; MyStart hooks its onInputOk and onInputClose
        /// callbacks and hides it.
        /// </summary>
        [SerializeField]
        private UIGame7TableInputChips mInputChips = null;

        /// <summary>
        /// Swapped onto the data buttons by ShowDataClickImg: mOnClickSprite marks the selected
        /// button, mNoClickSprite the others.
        /// </summary>
        [SerializeField]
        private Sprite mOnClickSprite = null;

        [SerializeField]
        private Sprite mNoClickSprite = null;

        /// <summary>
        /// Five panels moved as one group by ShowButtons and HideButtons; SetMoveRectransformPst
        /// snaps their positions and SetButtonHide activates or deactivates them.
        /// </summary>
        [SerializeField]
        private RectTransform mMoveTfBgH;

        [SerializeField]
        private RectTransform mMoveTfBgV;

        [SerializeField]
        private RectTransform mMoveTfBtnBetH;
        [SerializeField]
        private RectTransform mMoveTfBtnBetV;

        [SerializeField]
        private RectTransform mMoveTfBtnChip;

        /// <summary>
        /// Set by ShowButtons and HideButtons to record the last requested state.
        /// </summary>
        bool IsHideButton = false;
        /// <summary>
        /// Chip values by button index, replaced by Init when it is given a non-null array. When
        /// this array and the buttons have equal length, the last entry lines up with the custom
        /// button and is never used as an amount, which is why the default ends in -1.
        /// </summary>
        private long[] OneChips = new long[] { 1000, 5000, 10000, 50000, 100000, 500000, -1 };

        /// <summary>
        /// Local y that a selected chip button is raised to; unselected buttons sit at y 0.
        /// </summary>
        private float BetJumpY = 15f;

        /// <summary>
        /// Duration in seconds of the chip raise and lower tweens, so each jump is nearly instant.
        /// </summary>
        private float BetJumpTime = 0.01f;

        /// <summary>
        /// Index of the raised chip button, or -1 when none is raised, as right after Init's reset.
        /// </summary>
        private int CurJumpedChipsBtnIndex = -1;

        /// <summary>
        /// The button raised before the current one, so InputChipsClose can return the selection to
        /// it.
        /// </summary>
        private int PreJumpedChipsBtnIndex = -1;

        /// <summary>
        /// 按钮tweeen列表
        /// </summary>
        private List<Tweener> BtnTweenerLst = new List<Tweener>();

        /// <summary>
        /// Selects chip button curIndex. isJump is true for user clicks, which animate through
        /// LetBetChipMoveY, and false for the call from Init, which snaps positions directly.
        /// </summary>
        private void OnBetChipsButtonClick(bool isJump, Button obtn, long chips, int curIndex)
        {
            //点击了自定义筹码且此时自定义筹码已经被跳起
            if (isJump)
            {
                // Clicking the already raised button does nothing, except that the custom button
                // reopens the input page so its amount can be changed.
                if (CurJumpedChipsBtnIndex == curIndex)
                {
                    if (curIndex == mBetChipsButtonsK.Length - 1)
                    {
                        mInputChips.OpenPage();
                        mInputChips.gameObject.SetActive(true);
                    }
                }
                //没有点击自定义筹码或着点击自定义筹码但当前自定义筹码未跳起
                else
                {
                    // The newly clicked button is raised at once, whatever happens below.
                    LetBetChipMoveY(obtn, BetJumpY);
                    // With nothing raised yet, the indices switch immediately and Pre becomes -1.
                    if (CurJumpedChipsBtnIndex == -1)
                    {
                        PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                        CurJumpedChipsBtnIndex = curIndex;
                    }
                    //还有其他筹码被跳起就还原
                    else
                    {
                        // Lowers the previously raised button. The indices update only when this
                        // tween completes, BetJumpTime later, so inside the callback
                        // CurJumpedChipsBtnIndex still names the old button, and the custom-label
                        // check depends on that.
                        LetBetChipMoveY(mBetChipsButtonsK[CurJumpedChipsBtnIndex], 0).OnComplete(() =>
                        {
                            // Leaving the custom button resets its label to "?"; the root's amount
                            // is set separately below from OneChips.
                            if (CurJumpedChipsBtnIndex == mBetChipsButtonsK.Length - 1)
                            {
                                mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>().text = "?";
                            }
                            // The custom label is refitted to size 18 on every switch, even when
                            // its text did not change.
                            UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>(), 18);
                            PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                            CurJumpedChipsBtnIndex = curIndex;
                        });

                    }
                    // The custom button opens the input page instead of setting an amount; the
                    // root's chip value changes only when onInputOk calls InputChipsCount.
                    if (curIndex == mBetChipsButtonsK.Length - 1)
                    {
                        mInputChips.OpenPage();
                        mInputChips.gameObject.SetActive(true);
                    }
                    else
                    {
                        UIGame7Root.Instance.SetOneChips(OneChips[curIndex]);
                    }

                }
            }
            else
            {
                //点击同一个按钮无效果
                if (CurJumpedChipsBtnIndex != curIndex)
                {
                    // Init calls this with CurJumpedChipsBtnIndex at -1. The clamp turns that into
                    // 0, so button 0 is lowered here before the target is raised.
                    CurJumpedChipsBtnIndex = Mathf.Clamp(CurJumpedChipsBtnIndex, 0, mBetChipsButtonsK.Length - 1);
                    Vector3 vv = mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponent<RectTransform>().localPosition;
                    // Positions are set directly rather than tweened; the two-argument Vector3
                    // also sets z to 0.
                    mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponent<RectTransform>().localPosition = new Vector3(vv.x, 0);
                    vv = obtn.GetComponent<RectTransform>().localPosition;
                    obtn.GetComponent<RectTransform>().localPosition = new Vector3(vv.x, BetJumpY);
                    PreJumpedChipsBtnIndex = CurJumpedChipsBtnIndex;
                    CurJumpedChipsBtnIndex = curIndex;

                    // Selecting the custom button on this path sets no amount, so the root keeps
                    // its current value.
                    if (curIndex != (mBetChipsButtonsK.Length - 1))
                    {
                        UIGame7Root.Instance.SetOneChips(OneChips[curIndex]);
                    }
                }
            }
            // Plays on every call, including clicks on the already raised button and the call from
            // Init.
            SoundManager.GetInstance().SetSEValue(RouletteSound.ROULETTE_CHIPS);
        }

        /// <summary>
        /// 软键盘关闭后弹回按钮
        /// </summary>
        /// <param name="chipCount"></param>
        private void InputChipsClose(long chipCount)
        {
            // Runs as mInputChips.onInputClose. It acts only when the custom button is raised and
            // its label is still "?", meaning InputChipsCount has not labelled it. In that case it
            // lowers the custom button, raises the previous one and makes that one current again.
            // The root keeps the value set before the custom button was chosen, because selecting
            // the custom button sets none.
            if (CurJumpedChipsBtnIndex == mBetChipsButtonsK.Length - 1)
            {
                Text vv = mBetChipsButtonsK[CurJumpedChipsBtnIndex].GetComponentInChildren<Text>();
                if (vv.text.CompareTo("?") == 0)
                {
                    LetBetChipMoveY(mBetChipsButtonsK[CurJumpedChipsBtnIndex], 0);
                    LetBetChipMoveY(mBetChipsButtonsK[PreJumpedChipsBtnIndex], BetJumpY);
                    // Pre is left unchanged, so both indices now name the same button.
                    CurJumpedChipsBtnIndex = PreJumpedChipsBtnIndex;
                    return;
                }
            }
        }
        /// <summary>
        /// 设置下注按钮显示方式
        /// </summary>
        /// <param name="onOrOff">按钮全亮还是灰掉</param>
        private void SetButtonShowWithoutSameButton(bool onOrOff)
        {
            // false disables the confirm, clear, undo and 2x pairs and shows their grey overlays;
            // true does the reverse. A disabled Button component stays visible but stops reacting
            // to clicks. The Same pair is handled separately by SetSameGameButtonShow.
            if (onOrOff == false)
            {
                mConfirmButtonH.enabled = false;
                mConfirmButtonV.enabled = false;
                mClearButtonH.enabled = false;
                mClearButtonV.enabled = false;
                mUndoButtonH.enabled = false;
                mUndoButtonV.enabled = false;
                mBet2xButtonH.enabled = false;
                mBet2xButtonV.enabled = false;
                SetAllButtonsAlpha(true);
            }
            else
            {
                mConfirmButtonH.enabled = true;
                mConfirmButtonV.enabled = true;
                mClearButtonH.enabled = true;
                mClearButtonV.enabled = true;
                mUndoButtonH.enabled = true;
                mUndoButtonV.enabled = true;
                mBet2xButtonH.enabled = true;
                mBet2xButtonV.enabled = true;
                SetAllButtonsAlpha(false);
            }
        }
        /// <summary>
        /// 设置灰色按钮状态
        /// </summary>
        /// <param name="a"></param>
        private void SetAllButtonsAlpha(bool a)
        {
            // Child 1 of each button is its grey overlay, so every button here needs at least two
            // children. true shows the overlay, which is why callers pass the inverse of their
            // enable flag.
            mUndoButtonH.transform.GetChild(1).gameObject.SetActive(a);
            mUndoButtonV.transform.GetChild(1).gameObject.SetActive(a);
            mClearButtonH.transform.GetChild(1).gameObject.SetActive(a);
            mClearButtonV.transform.GetChild(1).gameObject.SetActive(a);
            mBet2xButtonH.transform.GetChild(1).gameObject.SetActive(a);
            mBet2xButtonV.transform.GetChild(1).gameObject.SetActive(a);

            mConfirmButtonH.transform.GetChild(1).gameObject.SetActive(a);
            mConfirmButtonV.transform.GetChild(1).gameObject.SetActive(a);
        }
        /// <summary>
        /// 设置相同按钮是否可点
        /// </summary>
        /// <param name="onOrOff"></param>
        private void SetSameGameButtonShow(bool onOrOff)
        {
            // On the Same pair, the enabled state and the overlay are always opposite.
            mSameButtonH.enabled = onOrOff;
            mSameButtonV.enabled = onOrOff;
            mSameButtonH.transform.GetChild(1).gameObject.SetActive(!onOrOff);
            mSameButtonV.transform.GetChild(1).gameObject.SetActive(!onOrOff);
        }

        public void Init(long[] oneChips)
        {
            // A null array keeps the current OneChips, which is the default array on the first
            // call.
            if (oneChips != null)
            {
                OneChips = oneChips;
            }

            // Running tweens are killed first so that a pending completion cannot move a button or
            // rewrite the indices after this reset.
            StopTween();

            // -1 means nothing is raised, so the selection at the end goes through the snap path.
            CurJumpedChipsBtnIndex = -1;
            for (int i = 1; i < mBetChipsButtonsK.Length; i++)
            {
                Vector3 vv = mBetChipsButtonsK[i].GetComponent<RectTransform>().localPosition;
                mBetChipsButtonsK[i].GetComponent<RectTransform>().localPosition = new Vector3(vv.x, 0);

            }
            // The custom button starts as "?", which drops any custom amount entered earlier.
            mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>().text = "?";

            UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>(), 18);

            // All action buttons start disabled and greyed until a phase method enables them.
            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(false);
            int noActiveValue = 0;
            for (int j = 0; j < mBetChipsButtonsK.Length; j++)
            {
                // With the default seven values and seven buttons, j from 0 to 5 get labels, and j
                // 6, the custom button, gets "?".
                if (j < OneChips.Length - 1)
                {
                    // Values of 1000 and above are shown in UIGame7Config.GetKg's form; smaller
                    // ones print the plain number.
                    if (OneChips[j] >= 1000)
                    {
                        mBetChipsButtonsK[j].GetComponentInChildren<Text>().text = UIGame7Config.GetKg(OneChips[j]);
                        mBetChipsButtonsK[j].GetComponentInChildren<Image>().color = Color.white;
                        mBetChipsButtonsK[j].enabled = true;
                        UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[j].GetComponentInChildren<Text>(), 18);
                    }
                    else
                    {
                        mBetChipsButtonsK[j].GetComponentInChildren<Text>().text = OneChips[j] + string.Empty;
                        UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[j].GetComponentInChildren<Text>(), 18);
                    }
                    // Chips below the root's CurMinBlindForChips are greyed to 116/255 and
                    // disabled; noActiveValue counts them.
                    if (OneChips[j] < UIGame7Root.Instance.CurMinBlindForChips)
                    {
                        mBetChipsButtonsK[j].GetComponentInChildren<Image>().color = new Color(116f / 255f, 116f / 255f, 116f / 255f);
                        mBetChipsButtonsK[j].enabled = false;
                        noActiveValue++;
                    }
                }
                else
                {
                    mBetChipsButtonsK[j].GetComponentInChildren<Text>().text = "?";
                    mBetChipsButtonsK[j].enabled = true;
                    UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[j].GetComponentInChildren<Text>(), 18);
                }
            }
            // Selects the button just past the disabled count, which is the first usable chip when
            // the disabled chips are the lowest leading ones. With the defaults and a minimum of
            // 10000, chips 1000 and 5000 are disabled, noActiveValue is 2, button 0 is lowered,
            // and chip 10000 is raised and set on the root.
            OnBetChipsButtonClick(false, mBetChipsButtonsK[noActiveValue], OneChips[noActiveValue], noActiveValue);
        }

        private void SetButtonHide(bool a)
        {
            // true deactivates all five panels, false activates them.
            mMoveTfBgH.gameObject.SetActive(!a);
            mMoveTfBgV.gameObject.SetActive(!a);
            mMoveTfBtnBetH.gameObject.SetActive(!a);
            mMoveTfBtnBetV.gameObject.SetActive(!a);
            mMoveTfBtnChip.gameObject.SetActive(!a);
        }

        private Tweener LetTfMove(RectTransform a, Vector2 b)
        {
            // Tweens a panel's local position to b over UIGame7Config.TweenTime and lists the
            // tween in BtnTweenerLst so StopTween can kill it midway.
            Tweener tempTweener = null;
            tempTweener = a.DOLocalMove(b, UIGame7Config.TweenTime, false).OnComplete(() =>
            {
                BtnTweenerLst.Remove(tempTweener);
            });
            BtnTweenerLst.Add(tempTweener);
            return tempTweener;
        }

        /// <summary>
        /// 显示按钮
        /// </summary>
        /// <param name="isTween">是否使用动画</param>
        public void ShowButtons(bool isTween = true)
        {
            // Any show or hide still running is killed so the two cannot fight over positions.
            IsHideButton = false;
            StopTween();
            if (isTween)
            {
                // The panels start from the offset layout and are made visible, then all five
                // tween to zero.
                SetMoveRectransformPst(false);
                SetButtonHide(false);
                // All five tweens start together with the same duration, so the end of the
                // mMoveTfBgH tween is used to snap the whole group to zero.
                LetTfMove(mMoveTfBgH, Vector2.zero).OnComplete(() => { SetMoveRectransformPst(true); SetButtonHide(false); });
                LetTfMove(mMoveTfBgV, Vector2.zero);
                LetTfMove(mMoveTfBtnBetH, Vector2.zero);
                LetTfMove(mMoveTfBtnBetV, Vector2.zero);
                LetTfMove(mMoveTfBtnChip, Vector2.zero);
            }
            else
            {
                // Without tweening, the panels snap to zero and show at once.
                SetMoveRectransformPst(true);
                SetButtonHide(false);
            }
        }

        /// <summary>
        /// 隐藏按钮
        /// </summary>
        /// <param name="isTween">是否使用tween动画</param>
        public void HideButtons(bool isTween = true)
        {
            // The custom-amount popup is closed before hiding.
            mInputChips.gameObject.SetActive(false);
            IsHideButton = true;
            StopTween();
            if (isTween)
            {
                SetMoveRectransformPst(true);
                SetButtonHide(false);
                // The panels stay active while they slide and are snapped to the offset layout and
                // deactivated only when the group finishes.
                LetTfMove(mMoveTfBgH, new Vector2(0, UIGame7Config.MoveBgYH)).OnComplete(() => { SetMoveRectransformPst(false); SetButtonHide(true); });
                LetTfMove(mMoveTfBgV, new Vector2(0, UIGame7Config.MoveBGYV));
                LetTfMove(mMoveTfBtnBetV, new Vector2(UIGame7Config.MoveBtnBetXV, 0));
                LetTfMove(mMoveTfBtnBetH, new Vector2(0, UIGame7Config.MoveBgYH));
                LetTfMove(mMoveTfBtnChip, new Vector2(0, UIGame7Config.MoveBtnChips));
            }
            else
            {
                SetMoveRectransformPst(false);
                SetButtonHide(true);
            }
        }

        /// <summary>
        /// 设置金币上选中的筹码为自定义筹码
        /// </summary>
        /// <param name="chips"></param>
        private void InputChipsCount(long chips)
        {
            // Runs as mInputChips.onInputOk. The entered amount goes straight to the root and
            // becomes the custom button's label, using the same 1000 threshold as Init. Once
            // labelled, the button no longer reads "?", so InputChipsClose leaves it selected.
            UIGame7Root.Instance.SetOneChips(chips);
            if (chips >= 1000)
            {
                mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>().text = UIGame7Config.GetKg(chips);
                UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>(), 18);
            }
            else
            {
                mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>().text = chips + string.Empty;
                UIGame7Config.AutoFixTextSize(mBetChipsButtonsK[mBetChipsButtonsK.Length - 1].GetComponentInChildren<Text>(), 18);
            }
        }

        private Tweener LetBetChipMoveY(Button target, float moveY)
        {
            Tweener tempTweener = null;
            // Tweens only local y over BetJumpTime; on completion it snaps y exactly and removes
            // the tween from BtnTweenerLst.
            tempTweener = target.transform.DOLocalMoveY(moveY, BetJumpTime, false).OnComplete(() =>
            {
                target.transform.localPosition = new Vector3(target.transform.localPosition.x, moveY);
                BtnTweenerLst.Remove(tempTweener);
            });
            BtnTweenerLst.Add(tempTweener);
            return tempTweener;
        }
   

        /// <summary>
        /// 停止按钮动画
        /// </summary>
        private void StopTween()
        {
            // Kill does not run completion callbacks by default, so the list is not changed during
            // this loop and is cleared explicitly afterwards. Buttons and panels stay wherever the
            // kill left them.
            foreach (Tweener tempTweener in BtnTweenerLst)
            {
                tempTweener.Kill();
            }
            BtnTweenerLst.Clear();
        }

        public void MyStart()
        {
            // Must run once before Init or any click. It prepares the popup, routes its confirm
            // and close callbacks, hides it and registers the listeners; calling it again would
            // register each click listener a second time.
            mInputChips.Init();
            mInputChips.onInputOk = InputChipsCount;
            mInputChips.onInputClose = InputChipsClose;
            mInputChips.gameObject.SetActive(false);
            AddClickListener();
        }

        /// <summary>
        /// 开启档位显示按钮
        /// </summary>
        public void SetMidBetButtonShow()
        {
            // In the mid phase, all action buttons are usable except Same.
            SetButtonShowWithoutSameButton(true);
            SetSameGameButtonShow(false);
        }

        /// <summary>
        /// 设置开始投注时响应按钮
        /// </summary>
        public void SetStartBetButtonShow()
        {
            // When betting starts, only Same is usable.
            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(true);
        }

        /// <summary>
        /// 设置截止时中注按钮显示
        /// </summary>
        public void SetEndBetButtonShow()
        {
            // When betting ends, every action button is disabled and greyed.
            SetButtonShowWithoutSameButton(false);
            SetSameGameButtonShow(false);
        }

        /// <summary>
        /// 显示当前可点击数据按钮
        /// </summary>
        public void ShowDataClickImg(string dataType)
        {
            // All four data buttons are reset to mNoClickSprite, then the one named by dataType is
            // highlighted; an unknown key leaves none highlighted. The image changed is index 1 in
            // GetComponentsInChildren order, so each button needs at least two Images under it.
            mHistoryButton.GetComponentsInChildren<Image>()[1].sprite = mNoClickSprite;
            mPayoutButton.GetComponentsInChildren<Image>()[1].sprite = mNoClickSprite;
            mLimitButton.GetComponentsInChildren<Image>()[1].sprite = mNoClickSprite;
            mStatisticButton.GetComponentsInChildren<Image>()[1].sprite = mNoClickSprite;
            switch (dataType)
            {
                case "历史":
                    mHistoryButton.GetComponentsInChildren<Image>()[1].sprite = mOnClickSprite;
                    break;
                case "统计":
                    mStatisticButton.GetComponentsInChildren<Image>()[1].sprite = mOnClickSprite;
                    break;
                case "赔率":
                    mPayoutButton.GetComponentsInChildren<Image>()[1].sprite = mOnClickSprite;
                    break;
                case "限制":
                    mLimitButton.GetComponentsInChildren<Image>()[1].sprite = mOnClickSprite;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 设置点击按钮移动坐标
        /// </summary>
        private void SetMoveRectransformPst(bool isHide)
        {

            // false places the five panels at UIGame7Config offsets, the hidden layout; true puts
            // them all at zero, the shown layout.
            if (!isHide)
            {
                mMoveTfBgH.localPosition = new Vector2(0, UIGame7Config.MoveBgYH);
                mMoveTfBgV.localPosition = new Vector2(0, UIGame7Config.MoveBGYV);
                mMoveTfBtnBetH.localPosition = new Vector2(0, UIGame7Config.MoveBtnBetYH);
                mMoveTfBtnBetV.localPosition = new Vector2(UIGame7Config.MoveBtnBetXV, 0);
                mMoveTfBtnChip.localPosition = new Vector2(0, UIGame7Config.MoveBtnChips);
            }
            else
            {
                mMoveTfBgH.localPosition = Vector2.zero;
                mMoveTfBgV.localPosition = Vector2.zero;
                mMoveTfBtnBetH.localPosition = Vector2.zero;
                mMoveTfBtnBetV.localPosition = Vector2.zero;
                mMoveTfBtnChip.localPosition = Vector2.zero;
            }
        }


        #region 按钮

        /// <summary>
        /// 给按钮添加事件
        /// </summary>
        private void AddClickListener()
        {
            // The data buttons get named handlers so RemoveClickListener can remove them one by
            // one.
            mHistoryButton.onClick.AddListener(HanldeHistoryButtonClick);
            mStatisticButton.onClick.AddListener(HandleStatisticButtonClick);
            mPayoutButton.onClick.AddListener(HandlePayoutButtonClick);
            mLimitButton.onClick.AddListener(HandleLimitButtonClick);
            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                // The loop variable is copied so each lambda keeps its own index. OneChips is read
                // at click time, so clicks see any array that Init has installed since.
                int index = i;
                mBetChipsButtonsK[index].onClick.AddListener(() => OnBetChipsButtonClick(true, mBetChipsButtonsK[index], OneChips[index], index));
            }
            mConfirmButtonH.onClick.AddListener(HandleConfirmButtonClick);
            mConfirmButtonV.onClick.AddListener(HandleConfirmButtonClick);
            mClearButtonH.onClick.AddListener(HandleClearButtonClick);
            mClearButtonV.onClick.AddListener(HandleClearButtonClick);
            mSameButtonH.onClick.AddListener(HanldleSameButtonClick);
            mSameButtonV.onClick.AddListener(HanldleSameButtonClick);
            mUndoButtonH.onClick.AddListener(HandleUndoButtonClick);
            mUndoButtonV.onClick.AddListener(HandleUndoButtonClick);
            mBet2xButtonH.onClick.AddListener(Handle2XButtonClick);
            mBet2xButtonV.onClick.AddListener(Handle2XButtonClick);
            mLeaveButton.onClick.AddListener(HandleLeaveButtonClick);

        }

        /// <summary>
        /// 移除按钮点击事件
        /// </summary>
        private void RemoveClickListener()
        {
            // Chip listeners are lambdas that cannot be removed by reference, so those buttons and
            // the paired action buttons are cleared with RemoveAllListeners, which also drops any
            // other listeners on them.
            mHistoryButton.onClick.RemoveListener(HanldeHistoryButtonClick);
            mStatisticButton.onClick.RemoveListener(HandleStatisticButtonClick);
            mPayoutButton.onClick.RemoveListener(HandlePayoutButtonClick);
            mLimitButton.onClick.RemoveListener(HandleLimitButtonClick);
            for (int i = 0; i < mBetChipsButtonsK.Length; i++)
            {
                mBetChipsButtonsK[i].onClick.RemoveAllListeners();
            }
            mConfirmButtonH.onClick.RemoveAllListeners();
            mConfirmButtonV.onClick.RemoveAllListeners();
            mClearButtonH.onClick.RemoveAllListeners();
            mClearButtonV.onClick.RemoveAllListeners();
            mBet2xButtonH.onClick.RemoveAllListeners();
            mBet2xButtonV.onClick.RemoveAllListeners();
            mSameButtonH.onClick.RemoveAllListeners();
            mSameButtonV.onClick.RemoveAllListeners();
            mUndoButtonH.onClick.RemoveAllListeners();
            mUndoButtonV.onClick.RemoveAllListeners();
            mLeaveButton.onClick.RemoveAllListeners();
        }
        #endregion
        #region 生命周期函数
        /// <summary>
        /// 移除按钮监听并释放引用
        /// </summary>
        private void OnDestroy()
        {
            // Listeners are removed while the button references are still set, before they are
            // nulled below.
            RemoveClickListener();

            mBetChipsButtonsK = null;

            mUndoButtonH = null;

            mUndoButtonV = null;

            mClearButtonH = null;

            mClearButtonV = null;

            mSameButtonH = null;

            mSameButtonV = null;

            mBet2xButtonH = null;

            mBet2xButtonV = null;

            mConfirmButtonH = null;

            mConfirmButtonV = null;

            mHistoryButton = null;

            mStatisticButton = null;

            mPayoutButton = null;

            mLimitButton = null;

            mInputChips = null;

            mOnClickSprite = null;

            mNoClickSprite = null;

            mMoveTfBgH = null;

            mMoveTfBgV = null;

            mMoveTfBtnBetH = null;

            mMoveTfBtnBetV = null;

            mMoveTfBtnChip = null;

            BtnTweenerLst = null;
        }

        private void Update()
        {

        }
        #endregion


    }
}
