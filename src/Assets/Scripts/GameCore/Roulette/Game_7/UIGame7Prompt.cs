using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>The table's prompt: a line of text or an art-font picture shown over the table for a while.</summary>
    public class UIGame7Prompt : MonoBehaviour
    {
        [SerializeField]
        private Text mPromptText;
        [SerializeField]
        private Image mPromptImage;

        float mHideAt;

        public void Show(string text, float showTime = 2)
        {
            mPromptText.gameObject.SetActive(true);
            mPromptText.text = text;
            mPromptImage.gameObject.SetActive(false);
            Open(showTime);
        }

        public void Show(Sprite sprite, float showTime = 2)
        {
            mPromptImage.gameObject.SetActive(true);
            mPromptImage.sprite = sprite;
            mPromptText.gameObject.SetActive(false);
            Open(showTime);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>The text shown now, empty when a picture or nothing is shown.</summary>
        public string CurText
        {
            get { return gameObject.activeSelf && mPromptText.gameObject.activeSelf ? mPromptText.text : string.Empty; }
        }

        void Open(float showTime)
        {
            mHideAt = Time.realtimeSinceStartup + (showTime > 0 ? showTime : 2);
            gameObject.SetActive(true);
        }

        void Update()
        {
            if (Time.realtimeSinceStartup >= mHideAt)
            {
                Hide();
            }
        }
    }
}
