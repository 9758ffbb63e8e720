/*
 * Handles the custom chip box. Init wires the two buttons, and OpenPage clears the box each time
 * it opens. OK checks the typed amount against the table's bounds, and Close hides the box and
 * hands mChips to onInputClose. A valid OK calls onInputOk and then Close, so both callbacks get
 * the amount. A plain close hands back 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>The custom chip: the player types the coins of one chip; OK takes it (between the table's least bet and
    /// the player's coins), closing hands it back either way.</summary>
    public class UIGame7TableInputChips : MonoBehaviour
    {
        public delegate void OnChipsDelegate(long chips);

        public OnChipsDelegate onInputOk;
        public OnChipsDelegate onInputClose;

        [SerializeField]
        private InputField mChipsInput;
        [SerializeField]
        private Button mOkButton;
        [SerializeField]
        private Button mCloseButton;
        [SerializeField]
        private Text mTipsText;

        long mChips;

        public void Init()
        {
            // Listeners are removed first, so calling Init again does not add each handler twice.
            mOkButton.onClick.RemoveAllListeners();
            mCloseButton.onClick.RemoveAllListeners();
            mOkButton.onClick.AddListener(HandleOk);
            mCloseButton.onClick.AddListener(HandleClose);
        }

        public void OpenPage()
        {
            // Resetting mChips makes a close without a valid OK report 0, not an amount from an
            // earlier opening.
            mChips = 0;
            mChipsInput.text = string.Empty;
            mTipsText.text = string.Empty;
        }

        void HandleOk()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            long chips;
            // The bounds are the room's least bet and the player's coins, or 1 to long.MaxValue
            // when no table root exists.
            long min = UIGame7Root.Instance != null ? UIGame7Root.Instance.CurMinBlind : 1;
            long max = UIGame7Root.Instance != null ? UIGame7Root.Instance.CurTotalJotten : long.MaxValue;
            // Text that is not a whole number, or does not fit in a long, fails TryParse. With min
            // 10 and max 5000, "20" passes, while "5" or "abc" shows the tip and leaves the box
            // open.
            if (!long.TryParse(mChipsInput.text, out chips) || chips < min || chips > max)
            {
                mTipsText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_INPUT_CHIPS_ERROR),
                    UIGame7Config.GetKg(min), UIGame7Config.GetKg(max));
                return;
            }
            mChips = chips;
            if (onInputOk != null)
            {
                onInputOk(chips);
            }
            // Close runs after onInputOk, so onInputClose also receives the accepted chips.
            Close();
        }

        void HandleClose()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            Close();
        }

        void Close()
        {
            gameObject.SetActive(false);
            // The box is hidden before the callback runs, so the handler sees it already closed.
            if (onInputClose != null)
            {
                onInputClose(mChips);
            }
        }
    }
}
