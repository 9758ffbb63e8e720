/*
 * Drives Big Two tables through the client's UI paths while the game server plays the other
 * chairs. The setup helpers run in order: open the room list, enter a room, sit with the buy-in
 * dialog and, for SitAndDeal, fix the server's next deal and robot delay before pressing READY.
 * Cards are read from sprite names, whose bracketed index is the server's card number, and a
 * selected card is recognized by its raised height. Server.ReceivedSnapshot lets a test check
 * which requests the client sent.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>Big Two (game 14) against the stand-in server: the room list, sitting down with a buy-in, ready, the
    /// hand, plays and passes against the server's own players, the move log, a player's profile, the rules and
    /// leaving. Cards are the server's numbers: 1-13 clubs, 17-29 spades, 33-45 hearts, 49-61 diamonds (1 the ace,
    /// 2 the two). Each test uses its own table.</summary>
    public class BigTwoTests : GameTest
    {
        /// <summary>
        /// Path prefixes shared by the helpers; hand cards are children named by their place, 1 to
        /// 13.
        /// </summary>
        const string Rooms = "UIRoot/UIBig2RoomPage/";
        const string Table = "UIRoot/UIGame14Root/";
        const string Hand = Table + "mCardData/CardNormal/";
        const string BuyIn = "UIRoot/UIGame14BuyIn/";
        const string Tips = "UIRoot/UITipsPage/mContentText";

        static void OpenRoomList()
        {
            // The list is ready when item 3 shows room 1404.
            OpenFromTheCarousel("14");
            StepUntil(() => TextAt(Rooms + "mRoomItems/3/mIndexText") == "1404");
        }

        /// <summary>From the lobby's carousel to the room list, and into the room of the list's item.</summary>
        static void EnterRoom(int item)
        {
            OpenRoomList();
            UnityPlayer.Click(Rooms + "mRoomItems/" + item + "/mRoomPageItemButton");
            // The table's root object appears once the room is entered.
            StepUntil(() => UnityPlayer.Find(Table) != null);
        }

        /// <summary>Sits at a chair with the buy-in dialog's default (all the wallet) and waits for the seat.</summary>
        static void SitDown(int chair)
        {
            // The sit button opens the buy-in dialog; stepping 0.1 lets the dialog appear before
            // its buy button is clicked.
            UnityPlayer.Click(Table + "mPlayers/" + chair + "/sit");
            UnityPlayer.Step(0.1f);
            UnityPlayer.Click(BuyIn + "mBuyBtn");
        }

        // The next deal: the player at chair 0, the server's players at 1 to 3; chair 3 holds the three of clubs and
        // leads it, then it is the player's turn.
        static readonly int[] Mine = { 4, 36, 53, 22, 7, 40, 57, 26, 11, 44, 61, 17, 50 }; // 4C 4H 5D 6S 7C 8H 9D 10S JC QH KD AS 2D
        /// <summary>
        /// Chair 1 and chair 3 get fixed hands; chair 2 gets whatever is left.
        /// </summary>
        static readonly int[] Chair1 = { 37, 54, 39, 56, 25, 42, 43, 12, 28, 13, 29, 1, 2 };
        static readonly int[] Chair3 = { 3, 19, 35, 51, 5, 21, 6, 38, 23, 8, 9, 10, 27 };

        static int[][] NextDeal()
        {
            // All 52 card numbers: suit s from 0 to 3 and rank r from 1 to 13 give s * 16 + r, so
            // s = 2 and r = 4 gives 36, the four of hearts.
            int[] all = Enumerable.Range(0, 4).SelectMany(s => Enumerable.Range(1, 13).Select(r => s * 16 + r)).ToArray();
            // The three fixed hands share no card, so the 13 cards left over go to chair 2; the
            // returned array is in chair order 0 to 3.
            int[] chair2 = all.Except(Mine).Except(Chair1).Except(Chair3).ToArray();
            return new[] { Mine, Chair1, chair2, Chair3 };
        }

        /// <summary>Logs in, enters a room, sits at chair 0, is ready and waits for the deal set above and for the turn
        /// after chair 3's three of clubs.</summary>
        static string SitAndDeal(int item)
        {
            // A million coins keeps the buy-in minimum from blocking the seat.
            string account = LogInNewAccount(1000000);
            EnterRoom(item);
            SitDown(0);
            StepUntil(() => TextAt(Table + "mStateText") == "Press READY to play.");
            // The robot delay and the next deal are set after sitting and before READY, so the
            // deal that READY starts is this one.
            Server.BigTwoRobotSeconds = 0.1;
            Server.BigTwoNextDeal = NextDeal();
            UnityPlayer.Click(Table + "mReadyButton");
            // Chair 3 leads the three of clubs, and then it is the player's turn.
            StepUntil(() => TextAt(Table + "mStateText") == "Your turn.");
            return account;
        }

        /// <summary>
        /// The sprite name is mPukeImages[n], where n is the server's card number.
        /// </summary>
        static string CardAt(string path) => UnityPlayer.Find(path).GetComponent<Image>().sprite.name;

        /// <summary>
        /// A selected card is raised to a local y of 34.
        /// </summary>
        static bool Raised(int place) => UnityPlayer.Find(Hand + place).transform.localPosition.y == 34;

        [Fact]
        public void SortsSelectsGroupsHintsPlaysAndPasses()
        {
            SitAndDeal(1);
            // The lead from chair 3 is shown under the name Bot 4.
            Assert.Equal("Bot 4: 3C", TextAt(Table + "mTableText"));
            Assert.Equal("mPukeImages[3]", CardAt(Table + "mTableCards/0"));
            Assert.Equal("mPukeImages[4]", CardAt(Hand + "1"));
            Assert.Equal("mPukeImages[53]", CardAt(Hand + "3"));

            // After sorting, the hand is in the same order as Mine, as the assertion checks place
            // by place.
            UnityPlayer.Click(Table + "mSortButton");
            Assert.Equal(new[] { 4, 36, 53, 22, 7, 40, 57, 26, 11, 44, 61, 17, 50 }.Select(c => "mPukeImages[" + c + "]"),
                Enumerable.Range(1, 13).Select(i => CardAt(Hand + i)));

            // a pair selected: it can be grouped, and ungrouped
            UnityPlayer.Click(Hand + "1");
            // Places 1 and 2 hold the four of clubs and the four of hearts, a pair.
            UnityPlayer.Click(Hand + "2");
            Assert.True(Raised(1) && Raised(2));
            Assert.Equal("GROUP", TextAt(Table + "mCardData/groupBtn/Text"));
            UnityPlayer.Click(Table + "mCardData/groupBtn");
            // Grouping puts the pair into group slot 1 with the heart first; the hand shrinks to
            // 11, so place 12 is gone and the five of diamonds moves up to place 1.
            Assert.Equal("mPukeImages[36]", CardAt(Table + "mCardData/groupCard/1/Image1"));
            Assert.Equal("mPukeImages[4]", CardAt(Table + "mCardData/groupCard/1/Image2"));
            Assert.Null(UnityPlayer.Find(Hand + "12"));
            Assert.Equal("mPukeImages[53]", CardAt(Hand + "1"));
            // Selecting the group turns the button to UNGROUP; ungrouping puts both cards back,
            // with the four of clubs at place 1 and all 13 places filled.
            UnityPlayer.Click(Table + "mCardData/groupCard/1");
            Assert.Equal("UNGROUP", TextAt(Table + "mCardData/groupBtn/Text"));
            UnityPlayer.Click(Table + "mCardData/groupBtn");
            Assert.Null(UnityPlayer.Find(Table + "mCardData/groupCard/1"));
            Assert.Equal("mPukeImages[4]", CardAt(Hand + "1"));
            Assert.NotNull(UnityPlayer.Find(Hand + "13"));

            // two cards that make no hand
            UnityPlayer.Click(Hand + "1");
            // The four of clubs and the five of diamonds make no hand, so the play is refused with
            // a tip.
            UnityPlayer.Click(Hand + "3");
            UnityPlayer.Click(Table + "mPlayButton");
            Assert.Equal("These cards cannot be played: they must make a hand that beats the last play.", TextAt(Tips));
            // Clicking the same cards again lowers them.
            UnityPlayer.Click(Hand + "1");
            UnityPlayer.Click(Hand + "3");
            Assert.False(Raised(1) || Raised(3));

            // the hint raises the lowest card that beats the three of clubs: the four of clubs; it is played
            UnityPlayer.Click(Table + "mHintButton");
            // The hint raises only place 1, the four of clubs.
            Assert.True(Raised(1));
            Assert.False(Raised(2));
            UnityPlayer.Click(Table + "mPlayButton");
            // The play is done once the hand has 12 cards and the turn comes back after the three
            // other chairs.
            StepUntil(() => UnityPlayer.Find(Hand + "13") == null && TextAt(Table + "mStateText") == "Your turn.");
            // The four of hearts is now at place 1.
            Assert.Equal("mPukeImages[36]", CardAt(Hand + "1"));
            // the server's players played 5H, 7D and 8C over it; the hint now raises the eight of hearts
            Assert.Equal("Bot 4: 8C", TextAt(Table + "mTableText"));
            // In the 12-card hand, place 5 is the eight of hearts (40), the lowest card that beats
            // the eight of clubs.
            UnityPlayer.Click(Table + "mHintButton");
            Assert.True(Raised(5));
            Assert.Equal("mPukeImages[40]", CardAt(Hand + "5"));

            // Passing lowers the raised card; the pass is then found among the sent requests as
            // subcmd 3 with betType 2 inside an escaped JSON string.
            UnityPlayer.Click(Table + "mPassButton");
            StepUntil(() => TextAt(Table + "mStateText") != "Your turn.");
            Assert.False(Raised(5));
            Assert.Contains(Server.ReceivedSnapshot(), r => r.Contains("\"subcmd\":3") && r.Contains("betType\\u0022:2"));
        }

        [Fact]
        public void OpensTheRoomListSitsDownWithABuyInAndGetsReady()
        {
            // With 3000 coins, the dialog's default buy-in is the whole wallet.
            string account = LogInNewAccount(3000);
            EnterRoom(0);
            Assert.Equal("Choose a seat to sit down.", TextAt(Table + "mStateText"));

            SitDown(0);
            // The dialog shows a 3,000 minimum, but the server asks for at least 3,700, so it
            // refuses the seat and the wallet stays at 3000.
            Assert.Equal("Minimum buy-in: 3,000", TextAt(BuyIn + "curMinCoin"));
            StepUntil(() => TextAt(Tips) == "The buy-in is too little: at least 3,700.");
            Assert.Equal(3000, Server.CoinOf(account));

            // The wallet is raised on both the server and the client, since the dialog's default
            // buy-in comes from the client's coin count.
            Server.Accounts.Find(account).Coin = 100000;
            LMMonoSingleton<LoginManager>.GetInstance().setAllCoin(100000);
            SitDown(0);
            StepUntil(() => TextAt(Table + "mStateText") == "Press READY to play.");
            // The whole wallet moves to the table: the server's wallet is 0, the sit request
            // carries room 1401, and the table shows 100,000.
            Assert.Equal(0, Server.CoinOf(account));
            Assert.Contains(Server.ReceivedSnapshot(), r => r.Contains("\"subcmd\":5,") && r.Contains("roomid\\u0022:\\u00221401"));
            Assert.Equal(NumberFormat.CoinFormat(100000), TextAt(Table + "mMoneyText"));

            UnityPlayer.Click(Table + "mReadyButton");
            // No deal is fixed in this test, so only the count of 13 dealt cards is checked.
            StepUntil(() => UnityPlayer.Find(Hand + "13") != null);
            Assert.Equal(13, Enumerable.Range(1, 13).Count(i => UnityPlayer.Find(Hand + i) != null));
        }

        [Fact]
        public void TheMoveLogHasALineForTheDealAndEachPlay()
        {
            SitAndDeal(2);
            UnityPlayer.Click(Table + "mMoveLogButton");
            Assert.Equal("A new round: 13 cards each.", TextAt(Table + "mMoveLogPanel/Content/0/gameStart"));
            Assert.Equal("Bot 4: 3C", TextAt(Table + "mMoveLogPanel/Content/1/playMove"));
            UnityPlayer.Click(Table + "mHintButton");
            UnityPlayer.Click(Table + "mPlayButton");
            StepUntil(() => TextAt(Table + "mMoveLogPanel/Content/5/playMove") != null);
            Assert.Equal(new[] { "4C", "5H", "7D", "8C" }.Select((c, i) => TextAt(Table + "mMoveLogPanel/Content/" + (i + 2) + "/playMove").EndsWith(": " + c)), new[] { true, true, true, true });
            UnityPlayer.Click(Table + "mMoveLogPanel/CloseButton");
            Assert.Null(UnityPlayer.Find(Table + "mMoveLogPanel"));
        }

        [Fact]
        public void ShowsTheProfileOfAPlayerAtTheTable()
        {
            SitAndDeal(3);
            UnityPlayer.Click(Table + "mPlayers/1/mHeadButton");
            StepUntil(() => UnityPlayer.Find("UIRoot/Game14ProfilePage") != null);
            // Chair 1's player is Bot 2, with 5,000,000 coins.
            Assert.Equal("Bot 2", TextAt("UIRoot/Game14ProfilePage/mNameText"));
            Assert.Equal(NumberFormat.CoinFormat(1000 * 5000), TextAt("UIRoot/Game14ProfilePage/mCoinText"));
            UnityPlayer.Click("UIRoot/Game14ProfilePage/mCloseButton");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find("UIRoot/Game14ProfilePage"));
        }

        [Fact]
        public void OpensTheRulesFromTheRoomListAndTheTable()
        {
            LogInNewAccount(100000);
            OpenRoomList();
            Assert.Equal("Big Two", TextAt(Rooms + "mTitleText"));
            // Room item 0 shows a blind of 100.
            Assert.Equal("100", TextAt(Rooms + "mRoomItems/0/mBlindText"));
            UnityPlayer.Click(Rooms + "mRuleButton");
            Assert.NotNull(UnityPlayer.Find("UIRoot/UIBig2RulePage/horizontalRoot"));
            UnityPlayer.Click("UIRoot/UIBig2RulePage/btnClose");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find("UIRoot/UIBig2RulePage"));

            UnityPlayer.Click(Rooms + "mRoomItems/0/mRoomPageItemButton");
            StepUntil(() => UnityPlayer.Find(Table) != null);
            UnityPlayer.Click(Table + "mMenuButton");
            // Opening the rules from the table's menu also closes the menu.
            UnityPlayer.Click("UIRoot/UIGame14Options/RuleBtn");
            UnityPlayer.Step(0.1f);
            Assert.NotNull(UnityPlayer.Find("UIRoot/UIBig2RulePage/horizontalRoot"));
            Assert.Null(UnityPlayer.Find("UIRoot/UIGame14Options"));
            UnityPlayer.Click("UIRoot/UIBig2RulePage/btnClose");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find("UIRoot/UIBig2RulePage"));
        }

        [Fact]
        public void LeavesTheTableAfterConfirmingWithTheChipsBackInTheWallet()
        {
            string account = LogInNewAccount(100000);
            EnterRoom(0);
            // Sitting at chair 1 buys in with all 100000, so the server's wallet drops to 0.
            SitDown(1);
            StepUntil(() => TextAt(Table + "mStateText") == "Press READY to play.");
            Assert.Equal(0, Server.CoinOf(account));
            UnityPlayer.Click(Table + "mMenuButton");
            // The menu offers Stand Up, and going back to the room asks for confirmation first.
            Assert.Equal("Stand Up", TextAt("UIRoot/UIGame14Options/mStandOprText"));
            UnityPlayer.Click("UIRoot/UIGame14Options/mBackToRoomButton");
            Assert.Equal("Leave the table and go back to the lobby?", TextAt("UIRoot/UIMessageBoxPage/mContentText"));
            UnityPlayer.Click("UIRoot/UIMessageBoxPage/mOkButton");
            StepUntil(() => UnityPlayer.Find(Table) == null);
            // Leaving returns the chips to the server's wallet; the lobby then shows 100,000, and
            // the room list shows room 1401 again.
            Assert.Equal(100000, Server.CoinOf(account));
            StepUntil(() => TextAt("UIRoot/UILobby/mPlayerInfo/mChipsText") == NumberFormat.CoinFormat(100000));
            StepUntil(() => TextAt(Rooms + "mRoomItems/0/mIndexText") == "1401");
        }
    }
}
