using System.Collections.Generic;
using LotteryProto;
using UnityEngine;

/// <summary>
/// The COLOK BEBAS page of the lottery table (its game 4): a row (Game6Item) for each digit 0-9 with the odds of a
/// digit drawn anywhere in the number (bet kind 201); a row's stake chosen takes the keypad's digits; the totals of
/// the rows below them; clear empties the rows; confirming sends a bet for each row with a stake.
/// </summary>
public class GameColokBebas : GameIDManager
{
    public const int BetType = 201;

    [SerializeField] private Game6Item[] mRows;
    /// <summary>The totals: TextNum, TextDis, TextSubtotal.</summary>
    [SerializeField] private GameObject mTotal;

    public override void SetRoomListInfo(oneRoom room)
    {
        for (int i = 0; i < mRows.Length; i++)
        {
            mRows[i].SetBeginNumber(i);
            mRows[i].SetOddul(room.multiple);
            mRows[i].GetDiscount(room.disc);
            mRows[i].ShowOdds(UIGame40Root.Instance().GetBetOdds(BetType, room.roomType).odds);
        }
    }

    public override void OnClickNum(int index)
    {
        int row = UIGame40Root.Instance().curRowId;
        if (row < 0 || row >= mRows.Length)
        {
            return;
        }
        mRows[row].InputBetNumber(index);
        UIGame40Root.Instance().ShowBetTotal(mTotal, CollectBets());
    }

    private List<oneBet> CollectBets()
    {
        List<oneBet> bets = new List<oneBet>();
        foreach (Game6Item row in mRows)
        {
            if (row.GetCurCoin() > 0)
            {
                oneBet bet = row.GetNoCoinData();
                bet.betActualJetton = row.GetEveryCoinCB();
                bets.Add(bet);
            }
        }
        return bets;
    }

    public override void OnCancelBet()
    {
        ClearPage();
    }

    public override void ClearPage()
    {
        foreach (Game6Item row in mRows)
        {
            row.UnSelect();
        }
        UIGame40Root.Instance().ShowBetTotal(mTotal, CollectBets());
    }

    public override void OnConfirmBet()
    {
        UIGame40Root.Instance().SendBets(CollectBets());
    }
}
