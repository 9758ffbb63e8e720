/*
 * Fills the statistic page from either a StatisticData or the server's historyBallLists, which is
 * first copied into a StatisticData. The even/odd and small/big counts go into localized format
 * strings, and then the ball row is rebuilt: the old items are destroyed and one active copy of
 * the template is made per ball, in list order, colored by the roulette root when one is open.
 * Init hides the template and blanks the page.
 */
namespace Game7
{
    using RouletteProto;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>The statistic page: the balls drawn lately (newest first) and how many were even/odd and small/big.</summary>
    public class UIGame7DataStatistic : UIGame7DataBase
    {
        [SerializeField] private Text mEvenOddText;
        [SerializeField] private Text mSmallBigText;
        [SerializeField] private GameObject mBallContent;
        [SerializeField] private GameObject mBallItemPrefab;

        public void Init()
        {
            mBallItemPrefab.SetActive(false);
            ClearBalls();
            mEvenOddText.text = string.Empty;
            mSmallBigText.text = string.Empty;
        }

        /// <summary>Takes a StatisticData, or the room's ball lists as the server sends them.</summary>
        public void SetData(object data)
        {
            StatisticData statistic = data as StatisticData;
            historyBallLists balls = data as historyBallLists;
            if (statistic == null && balls != null)
            {
                statistic = new StatisticData { evenLst = balls.evenLists, bigLst = balls.bigLists, historys = balls.balls };
            }
            if (statistic == null)
            {
                return;
            }
            // A missing or short count list reads as zeros; for example, evenLst {7} shows 7 and
            // 0.
            int[] even = statistic.evenLst ?? new int[2];
            int[] big = statistic.bigLst ?? new int[2];
            mEvenOddText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_STATISTIC_EVENODD),
                even.Length > 0 ? even[0] : 0, even.Length > 1 ? even[1] : 0);
            mSmallBigText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_STATISTIC_SMALLBIG),
                big.Length > 0 ? big[0] : 0, big.Length > 1 ? big[1] : 0);
            // The old balls are cleared before the null check, so a null ball list leaves the row
            // empty.
            ClearBalls();
            if (statistic.historys == null)
            {
                return;
            }
            foreach (int ball in statistic.historys)
            {
                GameObject item = Instantiate(mBallItemPrefab, mBallContent.transform);
                item.SetActive(true);
                item.GetComponentInChildren<Text>().text = ball + string.Empty;
                // Without an open roulette root, each ball keeps the template's color.
                if (UIGame7Root.Instance != null)
                {
                    item.GetComponentInChildren<Image>().color = UIGame7Root.Instance.GetNumberColor(ball);
                }
            }
        }

        /// <summary>
        /// Destroy only takes effect at the end of the frame, so childCount does not shrink during
        /// the loop and every child is reached.
        /// </summary>
        void ClearBalls()
        {
            for (int i = 0; i < mBallContent.transform.childCount; i++)
            {
                Destroy(mBallContent.transform.GetChild(i).gameObject);
            }
        }
    }
}
