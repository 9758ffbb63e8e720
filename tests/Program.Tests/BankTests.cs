/*
 * Tests the lobby cashier against the game server by clicking and typing on UI paths under UIRoot.
 * Each test logs a new account in, opens a bank page from the lobby button and waits with
 * StepUntil for each answer, then checks both the page's texts and the server's Account fields.
 * LogInWithBank writes bank details and a balance into the server's Account before the page opens,
 * so the page loads them. The rule flag, the roulette timings and the app identifier are shared by
 * every test, so the tests that change them put them back in a finally block.
 */
using System;
using GameServer;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    public class BankTests : GameTest
    {
        /// <summary>
        /// Path prefixes of the vertical bank page, the message box and the tip text; every lookup
        /// in these tests is a full path from UIRoot.
        /// </summary>
        const string Bank = "UIRoot/UIBankPageForVertical/";
        const string Box = "UIRoot/UIMessageBoxPage/";
        const string Tip = "UIRoot/UITipsPage/mContentText";

        /// <summary>Logs a new account in whose bank account (BCA 1234567890, Ann Lee) is registered, with coins in the bank.</summary>
        static Account LogInWithBank(long coins, long bankCoins)
        {
            // LogInNewAccount returns the key the server's account list is searched by; the lock
            // keeps these writes from interleaving with any other code that locks the same Account
            // object.
            Account a = Server.Accounts.Find(LogInNewAccount(coins));
            lock (a)
            {
                // With details already registered, the page skips its register form, which is why
                // the deposit and withdraw tests use this helper.
                a.BankName = "BCA";
                a.BankAccNumber = "1234567890";
                a.BankAccName = "Ann Lee";
                // bankCoins becomes the balance the withdraw tab shows; the wallet's coins come
                // from LogInNewAccount.
                a.BankCoin = bankCoins;
            }
            return a;
        }

        /// <summary>Opens the cashier of the lobby and agrees to the bank's rules.</summary>
        static void OpenCashier()
        {
            // While the rule flag is on, the rules page opens first; clicking its yes button
            // before the page exists would hit nothing, hence the wait.
            UnityPlayer.Click("UIRoot/UILobby/mBankButton");
            StepUntil(() => UnityPlayer.Find(Bank + "m_AnnouncePageH") != null);
            UnityPlayer.Click(Bank + "m_AnnounceYesButtonH");
        }

        /// <summary>Taps an amount button of the page and types the amount on the page's number pad.</summary>
        static void EnterAmount(string page, string button, string digits)
        {
            // The amount button opens the number pad and each char clicks the pad button named by
            // that digit; for "25000" that is 2, 5, 0, 0, 0 and then OK.
            UnityPlayer.Click(page + button);
            foreach (char digit in digits) UnityPlayer.Click(page + "mInputNumPage/mNumberButton/" + digit);
            UnityPlayer.Click(page + "mInputNumPage/mOkBtn");
        }

        [Fact]
        public void TheCashierOfTheLobbyIsTheBankPageTheRuleFlagChooses()
        {
            // The rule flag is on by default in these tests, so the lobby button opens the
            // vertical page on its rules, and going back closes the whole page.
            LogInNewAccount(1000);
            UnityPlayer.Click("UIRoot/UILobby/mBankButton");
            StepUntil(() => UnityPlayer.Find(Bank + "m_AnnouncePageH") != null);
            UnityPlayer.Click(Bank + "m_BackButtonH");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find("UIRoot/UIBankPageForVertical"));

            // With the flag off, the other bank page opens directly on its register form, with no
            // deposit page because this account has no bank details; the flag is static, so
            // finally turns it back on for the other tests.
            LoginManager.IsBankRequireRule = false;
            try
            {
                UnityPlayer.Click("UIRoot/UILobby/mBankButton");
                StepUntil(() => UnityPlayer.Find("UIRoot/UIBankPage/mInsertBankPage") != null);
                Assert.Null(UnityPlayer.Find("UIRoot/UIBankPage/mDepositPage"));
            }
            finally
            {
                LoginManager.IsBankRequireRule = true;
            }
        }

        [Fact]
        public void TheRulesComeFirstAndAgreeingOpensTheBank()
        {
            LogInNewAccount(1000);
            UnityPlayer.Click("UIRoot/UILobby/mBankButton");
            // The wait ends only when the page shows the server's rules text; until yes is
            // clicked, the register form is not shown.
            StepUntil(() => TextAt(Bank + "m_AnnounceValueTextH") == Server.BankRules);
            Assert.Null(UnityPlayer.Find(Bank + "m_InsertBankPageH"));
            UnityPlayer.Click(Bank + "m_AnnounceYesButtonH");
            StepUntil(() => UnityPlayer.Find(Bank + "m_InsertBankPageH") != null);
            Assert.Null(UnityPlayer.Find(Bank + "m_AnnouncePageH"));
        }

        [Fact]
        public void RegisterABankAccountWhoseNumberHasTheLengthOfItsBank()
        {
            Account a = Server.Accounts.Find(LogInNewAccount(1000));
            OpenCashier();
            // The dropdown starts on the default bank; list item 2 picks the other bank that this
            // test registers with.
            StepUntil(() => TextAt(Bank + "m_InsertBankNameH/mCurText") == "BCA");
            UnityPlayer.Click(Bank + "m_InsertBankNameH/mDropDownBtn");
            UnityPlayer.Click(Bank + "m_InsertBankNameH/mListViewGo/2");
            UnityPlayer.Type(Bank + "m_InsertAccountNameH", "Ann Lee");
            UnityPlayer.Type(Bank + "m_InsertAccountNumberH", "1234567890");
            UnityPlayer.Click(Bank + "m_InsertBankSubmitH");
            // A 10-digit number fits the default bank but not the chosen one, which takes 15
            // digits, so the page refuses it with a tip and nothing is saved.
            Assert.Equal("An account number at BRI has 15 digits.", TextAt(Tip));

            UnityPlayer.Type(Bank + "m_InsertAccountNumberH", "123456789012345");
            UnityPlayer.Click(Bank + "m_InsertBankSubmitH");
            StepUntil(() => TextAt(Box + "mContentText") == "Your bank account has been saved.");
            // The saved details are read back from the server's Account; after OK, the page turns
            // to deposit and shows the new number.
            Assert.Equal(("BRI", "123456789012345", "Ann Lee"), (a.BankName, a.BankAccNumber, a.BankAccName));
            UnityPlayer.Click(Box + "mOkButton");
            StepUntil(() => TextAt(Bank + "m_DepositYourAccountNumberH") == "123456789012345");
            Assert.Null(UnityPlayer.Find(Bank + "m_InsertBankPageH"));
        }

        [Fact]
        public void DepositAnAmountWithADateMovesWalletCoinsIntoTheBank()
        {
            // The wallet holds 30000 and the bank holds 0.
            Account a = LogInWithBank(30000, 0);
            OpenCashier();
            // The deposit page shows the number to transfer to and the player's own bank; the wait
            // ends once the page has its data.
            StepUntil(() => TextAt(Bank + "m_DepositTransToAccountNumberH") == "8800112233");
            Assert.Equal("BCA", TextAt(Bank + "m_DepositYourBankNameH"));
            // The date picker starts on today, and that date is what the server stores on the
            // record in yyyy-MM-dd form.
            Assert.Equal(DateTime.Today, UnityPlayer.Find(Bank + "mDepositDateH").GetComponent<SpringGUI.DatePicker>().GetDateTime());

            EnterAmount(Bank, "DepositAmountButtonH", "25000");
            Assert.Equal("25,000", TextAt(Bank + "DepositAmountButtonH/m_DepositAmountH"));
            UnityPlayer.Click(Bank + "m_DepositSubmitH");
            StepUntil(() => TextAt(Box + "mContentText") == "Your deposit is done.");
            // 30000 - 25000 leaves 5000 in the wallet, 25000 goes into the bank, and one record is
            // added.
            Assert.Equal((5000L, 25000L, 1), (a.Coin, a.BankCoin, a.BankRecords.Count));
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), a.BankRecords[0].Date);
            // The history list is built from the new record: one cloned template row with the
            // amount formatted with a thousands separator.
            StepUntil(() => TextAt(Bank + "m_HistoryItemContentH/m_HistoryItemTemplateH(Clone)/amount") == "25,000");
            Assert.Equal("Deposit", TextAt(Bank + "m_HistoryItemContentH/m_HistoryItemTemplateH(Clone)/depositWithdraw"));
        }

        [Fact]
        public void WithdrawNotMoreThanTheBalanceAndOnceAMinute()
        {
            // The wallet holds 1000 and the bank holds 500; tab 1 of the tab array is the withdraw
            // tab.
            Account a = LogInWithBank(1000, 500);
            OpenCashier();
            StepUntil(() => UnityPlayer.Find(Bank + "m_DepositPageH") != null);
            UnityPlayer.Click(Bank + "m_BankTapArrayH/1");
            StepUntil(() => TextAt(Bank + "m_WithdrawBalanceH") == "500");

            // 600 is more than the 500 balance, so the page refuses it with a tip before anything
            // is sent.
            EnterAmount(Bank, "WithdrawAmountButtonH", "600");
            UnityPlayer.Click(Bank + "m_WithdrawSubmitH");
            Assert.Equal("Withdrawal amount > Balance", TextAt(Tip));
            // 400 fits the balance, but the page's own one-minute wait is still running, so a
            // please-wait box shows instead of a request being sent.
            EnterAmount(Bank, "WithdrawAmountButtonH", "400");
            UnityPlayer.Click(Bank + "m_WithdrawSubmitH");
            Assert.Equal("Please wait", TextAt(Box + "mTitleText"));
            UnityPlayer.Click(Box + "mOkButton");

            PlayerPrefs.DeleteKey("TIME_CLICL_WITHDRAW"); // the page's own minute (wall clock) is over
            // Submits the 400 still entered on the pad.
            UnityPlayer.Click(Bank + "m_WithdrawSubmitH");
            StepUntil(() => TextAt(Box + "mContentText") == "Your withdrawal is done.");
            // 1000 + 400 makes 1400 in the wallet, and 500 - 400 leaves 100 in the bank.
            Assert.Equal((1400L, 100L), (a.Coin, a.BankCoin));
            UnityPlayer.Click(Box + "mOkButton");

            // Clearing the page's wait again means the refusal that follows comes from the
            // server's own once-a-minute rule, and both balances stay as they were.
            PlayerPrefs.DeleteKey("TIME_CLICL_WITHDRAW");
            UnityPlayer.Click(Bank + "m_BankTapArrayH/1");
            StepUntil(() => TextAt(Bank + "m_WithdrawBalanceH") == "100");
            EnterAmount(Bank, "WithdrawAmountButtonH", "50");
            UnityPlayer.Click(Bank + "m_WithdrawSubmitH");
            StepUntil(() => TextAt(Box + "mContentText") == "one withdrawal a minute: please wait");
            Assert.Equal((1400L, 100L), (a.Coin, a.BankCoin));
        }

        [Fact]
        public void AfterARouletteRoundTheRoomsRecordsListItsDayAndATapOnTheDayShowsTheRound()
        {
            const string Room = "UIRoot/UIRoomCasinoRoulettePage/", Table = "UIRoot/UIGame7Root/", Info = Table + "mTextInfoScp/";
            const string Records = "UIRoot/UIBankRecordPage/mItemContent/mItemTemplate(Clone)";
            (Server.RouletteBetSeconds, Server.RouletteStopSeconds, Server.RouletteDealSeconds, Server.RouletteNextBall) = (6, 0.3, 0.3, 1);
            // Short server timings and a fixed next ball make one round finish quickly; finally
            // restores the default timings and clears the fixed ball.
            try
            {
                LogInNewAccount(100000);
                OpenTheRouletteTable();
                // Waits until at least 3 seconds of betting are left, so the chip and the confirm
                // land before betting closes; StepUntil gets a larger limit here.
                StepUntil(() => TextAt(Info + "mDaojishiInfoTextH") == "Place your bets" && int.TryParse(TextAt(Info + "mDaojishiNumTextH"), out int left) && left >= 3, 100f);
                string round = TextAt(Info + "mPeriodeTextH");
                // This chip click bets 100, as the total text then shows.
                UnityPlayer.Click(Table + "mTableChipsScp/mTableChipsItem36/mTableNumberChipsBtnHorizontal/4");
                StepUntil(() => TextAt(Info + "mTotalChipsTextH") == "100");
                UnityPlayer.Click(Table + "mTableButtonsScp/mConfirmButtonH");
                StepUntil(() => UnityPlayer.Find(Table + "mResultScp") != null, 100f);
                LeaveTheRouletteTable();
                StepUntil(() => UnityPlayer.Find(Room + "mTransformBtn") != null);

                // The transform button opens the record page, which lists one row per day.
                UnityPlayer.Click(Room + "mTransformBtn");
                string today = DateTime.Today.ToString("yyyy-MM-dd");
                StepUntil(() => TextAt(Records + "/time") == today);
                // The day's row counts one round and shows the 100 that was bet taken off.
                Assert.Equal(("Rounds: 1", "-100"), (TextAt(Records + "/depositWithdraw"), TextAt(Records + "/amount")));
                // Tapping the day lists its rounds; the round number read during betting appears
                // in the row, with status BET.
                UnityPlayer.Click(Records + "/day");
                StepUntil(() => TextAt("UIRoot/UIBankRecordPage/mDayText") == today && TextAt(Records + "/status") == "BET");
                Assert.Equal(("Roulette " + round, "-100"), (TextAt(Records + "/depositWithdraw"), TextAt(Records + "/amount")));
            }
            finally
            {
                (Server.RouletteBetSeconds, Server.RouletteStopSeconds, Server.RouletteDealSeconds, Server.RouletteNextBall) = (20, 1, 3, null);
            }
        }

        [Fact]
        public void TheBonusListShowsEachDepositWithItsBonus()
        {
            Account a = LogInWithBank(1000, 0);
            lock (a)
            {
                // The first record has its own Date, which the bonus list shows instead of its
                // Time's day; the second record has no Date, so the list shows its Time's day.
                a.BankRecords.Add(new BankRecord { Time = new DateTime(2026, 12, 1, 9, 0, 0), IsDeposit = true, Amount = 2000, Date = "2026-11-30" });
                a.BankRecords.Add(new BankRecord { Time = new DateTime(2026, 12, 2, 9, 0, 0), IsDeposit = true, Amount = 500 });
            }
            OpenCashier();
            StepUntil(() => UnityPlayer.Find(Bank + "m_DepositPageH") != null);
            // Tab 3 is the bonus list.
            UnityPlayer.Click(Bank + "m_BankTapArrayH/3");
            const string Bonus = Bank + "m_BonusItemContentH/m_BonusItemTemplateH(Clone)";
            StepUntil(() => UnityPlayer.Find(Bonus + "#1") != null);
            // The newer record comes first, and each bonus is 1% of its amount: 500 gives 5 and
            // 2000 gives 20.
            Assert.Equal(("2026-12-02", "500", "5"), (TextAt(Bonus + "#0/date"), TextAt(Bonus + "#0/amount"), TextAt(Bonus + "#0/bonus")));
            Assert.Equal(("2026-11-30", "2000", "20"), (TextAt(Bonus + "#1/date"), TextAt(Bonus + "#1/amount"), TextAt(Bonus + "#1/bonus")));
        }

        [Fact]
        public void TheLiveAppsCashierWithdrawsAndShowsItsHistoryTab()
        {
            // Keeps the app identifier so finally can put it back; the live app's identifier makes
            // the lobby open a different cashier page.
            string appId = Environment.GetEnvironmentVariable("UNITY_APP_IDENTIFIER");
            try
            {
                Environment.SetEnvironmentVariable("UNITY_APP_IDENTIFIER", LoginManager.NORMAL_APP_LIVE_ID);
                // The client disconnects, resets and boots again so it starts under the new
                // identifier, and the test waits, with a longer limit, for it to connect.
                __GameNetManager.Disconnect();
                UnityPlayer.Reset();
                UnityPlayer.Boot(typeof(Boot));
                StepUntil(() => __GameNetManager.State == myConnectStatus.enConnectStatus_Connected, 30f);
                Account a = LogInWithBank(1000, 300);

                const string Cashier = "UIRoot/UIBankGartaroPageForVertical/";
                UnityPlayer.Click("UIRoot/UILobby/mBankButton");
                // This cashier has no rules page and shows the withdraw balance directly; the
                // vertical bank page is never opened.
                StepUntil(() => TextAt(Cashier + "mWithdrawBalance") == "300");
                Assert.Null(UnityPlayer.Find("UIRoot/UIBankPageForVertical"));
                EnterAmount(Cashier, "WithdrawAmountButton", "200");
                UnityPlayer.Click(Cashier + "mWithdrawSubmit");
                StepUntil(() => TextAt(Box + "mContentText") == "Your withdrawal is done.");
                // 1000 + 200 makes 1200 in the wallet, and 300 - 200 leaves 100 in the bank.
                Assert.Equal((1200L, 100L), (a.Coin, a.BankCoin));
                StepUntil(() => UnityPlayer.Find(Cashier + "mHistoryPage") != null); // the page turns to its history tab
                Assert.Equal("200", TextAt(Cashier + "mHistoryItemContent/mHistoryItemTemplate(Clone)/amount"));

                UnityPlayer.Click(Box + "mOkButton");
                // Tab 1 shows the updated balance without the history; tab 2 opens the history
                // again.
                UnityPlayer.Click(Cashier + "mBankTapArray/1");
                StepUntil(() => TextAt(Cashier + "mWithdrawBalanceV") == "100");
                Assert.Null(UnityPlayer.Find(Cashier + "mHistoryPage"));
                UnityPlayer.Click(Cashier + "mBankTapArray/2");
                StepUntil(() => UnityPlayer.Find(Cashier + "mHistoryPage") != null);
                UnityPlayer.Click(Cashier + "mBackButton");
                UnityPlayer.Step(0.1f);
                // Back in the lobby, the wallet shows the new coins with a thousands separator.
                Assert.Equal("1,200", TextAt("UIRoot/UILobby/mPlayerInfo/mChipsText"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("UNITY_APP_IDENTIFIER", appId);
            }
        }
    }
}
