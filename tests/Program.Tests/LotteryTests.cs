/*
 * Plays the 4D lottery, game 40, through its pages and keypad, and checks the amounts shown, the
 * receipt, and the bets and coins the Server records. EnterDraw logs in, opens the draw room from
 * the carousel, picks a currency and a country button and waits for the table. ChooseGame then
 * switches the table's dropdown to a bet page, Key types on the keypad all pages share, and
 * mConfirmButton sends what the page holds. With currency 1 a keyed stake counts in thousands
 * (keyed "3" is a bet of 3000); with currency 2 it counts as keyed ("10" is a bet of 10). The
 * Server records each bet as three colon-separated fields, with the number and the stake last, and
 * keeps the bets until a draw pays them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>The 4D lottery (game 40) against the stand-in server: the room page (currency, draws), the table's
    /// games (dropdown, list), the 2D kombinasi and quick bet pages with the keypad, confirming to the receipt, a bet
    /// above the wallet, the draw rolling to its number and paying, the portrait layout and leaving. The draws wait
    /// (LotteryDrawSeconds) until a test makes one happen (LotteryDrawNow).</summary>
    public class LotteryTests : GameTest
    {
        const string Live = "UIRoot/UILotteryLiveInit/";
        const string Table = "UIRoot/UIGame40Root/";
        /// <summary>
        /// Combi is the page ChooseGame(3) shows and Quick the one ChooseGame(0) shows; Receipt is
        /// the page that opens after a confirmed bet.
        /// </summary>
        const string Combi = Table + "gameMiddle/2(Clone)/";
        const string Quick = Table + "gameMiddle/14(Clone)/";
        const string Keys = Table + "keysObj/";
        const string Receipt = "UIRoot/UILotteryDetailsPage/";

        public LotteryTests()
        {
            // 1e9 seconds is far beyond any test's run, and the constructor runs before each test.
            Server.LotteryDrawSeconds = 1e9;
        }

        /// <summary>Logs in, opens the lottery from the lobby, picks the currency (1 or 2) and enters the draw of the
        /// country button (0-3).</summary>
        static string EnterDraw(long coins, int currency, int country)
        {
            string account = LogInNewAccount(coins);
            OpenTheDraw(currency, country);
            return account;
        }

        static void OpenTheDraw(int currency, int country)
        {
            // Waits for the fourth draw button's label so the draws have arrived before the
            // currency button ("cn" plus the currency) and the country button are clicked. The
            // last wait also needs the table's game list to be filled in.
            OpenFromTheCarousel("40");
            StepUntil(() => TextAt(Live + "lp/mDrawButtons/3/Text") == "INDONESIA");
            UnityPlayer.Click(Live + "cn" + currency);
            UnityPlayer.Click(Live + "lp/mDrawButtons/" + country);
            StepUntil(() => UnityPlayer.Find(Table) != null && TextAt(Table + "smallGamePage/mGameButtons/0/Text") == "4D/3D/2D");
        }

        /// <summary>Moves the table's dropdown to the option (a tap moves it one on).</summary>
        static void ChooseGame(int option)
        {
            // There is no step limit: the loop clicks until value equals option, so option must be
            // one the taps reach. The order of the options is asserted in the first test: 0 is
            // QUICK BET, 3 is 2D KOMBINASI and 10 is 50-50.
            Dropdown dropDown = UnityPlayer.Find(Table + "dropDown").GetComponent<Dropdown>();
            while (dropDown.value != option)
            {
                UnityPlayer.Click(Table + "dropDown");
                UnityPlayer.Step(0.1f);
            }
        }

        /// <summary>
        /// Both lookups go through Find, so a missing object counts as not shown instead of
        /// throwing, and so does an object under an inactive parent.
        /// </summary>
        static bool Shown(string path) => UnityPlayer.Find(path) != null && UnityPlayer.Find(path).activeInHierarchy;

        static void Key(string keys)
        {
            foreach (char k in keys)
            {
                // '<' presses the back button, which drops the last keyed digit; every other
                // character is used as the button name under mNumberButtons, so keys should be
                // digits or '<'.
                UnityPlayer.Click(Keys + (k == '<' ? "mBackButton" : "mNumberButtons/" + k));
            }
        }

        /// <summary>On the 2D kombinasi page: rear 2D, big, even, the stake keyed, generated.</summary>
        static void GenerateRearBigEven(string stake)
        {
            ChooseGame(3);
            UnityPlayer.Click(Combi + "toogleType/2");
            UnityPlayer.Click(Combi + "bigSmall/1");
            UnityPlayer.Click(Combi + "oddEvent/1");
            UnityPlayer.Click(Combi + "betNums");
            Key(stake);
            // The step lets the generated rows appear before a test reads or confirms them.
            UnityPlayer.Click(Combi + "Generate");
            UnityPlayer.Step(0.1f);
        }

        static void ConfirmAll()
        {
            // OK answers the message box that confirming a kombinasi page raises; tests of other
            // pages click mConfirmButton alone and wait for the receipt.
            UnityPlayer.Click(Keys + "mConfirmButton");
            UnityPlayer.Click("UIRoot/UIMessageBoxPage/mOkButton");
        }

        [Fact]
        public void EntersADrawWithTheChosenCurrencyRefreshesTheWalletAndChoosesItsGames()
        {
            string account = EnterDraw(100000, 1, 3);
            Assert.Equal("4014", Server.Accounts.Find(account).InRoomId);
            Assert.Equal("100,000", TextAt(Table + "myCoin"));
            // the wallet changed elsewhere: the refresh button asks for it (sub-command 14)
            lock (Server.Accounts.Find(account)) Server.Accounts.Find(account).Coin += 2500;
            // The client shows the old amount until the refresh: 100,000 + 2,500 = 102,500.
            UnityPlayer.Click(Table + "refershCoin");
            StepUntil(() => TextAt(Table + "myCoin") == "102,500");
            Dropdown dropDown = UnityPlayer.Find(Table + "dropDown").GetComponent<Dropdown>();
            // Eleven options, in the order whose indices ChooseGame uses throughout this class.
            Assert.Equal(new[] { "QUICK BET", "4D/3D/2D", "4D/3D/2D KOMBINASI", "2D KOMBINASI", "TENGAH TEPI", "DASAR", "SILANG HOMO", "KEMBANG KEMPIS", "COLOK BEBAS", "SHIO", "50-50" },
                dropDown.options.Select(o => o.text).ToArray());

            // Index 3 shows the 2D kombinasi page with its Generate button; index 0 hides it for
            // the quick bet page, whose DASAR odds read 1.95.
            ChooseGame(3);
            Assert.True(Shown(Combi + "Generate"));
            ChooseGame(0);
            Assert.False(Shown(Combi + "Generate"));
            Assert.True(Shown(Quick + "mBetButton"));
            Assert.Equal("1.95", TextAt(Quick + "mDasar/oddsT/0"));

            // the list of the draw's games opens one of them
            UnityPlayer.Click(Table + "smallGamePage/mGameButtons/2");
            // Button 2 of the game list selects option 5, DASAR, and hides the list.
            Assert.Equal(5, dropDown.value);
            Assert.False(Shown(Table + "smallGamePage/mGameButtons/2"));
        }

        [Fact]
        public void KombinasiGeneratesFilteredRowsRemovesRowsAndConfirmsToTheReceipt()
        {
            string account = EnterDraw(100000, 2, 1);
            ChooseGame(3);
            UnityPlayer.Click(Combi + "toogleType/2");
            UnityPlayer.Click(Combi + "betNums");
            // Keys 1, 2 and 3 give "123", two backs leave "1", and 0 makes the stake "10".
            Key("123<<0");
            Assert.Equal("10", TextAt(Combi + "betNums/TextNum"));
            // Rear 2D with big and even keeps the even numbers from 50 to 98: 25 rows of 10 at
            // odds 70, so the page total is 250.
            UnityPlayer.Click(Combi + "bigSmall/1");
            UnityPlayer.Click(Combi + "oddEvent/1");
            UnityPlayer.Click(Combi + "Generate");
            UnityPlayer.Step(0.1f);
            // 50, 52 ... 98: 25 rows, each 10 at 70 with 29% off
            Assert.Equal("50", TextAt(Combi + "objItem/0/numsBtn/2/TextNum") + TextAt(Combi + "objItem/0/numsBtn/3/TextNum"));
            Assert.Equal("Rear", TextAt(Combi + "objItem/0/txtType/TYPEM"));
            Assert.Equal("70", TextAt(Combi + "objItem/0/txtOdds"));
            Assert.Equal("250", TextAt(Combi + "mContent/allMoney/TextBet"));

            // btnClear drops row 0, the number 50, so 52 moves up and 24 rows remain: 240 staked,
            // 3 off per row gives 72, and 168 is paid.
            UnityPlayer.Click(Combi + "objItem/0/btnClear");
            UnityPlayer.Step(0.1f);
            Assert.Equal("52", TextAt(Combi + "objItem/0/numsBtn/2/TextNum") + TextAt(Combi + "objItem/0/numsBtn/3/TextNum"));
            Assert.Equal("240", TextAt(Combi + "mContent/allMoney/TextBet"));
            Assert.Equal("72", TextAt(Combi + "mContent/allMoney/TextDis"));
            Assert.Equal("168", TextAt(Combi + "mContent/allMoney/TextSub"));

            // The receipt lists one item per row, Item0 to Item23 and no Item24, each with 10, 3
            // and 7; the Server holds 24 bets, the last for 98, and 168 fewer coins, which the
            // wallet then shows as 99,832.
            ConfirmAll();
            StepUntil(() => Shown(Receipt + "mContent/Item23"), 20f);
            Assert.Null(UnityPlayer.Find(Receipt + "mContent/Item24"));
            Assert.Equal("52", TextAt(Receipt + "mContent/Item0/TextNum"));
            Assert.Equal("2D KOMBINASI", TextAt(Receipt + "mContent/Item0/TextGame"));
            Assert.Equal("10", TextAt(Receipt + "mContent/Item0/TextBet"));
            Assert.Equal("3", TextAt(Receipt + "mContent/Item0/TextDis"));
            Assert.Equal("7", TextAt(Receipt + "mContent/Item0/TextSubtotal"));
            Assert.Equal("240", TextAt(Receipt + "mTotal/TextNum"));
            Assert.Equal("72", TextAt(Receipt + "mTotal/TextDis"));
            Assert.Equal("168", TextAt(Receipt + "mTotal/TextSubtotal"));
            Assert.Equal(24, Server.LotteryBetsOf(account).Count);
            Assert.Contains("5:98:10", Server.LotteryBetsOf(account));
            Assert.Equal(100000 - 168, Server.CoinOf(account));
            StepUntil(() => TextAt(Table + "myCoin") == "99,832");
            UnityPlayer.Click(Receipt + "mOkButton");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find(Receipt));
        }

        [Fact]
        public void FourDRowsTakeNumbersAndStakesFromTheKeypad()
        {
            const string Rows = Table + "gameMiddle/0(Clone)/mRows/";
            string account = EnterDraw(100000, 1, 3);
            ChooseGame(1);
            // The fifth digit of "12345" is not taken, so the row reads "1234"; keyed 5 then
            // doubled makes a stake of 10, with currency 1 a bet of 10,000.
            UnityPlayer.Click(Rows + "0/ButtonNum");
            Key("12345");
            UnityPlayer.Click(Rows + "0/ButtonBet");
            Key("5");
            UnityPlayer.Click(Keys + "mDoubleButton");
            Assert.Equal("1234", TextAt(Rows + "0/ButtonNum/TextNum"));
            Assert.Equal("10", TextAt(Rows + "0/ButtonBet/TextNum"));
            Assert.Equal("4D", TextAt(Rows + "0/TextType"));
            // 10,000 with 66% off: 3,400, in whole coins as the server counts it
            Assert.Equal("3,400", TextAt(Rows + "0/TextSubtotal"));

            // Row 1 gets three digits and is typed 3D; row 2 gets four random digits, and two
            // backs leave two, so it is 2D; row 3 has one digit and no stake, gets no type and is
            // left out of the bets.
            UnityPlayer.Click(Rows + "1/ButtonNum");
            Key("567");
            UnityPlayer.Click(Rows + "1/ButtonBet");
            Key("10");
            UnityPlayer.Click(Rows + "2/ButtonNum");
            UnityPlayer.Click(Keys + "mRandomButton");
            Assert.Matches("^[0-9]{4}$", TextAt(Rows + "2/ButtonNum/TextNum"));
            Key("<<");
            string twoD = TextAt(Rows + "2/ButtonNum/TextNum");
            UnityPlayer.Click(Rows + "2/ButtonBet");
            Key("20");
            UnityPlayer.Click(Rows + "3/ButtonNum");
            Key("9");
            Assert.Equal("3D", TextAt(Rows + "1/TextType"));
            Assert.Equal("2D", TextAt(Rows + "2/TextType"));
            Assert.Equal("", TextAt(Rows + "3/TextType"));
            // Stakes of 10, 10 and 20 thousand give 40,000; the discounts are 40,000 − 21,700 =
            // 18,300, as the receipt's total shows.
            Assert.Equal("40,000", TextAt(Table + "gameMiddle/0(Clone)/mTotal/TextNum"));
            Assert.Equal("21,700", TextAt(Table + "gameMiddle/0(Clone)/mTotal/TextSubtotal"));

            UnityPlayer.Click(Keys + "mConfirmButton");
            StepUntil(() => Shown(Receipt + "mContent/Item2"));
            Assert.Null(UnityPlayer.Find(Receipt + "mContent/Item3"));
            Assert.Equal("18,300", TextAt(Receipt + "mTotal/TextDis"));
            Assert.Equal("21,700", TextAt(Receipt + "mTotal/TextSubtotal"));
            Assert.Equal("4D/3D/2D", TextAt(Receipt + "mContent/Item0/TextGame"));
            // The 4D row's bet starts with 1, the 3D row's with 2 and the 2D row's with 5, each
            // with its stake in whole coins.
            Assert.Equal(new[] { "1:1234:10000", "2:567:10000", "5:" + twoD + ":20000" }, Server.LotteryBetsOf(account));
            UnityPlayer.Click(Receipt + "mOkButton");

            // Clear empties row 0 and hides the total; TextAt's result is coalesced with "" so a
            // missing text counts as empty.
            UnityPlayer.Click(Keys + "mClearButton");
            Assert.Equal("", TextAt(Rows + "0/ButtonNum/TextNum") ?? "");
            Assert.False(Shown(Table + "gameMiddle/0(Clone)/mTotal"));
        }

        [Fact]
        public void ColokBebasRowsTakeTheirStakesFromTheKeypad()
        {
            const string Rows = Table + "gameMiddle/4(Clone)/mRows/";
            string account = EnterDraw(100000, 1, 0);
            ChooseGame(8);
            // Row 7 shows the digit 7 at odds 1.5.
            Assert.Equal("7", TextAt(Rows + "7/numsBtn"));
            Assert.Equal("1.5", TextAt(Rows + "7/txtOdds"));
            UnityPlayer.Click(Rows + "7/payBet");
            // "3" is 3,000 with 60 off, 2%, leaving 2,940; row 2's "15<" leaves "1", 1,000, so the
            // total is 4,000 and 4,000 − 80 = 3,920 is paid.
            Key("3");
            UnityPlayer.Click(Rows + "2/payBet");
            Key("15<");
            Assert.Equal("3", TextAt(Rows + "7/payBet/TextNum"));
            Assert.Equal("60", TextAt(Rows + "7/TextDis"));
            Assert.Equal("2,940", TextAt(Rows + "7/TextSubtotal"));
            Assert.Equal("1", TextAt(Rows + "2/payBet/TextNum"));
            Assert.Equal("4,000", TextAt(Table + "gameMiddle/4(Clone)/mTotal/TextNum"));
            Assert.Equal("3,920", TextAt(Table + "gameMiddle/4(Clone)/mTotal/TextSubtotal"));

            UnityPlayer.Click(Keys + "mConfirmButton");
            StepUntil(() => Shown(Receipt + "mContent/Item1"));
            Assert.Equal("COLOK BEBAS", TextAt(Receipt + "mContent/Item0/TextGame"));
            // After confirming, the screen text no longer holds row 7's discount of 60; the bets
            // are sorted before comparing, so their order does not matter.
            Assert.DoesNotContain(Rows + "7/TextDis  \"60\"", UnityPlayer.ScreenText());
            Assert.Equal(new[] { "201:2:1000", "201:7:3000" }, Server.LotteryBetsOf(account).OrderBy(b => b).ToArray());
            Assert.Equal(100000 - 3920, Server.CoinOf(account));
        }

        [Fact]
        public void DasarRowsTakeBigSmallOddEvenAndTheirStakes()
        {
            const string Rows = Table + "gameMiddle/9(Clone)/mRows/";
            string account = EnterDraw(100000, 1, 1);
            ChooseGame(5);
            Assert.Equal("1.95", TextAt(Rows + "1/txtOdds/0"));
            // Row 1 with toggle 0 and stake 2 is 2,000, 40 off, 1,960 paid; row 0 with toggle 1
            // and stake 1 adds 1,000 for 3,000, and both bets carry 0 as their number.
            UnityPlayer.Click(Rows + "1/toogleType/0");
            UnityPlayer.Click(Rows + "1/payBet");
            Key("2");
            Assert.Equal("2", TextAt(Rows + "1/payBet/TextNum"));
            Assert.Equal("40", TextAt(Rows + "1/TextDis"));
            Assert.Equal("1,960", TextAt(Rows + "1/TextSubtotal"));
            UnityPlayer.Click(Rows + "0/toogleType/1");
            UnityPlayer.Click(Rows + "0/payBet");
            Key("1");
            Assert.Equal("3,000", TextAt(Table + "gameMiddle/9(Clone)/mTotal/TextNum"));

            UnityPlayer.Click(Keys + "mConfirmButton");
            StepUntil(() => Shown(Receipt + "mContent/Item1"));
            Assert.Equal(new[] { "701:0:2000", "704:0:1000" }, Server.LotteryBetsOf(account).OrderBy(b => b).ToArray());
            Assert.DoesNotContain(Rows + "1/TextDis  \"40\"", UnityPlayer.ScreenText());
        }

        [Fact]
        public void FourDKombinasiBetsEveryOrderOfTheDigits()
        {
            const string Page = Table + "gameMiddle/1(Clone)/";
            string account = EnterDraw(100000, 2, 2);
            ChooseGame(2);
            UnityPlayer.Click(Page + "mRows/0/ButtonNum");
            // 1123 has two equal digits, so it has 4!/2! = 12 orders, and 122 has 3!/2! = 3; at 10
            // each the total is 150, and the 15 bets cost 12 × 3 + 3 × 4 = 48.
            Key("1123");
            UnityPlayer.Click(Page + "mRows/0/ButtonBet");
            Key("10");
            UnityPlayer.Click(Page + "mRows/1/ButtonNum");
            Key("122");
            UnityPlayer.Click(Page + "mRows/1/ButtonBet");
            Key("10");
            // 12 orders of 1123 and 3 of 122, 10 each: 4D costs 3 after its discount, 3D 4
            Assert.Equal("36", TextAt(Page + "mRows/0/TextSubtotal"));
            Assert.Equal("12", TextAt(Page + "mRows/1/TextSubtotal"));
            Assert.Equal("150", TextAt(Page + "mTotal/TextNum"));

            UnityPlayer.Click(Keys + "mConfirmButton");
            StepUntil(() => Shown(Receipt + "mContent/Item14"));
            Assert.Equal(15, Server.LotteryBetsOf(account).Count);
            Assert.Equal("4D/3D/2D KOMBINASI", TextAt(Receipt + "mContent/Item0/TextGame"));
            Assert.Contains("1:3211:10", Server.LotteryBetsOf(account));
            Assert.Contains("2:221:10", Server.LotteryBetsOf(account));
            Assert.Equal(100000 - 48, Server.CoinOf(account));
        }

        [Fact]
        public void ShioAndFiftyFiftyRowsAreChosenAtOneStake()
        {
            const string Shio = Table + "gameMiddle/7(Clone)/";
            const string Fifty = Table + "gameMiddle/10(Clone)/";
            string account = EnterDraw(100000, 1, 3);
            ChooseGame(9);
            // Row 6 shows odds 9.5 and the animal sprite at index 6.
            Assert.Equal("9.5", TextAt(Shio + "mRows/6/TextOdds"));
            Assert.Equal("animalSprite[6]", UnityPlayer.Find(Shio + "mRows/6/ImageAnimal").GetComponent<Image>().sprite.name);
            // Rows 0, 6 and 3 are picked, and row 3 is clicked again, which unpicks it; keyed 2
            // doubled is a stake of 4 for each of the two rows: 2 × 4,000 = 8,000 with 160 off.
            UnityPlayer.Click(Shio + "mRows/0");
            UnityPlayer.Click(Shio + "mRows/6");
            UnityPlayer.Click(Shio + "mRows/3");
            UnityPlayer.Click(Shio + "mRows/3");
            Assert.False(Shown(Shio + "mRows/3/Image"));
            Key("2");
            UnityPlayer.Click(Keys + "mDoubleButton");
            Assert.Equal("4", TextAt(Shio + "mBetButton/TextNum"));
            Assert.Equal("8,000", TextAt(Shio + "mTotal/TextNum"));
            Assert.Equal("160", TextAt(Shio + "mTotal/TextDis"));
            UnityPlayer.Click(Keys + "mConfirmButton");
            StepUntil(() => Shown(Receipt + "mContent/Item1"));
            Assert.Equal("SHIO", TextAt(Receipt + "mContent/Item0/TextGame"));
            UnityPlayer.Click(Receipt + "mOkButton");

            // 50-50 shows rows 0 to 3 only. Its bet gets no receipt wait, so the test waits on the
            // Server's count instead: the two SHIO bets are still held there, and the new one
            // makes three.
            ChooseGame(10);
            Assert.True(Shown(Fifty + "mRows/3"));
            Assert.False(Shown(Fifty + "mRows/4"));
            Assert.Equal("1.9", TextAt(Fifty + "mRows/1/TextOdds"));
            UnityPlayer.Click(Fifty + "mRows/1");
            Key("5");
            UnityPlayer.Click(Keys + "mConfirmButton");
            StepUntil(() => Server.LotteryBetsOf(account).Count == 3);
            Assert.Equal(new[] { "501:1:4000", "507:7:4000", "802:2:5000" }, Server.LotteryBetsOf(account).OrderBy(b => b).ToArray());
        }

        [Fact]
        public void QuickBetKeypadDoublesClearsAndABetAboveTheWalletIsRefused()
        {
            string account = EnterDraw(100000, 1, 2);
            ChooseGame(1);
            ChooseGame(0);
            // DASAR big and KEMBANG KEMPIS front rising, a stake of 4 thousand, doubled
            UnityPlayer.Click(Quick + "mDasar/toogleType/0");
            UnityPlayer.Click(Quick + "mKembangKempis/0/toogleType/0");
            Key("4");
            UnityPlayer.Click(Keys + "mDoubleButton");
            // Keyed 4 doubled reads 8; with two choices that is 2 × 8,000 = 16,000, and 2% off is
            // 320. Clear then hides both the stake and the total.
            Assert.Equal("8", TextAt(Quick + "mBetButton/TextNum"));
            Assert.Equal("16,000", TextAt(Quick + "mTotal/TextNum"));
            Assert.Equal("320", TextAt(Quick + "mTotal/TextDis"));
            UnityPlayer.Click(Keys + "mClearButton");
            Assert.False(Shown(Quick + "mBetButton/TextNum"));
            Assert.False(Shown(Quick + "mTotal"));

            // nothing chosen: the page says so
            UnityPlayer.Click(Keys + "mConfirmButton");
            // With nothing chosen, confirming only shows a tip.
            Assert.Equal("Choose a bet and key in the stake.", TextAt("UIRoot/UITipsPage/mContentText"));

            UnityPlayer.Click(Quick + "mDasar/toogleType/0");
            // "99999" is a stake of 99,999,000 against a wallet of 100,000; the Server refuses it,
            // records no bet and takes no coins. The keyed stake is kept, so four backs leave "9",
            // and a bet of 9,000 goes through.
            Key("99999");
            UnityPlayer.Click(Keys + "mConfirmButton");
            StepUntil(() => TextAt("UIRoot/UITipsPage/mContentText") == "Not enough coins for these bets.");
            Assert.Empty(Server.LotteryBetsOf(account));
            Assert.Equal(100000, Server.CoinOf(account));

            Key("<<<<");
            UnityPlayer.Click(Keys + "mConfirmButton");
            StepUntil(() => Shown(Receipt + "mContent/Item0"));
            Assert.Equal("DASAR", TextAt(Receipt + "mContent/Item0/TextGame"));
            Assert.Equal(new[] { "703:0:9000" }, Server.LotteryBetsOf(account));
        }

        [Fact]
        public void TheDrawRollsToItsNumberAndPaysTheWinningBets()
        {
            string account = EnterDraw(100000, 2, 0);
            GenerateRearBigEven("10");
            ConfirmAll();
            StepUntil(() => Shown(Receipt + "mContent/Item0"), 20f);
            UnityPlayer.Click(Receipt + "mOkButton");
            long before = Server.CoinOf(account);

            // The Server draws 1250 at once. mLastAmount shows while the number rolls, and the win
            // text stays hidden; once the number settles on 1250, mLastAmount is gone and the win
            // shows.
            Server.LotteryDrawNow(1250);
            StepUntil(() => Shown(Table + "mLastAmount"));
            UnityPlayer.Step(1f);
            Assert.False(Shown(Table + "mDrawWinText"));
            StepUntil(() => TextAt(Table + "mDrawNumberText") == "1250");
            Assert.False(Shown(Table + "mLastAmount"));
            // 50 on the rear two at 70: 700
            Assert.Equal("700", TextAt(Table + "mDrawWinText"));
            // The Server pays the 700 and clears the account's bets; the wallet shows the new
            // amount formatted as NumberFormat does.
            Assert.Equal(before + 700, Server.CoinOf(account));
            Assert.Equal(NumberFormat(before + 700), TextAt(Table + "myCoin"));
            Assert.Empty(Server.LotteryBetsOf(account));
        }

        /// <summary>
        /// Inside this class the name NumberFormat means this method, so global:: is needed to
        /// reach the NumberFormat class and its CoinFormat.
        /// </summary>
        static string NumberFormat(long coin) => global::NumberFormat.CoinFormat(coin);

        [Fact]
        public void PortraitUsesTheVerticalPagesAndBackLeavesForTheLobby()
        {
            // a roulette table left as it was held (landscape) leaves the app held in portrait
            string account = LogInNewAccount(50000);
            OpenTheRouletteTable();
            LeaveTheRouletteTable();
            UnityPlayer.Click("UIRoot/UIRoomCasinoRoulettePage/mHomeBtn");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIRoomCasinoRoulettePage") == null);
            // Country button 1 is MALAYSIA; in portrait the table uses its S objects, myCoinS,
            // dropDownS and gameMiddleS, and TextPool is found through the table's transform
            // instead of UnityPlayer.Find.
            OpenTheDraw(2, 1);
            Assert.Equal("50,000", TextAt(Table + "myCoinS"));
            Assert.Equal("MALAYSIA", UnityPlayer.Find(Table).transform.Find("gamePageS/GameM/TitleData/TextPool").GetComponent<Text>().text);
            // Three taps, each moving the dropdown one on, show the Generate button under
            // gameMiddleS/2(Clone), the portrait form of the Combi page, while the landscape one
            // stays hidden.
            UnityPlayer.Click(Table + "dropDownS");
            UnityPlayer.Step(0.1f);
            UnityPlayer.Click(Table + "dropDownS");
            UnityPlayer.Step(0.1f);
            UnityPlayer.Click(Table + "dropDownS");
            UnityPlayer.Step(0.1f);
            Assert.True(Shown(Table + "gameMiddleS/2(Clone)/Generate"));
            Assert.False(Shown(Combi + "Generate"));

            // btnBackS opens the portrait game list, and its back button leaves the table for the
            // lobby; the Server then records the account as in no room.
            UnityPlayer.Click(Table + "btnBackS");
            Assert.True(Shown(Table + "smallGamePageS/mBackButton"));
            UnityPlayer.Click(Table + "smallGamePageS/mBackButton");
            StepUntil(() => UnityPlayer.Find(Table) == null);
            Assert.True(Shown("UIRoot/UILobby/mPlayerInfo/mChipsText"));
            Assert.Equal("", Server.Accounts.Find(account).InRoomId);
        }
    }
}
