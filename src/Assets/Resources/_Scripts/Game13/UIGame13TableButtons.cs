/*
 * Wires the sic bo table's buttons to the table root. Each tap plays the click sound and then, if
 * a root exists, calls the root's send method for undo, clear, same, double, confirm, a data page
 * or leave. Init fills the chip buttons with the room's chip values and selects the first one; the
 * root uses the selected value as the amount of each bet. Three methods set which bet buttons show
 * at the start, middle and end of betting. ShowDataClickImg marks the open data page.
 */
using Game7;
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>The sic bo table's buttons: the chips (the room's values; the one chosen is what a tap on a spot bets),
    /// undo, clear, the same as last round, double, confirm; the data pages (history, record, payment, rule) and leave.</summary>
    public class UIGame13TableButtons : MonoBehaviour
    {
        [SerializeField]
        private GameObject mBetButtonsRoot;
        [SerializeField]
        private Button[] mBetChipsButtons;
        [SerializeField]
        private Button mUndoButton;
        [SerializeField]
        private Button mClearButton;
        [SerializeField]
        private Button mSameButton;
        [SerializeField]
        private Button mBet2xButton;
        [SerializeField]
        private Button mConfirmButton;
        [SerializeField]
        private Button mHistoryButton;
        [SerializeField]
        private Button mRecordButton;
        [SerializeField]
        private Button mPaymentButton;
        [SerializeField]
        private Button mRuleButton;
        [SerializeField]
        private Button mLeaveButton;

        /// <summary>
        /// Empty until Init. SelectChip reads the chosen chip's value from it by index.
        /// </summary>
        int[] mChips = new int[0];

        /// <summary>
        /// The buttons do nothing until this runs. A second call replaces each listener instead of
        /// adding another.
        /// </summary>
        public void MyStart()
        {
            Listen(mUndoButton, () => UIGame13Root.GetInstance().SendUndoBet());
            Listen(mClearButton, () => UIGame13Root.GetInstance().SendClearBet());
            Listen(mSameButton, () => UIGame13Root.GetInstance().SendSameBet());
            Listen(mBet2xButton, () => UIGame13Root.GetInstance().Send2XBet());
            Listen(mConfirmButton, () => UIGame13Root.GetInstance().SendConfirmBet());
            Listen(mHistoryButton, () => UIGame13Root.GetInstance().SendDataRequest(enDataPanel.History));
            Listen(mRecordButton, () => UIGame13Root.GetInstance().SendDataRequest(enDataPanel.Record));
            Listen(mPaymentButton, () => UIGame13Root.GetInstance().SendDataRequest(enDataPanel.Payment));
            Listen(mRuleButton, () => UIGame13Root.GetInstance().SendDataRequest(enDataPanel.Rule));
            Listen(mLeaveButton, () => UIGame13Root.GetInstance().SendLeaveRequest());
        }

        /// <summary>
        /// Every action goes through this wrapper. The sound plays on every tap, but the action
        /// runs only while a table root exists, so a tap after the table is gone only makes the
        /// sound.
        /// </summary>
        static void Listen(Button button, UnityEngine.Events.UnityAction action)
        {
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
                if (UIGame13Root.GetInstance() != null)
                {
                    action();
                }
            });
        }

        /// <summary>The chip buttons get the room's chip values; the first is chosen.</summary>
        public void Init(int[] chips)
        {
            // A null list counts as no chips: every chip button is hidden and no chip is selected.
            mChips = chips ?? new int[0];
            for (int i = 0; i < mBetChipsButtons.Length; i++)
            {
                // index copies i, so each listener selects its own chip.
                int index = i;
                Button button = mBetChipsButtons[i];
                // With 3 chips and 5 buttons, buttons 0 to 2 are shown and labelled, and buttons 3
                // and 4 are hidden.
                button.gameObject.SetActive(i < mChips.Length);
                if (i >= mChips.Length)
                {
                    continue;
                }
                button.transform.Find("Label").GetComponent<Text>().text = UIGame7Config.GetKg(mChips[i]);
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(() => SelectChip(index));
            }
            if (mChips.Length > 0)
            {
                SelectChip(0);
            }
        }

        /// <summary>
        /// Shows the Selected child only on the chosen button, so one chip at a time looks
        /// selected, then passes that chip's value to the root.
        /// </summary>
        void SelectChip(int index)
        {
            for (int i = 0; i < mBetChipsButtons.Length; i++)
            {
                mBetChipsButtons[i].transform.Find("Selected").gameObject.SetActive(i == index);
            }
            if (UIGame13Root.GetInstance() != null)
            {
                UIGame13Root.GetInstance().SetOneChips(mChips[index]);
            }
        }

        /// <summary>No bet yet: only the same-as-last-round button.</summary>
        public void SetStartBetButtonShow()
        {
            ShowBetButtons(false, true);
        }

        /// <summary>Unconfirmed bets: undo, clear, double and confirm.</summary>
        public void SetMidBetButtonShow()
        {
            ShowBetButtons(true, false);
        }

        /// <summary>Bets confirmed, or betting closed: none.</summary>
        public void SetEndBetButtonShow()
        {
            ShowBetButtons(false, false);
        }

        /// <summary>
        /// In the callers here the two flags are never both true: at the start only same shows, in
        /// the middle only the four unconfirmed-bet buttons show, and at the end none show.
        /// </summary>
        void ShowBetButtons(bool unConfirmed, bool same)
        {
            mUndoButton.gameObject.SetActive(unConfirmed);
            mClearButton.gameObject.SetActive(unConfirmed);
            mBet2xButton.gameObject.SetActive(unConfirmed);
            mConfirmButton.gameObject.SetActive(unConfirmed);
            mSameButton.gameObject.SetActive(same);
        }

        /// <summary>
        /// animate is not used: the bet buttons' root is shown or hidden at once.
        /// </summary>
        public void ShowButtons(bool animate = true)
        {
            mBetButtonsRoot.SetActive(true);
        }

        public void HideButtons(bool animate = true)
        {
            mBetButtonsRoot.SetActive(false);
        }

        /// <summary>Marks the data page shown (CloseAll: none).</summary>
        public void ShowDataClickImg(enDataPanel panel)
        {
            // The rule button has no Selected mark here, so Rule and CloseAll both leave all three
            // marks off.
            mHistoryButton.transform.Find("Selected").gameObject.SetActive(panel == enDataPanel.History);
            mRecordButton.transform.Find("Selected").gameObject.SetActive(panel == enDataPanel.Record);
            mPaymentButton.transform.Find("Selected").gameObject.SetActive(panel == enDataPanel.Payment);
        }
    }
}
