using System.Collections.Generic;
using LotteryProto;
using UnityEngine;

/// <summary>
/// The DASAR page of the lottery table (its game 9): rows (Game11Item) of odd/even (even rows: 703, 704) and
/// big/small (odd rows: 701, 702) of the last two digits, each with its odds and a stake from the keypad; the totals
/// below them; clear empties the rows; confirming sends a bet for each row with a choice and a stake.
/// </summary>
public class GameDasar : GameIDManager
{
    [SerializeField] private Game11Item[] mRows;
    /// <summary>The totals: TextNum, TextDis, TextSubtotal.</summary>
    [SerializeField] private GameObject mTotal;

    public override void SetRoomListInfo(oneRoom room)
    {
        for (int i = 0; i < mRows.Length; i++)
        {
            mRows[i].SetItemId(i);
            mRows[i].SetMultiple(room.multiple);
            mRows[i].SetOdds(room.odds);
            mRows[i].SetDiscount(room.disc);
            mRows[i].writeOdds = ShowTotal;
        }
    }

    public override void OnClickNum(int index)
    {
        int row = UIGame40Root.Instance().curRowId;
        if (row < 0 || row >= mRows.Length)
        {
            return;
        }
        mRows[row].InputDigit(index);
        ShowTotal();
    }

    private List<oneBet> CollectBets()
    {
        List<oneBet> bets = new List<oneBet>();
        foreach (Game11Item row in mRows)
        {
            if (row.GetBetType() > 0 && row.GetBetAmount() > 0)
            {
                oneBet bet = row.CreateBet();
                bet.betActualJetton = row.GetSubtotal();
                bets.Add(bet);
            }
        }
        return bets;
    }

    private void ShowTotal()
    {
        UIGame40Root.Instance().ShowBetTotal(mTotal, CollectBets());
    }

    public override void OnCancelBet()
    {
        ClearPage();
    }

    public override void ClearPage()
    {
        foreach (Game11Item row in mRows)
        {
            row.ResetItem();
        }
        ShowTotal();
    }

    public override void OnConfirmBet()
    {
        UIGame40Root.Instance().SendBets(CollectBets());
    }
}
