using System.Collections.Generic;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A lottery page of choices at one stake: SHIO (game 7: the twelve animals of the last two digits, bet kinds
/// 501-512), TENGAH TEPI (8: 601, 602), 50-50 (10: big, small, odd, even of the last digit, 801-804), SILANG HOMO
/// (11: 901-906) and KEMBANG KEMPIS (12: 1001-1009); a game's kinds of bet are its number less two hundreds on. Each row (its Button) is chosen or not and shows its odds (TextOdds) and, on SHIO, its
/// animal (ImageAnimal); the stake's button takes the keypad's digits, double doubles it; the totals below; clear
/// empties the page; confirming sends a bet for each row chosen.
/// </summary>
public class GameChoicePage : GameIDManager
{
    [SerializeField] private Button[] mRows;
    [SerializeField] private Button mBetButton;
    /// <summary>The totals: TextNum, TextDis, TextSubtotal.</summary>
    [SerializeField] private GameObject mTotal;

    private oneRoom mRoom = new oneRoom();
    private readonly HashSet<int> mChosen = new HashSet<int>();
    private string mStake = string.Empty;

    private int FirstBetType
    {
        get { return (curRoomType - 2) * 100 + 1; }
    }

    private void OnEnable()
    {
        for (int i = 0; i < mRows.Length; i++)
        {
            int row = i;
            mRows[i].onClick.AddListener(() => OnRowClick(row));
        }
        mBetButton.onClick.AddListener(OnBetButton);
    }

    private void OnDisable()
    {
        for (int i = 0; i < mRows.Length; i++)
        {
            mRows[i].onClick.RemoveAllListeners();
        }
        mBetButton.onClick.RemoveListener(OnBetButton);
    }

    public override void SetRoomListInfo(oneRoom room)
    {
        mRoom = room;
        for (int i = 0; i < mRows.Length; i++)
        {
            roomOdds odds = UIGame40Root.Instance().GetBetOdds(FirstBetType + i, room.roomType);
            mRows[i].gameObject.SetActive(odds.betType != 0);
            mRows[i].transform.Find("Image").gameObject.SetActive(false);
            WriteAllCoinData.SetStringToTextShow(mRows[i].transform.Find("TextOdds").GetComponent<Text>(), odds.odds);
            if (room.roomType == 7)
            {
                mRows[i].transform.Find("ImageAnimal").GetComponent<Image>().sprite = UIGame40Root.Instance().animalSprite[i];
            }
        }
    }

    private void OnRowClick(int row)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        if (!mChosen.Remove(row))
        {
            mChosen.Add(row);
        }
        mRows[row].transform.Find("Image").gameObject.SetActive(mChosen.Contains(row));
        UIGame40Root.Instance().SelectBetBtnCB();
        ShowStake();
    }

    private void OnBetButton()
    {
        UIGame40Root.Instance().SelectBetBtnCB();
    }

    public override void OnClickNum(int index)
    {
        mStake = UIGame40Root.Instance().KeyStake(mStake, index);
        ShowStake();
    }

    public override void SetDoubleBet(bool isDouble)
    {
        mStake = UIGame40Root.Instance().DoubleStake(mStake);
        ShowStake();
    }

    private List<oneBet> CollectBets()
    {
        List<oneBet> bets = new List<oneBet>();
        if (mStake == string.Empty)
        {
            return bets;
        }
        for (int i = 0; i < mRows.Length; i++)
        {
            if (mChosen.Contains(i))
            {
                bets.Add(UIGame40Root.Instance().MathParams(mRoom, (i + 1).ToString(), mStake, FirstBetType + i));
            }
        }
        return bets;
    }

    private void ShowStake()
    {
        mBetButton.transform.Find("TextNum").GetComponent<Text>().text = mStake;
        UIGame40Root.Instance().ShowBetTotal(mTotal, CollectBets());
    }

    public override void OnCancelBet()
    {
        ClearPage();
    }

    public override void ClearPage()
    {
        mStake = string.Empty;
        mChosen.Clear();
        foreach (Button row in mRows)
        {
            row.transform.Find("Image").gameObject.SetActive(false);
        }
        ShowStake();
    }

    public override void OnConfirmBet()
    {
        UIGame40Root.Instance().SendBets(CollectBets());
    }
}
