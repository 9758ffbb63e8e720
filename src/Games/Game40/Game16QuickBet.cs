using System.Collections.Generic;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The quick bet page of the lottery table (the first game of its list): a row for each of the draw's games of one
/// choice (TENGAH TEPI 8, DASAR 9, SILANG HOMO 11, KEMBANG KEMPIS 12) that the table adds (Onclick_Bet_Event), one
/// stake for all of them keyed on the keypad, the totals with the discount, and confirming sends a bet for each row
/// whose choice is made.
/// </summary>
public class Game16QuickBet : GameIDManager
{
    [SerializeField] private Game16Item3 mTengahTepi;
    [SerializeField] private Game16Item2 mDasar;
    [SerializeField] private Game16Item4[] mSilangHomo;
    [SerializeField] private Game16Item5[] mKembangKempis;
    /// <summary>The stake's button (its TextNum shows the stake) and the totals (TextNum, TextDis, TextSubtotal).</summary>
    [SerializeField] private Button mBetButton;
    [SerializeField] private GameObject mTotal;

    private readonly Dictionary<int, oneRoom> mRooms = new Dictionary<int, oneRoom>();
    private readonly List<int> mShownRooms = new List<int>();
    private string mStake = string.Empty;

    private void OnEnable()
    {
        mBetButton.onClick.AddListener(OnBetButton);
    }

    private void OnDisable()
    {
        mBetButton.onClick.RemoveListener(OnBetButton);
    }

    private void OnBetButton()
    {
        UIGame40Root.Instance().SelectBetBtnCB();
    }

    public override void SetRoomListInfo(oneRoom room)
    {
        mRooms[room.roomType] = room;
    }

    /// <summary>No game rows shown.</summary>
    public void ClearBetEvent()
    {
        mShownRooms.Clear();
        mTengahTepi.gameObject.SetActive(false);
        mDasar.gameObject.SetActive(false);
        foreach (Game16Item4 item in mSilangHomo)
        {
            item.gameObject.SetActive(false);
        }
        foreach (Game16Item5 item in mKembangKempis)
        {
            item.gameObject.SetActive(false);
        }
        RefreshTotals();
    }

    /// <summary>Shows the rows of a game of the draw with its odds.</summary>
    public void Onclick_Bet_Event(int roomType)
    {
        mShownRooms.Add(roomType);
        oneRoom room;
        mRooms.TryGetValue(roomType, out room);
        List<roomOdds> odds = room == null ? new List<roomOdds>() : new List<roomOdds>(room.odds);
        int id = 0;
        foreach (IJoyBtn row in Rows(roomType))
        {
            ((MonoBehaviour)row).gameObject.SetActive(true);
            row.setItemId(id);
            row.AllCoinTime(room);
            if (row is Game16Item4)
            {
                ((Game16Item4)row).getHome(odds, id);
            }
            else if (row is Game16Item5)
            {
                ((Game16Item5)row).getHome(odds, id);
            }
            id++;
        }
    }

    private IEnumerable<IJoyBtn> Rows(int roomType)
    {
        switch (roomType)
        {
            case 8: return new IJoyBtn[] { mTengahTepi };
            case 9: return new IJoyBtn[] { mDasar };
            case 11: return mSilangHomo;
            case 12: return mKembangKempis;
            default: return new IJoyBtn[0];
        }
    }

    /// <summary>The bets of the rows whose choice is made, at the stake keyed.</summary>
    private List<oneBet> CollectBets()
    {
        List<oneBet> bets = new List<oneBet>();
        if (mStake == string.Empty)
        {
            return bets;
        }
        foreach (int roomType in mShownRooms)
        {
            oneRoom room;
            if (!mRooms.TryGetValue(roomType, out room))
            {
                continue;
            }
            foreach (IJoyBtn row in Rows(roomType))
            {
                if (row.getBetType() != 0)
                {
                    oneBet bet = UIGame40Root.Instance().MathParams(room, "0", mStake, row.getBetType());
                    bet.roomType = roomType;
                    bets.Add(bet);
                }
            }
        }
        return bets;
    }

    public void RefreshTotals()
    {
        UIGame40Root.Instance().ShowBetTotal(mTotal, CollectBets());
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

    private void ShowStake()
    {
        mBetButton.transform.Find("TextNum").GetComponent<Text>().text = mStake;
        mBetButton.transform.Find("TextNum").gameObject.SetActive(mStake != string.Empty);
        mBetButton.transform.Find("Texth").gameObject.SetActive(mStake == string.Empty);
        RefreshTotals();
    }

    public override void OnCancelBet()
    {
        ClearPage();
    }

    public override void ClearPage()
    {
        mStake = string.Empty;
        foreach (int roomType in mShownRooms)
        {
            foreach (IJoyBtn row in Rows(roomType))
            {
                row.resetBtn();
            }
        }
        ShowStake();
    }

    public override void OnConfirmBet()
    {
        UIGame40Root.Instance().SendBets(CollectBets());
    }
}
