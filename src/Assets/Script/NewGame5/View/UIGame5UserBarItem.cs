/*
 * Holds one button of the action bar and its selected state. Select paints the mark, the button
 * and its label in one highlight color. Deselect paints them white and also hides the image on the
 * animator's first child. UIGame5UserBar calls these methods, and it reads IsSelect to decide
 * whether a click lights a button or clears it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5UserBarItem : MonoBehaviour
    {
        [SerializeField]
        private Image mButtonImage;

        [SerializeField]
        private Text mButtonText;

        [SerializeField]
        private Image mMarkImage;

        [SerializeField]
        private Animator mAnimator;

        private void OnDisable()
        {
        }

        private void Start()
        {
        }

        private void OnDestroy()
        {
            this.mButtonImage = null;
            this.mButtonText = null;
            this.mMarkImage = null;
            this.mAnimator = null;
        }

        public bool IsSelect()
        {
            return this.mIsSelected;
        }

        public void OnClickAnim()
        {
            if (this.mAnimator != null)
            {
                // Restarts the "ui_quan" state on layer 0 from its beginning, so quick repeated
                // clicks replay it from the start.
                this.mAnimator.Play("ui_quan", 0, 0f);
            }
        }

        private void OnEnable()
        {
        }

        public void Select()
        {
            this.mIsSelected = true;
            if (this.mMarkImage != null)
            {
                // Each part is null-checked separately, so a button missing its mark or its text
                // still updates the parts it has.
                this.mMarkImage.color = new Color(0.99215686f, 0.87058824f, 0.05882353f, 1f);
            }
            if (this.mButtonImage != null)
            {
                this.mButtonImage.color = new Color(0.99215686f, 0.87058824f, 0.05882353f, 1f);
            }
            if (this.mButtonText != null)
            {
                this.mButtonText.color = new Color(0.99215686f, 0.87058824f, 0.05882353f, 1f);
            }
        }

        public void Deselect()
        {
            this.mIsSelected = false;
            if (this.mMarkImage != null)
            {
                this.mMarkImage.color = new Color(1f, 1f, 1f, 1f);
            }
            if (this.mButtonImage != null)
            {
                this.mButtonImage.color = new Color(1f, 1f, 1f, 1f);
            }
            if (this.mButtonText != null)
            {
                this.mButtonText.color = new Color(1f, 1f, 1f, 1f);
            }
            if (this.mAnimator != null)
            {
                // Sets alpha to 0 on the first child's Image, which needs the animator's object to
                // have at least one child holding an Image.
                this.mAnimator.gameObject.transform.GetChild(0).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            }
        }

        /// <summary>
        /// Set only by Select and Deselect and read by IsSelect. It starts false.
        /// </summary>
        private bool mIsSelected;
    }
}
