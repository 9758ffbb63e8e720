using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lottery table's part that its game pages and rows call: a row's bet or number chosen brings the keypad up for
/// it, the quick bet rows' choices refresh the totals; and the draw: its digits roll from the last number to the
/// drawn one (LastAmountManager), then the bets it settled and what they won are shown and the money is updated.
/// </summary>
public partial class UIGame40Root
{
    [SerializeField]
    private LastAmountManager mLastAmount;
    /// <summary>The number drawn and what the player's bets won in it.</summary>
    [SerializeField]
    private Text mDrawNumberText;
    [SerializeField]
    private Text mDrawWinText;

    /// <summary>The row the keypad fills.</summary>
    [HideInInspector]
    public int curRowId = -1;

    LotteryProto.SC_SUBS_GAME_RESULT mDrawResult;

    /// <summary>The keypad starts afresh for the row chosen.</summary>
    public void NormalBtuuton()
    {
        ClearKeys();
    }

    /// <summary>A row's stake chosen: the keypad keys the stake.</summary>
    public void SelectBetBtnCB()
    {
        btnData = numBet.bet;
        ShowKeys();
    }

    /// <summary>A row's number chosen: the keypad keys the number.</summary>
    public void SelectChipBtnCB()
    {
        btnData = numBet.num;
        ShowKeys();
    }

    public void InitFuncBtnData(int rowId)
    {
        curRowId = rowId;
    }

    public void showAllBtnUp()
    {
        ShowKeys();
    }

    public void hideAllBtnUp()
    {
        ShowKeysEvent();
    }

    public void refreshOddTxt()
    {
        allGame[0].GetComponent<Game16QuickBet>().RefreshTotals();
    }

    public void SetDoubleBet(bool isDouble)
    {
        allGame[currentItem].GetComponent<GameIDManager>().SetDoubleBet(isDouble);
    }

    /// <summary>The draw came: its digits roll from the last number drawn to this one.</summary>
    public void OnGameResult(LotteryProto.SC_SUBS_GAME_RESULT result)
    {
        if (result.playerid != LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
        {
            return;
        }
        mDrawResult = result;
        mDrawWinText.gameObject.SetActive(false);
        mLastAmount.gameObject.SetActive(true);
        mLastAmount.Init(4, result.lastNumber, result.drawNumber);
    }

    /// <summary>The digits stopped: what the bets won, and the money after them.</summary>
    public void dealEnding()
    {
        if (mDrawResult == null)
        {
            return;
        }
        mDrawWinText.gameObject.SetActive(true);
        mDrawWinText.text = NumberFormat.CoinFormat(mDrawResult.winJetton);
        myCoin.text = NumberFormat.CoinFormat(mDrawResult.totalJetton);
        myCoinS.text = NumberFormat.CoinFormat(mDrawResult.totalJetton);
        LMMonoSingleton<LoginManager>.GetInstance().setAllCoin(mDrawResult.totalJetton);
        mLastAmount.hide();
    }

    /// <summary>The number drawn stays shown once its digits are put away.</summary>
    public void ShowLotteryAnim(int number)
    {
        mDrawNumberText.text = number.ToString().PadLeft(4, '0');
    }

    /// <summary>A game's name as the dropdown lists it (the 4D games, roomType 1 and 2, by the page on show when it is
    /// one of them, else by the draw's mode).</summary>
    public string GetGameName(int roomType)
    {
        int index = roomType <= 2 && record[currentItem] == speace4D ? currentItem : record.IndexOf(roomType <= 2 ? speace4D : roomType);
        return index < 0 ? string.Empty : options[index];
    }

    /// <summary>Sends a page's bets (sub-command 1); without any, says what is missing.</summary>
    public void SendBets(System.Collections.Generic.List<LotteryProto.oneBet> bets)
    {
        if (bets.Count == 0)
        {
            MessageError(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_LOTTERY_NO_BET));
            return;
        }
        LotteryProto.CS_SUBS_SEND_BET send = new LotteryProto.CS_SUBS_SEND_BET();
        send.betLists = bets.ToArray();
        UIManager.OpenUI(UIManager.WaitingUI, false);
        JokerPokerHandle.Send("40", 1, JsonUtility.ToJson(send));
    }

    /// <summary>A stake keyed on: a digit added (no leading 0, at most betCount digits), -1 the last one taken off.</summary>
    public string KeyStake(string stake, int digit)
    {
        if (digit == -1)
        {
            return stake == string.Empty ? stake : stake.Substring(0, stake.Length - 1);
        }
        return (stake != string.Empty || digit != 0) && stake.Length < betCount ? stake + digit : stake;
    }

    /// <summary>The stake doubled, while it keeps to betCount digits.</summary>
    public string DoubleStake(string stake)
    {
        if (stake == string.Empty)
        {
            return stake;
        }
        string doubled = (long.Parse(stake) * 2).ToString();
        return doubled.Length <= betCount ? doubled : stake;
    }
}
