using Game7;
using RouletteProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game12
{
    /// <summary>The detail of a round of the history: opened on a history row with its round and kind, filled when the
    /// server sends the ball and the bets of that round with what each won.</summary>
    public class UIGame12DataHistroyItem : MonoBehaviour
    {
        [SerializeField] private Text mTitleText;
        [SerializeField] private Text mBallText;
        [SerializeField] private GameObject mContent;
        [SerializeField] private GameObject mItemPrefab;
        [SerializeField] private Button mCloseButton;

        public void Init()
        {
            mCloseButton.onClick.RemoveAllListeners();
            mCloseButton.onClick.AddListener(Close);
            mItemPrefab.SetActive(false);
            gameObject.SetActive(false);
        }

        /// <summary>Opens the detail of the round shown on the row (its number and kind); the bets come later.</summary>
        public void OpenDetail(int periode, string title)
        {
            mTitleText.text = periode + " " + title;
            mBallText.text = string.Empty;
            ClearItems();
            gameObject.SetActive(true);
        }

        public void ShowDetail(historyBet[] bets, int ball, string gameId)
        {
            mBallText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_HISTORY_DETAIL_BALL), ball);
            ClearItems();
            foreach (historyBet bet in bets)
            {
                GameObject item = Instantiate(mItemPrefab, mContent.transform);
                item.SetActive(true);
                item.GetComponentInChildren<Text>().text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_HISTORY_DETAIL_BET),
                    ((enOddsType)bet.betType).ToString().Replace("enOdds_", string.Empty), bet.betStart,
                    NumberFormat.CoinFormat(bet.betCount), NumberFormat.CoinFormat(bet.winJetton));
            }
        }

        public void Close()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            gameObject.SetActive(false);
        }

        void ClearItems()
        {
            for (int i = 0; i < mContent.transform.childCount; i++)
            {
                Destroy(mContent.transform.GetChild(i).gameObject);
            }
        }
    }
}
