/*
 * Shows a short tip. OpenTipsPage sets the text, widens the background to the text's preferred
 * width plus a margin, and tweens its Y scale to 1 over a quarter second. Update then closes the
 * page through UIManager once more than mCloseCD seconds have passed since Start.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6TipsPage : UIGame6DialogBase
    {
        [SerializeField]
        private Text mContentText;

        [SerializeField]
        private Image mContentImage;

        private float mCloseCD = 2f;

        private float mStartPlayTime;

        private int mInitialLength = 140;

        private new void Start()
        {
            base.Start();
            mStartPlayTime = Time.time;
        }

        public void OpenTipsPage(string text)
        {
            mContentText.text = text;
            // Only the width follows the text. A preferred width of 300 gives 300 + 140 = 440, and
            // the height is kept.
            mContentImage.rectTransform.sizeDelta = new Vector2(mContentText.preferredWidth + mInitialLength, mContentImage.rectTransform.sizeDelta.y);
            mContentImage.rectTransform.DOScaleY(1f, 0.25f).SetEase(Ease.OutQuad);
        }

        private void Update()
        {
            // The timer counts from Start, not from OpenTipsPage. With mCloseCD at 2, a page
            // started at time 10 closes on the first frame after time 12.
            if (Time.time - mStartPlayTime > mCloseCD)
            {
                UIManager.CloseUI(UIGame6Config.S_GAME6_TIPSPAGE);
            }
        }

        private void OnDestroy()
        {
            base.OnDestroy();
            mContentText = null;
            mContentImage = null;
        }
    }

}
