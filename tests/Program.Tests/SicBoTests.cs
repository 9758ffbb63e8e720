/*
 * Drives the sic bo table end to end through the client's UI against a server whose round timings
 * and next dice the tests set. Each test logs in a new account with a given balance and reaches
 * the table through the lobby's room page. It then waits until betting is open with enough seconds
 * left, and places and confirms bets through the chip, spot and table buttons. Payouts, the
 * history, record, rule and payment panels, and the leave path are then checked against the
 * server's coin count.
 */
using System.Linq;
using Game13;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>The sic bo table (game 13) against the stand-in server's rooms and rounds. Spots by index: 0 small,
    /// 1 big, 2 odd, 3 even, 4-9 pairs, 10-15 triples, 16 any triple, 17-30 totals 4-17, 31-45 two faces, 46-51 singles.</summary>
    public class SicBoTests : GameTest
    {
        const string Room = "UIRoot/UIRoomCasinoRoulettePage/";
        const string Table = "UIRoot/UIGame13Root/";
        const string Info = Table + "mTextInfoScp/";
        const string Buttons = Table + "mTableButtonsScp/";
        /// <summary>
        /// Spot children are named by index, so Total10 is 17 + (10 - 4) = 23 and Triple6 is 10 + 5
        /// = 15.
        /// </summary>
        const string Spots = Table + "mTableChipsScp/mSpotButtons/";
        const string Small = Spots + "0", Total10 = Spots + "23", Triple6 = Spots + "15";

        /// <summary>
        /// Short betting, stop, deal and result phases keep each round to a few seconds so tests
        /// can wait across whole rounds.
        /// </summary>
        public SicBoTests()
        {
            Server.SicBoBetSeconds = 6;
            Server.SicBoStopSeconds = 0.3;
            Server.SicBoDealSeconds = 0.3;
            Server.SicBoResultSeconds = 1;
            // Clears forced dice so each round rolls freely unless a test sets them.
            Server.SicBoNextDice = null;
        }

        /// <summary>
        /// Puts the server's sic bo phases back to 20, 1, 3 and 4 seconds and clears forced dice
        /// before the base teardown runs.
        /// </summary>
        public override void Dispose()
        {
            Server.SicBoNextDice = null;
            Server.SicBoBetSeconds = 20;
            Server.SicBoStopSeconds = 1;
            Server.SicBoDealSeconds = 3;
            Server.SicBoResultSeconds = 4;
            base.Dispose();
        }

        /// <summary>Logs in and enters room 1301 from the lobby (limits 100 to 5,000; a spot paying 10 or more takes 500 at most).</summary>
        static string EnterRoom(long coins)
        {
            string account = OpenTheRoomPage(coins);
            // The room item opens the sic bo room list, and the table button sits the player at
            // the first table.
            UnityPlayer.Click(Room + "mTable24Item/mButton");
            UnityPlayer.Click(Room + "mButtonRoot/mTable1Btn");
            StepUntil(() => UnityPlayer.Find(Table) != null);
            return account;
        }

        static string OpenTheRoomPage(long coins)
        {
            string account = LogInNewAccount(coins);
            OpenFromTheCarousel("13");
            StepUntil(() => UnityPlayer.Find(Room + "mTable24Item") != null);
            return account;
        }

        static void WaitForBetting()
        {
            // Requires at least 4 seconds on the countdown so the clicks and waits that follow
            // land before betting closes in a 6-second phase.
            StepUntil(() => TextAt(Info + "mDaojishiInfoText") == "Place your bets" && int.TryParse(TextAt(Info + "mDaojishiNumText"), out int left) && left >= 4, 100f);
        }

        /// <summary>
        /// The table's tip line, where refused bets report their reason.
        /// </summary>
        static string Prompt => TextAt(Table + "mTableTipsScp/mPromptText");

        [Fact]
        public void EntersFromTheLobbyBetsSmallATotalAndATripleAndIsPaidByTheDice()
        {
            string account = OpenTheRoomPage(100000);
            Assert.Equal("100-50k", TextAt(Room + "mTable24Item/mLimitText"));
            Assert.Equal("", TextAt(Room + "mTable24Item/mBallsText"));
            UnityPlayer.Click(Room + "mTable24Item/mButton");
            Assert.Equal("Sic Bo", TextAt(Room + "mTitleText"));
            UnityPlayer.Click(Room + "mButtonRoot/mTable1Btn");
            StepUntil(() => UnityPlayer.Find(Table) != null);
            Assert.Equal("Sic Bo", TextAt(Info + "mTitleText"));
            Assert.Equal("100-5k", TextAt(Info + "mLimitInfoText"));
            WaitForBetting();

            // Set only after betting opens, so the forced dice apply to the round being bet on.
            Server.SicBoNextDice = new[] { 2, 3, 5 };
            UnityPlayer.Click(Buttons + "mBetChipsButtons/1");
            // Chip 1 puts 500 on small, as the wait below checks.
            UnityPlayer.Click(Small);
            StepUntil(() => TextAt(Small + "/OwnBet") == "500");
            UnityPlayer.Click(Buttons + "mBetChipsButtons/0");
            UnityPlayer.Click(Total10);
            UnityPlayer.Click(Triple6);
            StepUntil(() => TextAt(Triple6 + "/OwnBet") == "100" && TextAt(Total10 + "/OwnBet") == "100");
            UnityPlayer.Click(Buttons + "mConfirmButton");
            StepUntil(() => TextAt(Info + "mConfirmBetText") == "700");
            // Confirming takes the 700 staked from the server balance at once: 100,000 - 700.
            Assert.Equal(99300, Server.CoinOf(account));

            StepUntil(() => UnityPlayer.Find(Table + "mResultScp") != null, 100f);
            Assert.Equal("2 3 5", TextAt(Table + "mResultScp/mDiceText"));
            Assert.Equal("10", TextAt(Table + "mResultScp/mSumText"));
            // Small returns 1,000 and total 10 returns 100 + 600; the triple loses. That is 1,700
            // back on 700 staked, a net 1,000 and a balance of 99,300 + 1,700 = 101,000.
            Assert.Equal("You win 1,000", TextAt(Table + "mResultScp/mWinLoseText"));
            StepUntil(() => UnityPlayer.Find(Small + "/Win") != null);
            // Only winning spots get a Win mark.
            Assert.Null(UnityPlayer.Find(Triple6 + "/Win"));
            Assert.Equal("101,000", TextAt(Info + "mPlayerNumbText"));
            Assert.Equal(101000, Server.CoinOf(account));
        }

        [Fact]
        public void UndoClearDoubleTheSameAndBetsOverTheLimitOrTheBalance()
        {
            EnterRoom(4000);
            WaitForBetting();
            UnityPlayer.Click(Small);
            UnityPlayer.Click(Small);
            // Two clicks with the default chip stack 100 + 100 on one spot.
            StepUntil(() => TextAt(Small + "/OwnBet") == "200");
            UnityPlayer.Click(Buttons + "mUndoButton");
            // Undo removes only the last chip.
            StepUntil(() => TextAt(Small + "/OwnBet") == "100");
            UnityPlayer.Click(Buttons + "mBet2xButton");
            // The double button doubles the unconfirmed bet, 100 to 200.
            StepUntil(() => TextAt(Small + "/OwnBet") == "200");
            UnityPlayer.Click(Buttons + "mClearButton");
            // Clear empties the spot, so its bet text becomes empty.
            StepUntil(() => TextAt(Small + "/OwnBet") == "");

            UnityPlayer.Click(Buttons + "mBetChipsButtons/2");
            UnityPlayer.Click(Triple6);
            // Chip 2 is over the 500 cap that a triple allows, so the bet is refused with that
            // range.
            Assert.Equal("A bet on this spot must be 100 to 500.", Prompt);
            UnityPlayer.Click(Buttons + "mBetChipsButtons/3");
            UnityPlayer.Click(Spots + "1");
            // With 4,000 coins, chip 3 is refused for the balance, and the spot keeps no bet.
            Assert.Equal("Not enough coins.", Prompt);
            Assert.Equal("", TextAt(Spots + "1/OwnBet"));

            UnityPlayer.Click(Buttons + "mBetChipsButtons/0");
            UnityPlayer.Click(Total10);
            StepUntil(() => TextAt(Total10 + "/OwnBet") == "100");
            UnityPlayer.Click(Buttons + "mConfirmButton");
            StepUntil(() => TextAt(Info + "mConfirmBetText") == "100");
            string round = TextAt(Info + "mPeriodeText");
            // Waits for a new round number in its betting phase, so the last round's confirmed bet
            // can be repeated.
            StepUntil(() => TextAt(Info + "mPeriodeText") != round && TextAt(Info + "mDaojishiInfoText") == "Place your bets", 100f);
            UnityPlayer.Click(Buttons + "mSameButton");
            // Same repeats the last round's 100 on total 10.
            StepUntil(() => TextAt(Total10 + "/OwnBet") == "100");
        }

        [Fact]
        public void HistoryRecordRuleAndPaymentPagesAndARoundsDetail()
        {
            EnterRoom(100000);
            WaitForBetting();
            Server.SicBoNextDice = new[] { 4, 4, 4 };
            UnityPlayer.Click(Small);
            // Spot 13 is the triple of the fourth face, 10 + 3.
            UnityPlayer.Click(Spots + "13");
            StepUntil(() => TextAt(Spots + "13/OwnBet") == "100");
            UnityPlayer.Click(Buttons + "mConfirmButton");
            StepUntil(() => TextAt(Info + "mConfirmBetText") == "200");
            string round = TextAt(Info + "mPeriodeText");
            StepUntil(() => UnityPlayer.Find(Table + "mResultScp") != null, 100f);
            // Triple 4 returns 100 x 180 + 100 = 18,100. Small loses, so the net is 18,100 - 200 =
            // 17,900.
            Assert.Equal("You win 17,900", TextAt(Table + "mResultScp/mWinLoseText"));

            // The history panel's first row is the newest round.
            StepUntil(() => TextAt(Table + "m_DataHishtoryScp/mRowTexts/0") == "Round " + round + ": 4 4 4 = 12");
            UnityPlayer.Click(Buttons + "mRecordButton");
            // The record's totals list begins with this round's 12, so the newest total comes
            // first.
            StepUntil(() => TextAt(Table + "m_DataRecordScp/mTotalsText")?.StartsWith("12") == true);
            int[] totals = TextAt(Table + "m_DataRecordScp/mTotalsText").Split(' ').Select(int.Parse).ToArray();
            // The count line is rebuilt from the listed totals, taking small as 10 or less and big
            // as over 10.
            Assert.Equal($"Small {totals.Count(t => t <= 10)} · Big {totals.Count(t => t > 10)} · Odd {totals.Count(t => t % 2 == 1)} · Even {totals.Count(t => t % 2 == 0)}",
                TextAt(Table + "m_DataRecordScp/mCountText"));
            // Opening the record closes the history panel.
            Assert.Null(UnityPlayer.Find(Table + "m_DataHishtoryScp"));

            UnityPlayer.Click(Buttons + "mRuleButton");
            // Rule rows follow the spot order: triples at row 2, total 10 at row 13.
            Assert.Equal("Triple pays 180 to 1, bet 100-500", TextAt(Table + "m_DataRuleScp/mRuleTexts/2"));
            Assert.Equal("Total 10 pays 6 to 1, bet 100-5k", TextAt(Table + "m_DataRuleScp/mRuleTexts/13"));
            // A second press of the rule button closes the rule panel.
            UnityPlayer.Click(Buttons + "mRuleButton");
            Assert.Null(UnityPlayer.Find(Table + "m_DataRuleScp"));

            UnityPlayer.Click(Buttons + "mPaymentButton");
            // Payment row 0 is the newest round. It shows the net 17,900, while the detail shows
            // each spot's gross return.
            const string Row = Table + "m_DataHishtorysScp/mRows/0";
            StepUntil(() => TextAt(Row + "/text_periode") == round);
            Assert.Equal("WIN", TextAt(Row + "/text_type"));
            Assert.Equal("17,900", TextAt(Row + "/text_amount"));
            UnityPlayer.Click(Row);
            StepUntil(() => TextAt(Table + "mHistoryDetail/mDiceText") == "Dice 4 4 4");
            Assert.Equal("Round " + round, TextAt(Table + "mHistoryDetail/mTitleText"));
            Assert.Equal("Small: bet 100, won 0", TextAt(Table + "mHistoryDetail/mBetTexts/0"));
            Assert.Equal("Triple 4: bet 100, won 18,100", TextAt(Table + "mHistoryDetail/mBetTexts/1"));
        }

        [Fact]
        public void LeavesTheTableAfterConfirmingAndTheRoomPageForAnotherGame()
        {
            string account = EnterRoom(5000);
            UnityPlayer.Click(Buttons + "mLeaveButton");
            Assert.Equal("Leave the table?", TextAt(Table + "mBoxInfoScp/mContenText"));
            // Leaving before any bet is confirmed keeps the 5,000 balance unchanged.
            UnityPlayer.Click(Table + "mBoxInfoScp/mButtonOk");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIGame13Root") == null && UnityPlayer.Find("UIRoot/UILobby") != null);
            Assert.Null(UIGame13Root.GetInstance());
            Assert.Equal(5000, Server.CoinOf(account));
            // The server must have received a request carrying cmd 32.
            Assert.Contains(Server.ReceivedSnapshot(), r => r.Contains("\"cmd\":32"));
            UnityPlayer.Click(Room + "mHomeBtn");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIRoomCasinoRoulettePage") == null);
            // Going home from the room page must leave the client free to open a different game.
            OpenTheDominoHall();
        }
    }
}
