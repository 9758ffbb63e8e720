using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>Texas hold'em (game 4) against the stand-in server: the room list, sitting down with a buy-in, a hand
    /// against the server's own player (check, call, raise, fold; the pot, the result), the showdown, an all-in's
    /// uncalled part, a player's profile, the hand history, the room's jackpot and its page, and leaving. The player
    /// sits at chair 0 and the server's player at chair 1; with two players the button (the player, on the table's
    /// first hand) posts the small blind.</summary>
    public class TexasTests : GameTest
    {
        const string Rooms = "UIRoot/UIRoomPage/";
        const string Table = "UIRoot/UIGame4Root/";
        const string Me = Table + "mPlayers/0/";
        const string Bot = Table + "mPlayers/1/";
        const string TakeCoin = "UIRoot/UITakeCoinPage/";
        const string Tips = "UIRoot/UITipsPage/mContentText";

        /// <summary>
        /// Quick starts and robot moves keep hands short. A 60 second result page stays up for the
        /// asserts, and a 20 second turn does not run out while a test steps.
        /// </summary>
        public TexasTests()
        {
            Server.TexasStartSeconds = 0.2;
            Server.TexasRobotSeconds = 0.1;
            Server.TexasResultSeconds = 60;
            Server.TexasTurnSeconds = 20;
        }

        static void OpenRoomList()
        {
            OpenFromTheCarousel("4");
            // Item 3 showing 404 means the whole list has loaded.
            StepUntil(() => TextAt(Rooms + "mRoomItems/3/mIndexText") == "404");
        }

        static void EnterRoom(int item)
        {
            OpenRoomList();
            UnityPlayer.Click(Rooms + "mRoomItems/" + item + "/mRoomPageItemButton");
            StepUntil(() => UnityPlayer.Find(Table) != null);
        }

        /// <summary>Sits at chair 0 with the buy-in dialog's default and waits for the seat to show the player.</summary>
        static void SitDown(string account)
        {
            // the chair is free once the last test's player, gone, has left it
            StepUntil(() => UnityPlayer.Find(Me + "mSitdownRootObj") != null);
            UnityPlayer.Click(Me + "mSitdownRootObj/mSitdownButton");
            UnityPlayer.Step(0.1f);
            UnityPlayer.Click(TakeCoin + "mBuyBtn");
            StepUntil(() => TextAt(Me + "mUIGame4PlayerPokerGame/mNickName") == account);
        }

        static string Chips(string seat) => TextAt(seat + "mUIGame4PlayerPokerGame/mChipsText");

        /// <summary>Whether the seat shows a turn's clock or a bet's mark.</summary>
        static bool Marked(string seat) => UnityPlayer.Find(seat + "mUIGame4PlayerPokerGame/mTimeCutdown") != null
            || UnityPlayer.Find(seat + "mUIGame4PlayerPokerGame/mPlayerChip") != null;

        /// <summary>The jackpot the table shows, nine digits: of each digit's two texts, the one rolled into place.</summary>
        static string Jackpot() => string.Concat(Enumerable.Range(0, 9).Reverse().Select(i => new[] { "mCenterText/", "mOtherText/" }
            .Select(list => UnityPlayer.Find(Table + "mJackpot/" + list + i).GetComponent<Text>())
            .FirstOrDefault(text => text.rectTransform.anchoredPosition.y == 0)?.text));

        /// <summary>
        /// Counts the board cards by the slots present, 0 to 5.
        /// </summary>
        static int BoardCards() => Enumerable.Range(0, 5).Count(i => UnityPlayer.Find(Table + "mPublicCards/" + i) != null);

        static void WaitMyTurn(int boardCards)
        {
            // Matching the board count keeps a turn on an earlier street from passing as the one
            // wanted.
            StepUntil(() => TextAt(Table + "mStateText") == "Your turn" && BoardCards() == boardCards);
        }

        [Fact]
        public void OpensTheRoomListAndSitsDownWithABuyIn()
        {
            string account = LogInNewAccount(100000);
            OpenRoomList();
            Assert.Equal("Texas Hold'em", TextAt(Rooms + "mTitleText"));
            Assert.Equal("Blind:50/100", TextAt(Rooms + "mRoomItems/0/mBlindText"));
            Assert.Equal("Min/Max:2,000/20,000", TextAt(Rooms + "mRoomItems/0/mMinMaxText"));
            Assert.NotNull(UnityPlayer.Find(Rooms + "mRoomItems/3/mFastImg"));

            UnityPlayer.Click(Rooms + "mRoomItems/0/mRoomPageItemButton");
            StepUntil(() => UnityPlayer.Find(Table) != null);
            Assert.Equal("Blind:50/100", TextAt(Table + "mRoomText"));
            StepUntil(() => UnityPlayer.Find(Me + "mSitdownRootObj") != null);

            UnityPlayer.Click(Me + "mSitdownRootObj/mSitdownButton");
            UnityPlayer.Step(0.1f);
            Assert.Equal("Min/Max: 2,000/20,000", TextAt(TakeCoin + "mMinMaxText"));
            // The buy-in defaults to the room's 20,000 maximum, so 100,000 - 20,000 leaves 80,000.
            Assert.Equal("20,000", TextAt(TakeCoin + "mTakeMoneyText"));
            UnityPlayer.Click(TakeCoin + "mBuyBtn");
            StepUntil(() => TextAt(Me + "mUIGame4PlayerPokerGame/mNickName") == account);
            Assert.Equal(80000, Server.CoinOf(account));
            // the server's player sits beside the player and the first hand is dealt: two cards each
            StepUntil(() => UnityPlayer.Find(Me + "mUIGame4PlayerPokerGame/mUnOpenPokerArray/1") != null);
            Assert.Equal("Bot 2", TextAt(Bot + "mUIGame4PlayerPokerGame/mNickName"));
            Assert.Equal("card_back", UnityPlayer.Find(Bot + "mUIGame4PlayerPokerGame/mUnOpenPokerArray/0").GetComponent<Image>().sprite.name);
            Assert.NotEqual("card_back", UnityPlayer.Find(Me + "mUIGame4PlayerPokerGame/mUnOpenPokerArray/0").GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void TooFewCoinsForTheMinimumBuyInAreRefused()
        {
            // 1,500 is below room 0's 2,000 minimum.
            string account = LogInNewAccount(1500);
            EnterRoom(0);
            UnityPlayer.Click(Me + "mSitdownRootObj/mSitdownButton");
            UnityPlayer.Step(0.1f);
            Assert.Equal("You do not have enough coins to sit at this table.", TextAt(Tips));
            Assert.Null(UnityPlayer.Find("UIRoot/UITakeCoinPage"));
            Assert.Equal(1500, Server.CoinOf(account));
        }

        [Fact]
        public void PlaysAHandCallCheckRaiseFold()
        {
            string account = LogInNewAccount(100000);
            EnterRoom(1);
            // Room 1's default buy-in takes 40,000, leaving 60,000 in the wallet; the server's
            // player sits with 20,000.
            SitDown(account);
            // before the flop: the player (button, small blind 100) calls the big blind (200)
            WaitMyTurn(0);
            Assert.NotNull(UnityPlayer.Find(Table + "mCallButton"));
            Assert.Null(UnityPlayer.Find(Table + "mCheckButton"));
            Assert.Equal("Call 100", TextAt(Table + "mCallText"));
            Assert.Equal("300", TextAt(Table + "mPotText"));
            UnityPlayer.Click(Table + "mCallButton");
            // the flop: the server's player checks, then the player checks
            WaitMyTurn(3);
            // 300 + the 100 call = 400, and the player's stack is 40,000 - 200 = 39,800.
            Assert.Equal("400", TextAt(Table + "mPotText"));
            Assert.Equal("39,800", Chips(Me));
            Assert.Null(UnityPlayer.Find(Table + "mCallButton"));
            UnityPlayer.Click(Table + "mCheckButton");
            // the turn: the player raises 200, the server's player calls
            WaitMyTurn(4);
            Assert.Equal("Raise 200", TextAt(Table + "mRaiseText"));
            UnityPlayer.Click(Table + "mRaiseButton");
            StepUntil(() => BoardCards() == 5);
            // 400 + 200 + 200 = 800, and each stack is 200 lower.
            Assert.Equal("800", TextAt(Table + "mPotText"));
            Assert.Equal("39,600", Chips(Me));
            Assert.Equal("19,600", Chips(Bot));
            // the river: the player folds; the server's player wins the pot
            WaitMyTurn(5);
            UnityPlayer.Click(Table + "mFoldButton");
            StepUntil(() => UnityPlayer.Find(Table + "mResultPage") != null);
            Assert.Equal("Bot 2 wins 800", TextAt(Table + "mWinText"));
            // 19,600 + 800 = 20,400. The player's 40,000 stays at the table, so the wallet keeps
            // 60,000.
            Assert.Equal("20,400", Chips(Bot));
            Assert.Equal("39,600", Chips(Me));
            Assert.Equal("0", TextAt(Table + "mPotText"));
            Assert.NotNull(UnityPlayer.Find(Bot + "mUIGame4PlayerPokerGame/mPlayerResult/mWinImage"));
            Assert.Null(UnityPlayer.Find(Me + "mUIGame4PlayerPokerGame/mPlayerResult"));
            Assert.Equal(60000, Server.CoinOf(account));
        }

        [Fact]
        public void TheShowdownGivesThePotToTheDrawnPlayerWithItsHandNamed()
        {
            string account = LogInNewAccount(100000);
            EnterRoom(2);
            SitDown(account);
            WaitMyTurn(0);
            // Set during the hand, so this hand's showdown goes to chair 0.
            Server.TexasNextWinner = 0;
            UnityPlayer.Click(Table + "mCallButton");
            for (int board = 3; board <= 5; board++)
            {
                WaitMyTurn(board);
                UnityPlayer.Click(Table + "mCheckButton");
            }
            StepUntil(() => UnityPlayer.Find(Table + "mResultPage") != null);
            Assert.Equal(account + " wins 2,000", TextAt(Table + "mWinText"));
            // The buy-in took all 100,000. The call made a 2,000 pot of 1,000 each, so the player
            // ends 1,000 up.
            Assert.Equal("101,000", Chips(Me));
            // the server's player's cards are shown; the banner names the winner's hand
            Assert.NotEqual("card_back", UnityPlayer.Find(Bot + "mUIGame4PlayerPokerGame/mUnOpenPokerArray/0").GetComponent<Image>().sprite.name);
            string kind = TextAt(Me + "mUIGame4PlayerPokerGame/mPlayerResult/mWinTypeText");
            Assert.Contains(kind, new[] { "High Card", "One Pair", "Two Pair", "Three of a Kind", "Straight", "Flush", "Full House", "Four of a Kind", "Straight Flush", "Royal Flush" });
            // Exactly one result item, for the single winner.
            Assert.Single(Enumerable.Range(0, 10), i => UnityPlayer.Find(Table + "mResultPage/mResultItemArray/" + i) != null);
        }

        [Fact]
        public void ATurnOutOfTimeFoldsThePlayer()
        {
            string account = LogInNewAccount(100000);
            EnterRoom(3);
            // Set before sitting, so the player's first turn runs out.
            Server.TexasTurnSeconds = 0.3;
            SitDown(account);
            StepUntil(() => UnityPlayer.Find(Table + "mResultPage") != null);
            // the big blind's 1,000 that no one called goes back
            Assert.Equal("Bot 2 wins 2,000", TextAt(Table + "mWinText"));
            // The player's 1,000 small blind is lost: 100,000 - 1,000 = 99,000. The pot of 2,000
            // is 1,000 from each.
            Assert.Equal("99,000", Chips(Me));
            Assert.False(Marked(Me));
            Assert.False(Marked(Bot));
        }

        [Fact]
        public void AnAllInAgainstAShorterStackGetsTheUncalledPartBack()
        {
            string account = LogInNewAccount(100000);
            EnterRoom(0);
            SitDown(account);
            // the player's 20,000 against the server's player's 10,000, which wins at the showdown
            WaitMyTurn(0);
            // Chair 1, the server's player, wins the showdown.
            Server.TexasNextWinner = 1;
            UnityPlayer.Click(Table + "mAllInButton");
            StepUntil(() => UnityPlayer.Find(Table + "mResultPage") != null);
            Assert.Equal("Bot 2 wins 20,000", TextAt(Table + "mWinText"));
            // Only 10,000 of the player's 20,000 was called, so the player keeps the other 10,000
            // and the server's player doubles to 20,000.
            Assert.Equal("10,000", Chips(Me));
            Assert.Equal("20,000", Chips(Bot));
            Assert.False(Marked(Me));
            Assert.False(Marked(Bot));
            // the hand history: each won or lost the 10,000 that was called
            UnityPlayer.Click(Table + "mHistoryButton");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIHistoryPage/mLeftRoot") != null);
            Assert.Equal("-10,000", TextAt("UIRoot/UIHistoryPage/mGame4PlayerAray/0/mUIGame4PlayerPokerGame/mChipsText"));
            Assert.Equal("10,000", TextAt("UIRoot/UIHistoryPage/mGame4PlayerAray/1/mUIGame4PlayerPokerGame/mChipsText"));
        }

        [Fact]
        public void TheTableShowsTheRoomsJackpotRollingUpAsHandsArePlayed()
        {
            string account = LogInNewAccount(100000);
            EnterRoom(3);
            long jackpot = Server.TexasJackpots["404"];
            // D9 pads to the nine digits the table shows.
            StepUntil(() => Jackpot() == jackpot.ToString("D9"));
            // A short result page lets the next hand start and bring the new jackpot.
            Server.TexasResultSeconds = 0.2;
            SitDown(account);
            // the player folds the small blind: a thousandth of the pot of 2,000 goes to the jackpot, shown with the next hand
            WaitMyTurn(0);
            UnityPlayer.Click(Table + "mFoldButton");
            // 2,000 / 1,000 = 2.
            StepUntil(() => Jackpot() == (jackpot + 2).ToString("D9"));
            Assert.Equal(jackpot + 2, Server.TexasJackpots["404"]);
        }

        [Fact]
        public void InvitesAtFreeSeatsAndShowsAPlayersProfileOnTap()
        {
            string account = LogInNewAccount(100000);
            EnterRoom(0);
            // watching: the free seats offer to sit down
            Assert.NotNull(UnityPlayer.Find(Table + "mPlayers/4/mSitdownRootObj/mSitdownButton"));
            Assert.Null(UnityPlayer.Find(Table + "mPlayers/4/mInviteRootObj/mInviteButton"));
            SitDown(account);
            // seated: the free seats invite, and no sit-down button is left to press
            Assert.NotNull(UnityPlayer.Find(Table + "mPlayers/4/mInviteRootObj/mInviteButton"));
            Assert.Null(UnityPlayer.Find(Table + "mPlayers/4/mSitdownRootObj/mSitdownButton"));
            UnityPlayer.Click(Table + "mPlayers/4/mInviteRootObj/mInviteButton");

            UnityPlayer.Click(Bot + "mUIGame4PlayerPokerGame/mHeadButton");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIGame4ProfilePage") != null);
            Assert.Equal("Bot 2", TextAt("UIRoot/UIGame4ProfilePage/mNameText"));
            Assert.Equal("ID: robot2", TextAt("UIRoot/UIGame4ProfilePage/mIdText"));
            UnityPlayer.Click("UIRoot/UIGame4ProfilePage/mCloseButton");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find("UIRoot/UIGame4ProfilePage"));
            // the player's own head opens no profile
            UnityPlayer.Click(Me + "mUIGame4PlayerPokerGame/mHeadButton");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find("UIRoot/UIGame4ProfilePage"));
        }

        [Fact]
        public void ShowsTheRoomsHandHistoryAndTheJackpotPage()
        {
            string account = LogInNewAccount(100000);
            EnterRoom(1);
            SitDown(account);
            WaitMyTurn(0);
            UnityPlayer.Click(Table + "mFoldButton");
            StepUntil(() => UnityPlayer.Find(Table + "mResultPage") != null);
            // a second hand, folded too
            Server.TexasResultSeconds = 0.2;
            StepUntil(() => UnityPlayer.Find(Table + "mResultPage") == null);
            WaitMyTurn(0);
            UnityPlayer.Click(Table + "mFoldButton");
            StepUntil(() => UnityPlayer.Find(Table + "mResultPage") != null);

            UnityPlayer.Click(Table + "mHistoryButton");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIHistoryPage/mLeftRoot") != null);
            // the player's two hands at the table, the last first
            Assert.NotNull(UnityPlayer.Find("UIRoot/UIHistoryPage/mHistoryPageItemArray/1"));
            Assert.Null(UnityPlayer.Find("UIRoot/UIHistoryPage/mHistoryPageItemArray/2"));
            string last = TextAt("UIRoot/UIHistoryPage/mGameUniqueId");
            Assert.StartsWith("Hand ID: 402-", last);
            UnityPlayer.Click("UIRoot/UIHistoryPage/mHistoryPageItemArray/1");
            // Hand IDs run by one, so the older hand's number is one less.
            Assert.Equal("Hand ID: 402-" + (int.Parse(last.Split('-')[1]) - 1), TextAt("UIRoot/UIHistoryPage/mGameUniqueId"));
            UnityPlayer.Click("UIRoot/UIHistoryPage/mHistoryPageItemArray/0");
            Assert.Equal(last, TextAt("UIRoot/UIHistoryPage/mGameUniqueId"));
            Assert.Equal("Table Small 402", TextAt("UIRoot/UIHistoryPage/mRoomInfoIDText"));
            Assert.Equal("100/200", TextAt("UIRoot/UIHistoryPage/mRoomInfoValueText"));
            Assert.Equal(account, TextAt("UIRoot/UIHistoryPage/mGame4PlayerAray/0/mUIGame4PlayerPokerGame/mNickName"));
            Assert.Equal("Bot 2", TextAt("UIRoot/UIHistoryPage/mGame4PlayerAray/1/mUIGame4PlayerPokerGame/mNickName"));
            Assert.Equal("1", TextAt("UIRoot/UIHistoryPage/mTableNum/0"));
            // the hand was won without a showdown: the winner's cards stay hidden
            Assert.Null(UnityPlayer.Find("UIRoot/UIHistoryPage/mGame4PlayerAray/1/mUIGame4PlayerPokerGame/mUnOpenPokerArray/0"));
            UnityPlayer.Click("UIRoot/UIHistoryPage/mBackButton");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find("UIRoot/UIHistoryPage"));

            UnityPlayer.Click(Table + "mJackpotButton");
            Assert.Equal("= 500x", TextAt("UIRoot/UIGame4JackpotPage/mTimesValuesWord/0"));
            Assert.Equal("= 10x", TextAt("UIRoot/UIGame4JackpotPage/mTimesValuesWord/3"));
            UnityPlayer.Click("UIRoot/UIGame4JackpotPage/mCloseButton");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find("UIRoot/UIGame4JackpotPage"));
        }

        [Fact]
        public void LeavesTheTableBackToTheRoomListWithTheChipsInTheWalletAndIsFreeForAnotherGame()
        {
            string account = LogInNewAccount(100000);
            EnterRoom(2);
            // A 60 second start keeps any hand, and its blinds, from starting before the player
            // leaves.
            Server.TexasStartSeconds = 60;
            SitDown(account);
            // Here the default buy-in took the whole 100,000.
            Assert.Equal(0, Server.CoinOf(account));
            UnityPlayer.Click(Table + "mBackButton");
            StepUntil(() => UnityPlayer.Find(Table) == null);
            // Leaving puts every chip back in the wallet.
            Assert.Equal(100000, Server.CoinOf(account));
            StepUntil(() => TextAt("UIRoot/UILobby/mPlayerInfo/mChipsText") == NumberFormat.CoinFormat(100000));
            // 0/9 shows the seat was freed and no one is left at the table.
            StepUntil(() => TextAt(Rooms + "mRoomItems/2/mTableMemberCountText") == "0/9");
            UnityPlayer.Click(Rooms + "mHomeButton");
            OpenTheDominoHall();
        }
    }
}
