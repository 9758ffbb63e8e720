/*
 * Fills the rule page each time it opens, from the table root: one line per kind of spot, with the
 * spot's name, its odds and its minimum and maximum bet.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>The rule page: what each kind of spot pays and the room's limits on it.</summary>
    public class UIGame13DataRule : UIGame13DataPage
    {
        [SerializeField]
        private Text[] mRuleTexts;

        protected override void OnOpen()
        {
            UIGame13Root root = UIGame13Root.GetInstance();
            // Without the root, its odds list or its minimum list, the texts keep what they showed
            // before.
            if (root == null || root.GetLocalOddsList() == null || root.GetBlindMinList() == null)
            {
                return;
            }
            for (int i = 0; i < mRuleTexts.Length; i++)
            {
                enSicBoOddsType type = (enSicBoOddsType)i;
                // The totals start at enOdds_Sum4 (index 7), so the total is i - 3: index 7 gives
                // 4 and index 20 gives 17. Every other kind gets 0, which names the kind as a
                // whole.
                int start = type >= enSicBoOddsType.enOdds_Sum4 ? i - 3 : 0;
                mRuleTexts[i].text = i < root.GetLocalOddsList().Length
                    ? Text(LocKey.KEY_GAME13_RULE_LINE, UIGame13Config.SpotName(type, start), root.GetLocalOddsList()[i],
                        Game7.UIGame7Config.GetKg(root.GetBlindMinList()[i]), Game7.UIGame7Config.GetKg(root.GetBlindMaxList()[i]))
                    : string.Empty;
            }
        }
    }
}
