/*
 * Fills the payment page's rows from the player's history, in reverse order, so row 0 shows the
 * array's last entry. Tapping a row plays the click sound and asks the table root for that round's
 * detail, passing the row, the round's number and the entry's id.
 */
using RouletteProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>The payment page: the player's last rounds at sic bo (round, bet or win, amount, balance), newest
    /// first; a row opens that round's bets.</summary>
    public class UIGame13Payment : UIGame13DataPage
    {
        [SerializeField]
        private Button[] mRows;

        public void SetData(oneHistory[] his)
        {
            for (int i = 0; i < mRows.Length; i++)
            {
                Transform row = mRows[i].transform;
                // Old listeners are removed first, so calling SetData again replaces a row's
                // action instead of adding another one.
                mRows[i].onClick.RemoveAllListeners();
                bool shown = i < his.Length;
                row.gameObject.SetActive(shown);
                if (!shown)
                {
                    continue;
                }
                // Reversed: with 3 entries, row 0 shows his[2] and row 2 shows his[0]. Rows past
                // the entries were hidden above.
                oneHistory h = his[his.Length - 1 - i];
                // index copies i, so each row's listener sends its own row number, not the loop's
                // last value.
                int index = i;
                string periode = h.periode.ToString();
                row.Find("text_periode").GetComponent<Text>().text = periode;
                row.Find("text_type").GetComponent<Text>().text = h.type;
                row.Find("text_amount").GetComponent<Text>().text = NumberFormat.CoinFormat(h.amount);
                row.Find("text_balance").GetComponent<Text>().text = NumberFormat.CoinFormat(h.finalJetton);
                mRows[i].onClick.AddListener(() =>
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
                    UIGame13Root.GetInstance().SendHistoryDetail(index, periode, h.historyUniqueId);
                });
            }
        }
    }
}
