/*
 * Shows a seat's chat bubble for SHOW_TIME seconds: PlayChatMsg activates it, switches between
 * text and emoji, and sets the hide time, which Update checks each frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
    /// <summary>A seat's chat bubble: a phrase, or an emoji (its sprite by name), shown for a few seconds.</summary>
    public class UIPointTalk : MonoBehaviour
    {
        [SerializeField] private Text mMsgText;
        [SerializeField] private Image mEmojiImage;

        private const float SHOW_TIME = 3f;
        private float mHideTime;

        public void PlayChatMsg(bool isImg, string msgkey, Sprite[] sprites)
        {
            gameObject.SetActive(true);
            mMsgText.gameObject.SetActive(!isImg);
            mEmojiImage.gameObject.SetActive(isImg);
            if (isImg)
            {
                // Null sprites are skipped, and the last sprite whose name equals msgkey wins;
                // with no match the image keeps its previous sprite.
                foreach (Sprite sprite in sprites)
                {
                    if (sprite != null && sprite.name == msgkey)
                    {
                        mEmojiImage.sprite = sprite;
                    }
                }
            }
            else
            {
                mMsgText.text = msgkey;
            }
            // A new message restarts the count: a message at time 10 and another at 12 keep the
            // bubble until 15.
            mHideTime = Time.time + SHOW_TIME;
        }

        private void Update()
        {
            if (Time.time > mHideTime)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
