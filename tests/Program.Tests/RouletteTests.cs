/*
 * Drives the game 7 roulette table through the player. EnterRoom logs in and opens room 711, and
 * WaitForBetting holds until a betting phase has enough time left; each test then clicks, types,
 * presses or tilts and checks the table's texts against the server's coins. The constructor
 * shortens the server's round phases and clears any forced ball. Dispose sets longer timings back,
 * clears the ball again and levels the accelerometer, so a later test does not inherit a tilt or a
 * forced result. Tests that assert a payout set RouletteNextBall before confirming.
 */
using System.Linq;
using Game7;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>The roulette table (game 7) against the stand-in server's rooms and rounds.</summary>
    public class RouletteTests : GameTest
    {
        const string Table = "UIRoot/UIGame7Root/";
        const string Info = Table + "mTextInfoScp/";
        const string Buttons = Table + "mTableButtonsScp/";
        const string Chips36 = Table + "mTableChipsScp/mTableChipsItem36/";

        public RouletteTests()
        {
            // A six-second betting phase with short stop, deal and result phases keeps each round
            // quick, so waits for a result or for the next round finish well inside their
            // 100-second limits.
            Server.RouletteBetSeconds = 6;
            Server.RouletteStopSeconds = 0.3;
            Server.RouletteDealSeconds = 0.3;
            Server.RouletteResultSeconds = 2;
            // Cleared so a number forced by an earlier test cannot decide this test's rounds.
            Server.RouletteNextBall = null;
        }

        public override void Dispose()
        {
            Server.RouletteNextBall = null;
            Server.RouletteBetSeconds = 20;
            Server.RouletteStopSeconds = 1;
            Server.RouletteDealSeconds = 3;
            Server.RouletteResultSeconds = 4;
            // The orientation test tilts the device, so the tilt is levelled here before the
            // player is reset.
            Input.acceleration = Vector3.zero;
            base.Dispose();
        }

        /// <summary>Logs in and enters the 36-ball room 711 from the lobby (limits 100 to 10,000; a number takes 2,000 at most).</summary>
        static string EnterRoom(long coins)
        {
            string account = LogInNewAccount(coins);
            OpenTheRouletteTable();
            return account;
        }

        static void WaitForBetting()
        {
            // Needs the betting prompt, a counter that parses, and at least 4 seconds left, so the
            // clicks that follow land before betting closes. With six-second phases, a phase
            // already down to 3 is skipped and the next one is awaited, for up to 100 seconds.
            StepUntil(() => TextAt(Info + "mDaojishiInfoTextH") == "Place your bets" && UnityPlayer.Find(Info + "mDaojishiNumTextH") != null
                && int.TryParse(TextAt(Info + "mDaojishiNumTextH"), out int left) && left >= 4, 100f);
        }

        /// <summary>
        /// Null once no table instance exists; otherwise it returns the prompt line that refused
        /// bets write to.
        /// </summary>
        static string Prompt => UIGame7Root.Instance == null ? null : TextAt(Table + "mTableTipsScp/mPromptText");

        [Fact]
        public void TheTableShowsTheCountdownTheBalanceAndTheLimits()
        {
            EnterRoom(100000);
            WaitForBetting();
            Assert.Equal("100-10k", TextAt(Info + "mLimitInfoTextH"));
            Assert.Equal("100,000", TextAt(Info + "mPlayerNumbTextH"));
            Assert.Equal(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_36), TextAt(Info + "mTitleText"));
            int first = int.Parse(TextAt(Info + "mDaojishiNumTextH"));
            UnityPlayer.Step(1.1f);
            // Stepping 1.1 seconds of player time must lower the counter by at least one.
            Assert.True(int.Parse(TextAt(Info + "mDaojishiNumTextH")) < first);
            // The live video for room 711 is addressed on the test server's port; the next
            // assertion checks that the player actually opened that path.
            string video = "rtmp://127.0.0.1:" + Server.Port + "/live/roulette711";
            Assert.Equal(video, UnityPlayer.Find(Table + "m_LiveStream").GetComponent<UIGame7LiveStream>().CurAddress);
            Assert.Contains(PlayerAPI.Opened, path => path.Contains("/live/roulette711"));
        }
            [Fact]
        public void BetsOnANumberAndOnBlackWithChosenChipsAreConfirmedAndPaidByTheBall()
        {
            string account = EnterRoom(100000);
            WaitForBetting();
            // Forced before any bet is confirmed, so this round's ball is known to be 17.
            Server.RouletteNextBall = 17;
            UnityPlayer.Click(Buttons + "mBetChipsButtonsK/1");
            UnityPlayer.Step(0.1f);
            // Chip button 1 carries 500.
            Assert.Equal("500", TextAt(Buttons + "mBetChipsButtonsK/1"));
            // Number buttons are indexed from 0, so index 16 is the 17 the ball will hit (the same
            // rule as Number5).
            UnityPlayer.Click(Chips36 + "mTableNumberChipsBtnHorizontal/16");
            StepUntil(() => TextAt(Chips36 + "mTableNumberChipsBtnHorizontal/16/OwnBet") == "500");

            UnityPlayer.Click(Buttons + "mBetChipsButtonsK/6");
            UnityPlayer.Step(0.1f);
            // Chip button 6 takes a typed value; after OK it carries 300.
            UnityPlayer.Type(Buttons + "mInputChips/mChipsInput", "300");
            UnityPlayer.Click(Buttons + "mInputChips/mOkButton");
            Assert.Equal("300", TextAt(Buttons + "mBetChipsButtonsK/6"));
            UnityPlayer.Click(Chips36 + "mTableExternalBtnHorizontal/1");
            StepUntil(() => TextAt(Chips36 + "mTableExternalBtnHorizontal/1/OwnBet") == "300");
            // Placed but unconfirmed bets add up: 500 + 300 = 800.
            Assert.Equal("800", TextAt(Info + "mTotalChipsTextH"));

            UnityPlayer.Click(Buttons + "mConfirmButtonH");
            StepUntil(() => TextAt(Info + "mConfirmBetTextH") == "800");
            // Coins leave the account on confirm: 100,000 − 800 = 99,200.
            Assert.Equal(99200, Server.CoinOf(account));

            StepUntil(() => UnityPlayer.Find(Table + "mResultScp") != null, 100f);
            Assert.Equal("17", TextAt(Table + "mResultScp/mBallText"));
            // The shown win is net: 500 × 35 on the number plus 300 × 1 on the outside spot =
            // 17,800. The balance also gets both stakes back: 99,200 + 17,800 + 800 = 117,800.
            Assert.Equal("You win 17,800", TextAt(Table + "mResultScp/mWinLoseText"));
            StepUntil(() => TextAt(Info + "mPlayerNumbTextH") == "117,800", 100f);
            Assert.Equal(117800, Server.CoinOf(account));
        }
        /// <summary>
        /// Index 4 of the number buttons, which the history detail later reports as number 5.
        /// </summary>
        const string Number5 = Chips36 + "mTableNumberChipsBtnHorizontal/4";

        [Fact]
        public void UndoClearDoubleAndTheSameBetsAsLastRound()
        {
            EnterRoom(100000);
            WaitForBetting();
            // No chip has been chosen, so each click adds 100.
            UnityPlayer.Click(Number5);
            StepUntil(() => TextAt(Number5 + "/OwnBet") == "100");
            UnityPlayer.Click(Number5);
            StepUntil(() => TextAt(Number5 + "/OwnBet") == "200");
            // Undo takes off the last 100; double then turns the remaining 100 into 200, and the
            // total follows.
            UnityPlayer.Click(Buttons + "mUndoButtonH");
            StepUntil(() => TextAt(Number5 + "/OwnBet") == "100");
            UnityPlayer.Click(Buttons + "mBet2xButtonH");
            StepUntil(() => TextAt(Number5 + "/OwnBet") == "200");
            StepUntil(() => TextAt(Info + "mTotalChipsTextH") == "200");
            // Clear empties the spot's text to an empty string and sets the total to 0.
            UnityPlayer.Click(Buttons + "mClearButtonH");
            StepUntil(() => TextAt(Number5 + "/OwnBet") == "");
            StepUntil(() => TextAt(Info + "mTotalChipsTextH") == "0");

            UnityPlayer.Click(Number5);
            StepUntil(() => TextAt(Number5 + "/OwnBet") == "100");
            UnityPlayer.Click(Buttons + "mConfirmButtonH");
            StepUntil(() => TextAt(Info + "mConfirmBetTextH") == "100");
            // The round number is kept so the wait below can tell when a new round has opened.
            // Same then repeats the bet confirmed last round, 100 on 5.
            string round = TextAt(Info + "mPeriodeTextH");
            StepUntil(() => TextAt(Info + "mPeriodeTextH") != round && TextAt(Info + "mDaojishiInfoTextH") == "Place your bets", 100f);
            UnityPlayer.Click(Buttons + "mSameButtonH");
            StepUntil(() => TextAt(Number5 + "/OwnBet") == "100");
            StepUntil(() => TextAt(Info + "mTotalChipsTextH") == "100");
        }

        [Fact]
        public void ABetOverTheSpotsLimitOrOverTheBalanceGetsTheTablesMessage()
        {
            EnterRoom(20000);
            WaitForBetting();
            UnityPlayer.Click(Buttons + "mBetChipsButtonsK/3");
            UnityPlayer.Step(0.1f);
            UnityPlayer.Click(Number5);
            // Chip 3 exceeds the 2,000 cap of a single number, so the click is refused with the
            // limit message and no bet is shown.
            Assert.Equal("A bet on this spot must be 100 to 2k.", Prompt);
            Assert.Equal("", TextAt(Number5 + "/OwnBet"));

            UnityPlayer.Click(Buttons + "mBetChipsButtonsK/5");
            UnityPlayer.Step(0.1f);
            UnityPlayer.Click(Chips36 + "mTableExternalBtnHorizontal/0");
            // Chip 5 on the outside spot is refused for the balance.
            Assert.Equal("Not enough coins.", Prompt);
            Assert.Equal("", TextAt(Chips36 + "mTableExternalBtnHorizontal/0/OwnBet"));
            // No bet request (subcmd 1) with that amount may reach the server. The bet data
            // travels as a JSON string inside the message, hence the escaped quote before the
            // amount.
            Assert.DoesNotContain(Server.ReceivedSnapshot(), r => r.Contains("\"subcmd\":1,") && r.Contains("betCount\\\":5000"));
        }

        const string Data = Table + "mDataBaseScp/";

        [Fact]
        public void PayoutLimitStatisticAndHistoryPagesAndARoundsDetail()
        {
                        string account = EnterRoom(100000);
            WaitForBetting();
            UnityPlayer.Click(Buttons + "mPayoutButton");
            UnityPlayer.Step(0.1f);
            Assert.Equal("Straight", TextAt(Data + "mDataPayout/mContentH/mItemPrefabH(Clone)/text_name"));
            Assert.Equal("1 : 35", TextAt(Data + "mDataPayout/mContentH/mItemPrefabH(Clone)/text_value"));
            Assert.Equal("1 : 2", TextAt(Data + "mDataPayout/mContentH/mItemPrefabH(Clone)#4/text_value"));
            UnityPlayer.Click(Buttons + "mLimitButton");
            UnityPlayer.Step(0.1f);
            // Opening the limit page removes the payout page, so only one data page shows at a
            // time.
            Assert.Null(UnityPlayer.Find(Data + "mDataPayout"));
            Assert.Equal("100 - 2k", TextAt(Data + "mDataLimit/mContentH/mItemPrefabH(Clone)/text_value"));
            Assert.Equal("Red / Black", TextAt(Data + "mDataLimit/mContentH/mItemPrefabH(Clone)#1/text_name"));
            Assert.Equal("100 - 10k", TextAt(Data + "mDataLimit/mContentH/mItemPrefabH(Clone)#1/text_value"));

            // Ball 8 against a bet on 5 makes a loss of 100, and 8 counts as even on the statistic
            // page.
            Server.RouletteNextBall = 8;
            UnityPlayer.Click(Number5);
            StepUntil(() => TextAt(Number5 + "/OwnBet") == "100");
            UnityPlayer.Click(Buttons + "mConfirmButtonH");
            StepUntil(() => UnityPlayer.Find(Table + "mResultScp") != null, 100f);
            Assert.Equal("You lose 100", TextAt(Table + "mResultScp/mWinLoseText"));
            UnityPlayer.Click(Buttons + "mStatisticButton");
            UnityPlayer.Step(0.1f);
            Assert.Equal("8", TextAt(Data + "mDataStatistic/mBallContent/mBallItemPrefab(Clone)/text_ball"));
            Assert.StartsWith("Even ", TextAt(Data + "mDataStatistic/mEvenOddText"));

            UnityPlayer.Click(Buttons + "mHistoryButton");
            const string Rows = Data + "mDataHistory/mContentH";
            // Rows appear only after the history loads. The first row's name is then read from the
            // hierarchy, not assumed.
            StepUntil(() => UnityPlayer.Find(Rows) != null && UnityPlayer.Find(Rows).transform.childCount > 0);
            string Row = Rows + "/" + UnityPlayer.Find(Rows).transform.GetChild(0).name + "/";
            Assert.Equal("-100", TextAt(Row + "text_amount"));
            // 99,900 is 100,000 less the lost 100.
            Assert.Equal("99,900", TextAt(Row + "text_balance"));
            Assert.Equal("BET", TextAt(Row + "text_type"));
            string periode = TextAt(Row + "text_periode");
            // Clicking the row opens that round's detail, titled with the same round number and
            // listing the bet on 5 with nothing won.
            UnityPlayer.Click(Row.TrimEnd('/'));
            StepUntil(() => TextAt(Table + "mHistoryDetail/mBallText") == "Ball 8");
            Assert.Equal(periode + " BET", TextAt(Table + "mHistoryDetail/mTitleText"));
            Assert.Equal("straightSingle 5: bet 100, won 0", TextAt(Table + "mHistoryDetail/mContent/mItemPrefab(Clone)/text_bet"));
            Assert.Equal(99900, Server.CoinOf(account));
        }

        [Fact]
        public void LeavingWithTheConfirmBoxGoesBackToTheRoulettePageOrTheLobby()
        {
            string account = EnterRoom(100000);
            // Entering a table puts the state stack in CStateGame. Leaving through the confirm box
            // returns to CStateHome with the roulette room page on top.
            Assert.Equal("CStateGame", __StateStack._NowStateScriptName());
            UnityPlayer.Click(Buttons + "mLeaveButton");
            Assert.Equal("Leave the table?", TextAt(Table + "mBoxInfoScp/mContenText"));
            UnityPlayer.Click(Table + "mBoxInfoScp/mButtonOk");
            StepUntil(() => UnityPlayer.Find(Table) == null);
            Assert.Equal(UIManager.RouletteRoomUI, UIManager.GetStackTopUiName());
            Assert.Equal("CStateHome", __StateStack._NowStateScriptName());

            // a table entered again at the login after a lost connection has no roulette page under it
            UnityPlayer.Click("UIRoot/UIRoomCasinoRoulettePage/mButtonRoot/mTable1Btn");
            StepUntil(() => UnityPlayer.Find(Table) != null);
            LogInAgainAfterTheServerRestarts(account, Table);
            StepUntil(() => UnityPlayer.Find(Buttons + "mLeaveButton") != null);
            LeaveTheRouletteTable();
            Assert.Equal(UIManager.LobbyUI, UIManager.GetStackTopUiName());
        }

        [Fact]
        public void TurningTheDeviceSwitchesPortraitAndLandscape()
        {
            EnterRoom(100000);
            UnityPlayer.Step(0.1f);
            Assert.NotNull(UnityPlayer.Find(Table + "mWhirlMgScp/mHorizontalRoot"));
            // A tilt along x swaps the table to its vertical root and the screen to portrait, and
            // the landscape flag follows.
            Input.acceleration = new Vector3(1f, 0f, 0f);
            UnityPlayer.Step(0.1f);
            Assert.NotNull(UnityPlayer.Find(Table + "mWhirlMgScp/mVerticalRoot"));
            Assert.Null(UnityPlayer.Find(Table + "mWhirlMgScp/mHorizontalRoot"));
            Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
            Assert.False(LMMonoSingleton<GameManager>.GetInstance().IsLandscape());

            // A tilt down along y swaps back to the horizontal root and landscape-left.
            Input.acceleration = new Vector3(0f, -1f, 0f);
            UnityPlayer.Step(0.1f);
            Assert.NotNull(UnityPlayer.Find(Table + "mWhirlMgScp/mHorizontalRoot"));
            Assert.Null(UnityPlayer.Find(Table + "mWhirlMgScp/mVerticalRoot"));
            Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
            Assert.True(LMMonoSingleton<GameManager>.GetInstance().IsLandscape());
        }

        [Fact]
        public void HoldingASpotShowsItsLimitsAndOddsInTheFloatingBox()
        {
            EnterRoom(100000);
            WaitForBetting();
            // Holding the outside spot shows its limits, 100 to 10,000 at odds of x 1. Releasing
            // removes the box.
            UnityPlayer.Press(Chips36 + "mTableExternalBtnHorizontal/0");
            Assert.Equal("100", TextAt(Table + "m_FloatingBox/m_MinbetValue"));
            Assert.Equal("10,000", TextAt(Table + "m_FloatingBox/m_MaxbetValue"));
            Assert.Equal("x 1", TextAt(Table + "m_FloatingBox/m_ODDSValue"));
            UnityPlayer.Release(Chips36 + "mTableExternalBtnHorizontal/0");
            Assert.Null(UnityPlayer.Find(Table + "m_FloatingBox"));

            // A single number shows the 2,000 cap and odds of x 35.
            UnityPlayer.Press(Number5);
            Assert.Equal("2,000", TextAt(Table + "m_FloatingBox/m_MaxbetValue"));
            Assert.Equal("x 35", TextAt(Table + "m_FloatingBox/m_ODDSValue"));
        }
}
}
