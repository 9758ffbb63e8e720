using System.Collections.Generic;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The 4D/3D/2D page of the lottery table: rows of a number and a stake. A row's number (ButtonNum) or stake
/// (ButtonBet) chosen takes the keypad's digits: four digits bet 4D, three 3D, two 2D (the last two); random fills
/// the row's number with four random digits, double doubles its stake, clear empties the rows. Each row shows its
/// kind (TextType) and what it costs after the discount (TextSubtotal); the totals below them; confirming sends the
/// filled rows as bets.
/// </summary>
public class Game4D3D2D : GameIDManager
{
    [SerializeField] private GameObject[] mRows;
    /// <summary>The totals: TextNum, TextDis, TextSubtotal.</summary>
    [SerializeField] private GameObject mTotal;

    protected oneRoom mRoom = new oneRoom();
    protected string[] mNumbers = new string[0];
    protected string[] mStakes = new string[0];
    private int mCurRow;

    /// <summary>The rows' numbers and stakes, empty, once the page knows its rows.</summary>
    private void Prepare()
    {
        if (mNumbers.Length == mRows.Length)
        {
            return;
        }
        mNumbers = new string[mRows.Length];
        mStakes = new string[mRows.Length];
        for (int i = 0; i < mRows.Length; i++)
        {
            mNumbers[i] = string.Empty;
            mStakes[i] = string.Empty;
        }
    }

    private void OnEnable()
    {
        Prepare();
        for (int i = 0; i < mRows.Length; i++)
        {
            int row = i;
            mRows[i].transform.Find("ButtonNum").GetComponent<Button>().onClick.AddListener(() => OnRowClick(row, false));
            mRows[i].transform.Find("ButtonBet").GetComponent<Button>().onClick.AddListener(() => OnRowClick(row, true));
        }
        ShowRows();
    }

    private void OnDisable()
    {
        for (int i = 0; i < mRows.Length; i++)
        {
            mRows[i].transform.Find("ButtonNum").GetComponent<Button>().onClick.RemoveAllListeners();
            mRows[i].transform.Find("ButtonBet").GetComponent<Button>().onClick.RemoveAllListeners();
        }
    }

    private void OnRowClick(int row, bool isStake)
    {
        mCurRow = row;
        UIGame40Root.Instance().NormalBtuuton();
        UIGame40Root.Instance().InitFuncBtnData(row);
        if (isStake)
        {
            UIGame40Root.Instance().SelectBetBtnCB();
        }
        else
        {
            UIGame40Root.Instance().SelectChipBtnCB();
        }
    }

    public override void SetRoomListInfo(oneRoom room)
    {
        mRoom = room;
    }

    public override void OnClickNum(int index)
    {
        if (UIGame40Root.Instance().btnData == UIGame40Root.numBet.bet)
        {
            mStakes[mCurRow] = UIGame40Root.Instance().KeyStake(mStakes[mCurRow], index);
        }
        else if (index == -1)
        {
            mNumbers[mCurRow] = mNumbers[mCurRow] == string.Empty ? string.Empty : mNumbers[mCurRow].Substring(0, mNumbers[mCurRow].Length - 1);
        }
        else if (mNumbers[mCurRow].Length < 4)
        {
            mNumbers[mCurRow] += index;
        }
        ShowRows();
    }

    public override void RandomSelectNumber(int num)
    {
        System.Random random = new System.Random();
        mNumbers[mCurRow] = random.Next(10000).ToString("D4");
        ShowRows();
    }

    public override void SetDoubleBet(bool isDouble)
    {
        mStakes[mCurRow] = UIGame40Root.Instance().DoubleStake(mStakes[mCurRow]);
        ShowRows();
    }

    public override void OnCancelBet()
    {
        ClearPage();
    }

    public override void ClearPage()
    {
        Prepare();
        for (int i = 0; i < mRows.Length; i++)
        {
            mNumbers[i] = string.Empty;
            mStakes[i] = string.Empty;
        }
        mCurRow = 0;
        ShowRows();
    }

    /// <summary>The kind of bet of a number: 1 4D, 2 3D, 5 2D (in mode B 21, 22, 25); 0 for none.</summary>
    protected int BetType(string number)
    {
        int type = number.Length == 4 ? 1 : number.Length == 3 ? 2 : number.Length == 2 ? 5 : 0;
        return type != 0 && UIGame40Root.Instance().speace4D == 2 ? type + 20 : type;
    }

    /// <summary>The bets of a row: its number at its stake; none while the row is not filled.</summary>
    protected virtual List<oneBet> RowBets(int row)
    {
        List<oneBet> bets = new List<oneBet>();
        int type = BetType(mNumbers[row]);
        if (type != 0 && mStakes[row] != string.Empty)
        {
            bets.Add(UIGame40Root.Instance().MathParams(mRoom, mNumbers[row], mStakes[row], type));
        }
        return bets;
    }

    private List<oneBet> CollectBets()
    {
        List<oneBet> bets = new List<oneBet>();
        for (int i = 0; i < mRows.Length; i++)
        {
            bets.AddRange(RowBets(i));
        }
        return bets;
    }

    private void ShowRows()
    {
        for (int i = 0; i < mRows.Length; i++)
        {
            Transform row = mRows[i].transform;
            row.Find("ButtonNum/TextNum").GetComponent<Text>().text = mNumbers[i];
            row.Find("ButtonBet/TextNum").GetComponent<Text>().text = mStakes[i];
            int type = BetType(mNumbers[i]) % 20;
            row.Find("TextType").GetComponent<Text>().text = type == 0 ? string.Empty : type == 1 ? "4D" : type == 2 ? "3D" : "2D";
            List<oneBet> bets = RowBets(i);
            long cost = 0;
            foreach (oneBet bet in bets)
            {
                cost += bet.betActualJetton;
            }
            row.Find("TextSubtotal").GetComponent<Text>().text = bets.Count == 0 ? string.Empty : NumberFormat.CoinFormat(cost);
        }
        UIGame40Root.Instance().ShowBetTotal(mTotal, CollectBets());
    }

    public override void OnConfirmBet()
    {
        UIGame40Root.Instance().SendBets(CollectBets());
    }
}
