/*
 * Turns pointer clicks on this object into a selection event: two clicks no more than 0.2 seconds
 * apart, while enabled, invoke OnPointSelected. Clicks arrive through the Unity EventSystem's
 * OnPointerClick or through HandleClick, and both share the same pending-click time. Activate or
 * EnableClick must run before clicks count.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace IxlaRio
{
    /// <summary>
    /// Click an Poin3DCard để chọn điểm
    /// Double-click (trong 0.2s) để nhận điểm
    /// </summary>
    internal sealed class Point3DCardClick : MonoBehaviour, IPointerClickHandler
    {
        internal Action OnPointSelected;

        /// <summary>
        /// Clicks are ignored until this is set; enabling and disabling both clear any pending
        /// first click.
        /// </summary>
        private bool _isEnabled = false;
        private const float DOUBLE_CLICK_TIME = 0.2f;
        /// <summary>
        /// -1 means no first click is waiting; otherwise it holds the Time.time of that first
        /// click.
        /// </summary>
        private float _lastClickTime = -1f;

        #region Unity Callbacks

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!_isEnabled)
                return;

            //  Double-click logic
            if (_lastClickTime == -1)
            {
                _lastClickTime = Time.time;
            }
            else
            {
                float timeSinceLastClick = Time.time - _lastClickTime;
                // Example: a first click at 5.00 and a second at 5.15 give 0.15, so the selection
                // fires. A second click at 5.30 gives 0.30, so it becomes the new first click.
                if (timeSinceLastClick <= DOUBLE_CLICK_TIME)
                {
                    // ✅ Double-click xảy ra
                    OnDoubleClick();
                    // Clearing the time makes a quick third click start a new pair instead of
                    // firing again.
                    _lastClickTime = -1f;
                }
                else
                {
                    _lastClickTime = Time.time;
                }
            }
        }
        /// <summary>
        /// Both paths write the same time, so a click through one can pair with a click through the
        /// other.
        /// </summary>
        public void HandleClick(PointerEventData eventData)
        {
            if (_isEnabled)
            {
                if (_lastClickTime == -1)
                {
                    _lastClickTime = Time.time;
                }
                else
                {
                    float timeSinceLastClick = Time.time - _lastClickTime;
                    if (timeSinceLastClick <= DOUBLE_CLICK_TIME)
                    {
                        OnDoubleClick();
                        _lastClickTime = -1f;
                    }
                    else
                    {
                        _lastClickTime = Time.time;
                    }
                }
            }
        }
        internal void Activate()
        {
            _isEnabled = true;
            _lastClickTime = -1;
        }
        internal void Deactivate()
        {
            _isEnabled = false;
            _lastClickTime = -1;
        }
        #endregion

        #region Public Methods

        internal void EnableClick()
        {
            _isEnabled = true;
            _lastClickTime = -1;
        }

        internal void DisableClick()
        {
            _isEnabled = false;
            _lastClickTime = -1;
        }

        #endregion

        #region Private Methods

        private void OnDoubleClick()
        {
            // With no subscribers, the double-click is still consumed and nothing else happens.
            if (OnPointSelected != null)
            {
                OnPointSelected.Invoke();
            }
        }

        #endregion
    }
}
