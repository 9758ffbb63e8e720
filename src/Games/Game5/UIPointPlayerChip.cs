using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
    /// <summary>The chips in front of a domino seat of the 2D table: their amount, the move they came from, where
    /// they fly, and their place (higher on a table of seven).</summary>
    public class UIPointPlayerChip : MonoBehaviour
    {
        [SerializeField] private Text mChipText;
        [SerializeField] private Text mOpText;

        private Vector3 mHomePosition;
        private bool mHasHome;
        /// <summary>Where the seat's chips go.</summary>
        public enum Slot
        {
            Bet,
            Pot,
        }

        public void Init(bool show)
        {
            if (!mHasHome)
            {
                mHomePosition = transform.localPosition;
                mHasHome = true;
            }
            mChipText.text = string.Empty;
            mOpText.text = string.Empty;
            transform.localScale = show ? Vector3.one : new Vector3(1f, 0f, 1f);
        }

        /// <summary>Chips put in front of the seat, with the move they came from.</summary>
        public void FillChip(EnChipOpType op, long chip, bool now)
        {
            mChipText.text = NumberFormat.CoinFormat(chip);
            mOpText.text = op == EnChipOpType.NONE ? string.Empty : op.ToString();
            transform.localScale = Vector3.one;
        }

        /// <summary>The chips fly to the slot (the amount left behind shown, if any).</summary>
        public void PlayChipMoveTo(bool keep, long left, Slot slot, bool now)
        {
            mChipText.text = keep && left > 0 ? NumberFormat.CoinFormat(left) : string.Empty;
            transform.DOScaleY(0f, now ? 0f : 0.3f);
        }

        /// <summary>The chips' height on a table of the given seats.</summary>
        public void RefreshHigh(int roomCount)
        {
            Init(transform.localScale.y > 0f);
            transform.localPosition = mHomePosition + (roomCount == 7 ? new Vector3(0f, 20f, 0f) : Vector3.zero);
        }

        public void ResetPosition()
        {
            transform.localPosition = mHomePosition;
        }
    }
}
