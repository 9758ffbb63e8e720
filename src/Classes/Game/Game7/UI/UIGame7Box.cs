/*
 * Drives a modal box with a title, a body text and four buttons. OpenBox activates the box, sets
 * the texts and rebinds every button. Each button plays the click sound and deactivates the
 * GameObject, and only OK then runs the caller's callback. ShowBox and HideBox forward to OpenBox
 * and CloseBox. IsOpen and IsVisible report the GameObject's own active flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7Box : MonoBehaviour
    {
        [SerializeField]
        private Text mTitleText;

        [SerializeField]
        private Text mContenText;

        [SerializeField]
        private Button mButtonOk;

        [SerializeField]
        private Button mBuutonCancle;

        [SerializeField]
        private Button mBkgClick;

        [SerializeField]
        private Button mButtonClose;

        public void OpenBox(string titile, string conent, OnClick okEvent)
        {
            base.gameObject.SetActive(true);
            mTitleText.text = titile;
            mContenText.text = conent;
            // Listeners are removed before new ones are added. Without this, repeated OpenBox
            // calls would stack handlers, and an earlier okEvent would fire together with the new
            // one.
            mButtonOk.onClick.RemoveAllListeners();
            mBuutonCancle.onClick.RemoveAllListeners();
            mBkgClick.onClick.RemoveAllListeners();
            mButtonClose.onClick.RemoveAllListeners();
            mButtonOk.onClick.AddListener(delegate ()
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
                // The box is hidden before okEvent runs, so a callback that calls OpenBox again
                // leaves the box open instead of having it hidden right after. A null okEvent
                // makes OK act like cancel.
                gameObject.SetActive(false);
                if (okEvent != null)
                {
                    okEvent();
                }
            });
            mBuutonCancle.onClick.AddListener(delegate ()
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
                gameObject.SetActive(false);
            });
            mBkgClick.onClick.AddListener(delegate ()
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
                gameObject.SetActive(false);
            });
            mButtonClose.onClick.AddListener(delegate ()
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
                gameObject.SetActive(false);
            });
        }

        public bool IsOpen
        {
            get
            {
                // activeSelf ignores parents, so this can be true while an inactive parent keeps
                // the box off screen.
                return base.gameObject.activeSelf;
            }
        }

        public bool IsVisible()
        {
            return base.gameObject.activeSelf;
        }

        private void Start()
        {
        }

        /// <summary>
        /// The button handlers only hide the box. CloseBox also strips all listeners, so the
        /// buttons do nothing until the next OpenBox binds them again.
        /// </summary>
        public void CloseBox()
        {
            base.gameObject.SetActive(false);
            mButtonOk.onClick.RemoveAllListeners();
            mBuutonCancle.onClick.RemoveAllListeners();
            mBkgClick.onClick.RemoveAllListeners();
            mButtonClose.onClick.RemoveAllListeners();
        }

        public void HideBox()
        {
            CloseBox();
        }

        public void ShowBox(string title, string content, OnClick okEvent)
        {
            OpenBox(title, content, okEvent);
        }

        private void ClearReferences()
        {
            mTitleText = null;
            mContenText = null;
            mButtonOk = null;
            mBuutonCancle = null;
            mBkgClick = null;
            mButtonClose = null;
        }

        /// <summary>
        /// Releases the serialized references when the component is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            mTitleText = null;
            mContenText = null;
            mButtonOk = null;
            mBuutonCancle = null;
            mBkgClick = null;
            mButtonClose = null;
        }
        public delegate void OnClick();
    }
}
