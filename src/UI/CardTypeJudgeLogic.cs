/*
 * Sorts a four-card hand into one of four win types and returns the matching localisation key, or
 * that key's localised text. GetCardType splits each card into its tens and ones digits and stores
 * them in the shared static table. It then tests the patterns in a fixed order, and the first
 * match wins. The tables are static and rewritten at the start of each call, so every result
 * depends only on the latest call's input.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardTypeJudgeLogic
{
    static List<int> cardList = new List<int>();
    static List<int> bigList = new List<int>();
    static List<int> smallList = new List<int>();
    /// <summary>
    /// One row per card: column 0 holds the tens digit and column 1 the ones digit.
    /// </summary>
    static int[,] ziList = new int[4, 2];

    #region Check

    /// <summary>
    /// True when each card's two digits add up to 6, as in 15, 24, 33 or 60.
    /// </summary>
    static bool isSixGod()
    {
        for (int i = 0; i < 4; i++)
        {
            if ((ziList[i, 0] + ziList[i, 1]) != 6)
            {
                return false;
            }
        }
        return true;
    }

    static bool isTwinSeries()
    {
        for (int i = 0; i < 4; i++)
        {
            if (ziList[i, 0] != ziList[i, 1])
            {
                return false;
            }
        }
        return true;
    }

    static bool isBigSeries()
    {
        return 39 <= GetSum(true);
    }


    /// <summary>
    /// Adds both digits of all four cards. A skipped 0/0 row would only have added zero, so either
    /// flag value gives the same total.
    /// </summary>
    static int GetSum(bool skipEmptyPair)
    {
        int sum = 0;
        for (int i = 0; i < 4; i++)
        {
            if (ziList[i, 0] == 0 && ziList[i, 1] == 0 && skipEmptyPair)
            {
                continue;
            }
            sum += ziList[i, 0] + ziList[i, 1];
        }
        return sum;
    }

    static bool isSmallSeries()
    {
        return GetSum(false) <= 9;
    }

    #endregion


    #region Public

    public static string GetCardTypeText(int[] cards)
    {
        // Counts other than four are rejected here with a logged error and empty text.
        if (cards.Length != 4)
        {
            Debug.LogError("CardTypeJudgeLogic : Error cards count: " + cards.Length);
            return string.Empty;
        }

        LocKey _type = GetCardType(cards);

        // A key whose underlying value is zero is treated as no win type and yields empty text.
        if (_type == 0) return string.Empty;

        return LMMonoSingleton<LocManager>.GetInstance().GetText(_type);
    }
    public static LocKey GetCardType(int[] cards)
    {
        for (int i = 0; i < 4; i++)
        {
            ziList[i, 1] = 0;
            ziList[i, 0] = 0;
        }
        cardList.Clear();
        bigList.Clear();
        smallList.Clear();

        if (cards != null)
        {
            for (int i = 0; i < cards.Length; i++)
            {
                cardList.Add(cards[i]);
            }
        }


        for (int i = 0; i < 4; i++)
        {
            // Card 42 becomes tens 4 and ones 2; any digit above the tens place is dropped by the
            // final % 10.
            ziList[i, 1] = cards[i] % 10;
            ziList[i, 0] = cards[i] / 10 % 10;
        }

        // Order matters: 33,33,33,33 passes both the sum-six and equal-digit tests and is reported
        // as six god. 64,64,65,65 fails both and sums to 42, so it is big. 10,11,12,20 sums to 8,
        // so it is small.
        if (isSixGod()) return LocKey.KEY_GAME5_WIN_TYPE_SIX_GOD;

        if (isTwinSeries()) return LocKey.KEY_GAME5_WIN_TYPE_TWIN_SERIES;

        if (isBigSeries()) return LocKey.KEY_GAME5_WIN_TYPE_BIG_SERIES;

        if (isSmallSeries()) return LocKey.KEY_GAME5_WIN_TYPE_SMALL_SERIES;

        return LocKey.KEY_NONE;
    }

    #endregion
}
