using RouletteProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>The detail of a round of the payment page: its dice and each bet with what it won.</summary>
    public class UIGame13PayHistroyItem : MonoBehaviour
    {
        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Text mDiceText;
        [SerializeField]
        private Text[] mBetTexts;
        [SerializeField]
        private Button mCloseButton;

        /// <summary>Opens for the row (index) of that round (text) until the server's detail comes.</summary>
        public void OpenDetail(int index, string text)
        {
            gameObject.SetActive(true);
            mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_TEXT_PERIODE) + text;
            mDiceText.text = string.Empty;
            foreach (Text bet in mBetTexts)
            {
                bet.text = string.Empty;
            }
            mCloseButton.onClick.RemoveAllListeners();
            mCloseButton.onClick.AddListener(() => gameObject.SetActive(false));
        }

        /// <summary>The round's bets; ball holds its three dice as digits.</summary>
        public void ShowDetail(historyBet[] bets, int ball, string gameId)
        {
            int[] dice = UIGame13Config.DiceOf(ball);
            string format = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME13_DETAIL_DICE);
            mDiceText.text = string.Format(format, dice[0], dice[1], dice[2]);
            for (int i = 0; i < mBetTexts.Length; i++)
            {
                mBetTexts[i].text = i < bets.Length
                    ? string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME13_DETAIL_BET),
                        UIGame13Config.SpotName((enSicBoOddsType)bets[i].betType, bets[i].betStart),
                        NumberFormat.CoinFormat(bets[i].betCount), NumberFormat.CoinFormat(bets[i].winJetton))
                    : string.Empty;
            }
        }
    }
}
