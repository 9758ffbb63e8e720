using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The receipt of the bets the server took: the draw (its period and date), a line for each bet (its game,
/// number, stake, discount and what it costs) and the totals; OK closes it.</summary>
public class UILotteryDetailsPage : MonoBehaviour
{
    [SerializeField] private Text mPeriodText;
    [SerializeField] private Text mDateText;
    /// <summary>A bet's line: TextGame, TextNum, TextBet, TextDis, TextSubtotal.</summary>
    [SerializeField] private GameObject mItemTemplate;
    [SerializeField] private Transform mContent;
    /// <summary>The totals: TextNum, TextDis, TextSubtotal.</summary>
    [SerializeField] private GameObject mTotal;
    [SerializeField] private Button mOkButton;

    private readonly List<GameObject> mItems = new List<GameObject>();

    private void OnEnable()
    {
        mOkButton.onClick.AddListener(OnOk);
    }

    private void OnDisable()
    {
        mOkButton.onClick.RemoveListener(OnOk);
    }

    public void UpdateBetPage(LotteryProto.SC_SUBS_SEND_BET value)
    {
        mItemTemplate.SetActive(false);
        foreach (GameObject item in mItems)
        {
            Destroy(item);
        }
        mItems.Clear();
        mPeriodText.text = value.gameUniqueId;
        mDateText.text = value.dateStr;
        foreach (LotteryProto.oneBet bet in value.betLists)
        {
            GameObject item = Instantiate(mItemTemplate, mContent);
            item.name = "Item" + mItems.Count;
            item.SetActive(true);
            item.transform.Find("TextGame").GetComponent<Text>().text = UIGame40Root.Instance().GetGameName(bet.roomType);
            item.transform.Find("TextNum").GetComponent<Text>().text = bet.betNumber;
            item.transform.Find("TextBet").GetComponent<Text>().text = NumberFormat.CoinFormat(bet.betJetton);
            item.transform.Find("TextDis").GetComponent<Text>().text = NumberFormat.CoinFormat(bet.betJetton - bet.betActualJetton);
            item.transform.Find("TextSubtotal").GetComponent<Text>().text = NumberFormat.CoinFormat(bet.betActualJetton);
            mItems.Add(item);
        }
        UIGame40Root.Instance().ShowBetTotal(mTotal, new List<LotteryProto.oneBet>(value.betLists));
    }

    private void OnOk()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.LotteryDetailsUI);
    }
}
