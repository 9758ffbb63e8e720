using System.Linq;
using Game6;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>Seven poker (game 6) against the stand-in server: the room list (sort, search, enter), chips in and out,
    /// a hand from the bet to the win taken, FUL, balance, rules and history, the screen's orientation, leaving and the
    /// cashier. Cards are the server's numbers: 1-13 diamonds, 17-29 hearts, 33-45 clubs, 49-61 spades (1 the ace),
    /// 65 and 66 the jokers. Each test plays its own machine (a machine with no credits is free again when its player
    /// goes).</summary>
    public class SevenPokerTests : GameTest
    {
        const string Rooms = "UIRoot/UIRoomSevenPage/";
        const string Table = "UIRoot/UIGame6Root/";
        const string Bar = Table + "mUserBar/";
        const string Credits = Table + "mGameChips/mTFCrditText/Value";
        const string Chips = "UIRoot/Game6BuyChipsPage/";

        static void OpenRoomList()
        {
            UnityPlayer.Step(0.1f);
            UnityPlayer.Click("UIRoot/UILobby/mGameLoopView/6");
            UnityPlayer.Step(0.5f);
            UnityPlayer.Click("UIRoot/UILobby/mGameLoopView/6");
            StepUntil(() => UnityPlayer.Find(Rooms + "mItemCatch/621") != null);
        }

        static void EnterRoom(string roomId)
        {
            OpenRoomList();
            UnityPlayer.Click(Rooms + "mItemCatch/" + roomId + "/mEnterButton");
            StepUntil(() => TextAt(Table + "mRoomIdText") == "ROOM " + roomId);
        }

        /// <summary>Buys chips in with the chips page: that many steps of +1 (one blind of credits each).</summary>
        static void CallIn(int steps)
        {
            UnityPlayer.Click(Bar + "mConvertButton");
            StepUntil(() => UnityPlayer.Find(Chips + "mAddOneButton") != null);
            UnityPlayer.Step(0.1f);
            for (int i = 0; i < steps; i++)
            {
                UnityPlayer.Click(Chips + "mAddOneButton");
            }
            UnityPlayer.Click(Chips + "mConfirmButton");
        }

        static float RowY(string roomId) => UnityPlayer.Find(Rooms + "mItemCatch/" + roomId).transform.localPosition.y;

        [Fact]
        public void OpensSortsSearchesAndEntersARoom()
        {
            string account = LogInNewAccount(100000);
            OpenRoomList();
            string[] shown = UnityPlayer.Find(Rooms + "mItemCatch").GetComponentsInChildren<UIRoomSevenPageItem>().Select(i => i.name).ToArray();
            Assert.Equal(new[] { "601", "602", "603", "611", "612", "621" }, shown.OrderBy(s => s));
            Assert.Equal("200,000", TextAt(Rooms + "mItemCatch/621/mRoyalText"));

            // the room number column, then again the other way
            UnityPlayer.Click(Rooms + "mSortButton/0");
            UnityPlayer.Step(0.1f);
            bool firstWay = RowY("601") > RowY("621");
            UnityPlayer.Click(Rooms + "mSortButton/0");
            UnityPlayer.Step(0.1f);
            Assert.NotEqual(firstWay, RowY("601") > RowY("621"));

            // the search keeps the rooms whose number ends with the text
            UnityPlayer.Type(Rooms + "mSearchInput", "2");
            UnityPlayer.Step(0.1f);
            Assert.NotNull(UnityPlayer.Find(Rooms + "mItemCatch/602"));
            Assert.NotNull(UnityPlayer.Find(Rooms + "mItemCatch/612"));
            Assert.Null(UnityPlayer.Find(Rooms + "mItemCatch/601"));

            UnityPlayer.Click(Rooms + "mItemCatch/602/mEnterButton");
            StepUntil(() => TextAt(Table + "mRoomIdText") == "ROOM 602");
            Assert.Equal(account, TextAt(Table + "mPlayerNameText"));
            Assert.Equal("0", TextAt(Credits));
        }

        [Fact]
        public void BuysChipsInFromCashAndCashesThemOut()
        {
            string account = LogInNewAccount(100000);
            EnterRoom("611");
            UnityPlayer.Click(Bar + "mConvertButton");
            StepUntil(() => UnityPlayer.Find(Chips + "mAddTenButton") != null);
            UnityPlayer.Step(0.1f);
            Assert.Equal("COIN IN", TextAt(Chips + "mTitleText"));
            UnityPlayer.Click(Chips + "mAddTenButton");
            UnityPlayer.Click(Chips + "mAddOneButton");
            UnityPlayer.Click(Chips + "mReduceOneButton");
            UnityPlayer.Click(Chips + "mAddOneButton");
            UnityPlayer.Click(Chips + "mAddOneButton");
            // 12 steps of 50 credits, each credit 10 cash
            Assert.Equal("600", TextAt(Chips + "mBuyCountText"));
            Assert.Equal("CASH: 94,000", TextAt(Chips + "mCashText"));
            UnityPlayer.Click(Chips + "mConfirmButton");
            StepUntil(() => TextAt(Credits) == "600");
            Assert.Equal(94000, Server.CoinOf(account));
            Assert.Null(UnityPlayer.Find(Chips));

            // out: one step of -10 is too many (back to nothing), then one step of +1
            StepUntil(() => UnityPlayer.Find(Bar + "mCoinOutButton") != null);
            UnityPlayer.Click(Bar + "mCoinOutButton");
            StepUntil(() => UnityPlayer.Find(Chips + "mAddOneButton") != null);
            UnityPlayer.Step(0.1f);
            Assert.Equal("COIN OUT", TextAt(Chips + "mTitleText"));
            UnityPlayer.Click(Chips + "mReduceTenButton");
            Assert.Equal("0", TextAt(Chips + "mBuyCountText"));
            UnityPlayer.Click(Chips + "mAddOneButton");
            UnityPlayer.Click(Chips + "mConfirmButton");
            StepUntil(() => TextAt(Credits) == "100");
            Assert.Equal(99000, Server.CoinOf(account));
        }
            static string CardAt(int place) => UnityPlayer.Find(Table + "mCardPoker/mCardImages/" + place).GetComponent<Image>().sprite.name;

        [Fact]
        public void BetsHoldsDealsShowsTheResultAndTakesTheWin()
        {
            string account = LogInNewAccount(100000);
            EnterRoom("601");
            CallIn(2);
            StepUntil(() => TextAt(Credits) == "20");
            // four aces in the first four cards, then 2D 3H 4C
            Server.SevenPokerNextCards = new[] { 1, 17, 33, 49, 2, 19, 36 };
            UnityPlayer.Step(0.5f);
            UnityPlayer.Click(Bar + "mBetButton");
            StepUntil(() => UnityPlayer.Find(Table + "mCardPoker/mCardImages/3") != null && CardAt(3) == "1S");
            Assert.Null(UnityPlayer.Find(Table + "mCardPoker/mCardImages/4"));
            StepUntil(() => TextAt(Credits) == "10");

            // hold: the other three cards are dealt and the hand compared (four of a kind: 40 times the bet)
            UnityPlayer.Step(1.5f);
            UnityPlayer.Click(Bar + "mFoldButton");
            StepUntil(() => UnityPlayer.Find(Table + "mCardPoker/mCardImages/6") != null && CardAt(6) == "4C");
            StepUntil(() => TextAt(Bar + "mBetButton") == "SAVE", 15f);

            // save: the win is shown to take; taking it puts it in the credits and the next round waits for a bet
            UnityPlayer.Click(Bar + "mBetButton");
            StepUntil(() => UnityPlayer.Find(Table + "mStopWinButoon") != null);
            UnityPlayer.Click(Table + "mStopWinButoon");
            StepUntil(() => TextAt(Credits) == "410", 15f);
            Assert.Null(UnityPlayer.Find(Table + "mCardPoker/mCardImages/0"));
            Assert.Equal(100000 - 200, Server.CoinOf(account));
        }
    }
}
