using System.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>Birds Party (game 21) against the stand-in server: entering from the lobby's common room-enter path,
    /// a spin whose board cascades, changing the bet, automatic spins, the free game, leaving, and the server's
    /// refusals and sending out. Boards are set through the server's next symbols: column by column from the bottom
    /// (4 columns of 4 at the first stage), then each cascade stage's new symbols.</summary>
    public class BirdsPartyTests : GameTest
    {
        const string Table = "UIRoot/UIGame21Root/";
        const string Ui = Table + "m_UIScp/";
        const string Spin = Table + "m_SpinButtonScp";
        const string Tips = "UIRoot/UITipsPage/mContentText";

        /// <summary>A board with no group to win: 1 and 2 in turn, shifted each column.</summary>
        static readonly int[] Quiet = { 1, 2, 1, 2, 2, 1, 2, 1, 1, 2, 1, 2, 2, 1, 2, 1 };

        static void NextSymbols(params int[] symbols)
        {
            // Earlier symbols that were never drawn are dropped, so that they cannot come ahead of
            // this board.
            Server.BirdsPartyNextSymbols.Clear();
            foreach (int s in symbols) Server.BirdsPartyNextSymbols.Enqueue(s);
        }

        /// <summary>
        /// The trailing comma keeps subcmd 1 from matching 10 to 19.
        /// </summary>
        static int Requests(int subCmd) =>
            Server.ReceivedSnapshot().Count(r => r.Contains("\"gameid\":\"21\"") && r.Contains("\"subcmd\":" + subCmd + ","));

        static int Reverts() => Server.ReceivedSnapshot().Count(r => r.StartsWith("{\"cmd\":8"));

        static Game21.UIGame21MidSprite Board() => UnityPlayer.Find(Table + "m_MidSpriteScp").GetComponent<Game21.UIGame21MidSprite>();

        static bool Still() => TextAt(Spin + "/mStateText") == "SPIN";

        const string SlotPages = "UIRoot/UIRoomSlotMachine/m_DragonScroll/";

        /// <summary>Logs in and enters Birds Party from the slot room (lobby item 17), the fifth game's page (the
        /// room-enter request, cmd 41).</summary>
        static string EnterTable(long coins)
        {
            string account = LogInNewAccount(coins);
            OpenFromTheCarousel("17");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIRoomSlotMachine/m_SlotMachineItemArray/21/m_HaveGameAndShowRoot") != null);
            UnityPlayer.Click(SlotPages + "Content/4/m_TouchButton");
            UnityPlayer.Step(0.5f);
            UnityPlayer.Click(SlotPages + "Content/4/m_TouchButton");
            // The table's number 2101 shows once the table is entered.
            StepUntil(() => TextAt(Ui + "mTableIdText") == "2101");
            return account;
        }

        [Fact]
        public void EntersAndASpinCascadesWithItsWinAndBalance()
        {
            string account = EnterTable(10000);
            Assert.Equal("10", TextAt(Ui + "mBetText"));
            Assert.Equal("Stage 1", TextAt(Ui + "mStageText"));
            Assert.Equal("10,000", TextAt(Table + "m_PlayerInfoScp/mCoinText"));

            // column 0 is four 3s: they go (10 * 3 * (4 - 3) = 30), 4 5 6 7 fall in, and nothing more wins
            NextSymbols(new[] { 3, 3, 3, 3 }.Concat(Quiet.Skip(4)).Concat(new[] { 4, 5, 6, 7 }).ToArray());
            UnityPlayer.Click(Spin);
            // The first stage shows the drawn column before the cascade replaces it.
            StepUntil(() => TextAt(Table + "m_MidSpriteScp/mColumns/0") == "3 3 3 3");
            Assert.Equal("...", TextAt(Spin + "/mStateText"));
            StepUntil(() => TextAt(Table + "m_MidSpriteScp/mColumns/0") == "4 5 6 7");
            StepUntil(Still);
            // Column 1 is untouched by the cascade and still reads Quiet's second column from the
            // bottom.
            Assert.Equal("2 1 2 1", TextAt(Table + "m_MidSpriteScp/mColumns/1"));
            Assert.Equal("30", TextAt(Ui + "mTotalWinText"));
            Assert.Equal("x1", TextAt(Ui + "mOverrideText"));
            // The balance is 10,000 minus the bet of 10 plus the win of 30, which is 10,020.
            Assert.Equal("10,020", TextAt(Table + "m_PlayerInfoScp/mCoinText"));
            Assert.Equal(10020, Server.CoinOf(account));
        }

        /// <summary>Ten groups of more than five move the board to the next stage (five columns); here one spin's
        /// cascade of ten full boards, 1s and 2s in turn.</summary>
        [Fact]
        public void TenBigGroupsTakeTheBoardToTheNextStage()
        {
            string account = EnterTable(10000);
            // Ten full boards, each a single group of 16, alternate 1s and 2s. Quiet then ends the
            // cascade.
            NextSymbols(Enumerable.Range(0, 10).SelectMany(i => Enumerable.Repeat(1 + i % 2, 16)).Concat(Quiet).ToArray());
            UnityPlayer.Click(Spin);
            // The counter passes through halfway, at five of ten groups.
            StepUntil(() => TextAt(Ui + "mNeedSymbolText") == "5/10");
            // Ten cascade steps take longer than the default wait.
            StepUntil(() => TextAt(Ui + "mStageText") == "Stage 2", 20f);
            StepUntil(Still);
            Assert.Equal("0/10", TextAt(Ui + "mNeedSymbolText"));
            // Each full board pays 10 * symbol * (16 - 3), so 130 for the 1s and 260 for the 2s.
            // Five of each gives 1,950.
            Assert.Equal("1,950", TextAt(Ui + "mTotalWinText")); // 10 * 13 * (5 * 1 + 5 * 2)
            // 10,000 - 10 + 1,950 = 11,940.
            Assert.Equal(10000 - 10 + 1950, Server.CoinOf(account));

            // There are 25 symbols for the five-by-five board. (i / 5 + i % 5) % 2 alternates
            // along both axes, so column 4 (i 20 to 24) reads 1 2 1 2 1.
            NextSymbols(Enumerable.Range(0, 25).Select(i => 1 + (i / 5 + i % 5) % 2).ToArray());
            UnityPlayer.Click(Spin);
            StepUntil(() => TextAt(Table + "m_MidSpriteScp/mColumns/4") == "1 2 1 2 1");
            StepUntil(Still);
        }

        [Fact]
        public void ChangesTheBetAtTheSideAndFromTheMenu()
        {
            string account = EnterTable(10000);
            UnityPlayer.Click(Ui + "mBetAddButton");
            StepUntil(() => TextAt(Ui + "mBetText") == "20");
            UnityPlayer.Click(Ui + "mBetSubButton");
            StepUntil(() => TextAt(Ui + "mBetText") == "10");
            UnityPlayer.Click(Ui + "mBetSubButton");
            StepUntil(() => TextAt(Ui + "mBetText") == "500"); // down from the first bet goes round to the last
            UnityPlayer.Click(Ui + "mBetMenuButton");
            // Menu item 3 is the bet of 100. Choosing it closes the menu.
            UnityPlayer.Click(Ui + "mBetItems/3");
            StepUntil(() => TextAt(Ui + "mBetText") == "100");
            Assert.False(UnityPlayer.Find(Table + "m_UIScp").transform.Find("mBetMenu").gameObject.activeSelf);

            NextSymbols(Quiet);
            UnityPlayer.Click(Spin);
            // A spin on a quiet board costs only the bet: 10,000 - 100 = 9,900.
            StepUntil(() => TextAt(Table + "m_PlayerInfoScp/mCoinText") == "9,900");
            Assert.Equal(9900, Server.CoinOf(account));
        }

        [Fact]
        public void ALongPressSpinsByItselfUntilPressedAgain()
        {
            EnterTable(10000);
            // Twenty quiet boards are enough that the automatic spins never draw an empty queue.
            NextSymbols(Enumerable.Repeat(Quiet, 20).SelectMany(b => b).ToArray());
            int before = Requests(1);
            UnityPlayer.Press(Spin);
            // Half a second held is not yet a long press, while 1.1 seconds is.
            UnityPlayer.Step(0.5f);
            Assert.Equal(before, Requests(1)); // not yet a long press
            UnityPlayer.Step(0.6f);
            UnityPlayer.Release(Spin);
            Assert.Equal("AUTO", TextAt(Spin + "/mStateText"));
            // the third spin's result shown, the next not yet asked for
            StepUntil(() => Requests(1) >= before + 3 && Board().GetStatus == Game21.UIGame21MidSprite.MidSprite_Status.Default
                && TextAt(Table + "m_PlayerInfoScp/mCoinText") == NumberFormat.CoinFormat(10000 - 10 * (Requests(1) - before)), 20f);

            // stopped while waiting for the next automatic spin: no more spins, and the button spins once again
            UnityPlayer.Click(Spin);
            StepUntil(Still);
            int spins = Requests(1);
            // Three seconds with no new request show that the automatic spins stopped.
            UnityPlayer.Step(3f);
            Assert.Equal(spins, Requests(1));
            Assert.Equal(NumberFormat.CoinFormat(10000 - 10 * (spins - before)), TextAt(Table + "m_PlayerInfoScp/mCoinText"));
            UnityPlayer.Click(Spin);
            StepUntil(() => Requests(1) == spins + 1);
            StepUntil(Still);
        }

        [Fact]
        public void ThreeFreeSymbolsRunTenFreeSpinsThatCannotBeLeft()
        {
            string account = EnterTable(10000);
            int[] free = (int[])Quiet.Clone();
            // Three 8s go at column 0 from the bottom, column 1 third up and column 3 second up.
            // None touches another.
            free[0] = free[6] = free[13] = 8;
            // There is one quiet board for each of the ten free spins.
            NextSymbols(free.Concat(Enumerable.Repeat(Quiet, 10).SelectMany(b => b)).ToArray());
            // Free spins are counted as subcmd 2 requests.
            int before = Requests(2);
            UnityPlayer.Click(Spin);
            StepUntil(() => TextAt(Ui + "mStageText") == "Free Game");
            Assert.Equal("x1", TextAt(Ui + "mOverrideText"));

            UnityPlayer.Click(Ui + "mBackButton");
            Assert.Equal("You can't leave during the free game.", TextAt(Tips));

            // Ten free spins run longer than the default wait.
            StepUntil(() => TextAt(Ui + "mFreeCountText") == "10/10", 40f);
            StepUntil(() => TextAt(Ui + "mStageText") == "Stage 1", 10f);
            Assert.Equal(before + 10, Requests(2));
            // Only the paid spin's 10 was taken. The free spins drew quiet boards and won nothing.
            Assert.Equal(9990, Server.CoinOf(account));
            StepUntil(Still);
        }

        /// <summary>From the slot room in, a spin, and out again to the slot room; a double tap there enters once.</summary>
        [Fact]
        public void LeavesForThePageItCameFrom()
        {
            string account = EnterTable(10000);
            NextSymbols(Quiet);
            UnityPlayer.Click(Spin);
            StepUntil(() => TextAt(Table + "m_PlayerInfoScp/mCoinText") == "9,990");
            StepUntil(Still);

            UnityPlayer.Click(Ui + "mBackButton");
            Assert.Equal("Leave the table and go back to the lobby?", TextAt("UIRoot/UIMessageBoxPage/mContentText"));
            UnityPlayer.Click("UIRoot/UIMessageBoxPage/mOkButton");
            StepUntil(() => UnityPlayer.Find(Table) == null);
            Assert.Equal(UIManager.SlotMachineUI, UIManager.GetStackTopUiName());
            Assert.NotNull(UnityPlayer.Find("UIRoot/UIRoomSlotMachine/m_GameListRoot"));
            Assert.Null(UnityPlayer.Find("UIRoot/UIMessageBoxPage"));
            Assert.Equal("9,990", TextAt("UIRoot/UILobby/mPlayerInfo/mChipsText"));
            // The server no longer holds the player in a game.
            Assert.Equal("", Server.Accounts.Find(account).InGameId);

            int enters = Requests("41");
            UnityPlayer.Click(SlotPages + "Content/4/m_TouchButton");
            UnityPlayer.Click(SlotPages + "Content/4/m_TouchButton");
            StepUntil(() => TextAt(Ui + "mTableIdText") == "2101");
            Assert.Equal(enters + 1, Requests("41"));
        }

        /// <summary>The connection lost at the table (the server stopped): the server keeps the player in the room, and
        /// the next login enters the table again.</summary>
        [Fact]
        public void TheLoginAfterALostConnectionEntersTheTableAgain()
        {
            string account = EnterTable(10000);
            LogInAgainAfterTheServerRestarts(account, Table);
            StepUntil(() => TextAt(Ui + "mTableIdText") == "2101");
            Assert.Equal("21", LMMonoSingleton<LobbyManager>.GetInstance().getCurrentGame());
        }

        [Fact]
        public void SendsOutForASpinBeyondTheMoneyAndWhenIdle()
        {
            // Five coins are below the smallest bet of 10.
            string account = EnterTable(5);
            // the room's tip goes first: a tip opened while another shows keeps the other's start time
            StepUntil(() => UnityPlayer.Find("UIRoot/UITipsPage") == null);
            UnityPlayer.Click(Spin);
            string tip = null;
            // The tip can close before the table does, so the last tip seen is kept.
            StepUntil(() => { tip = TextAt(Tips) ?? tip; return UnityPlayer.Find(Table) == null && tip != null; });
            Assert.Equal("Not enough coins.", tip);
            Assert.Equal(5, Server.CoinOf(account));

            // The idle limit is restored even if the test fails, because the server's setting
            // outlives this test.
            try
            {
                StepUntil(() => UnityPlayer.Find("UIRoot/UIRoomSlotMachine/m_GameListRoot") != null);
                UnityPlayer.Click(SlotPages + "Content/4/m_TouchButton");
                UnityPlayer.Click(SlotPages + "Content/4/m_TouchButton");
                StepUntil(() => TextAt(Ui + "mTableIdText") == "2101");
                StepUntil(() => UnityPlayer.Find("UIRoot/UITipsPage") == null);
                // Half a second of idling is enough to be sent out.
                Server.BirdsPartyIdleSeconds = 0.5;
                tip = null;
                StepUntil(() => { tip = TextAt(Tips) ?? tip; return UnityPlayer.Find(Table) == null && tip != null; });
                Assert.Equal("You were idle too long and left the table.", tip);
            }
            finally
            {
                Server.BirdsPartyIdleSeconds = 600;
            }
        }

        [Fact]
        public void TakesTheTableAgainAfterASpinLostWithTheConnection()
        {
            string account = EnterTable(10000);
            int reverts = Reverts();
            Server.Stop();
            // The loading page shows that the client has noticed the lost connection.
            StepUntil(() => UnityPlayer.Find("UIRoot/UILoadingPage") != null);
            UnityPlayer.Click(Spin); // lost: the table waits for its answer
            Assert.Equal("...", TextAt(Spin + "/mStateText"));
            Server.Start();
            // Reconnecting can take up to 20 seconds.
            StepUntil(() => Reverts() > reverts, 20f);
            StepUntil(Still);
            // The spin lost with the connection was never charged.
            Assert.Equal(10000, Server.CoinOf(account));

            NextSymbols(Quiet);
            UnityPlayer.Click(Spin);
            StepUntil(() => TextAt(Table + "m_PlayerInfoScp/mCoinText") == "9,990");
            StepUntil(Still);
        }
    }
}
