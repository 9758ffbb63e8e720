using System.Linq;
using Game6;
using GameServer;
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
        // the history page of the portrait lobby (the login chooses it)
        const string History = "UIRoot/Game6HistoryPageVertical/";

        static void OpenRoomList()
        {
            OpenFromTheCarousel("6");
            StepUntil(() => UnityPlayer.Find(Rooms + "mItemCatch/621") != null);
        }

        static void EnterRoom(string roomId)
        {
            OpenRoomList();
            UnityPlayer.Click(Rooms + "mItemCatch/" + roomId + "/mEnterButton");
            // The room id text shows once the table has its room, and one more step passes before
            // the first tap.
            StepUntil(() => TextAt(Table + "mRoomIdText") == "ROOM " + roomId);
            UnityPlayer.Step(0.1f);
        }

        /// <summary>Buys chips in with the chips page: that many steps of +1 (one blind of credits each); the credits
        /// after it.</summary>
        /// <summary>The bar's chips button (buy in or cash out) and its page, ready for taps.</summary>
        static void OpenChipsPage(string button)
        {
            UnityPlayer.Click(Bar + button);
            StepUntil(() => UnityPlayer.Find(Chips + "mAddOneButton") != null);
            UnityPlayer.Step(0.1f);
        }

        /// <summary>
        /// Each +1 is one blind of credits: 10 in 601, 604 and 605, and 50 in 611, 612 and 613.
        /// Each credit costs 10 cash.
        /// </summary>
        static void CallIn(int steps, string creditsAfter)
        {
            OpenChipsPage("mConvertButton");
            for (int i = 0; i < steps; i++)
            {
                UnityPlayer.Click(Chips + "mAddOneButton");
            }
            UnityPlayer.Click(Chips + "mConfirmButton");
            StepUntil(() => TextAt(Credits) == creditsAfter);
        }

        /// <summary>
        /// The sort order is read from the rows' y positions.
        /// </summary>
        static float RowY(string roomId) => UnityPlayer.Find(Rooms + "mItemCatch/" + roomId).transform.localPosition.y;

        [Fact]
        public void OpensSortsSearchesAndEntersARoom()
        {
            string account = LogInNewAccount(100000);
            OpenRoomList();
            string[] shown = UnityPlayer.Find(Rooms + "mItemCatch").GetComponentsInChildren<UIRoomSevenPageItem>().Select(i => i.name).ToArray();
            // The names are sorted here, so the check covers which rooms are listed whatever order
            // they show in.
            Assert.Equal(new[] { "601", "602", "603", "604", "605", "611", "612", "613", "621" }, shown.OrderBy(s => s));
            Assert.Equal("200,000", TextAt(Rooms + "mItemCatch/621/mRoyalText"));

            // the room number column, then again the other way
            UnityPlayer.Click(Rooms + "mSortButton/0");
            UnityPlayer.Step(0.1f);
            // Only the flip is checked, not which way the first click sorts.
            bool firstWay = RowY("601") > RowY("621");
            UnityPlayer.Click(Rooms + "mSortButton/0");
            UnityPlayer.Step(0.1f);
            Assert.NotEqual(firstWay, RowY("601") > RowY("621"));

            // the search keeps the rooms whose number ends with the text
            UnityPlayer.Type(Rooms + "mSearchInput", "2");
            // Searching "2" keeps 602 and 612 but drops 601.
            UnityPlayer.Step(0.1f);
            Assert.NotNull(UnityPlayer.Find(Rooms + "mItemCatch/602"));
            Assert.NotNull(UnityPlayer.Find(Rooms + "mItemCatch/612"));
            Assert.Null(UnityPlayer.Find(Rooms + "mItemCatch/601"));

            UnityPlayer.Click(Rooms + "mItemCatch/602/mEnterButton");
            StepUntil(() => TextAt(Table + "mRoomIdText") == "ROOM 602");
            Assert.Equal(account, TextAt(Table + "mPlayerNameText"));
            Assert.Equal("0", TextAt(Credits));
            Assert.Null(UnityPlayer.Find(Table + "mCashierButton")); // the login shows this account no cashier
            // the page subscribed to the lobby: the list under the machine shows its new player
            StepUntil(() => TextAt(Rooms + "mItemCatch/602/mNameText") == account);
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
            // The cash left is 100,000 - 12 × 50 × 10 = 94,000.
            Assert.Equal("CASH: 94,000", TextAt(Chips + "mCashText"));
            UnityPlayer.Click(Chips + "mConfirmButton");
            StepUntil(() => TextAt(Credits) == "600");
            Assert.Equal(94000, Server.CoinOf(account));
            Assert.Null(UnityPlayer.Find(Chips));

            // out: one step of -10 is too many (back to nothing), then one step of +1
            StepUntil(() => UnityPlayer.Find(Bar + "mCoinOutButton") != null);
            OpenChipsPage("mCoinOutButton");
            Assert.Equal("COIN OUT", TextAt(Chips + "mTitleText"));
            // Minus ten from zero stays at zero.
            UnityPlayer.Click(Chips + "mReduceTenButton");
            Assert.Equal("0", TextAt(Chips + "mBuyCountText"));
            UnityPlayer.Click(Chips + "mAddOneButton");
            UnityPlayer.Click(Chips + "mConfirmButton");
            StepUntil(() => TextAt(Credits) == "100");
            // One step out moves 500 credits here: credits go from 600 to 100, and cash from
            // 94,000 + 5,000 to 99,000.
            Assert.Equal(99000, Server.CoinOf(account));
        }

        static string CardAt(int place) => UnityPlayer.Find(Table + "mCardPoker/mCardImages/" + place).GetComponent<Image>().sprite.name;

        /// <summary>The first bet on the set cards (their first four are dealt).</summary>
        static void Bet(int[] cards)
        {
            Server.SevenPokerNextCards = cards;
            UnityPlayer.Step(0.5f);
            UnityPlayer.Click(Bar + "mBetButton");
            // Only the first four cards are dealt on the bet, so the fourth card (place 3) marks
            // the deal as done.
            StepUntil(() => UnityPlayer.Find(Table + "mCardPoker/mCardImages/3") != null && CardAt(3) == Sprite(cards[3]));
        }

        /// <summary>Hold: no more bets, the other three cards are dealt and the hand compared.</summary>
        static void Hold(int[] cards)
        {
            // The hold is the fold button. The hand is done once place 6, the seventh card,
            // matches.
            UnityPlayer.Step(1.5f);
            UnityPlayer.Click(Bar + "mFoldButton");
            StepUntil(() => UnityPlayer.Find(Table + "mCardPoker/mCardImages/6") != null && CardAt(6) == Sprite(cards[6]));
        }

        /// <summary>The result shown, the win saved, shown to take and taken: the credits after it.</summary>
        static void TakeWin(string creditsAfter)
        {
            // The bet button reads SAVE once the result shows, which may take up to 15 seconds.
            StepUntil(() => TextAt(Bar + "mBetButton") == "SAVE", 15f);
            UnityPlayer.Click(Bar + "mBetButton");
            StepUntil(() => UnityPlayer.Find(Table + "mStopWinButoon") != null);
            UnityPlayer.Click(Table + "mStopWinButoon");
            StepUntil(() => TextAt(Credits) == creditsAfter, 15f);
        }

        /// <summary>
        /// A card with no sprite is expected under the name "Joker".
        /// </summary>
        static string Sprite(int card) => UIGame6Root.GetPokerFormIdx(card)?.name ?? "Joker";

        [Fact]
        public void BetsHoldsDealsShowsTheResultAndTakesTheWin()
        {
            string account = LogInNewAccount(100000);
            EnterRoom("601");
            CallIn(1, "10");
            // four aces in the first four cards, then 2D 3H 4C
            int[] cards = { 1, 17, 33, 49, 2, 19, 36 };
            Bet(cards);
            Assert.Equal("1D", CardAt(0));
            Assert.Null(UnityPlayer.Find(Table + "mCardPoker/mCardImages/4"));
            // The single bet takes all 10 credits.
            StepUntil(() => TextAt(Credits) == "0");

            // held with no credits left: four of a kind, 40 times the bet; the next round waits for a bet
            Hold(cards);
            Assert.Equal("4C", CardAt(6));
            // Four of a kind pays 40 × 10 = 400.
            TakeWin("400");
            Assert.Null(UnityPlayer.Find(Table + "mCardPoker/mCardImages/0"));
            // The one step in cost 10 credits × 10 cash = 100.
            Assert.Equal(100000 - 100, Server.CoinOf(account));
        }
            /// <summary>Cashes every credit out (one step of +1 asks for more than there is: the server gives what there is).</summary>
        static void CallOutAll()
        {
            OpenChipsPage("mCoinOutButton");
            UnityPlayer.Click(Chips + "mAddOneButton");
            UnityPlayer.Click(Chips + "mConfirmButton");
            StepUntil(() => TextAt(Credits) == "0");
        }

        /// <summary>The exit button's confirm box, answered.</summary>
        static void Exit(bool ok)
        {
            UnityPlayer.Click(Table + "mExitButton");
            StepUntil(() => UnityPlayer.Find("UIRoot/Game6TishiPage/mOkButton") != null);
            UnityPlayer.Step(0.1f);
            UnityPlayer.Click("UIRoot/Game6TishiPage/" + (ok ? "mOkButton" : "mCancelButton"));
        }

        static string CashText() => UnityPlayer.Find(Table + "mGameChips").transform.Find("mCashText").GetComponent<Text>().text;

        [Fact]
        public void SetsFulRefreshesTheBalanceShowsTheRulesAndTheRoomHistory()
        {
            string account = LogInNewAccount(100000);
            EnterRoom("612");
            // Two steps of 50 credits, with FUL starting at A.
            CallIn(2, "100");
            Assert.Equal("FUL A", TextAt(Table + "mGameChips/mTFFULText"));

            // FUL: the page's buttons are named by rank
            UnityPlayer.Click(Bar + "mFullHouseBtn");
            StepUntil(() => UnityPlayer.Find("UIRoot/Game6EditFULPage/mConfirmButton") != null);
            UnityPlayer.Step(0.1f);
            // Button 4 sets FUL to fours.
            UnityPlayer.Click("UIRoot/Game6EditFULPage/mSelectButton/4");
            UnityPlayer.Click("UIRoot/Game6EditFULPage/mConfirmButton");
            StepUntil(() => TextAt(Table + "mGameChips/mTFFULText") == "FUL 4");
            Assert.Null(UnityPlayer.Find("UIRoot/Game6EditFULPage"));

            // the cash changed elsewhere shows after a refresh
            Account a = Server.Accounts.Find(account);
            // The account is changed under its own lock, since the server runs alongside the test
            // and uses the same object.
            lock (a) a.Coin += 5000;
            UnityPlayer.Click(Bar + "mCashRefreshButton");
            // The balance is 100,000 - 1,000 for the 100 credits + 5,000 = 104,000.
            StepUntil(() => CashText() == "CASH: 104,000");

            // the rules' pages: the first alone, then the second
            UnityPlayer.Click(Table + "mRulerButton");
            StepUntil(() => UnityPlayer.Find("UIRoot/Game6RulesPage/mPage1RightBtn") != null);
            UnityPlayer.Step(0.1f);
            // The ?? lets one check cover both later pages, and neither may exist yet.
            Assert.Null(UnityPlayer.Find("UIRoot/Game6RulesPage/mPg2") ?? UnityPlayer.Find("UIRoot/Game6RulesPage/mPg3"));
            UnityPlayer.Click("UIRoot/Game6RulesPage/mPage1RightBtn");
            Assert.NotNull(UnityPlayer.Find("UIRoot/Game6RulesPage/mPg2"));
            Assert.Null(UnityPlayer.Find("UIRoot/Game6RulesPage/mPg1"));
            UnityPlayer.Click("UIRoot/Game6RulesPage/mCloseButton");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find("UIRoot/Game6RulesPage"));

            // a hand with nothing, held at once; then out of the room, its history from the room list
            Server.SevenPokerResultSeconds = 0.2;
            int[] cards = { 2, 20, 37, 55, 7, 25, 42 };
            Bet(cards);
            Hold(cards);
            // The next round has begun once the coin out button is back and the cards are cleared.
            StepUntil(() => UnityPlayer.Find(Bar + "mCoinOutButton") != null && UnityPlayer.Find(Table + "mCardPoker/mCardImages/0") == null);
            // The 50 credits left after the 50 bet go back as cash.
            CallOutAll();
            Exit(true);
            StepUntil(() => UnityPlayer.Find(Table) == null && UnityPlayer.Find(Rooms + "mItemCatch/612") != null);
            UnityPlayer.Click(Rooms + "mItemCatch/612/mHistoryButton");
            StepUntil(() => TextAt(History + "mPlayerText") == account);
            Assert.Equal("612", TextAt(History + "mHistoryIdText"));
            // One bet in 612 is one blind, 50 credits.
            Assert.Equal("Bet: 50", TextAt(History + "mBetText"));
            Assert.Equal("Score: 0", TextAt(History + "mScoreText"));
            Assert.Equal("2D", UnityPlayer.Find(History + "mCardImage/0").GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void TurnsThePageLeavesWithTheConfirmBoxAndOpensTheCashier()
        {
            // The second argument gives this account the cashier button.
            LogInNewAccount(100000, true);
            EnterRoom("621");
            UnityPlayer.Step(0.1f);
            Assert.Equal(UIGame6PositionChange.enPositionType.HorizontalScreen, UnityPlayer.Find(Table).GetComponent<UIGame6PositionChange>().CurPositionType);

            // portrait: the table's pages turn their root
            UnityPlayer.Click(Table + "mChangeButton");
            Assert.Equal(UIGame6PositionChange.enPositionType.VerticalScreen, UnityPlayer.Find(Table).GetComponent<UIGame6PositionChange>().CurPositionType);
            Exit(false);
            // In portrait the confirm box's root is turned by 90 degrees.
            Assert.Equal(90f, UnityPlayer.Find("UIRoot/Game6TishiPage/Root").transform.localRotation.eulerAngles.z);
            UnityPlayer.Click("UIRoot/Game6TishiPage/mCloseButton");
            UnityPlayer.Step(0.1f);
            Assert.NotNull(UnityPlayer.Find(Table));

            // the cashier (the login shows it to this account): the bank page over the machine
            UnityPlayer.Click(Table + "mCashierButton");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIBankPageForVertical") != null);
            // The bank page is closed straight through UIManager by its resource path.
            UIManager.CloseUI(UIManager.GetBankPageResPath());

            Exit(true);
            StepUntil(() => UnityPlayer.Find(Table) == null);
            Assert.NotNull(UnityPlayer.Find(Rooms + "mItemCatch/621"));
            Assert.NotNull(UnityPlayer.Find("UIRoot/UILobby"));
        }
            [Fact]
        public void PaysTheFulBonusOnTheFulRankAndFiveOfAKindWithTheJokers()
        {
            LogInNewAccount(100000);
            EnterRoom("604");
            CallIn(5, "50");
            // a full house of aces, the FUL rank: 10 times the bet and the FUL bonus of 20 times
            int[] fullHouse = { 1, 17, 33, 13, 29, 2, 19 };
            Bet(fullHouse);
            Hold(fullHouse);
            // The bet is 10 of the 50 credits, so 10 × 10 + 20 × 10 = 300 comes back, and 50 - 10
            // + 300 = 340.
            TakeWin((50 - 10 + 100 + 200).ToString());
            // three threes and the two jokers: five of a kind, 200 times the bet
            int[] fiveOfAKind = { 65, 66, 3, 19, 35, 8, 40 };
            Bet(fiveOfAKind);
            Hold(fiveOfAKind);
            // Five of a kind pays 200 × 10 = 2,000. The credits text has a thousands separator, so
            // 2,330 is compared as "2,330".
            TakeWin((340 - 10 + 2000).ToString("#,0"));
        }

        [Fact]
        public void RefusesToSellMoreChipsThanTheCashAndToLeaveWithCreditsLeft()
        {
            string account = LogInNewAccount(150);
            EnterRoom("605");
            // One step costs 100 of the 150 cash, leaving 50.
            CallIn(1, "10");
            Assert.Equal(50, Server.CoinOf(account));

            // another step would cost 100 cash: the page adds nothing and nothing moves
            OpenChipsPage("mConvertButton");
            UnityPlayer.Click(Chips + "mAddOneButton");
            // The next step would cost 100 with only 50 left, so the count stays 0.
            Assert.Equal("0", TextAt(Chips + "mBuyCountText"));
            Assert.Equal("CASH: 50", TextAt(Chips + "mCashText"));
            UnityPlayer.Click(Chips + "mCloseButton");
            StepUntil(() => UnityPlayer.Find(Chips) == null);
            Assert.Equal("10", TextAt(Credits));
            Assert.Equal(50, Server.CoinOf(account));

            // leaving with credits: the server says why and the machine stays (once the room list's tip has gone)
            StepUntil(() => UnityPlayer.Find("UIRoot/UITipsPage") == null);
            Exit(true);
            // This is the server's refusal text, word for word.
            StepUntil(() => TextAt("UIRoot/UITipsPage/mContentText") == "The game is not over yet or There are still chips not taken out");
            Assert.NotNull(UnityPlayer.Find(Table));
        }
            /// <summary>Another player's client: a plain WebSocket logged in to the stand-in server, sending what the
        /// table would send (what it gets back is read and dropped).</summary>
        sealed class OtherClient : System.IDisposable
        {
            readonly System.Net.WebSockets.ClientWebSocket mSocket = new System.Net.WebSockets.ClientWebSocket();

            public OtherClient(string account)
            {
                mSocket.ConnectAsync(new System.Uri("ws://127.0.0.1:" + Server.Port + "/"), default).Wait();
                System.Threading.Tasks.Task.Run(async () =>
                {
                    byte[] buffer = new byte[65536];
                    while (mSocket.State == System.Net.WebSockets.WebSocketState.Open)
                        await mSocket.ReceiveAsync(buffer, default);
                });
                // The login (cmd 1) uses the same password the test gave the account.
                Send("{\"cmd\":1,\"body\":{\"account\":\"" + account + "\",\"password\":\"pw\",\"version\":218}}");
            }

            public void Send(string json) =>
                mSocket.SendAsync(System.Text.Encoding.UTF8.GetBytes(json), System.Net.WebSockets.WebSocketMessageType.Text, true, default).Wait();

            /// <summary>
            /// The game data travels as a JSON string inside the message. Only its double quotes
            /// are escaped, so the data must hold no backslashes.
            /// </summary>
            public void Game(int subCmd, string data) =>
                Send("{\"cmd\":9,\"gameid\":\"6\",\"subcmd\":" + subCmd + ",\"data\":\"" + data.Replace("\"", "\\\"") + "\"}");

            public void Dispose() => mSocket.Dispose();
        }

        [Fact]
        public void WatchesAMachineAnotherPlayerPlays()
        {
            // A fresh six-character name per run keeps the account from clashing with an earlier
            // one.
            string other = "player" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
            Server.AddAccount(other, "pw", 100000);
            using (OtherClient client = new OtherClient(other))
            {
                // Machine 613 is taken with cmd 41, then 2 steps are bought in with subcmd 1.
                client.Send("{\"cmd\":41,\"body\":{\"gameid\":\"6\",\"roomid\":\"613\"}}");
                client.Game(1, "{\"callCoinCount\":2}");
                // 2 steps of 50 credits at 10 cash cost 1,000. Waiting for this makes sure the
                // machine is taken before the watcher enters.
                StepUntil(() => Server.CoinOf(other) == 99000);

                LogInNewAccount(100000);
                EnterRoom("613");
                Assert.Equal(other, TextAt(Table + "mPlayerNameText"));
                // The watcher gets the view-mode label and no bet button.
                Assert.NotNull(UnityPlayer.Find(Table + "mViewModeText"));
                Assert.Null(UnityPlayer.Find(Bar + "mBetButton"));

                // the player's bet and deal show on the watcher's machine
                int[] cards = { 5, 21, 37, 53, 6, 22, 38 };
                Server.SevenPokerNextCards = cards;
                // The other player's bet (subcmd 4) is placed on the set cards.
                client.Game(4, "{\"betType\":5}");
                StepUntil(() => UnityPlayer.Find(Table + "mCardPoker/mCardImages/3") != null && CardAt(3) == Sprite(cards[3]));
                // The bet took 50 of the other player's 100 credits.
                Assert.Equal("50", TextAt(Credits));
            }
        }
    }
}
