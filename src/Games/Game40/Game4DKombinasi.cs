using System.Collections.Generic;
using LotteryProto;

/// <summary>
/// The 4D/3D/2D KOMBINASI page of the lottery table: rows as on the 4D/3D/2D page, but a row's number bets every
/// different order of its digits (1123: 12 numbers), each at the row's stake.
/// </summary>
public class Game4DKombinasi : Game4D3D2D
{
    protected override List<oneBet> RowBets(int row)
    {
        List<oneBet> bets = new List<oneBet>();
        int type = BetType(mNumbers[row]);
        if (type == 0 || mStakes[row] == string.Empty)
        {
            return bets;
        }
        foreach (string number in Orders(mNumbers[row]))
        {
            bets.Add(UIGame40Root.Instance().MathParams(mRoom, number, mStakes[row], type));
        }
        return bets;
    }

    /// <summary>The different orders of the digits, in order.</summary>
    private static SortedSet<string> Orders(string digits)
    {
        SortedSet<string> orders = new SortedSet<string>();
        if (digits.Length <= 1)
        {
            orders.Add(digits);
            return orders;
        }
        for (int i = 0; i < digits.Length; i++)
        {
            foreach (string rest in Orders(digits.Remove(i, 1)))
            {
                orders.Add(digits[i] + rest);
            }
        }
        return orders;
    }
}
