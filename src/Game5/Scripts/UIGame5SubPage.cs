/*
 * A four-page rules panel where each arrow button shows exactly one of the page objects mPg1 to
 * mPg4 and plays a click sound. The same page choice is also applied to the linked panel in
 * mAnotherRulePageForVertical when one is assigned, so the two panels stay on the same page.
 * Button listeners are added in Start and removed in OnDestroy. The close button asks UIManager to
 * close the rules page it returns.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    /// <summary>
    /// 规则界面
    /// </summary>
    public class UIGame5RulesPage : MonoBehaviour
    {
        [SerializeField]
        private Button mPage1RightBtn;
        [SerializeField]
        private Button mPage2LeftBtn;
        [SerializeField]
        private Button mPage2RightBtn;
        [SerializeField]
        private Button mPage3LeftBtn;

        [SerializeField]
        private Button mPage3RightBtn;
        [SerializeField]
        private Button mPage4LeftBtn;
        [SerializeField]
        private Button mCloseButton;

        [SerializeField]
        private GameObject mPg1;
        [SerializeField]
        private GameObject mPg2;
        [SerializeField]
        private GameObject mPg3;
        [SerializeField]
        private GameObject mPg4;
        /// <summary>
        /// Optional second panel that is kept on the same page as this one. When it is null, only
        /// this panel changes.
        /// </summary>
        [SerializeField]
        private UIGame5RulesPage mAnotherRulePageForVertical;

        /// <summary>
        /// Each AddListener in Start has a matching RemoveListener here, so a button added to one
        /// list must also be added to the other.
        /// </summary>
        void OnDestroy()
        {
            mPage1RightBtn.onClick.RemoveListener(Page1RightBtnOnClick);
            mPage2LeftBtn.onClick.RemoveListener(Page2LeftBtnOnClick);
            mPage2RightBtn.onClick.RemoveListener(Page2RightBtnOnClick);
            mPage3LeftBtn.onClick.RemoveListener(Page3LeftBtnOnClick);

            mPage3RightBtn.onClick.RemoveListener(Page3RighteBtnOnClick);
            mPage4LeftBtn.onClick.RemoveListener(Page4LeftBtnOnClick);
            mCloseButton.onClick.RemoveListener(CloseButtonOnClick);
        }

        void Start()
        {
            mPage1RightBtn.onClick.AddListener(Page1RightBtnOnClick);
            mPage2LeftBtn.onClick.AddListener(Page2LeftBtnOnClick);
            mPage2RightBtn.onClick.AddListener(Page2RightBtnOnClick);
            mPage3LeftBtn.onClick.AddListener(Page3LeftBtnOnClick);

            mPage3RightBtn.onClick.AddListener(Page3RighteBtnOnClick);
            mPage4LeftBtn.onClick.AddListener(Page4LeftBtnOnClick);
            mCloseButton.onClick.AddListener(CloseButtonOnClick);
        }

        /// <summary>
        /// Moves from page 1 to page 2. The linked panel's ActiveBasedOnPageNumber is called
        /// directly rather than its click handler, so the sound plays once and the linked panel
        /// does not call back into this one.
        /// </summary>
        void Page1RightBtnOnClick()
        {
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            ActiveBasedOnPageNumber(false, true, false, false);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.ActiveBasedOnPageNumber(false, true, false, false);
            }
        }

        /// <summary>
        /// Moves back from page 2 to page 1 on both panels.
        /// </summary>
        void Page2LeftBtnOnClick()
        {
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            ActiveBasedOnPageNumber(true, false, false, false);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.ActiveBasedOnPageNumber(true, false, false, false);
            }
        }

        /// <summary>
        /// Moves from page 2 to page 3 on both panels.
        /// </summary>
        void Page2RightBtnOnClick()
        {
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            ActiveBasedOnPageNumber(false, false, true, false);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.ActiveBasedOnPageNumber(false, false, true, false);
            }
        }

        /// <summary>
        /// Moves back from page 3 to page 2 on both panels.
        /// </summary>
        void Page3LeftBtnOnClick()
        {
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            ActiveBasedOnPageNumber(false, true, false, false);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.ActiveBasedOnPageNumber(false, true, false, false);
            }
        }
        /// <summary>
        /// Moves from page 3 to page 4 on both panels.
        /// </summary>
        void Page3RighteBtnOnClick()
        {

            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            ActiveBasedOnPageNumber(false, false, false, true);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.ActiveBasedOnPageNumber(false, false, false, true);
            }
        }
        /// <summary>
        /// Closing goes through UIManager with the object GetUIGame5RulesPage returns. The linked
        /// panel is not changed here.
        /// </summary>
        void CloseButtonOnClick()
        {


            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            UIManager.CloseUI(UIManager.GetUIGame5RulesPage());

        }

        /// <summary>
        /// The flags map in order to pages 1 to 4, and each sets that page object's active state.
        /// Callers pass exactly one true, so (false, true, false, false) shows only page 2. Several
        /// true values would show several pages at once, and all false hides every page.
        /// </summary>
        internal void ActiveBasedOnPageNumber(bool a, bool b, bool c, bool d)
        {
            mPg1.SetActive(a);
            mPg2.SetActive(b);
            mPg3.SetActive(c);
            mPg4.SetActive(d);
        }
        /// <summary>
        /// Moves back from page 4 to page 3 on both panels.
        /// </summary>
        void Page4LeftBtnOnClick()
        {
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            ActiveBasedOnPageNumber(false, false, true, false);
            if (mAnotherRulePageForVertical != null)
            {
                mAnotherRulePageForVertical.ActiveBasedOnPageNumber(false, false, true, false);
            }
        }

    }
}
