/*
 * Runs a three-page rules panel. Start wires the page arrows and the close button to handlers,
 * each arrow handler calls SetPgAct with flags naming the page object to show, and OnDestroy
 * removes the same listeners. Turning a page and closing both play the click sound first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6RulesPage : MonoBehaviour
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
        private Button mCloseButton;

        [SerializeField]
        private GameObject mPg1;

        [SerializeField]
        private GameObject mPg2;

        [SerializeField]
        private GameObject mPg3;

        private void Start()
        {
            // Page 1 has only a right arrow and page 3 only a left arrow, so these four listeners
            // cover every move between the three pages.
            mPage1RightBtn.onClick.AddListener(P1ToP2);
            mPage2LeftBtn.onClick.AddListener(P2ToP1);
            mPage2RightBtn.onClick.AddListener(P2ToP3);
            mPage3LeftBtn.onClick.AddListener(P3ToP2);
            mCloseButton.onClick.AddListener(Close);
        }

        private void P1ToP2()
        {
            SetPgAct(false, true, false, false);
        }

        /// <summary>
        /// Going back from page 3 passes the same flags as going forward from page 1, so page 2
        /// always looks the same however it is reached.
        /// </summary>
        private void P3ToP2()
        {
            SetPgAct(false, true, false, false);
        }

        private void P2ToP1()
        {
            SetPgAct(true, false, false, false);
        }
        private void P2ToP3()
        {
            SetPgAct(false, false, true, false);
        }

        private void P3ToP4()
        {
            SetPgAct(false, false, false, true);
        }

        private void P4ToP3()
        {
            SetPgAct(false, false, true, false);
        }

        /// <summary>
        /// The first three flags set mPg1, mPg2 and mPg3 in order. For example, (false, true,
        /// false, false) hides pages 1 and 3 and shows page 2.
        /// </summary>
        private void SetPgAct(bool a, bool b, bool c, bool d)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_CLICK);
            mPg1.SetActive(a);
            mPg2.SetActive(b);
            mPg3.SetActive(c);
        }

        private void Close()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_CLICK);
            // Closing is asked of UIManager by the rules-page key rather than by deactivating this
            // object here.
            UIManager.CloseUI(UIGame6Config.S_GAME6_RULERPAGE);
        }

        private void OnDestroy()
        {
            // The same method groups as in Start are passed, so each RemoveListener matches the
            // delegate that was added.
            mPage1RightBtn.onClick.RemoveListener(P1ToP2);
            mPage2LeftBtn.onClick.RemoveListener(P2ToP1);
            mPage2RightBtn.onClick.RemoveListener(P2ToP3);
            mPage3LeftBtn.onClick.RemoveListener(P3ToP2);
            mCloseButton.onClick.RemoveListener(Close);
        }
    }
}
