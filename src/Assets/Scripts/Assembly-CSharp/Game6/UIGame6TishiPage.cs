/*
 * Runs a message box with a title, content and a button layout chosen by type. OpenMessageBox
 * stores the caller's callback, fills both texts and shows either the OK/Cancel pair or the single
 * OK button. The result handlers play the click sound and report OK or CANCEL through that
 * callback, while the close button closes the page through UIManager without calling it. Listeners
 * are added in OnEnable and removed in OnDisable, so they follow the object's active state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6TishiPage : UIGame6DialogBase
    {
        [SerializeField]
        private Button mCloseButton;

        [SerializeField]
        private Button mOkButton;

        [SerializeField]
        public Button mSingleOkButton;

        [SerializeField]
        private Button mCancelButton;

        [SerializeField]
        private Text mTitleText;

        [SerializeField]
        private Text mContentText;

        /// <summary>
        /// Set by OpenMessageBox. While it is null, a button press only plays the sound.
        /// </summary>
        public MessageBoxEvent mCallback;

        private new void Start()
        {
            base.Start();
        }

        private void OnEnable()
        {
            // This is paired with OnDisable, so enabling the box again does not stack duplicate
            // listeners.
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            mOkButton.onClick.AddListener(HandleOkEvent);
            mSingleOkButton.onClick.AddListener(HandleSingleOkEvent);
            mCancelButton.onClick.AddListener(HandleCancelEvent);
        }

        private void OnDisable()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
            mOkButton.onClick.RemoveListener(HandleOkEvent);
            mSingleOkButton.onClick.RemoveListener(HandleSingleOkEvent);
            mCancelButton.onClick.RemoveListener(HandleCancelEvent);
        }

        private void HandleCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_CLICK);
            // Closes without invoking mCallback, so the caller receives neither OK nor CANCEL.
            UIManager.CloseUI(UIGame6Config.S_GAME6_TISHIPAGE);
        }

        private void HandleOkEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_CLICK);
            // None of the result handlers closes the box. Each one only passes the button type to
            // the callback.
            if (mCallback != null)
            {
                mCallback.Invoke(MessageButtonType.OK);
            }
        }

        /// <summary>
        /// Reports the same OK as the two-button layout does, so the callback cannot tell which
        /// layout was shown.
        /// </summary>
        private void HandleSingleOkEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_CLICK);
            if (mCallback != null)
            {
                mCallback.Invoke(MessageButtonType.OK);
            }
        }

        private void HandleCancelEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_CLICK);
            if (mCallback != null)
            {
                mCallback.Invoke(MessageButtonType.CANCEL);
            }
        }

        public void OpenMessageBox(MessageBoxType type, string titleText, string strText, MessageBoxEvent callback)
        {
            mCallback = callback;
            mTitleText.text = titleText;
            mContentText.text = strText;
            // A type other than these three leaves every button as it was.
            if (type == MessageBoxType.enMessageBoxType_OK)
            {
                mOkButton.gameObject.SetActive(false);
                mCancelButton.gameObject.SetActive(false);
                mSingleOkButton.gameObject.SetActive(true);
            }
            else if (type == MessageBoxType.enMessageBoxType_OK_CACNEL)
            {
                mOkButton.gameObject.SetActive(true);
                mCancelButton.gameObject.SetActive(true);
                mSingleOkButton.gameObject.SetActive(false);
            }
            else if (type == MessageBoxType.enMessageBoxType_OK_NO_CLOSE)
            {
                // Like the OK type, but it also hides the close button, which leaves the single OK
                // as the only visible button. No branch here shows the close button again, so the
                // close button stays hidden on this instance until other code shows it.
                mOkButton.gameObject.SetActive(false);
                mCancelButton.gameObject.SetActive(false);
                mSingleOkButton.gameObject.SetActive(true);
                mCloseButton.gameObject.SetActive(false);
            }
        }

        private void OnDestroy()
        {
            base.OnDestroy();
            this.mCloseButton = null;
            this.mOkButton = null;
            this.mSingleOkButton = null;
            this.mCancelButton = null;
            this.mTitleText = null;
            this.mContentText = null;
            this.mCallback = null;
        }
    }
}
