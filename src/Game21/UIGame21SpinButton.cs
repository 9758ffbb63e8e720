/*
 * Tells a tap from a hold by timing each press and keeps the button's label in step with it.
 * OnPointerDown records the press time, Update turns a press held for a second into automatic mode
 * once per press, and OnPointerUp sends a single spin only if neither that hold nor automatic mode
 * applies. Each change to mClickStatus is followed by UpdateStatus, which picks the label from
 * both states.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game21
{
    /// <summary>The spin button: a short press spins once (onSortClick); held for kLongPressSeconds it turns to
    /// automatic spins (onLongClick with LongStatus), and the next press stops them (onLongClick with Normal). Its
    /// text shows what it does now: spin, automatic, or a spin under way.</summary>
    class UIGame21SpinButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public enum SpinClickStatus
        {
            Normal,
            LongStatus,
        }

        public enum SpinBtnStatus
        {
            Defalut,
            CanNotClick,
            StopScroll,
            StopSettlement,
        }

        const float kLongPressSeconds = 1f;

        [SerializeField]
        private Text mStateText;

        internal event Action onSortClick;
        internal event Action<SpinClickStatus> onLongClick;

        SpinClickStatus mClickStatus = SpinClickStatus.Normal;
        SpinBtnStatus mStatus = SpinBtnStatus.Defalut;
        bool mPressed;
        /// <summary>
        /// Set once this press has turned on automatic mode, so Update fires it only once and the
        /// release sends no spin.
        /// </summary>
        bool mLongFired;
        float mPressTime;

        internal SpinClickStatus GetClickStatus
        {
            get { return mClickStatus; }
        }

        internal SpinBtnStatus GetStatus
        {
            get { return mStatus; }
        }

        internal void Init()
        {
            mClickStatus = SpinClickStatus.Normal;
            mPressed = false;
            UpdateStatus(SpinBtnStatus.Defalut);
        }

        internal void UpdateStatus(SpinBtnStatus status)
        {
            mStatus = status;
            // Automatic mode outranks any button status; otherwise only Defalut reads as spin, and
            // CanNotClick, StopScroll and StopSettlement all read as a spin under way.
            LocKey key = mClickStatus == SpinClickStatus.LongStatus ? LocKey.KEY_BIRDSPARTY_AUTO
                : status == SpinBtnStatus.Defalut ? LocKey.KEY_BIRDSPARTY_SPIN : LocKey.KEY_BIRDSPARTY_SPINNING;
            mStateText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(key);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            mPressed = true;
            mLongFired = false;
            mPressTime = Time.time;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // A release with no recorded press, such as after Init cleared mPressed mid-press, is
            // ignored.
            if (!mPressed)
                return;
            mPressed = false;
            if (mLongFired)
                return;
            // A tap while automatic spins run only stops them and sends no spin.
            if (mClickStatus == SpinClickStatus.LongStatus)
            {
                mClickStatus = SpinClickStatus.Normal;
                // mStatus goes back in unchanged, so only the label follows the new click status.
                UpdateStatus(mStatus);
                if (onLongClick != null)
                    onLongClick(mClickStatus);
                return;
            }
            if (onSortClick != null)
                onSortClick();
        }

        void Update()
        {
            // For a press at time 10.0, nothing happens until Time.time reaches 11.0; then the
            // hold fires once.
            if (!mPressed || mLongFired || Time.time - mPressTime < kLongPressSeconds)
                return;
            mLongFired = true;
            mClickStatus = SpinClickStatus.LongStatus;
            UpdateStatus(mStatus);
            if (onLongClick != null)
                onLongClick(mClickStatus);
        }
    }
}
