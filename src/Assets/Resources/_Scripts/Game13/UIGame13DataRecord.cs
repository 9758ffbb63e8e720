using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>The record page: how often the room's last rounds were small or big, odd or even, and their totals.</summary>
    public class UIGame13DataRecord : UIGame13DataPage
    {
        [SerializeField]
        private Text mCountText;
        [SerializeField]
        private Text mTotalsText;

        public void Init()
        {
            mCountText.text = string.Empty;
            mTotalsText.text = string.Empty;
        }

        public void SetData(RecordData data)
        {
            int[] even = data.evenLists ?? new int[2];
            int[] big = data.bigLists ?? new int[2];
            mCountText.text = Text(LocKey.KEY_GAME13_RECORD_COUNT, big[0], big[1], even[1], even[0]);
            mTotalsText.text = data.balls == null ? string.Empty : string.Join(" ", data.balls);
        }
    }
}
