using System.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>Joker poker (game 30) and the room-25 list against the stand-in server. Cards: suit * 16 + rank
    /// (1 ace ... 13 king), 66 the joker; the developer panel's card buttons are 0-51 (spades, hearts, clubs, diamonds,
    /// ace to king) and 52 the joker.</summary>
    public class JokerPokerTests : GameTest
    {
        /// <summary>
        /// Path prefixes that are joined with child names to find page objects by their scene path.
        /// </summary>
        const string Rooms = "UIRoot/UIRoomFivePage/";
        const string Table = "UIRoot/UIGame30Root/";
        const string History = "UIRoot/UIGame30HistoryPage/";

        /// <summary>From the lobby's carousel to the room list.</summary>
        static void OpenRoomList()
        {
            OpenFromTheCarousel("30");
            // Item 4 showing 3005 marks the room list as filled; until then its texts may be null.
            StepUntil(() => TextAt(Rooms + "mRoomItems/4/mNoText") == "3005");
        }

        /// <summary>Logs in and sits at the table of the room list's item (0 is room 3001).</summary>
        static string EnterRoom(long coins, int item)
        {
            string account = LogInNewAccount(coins);
            OpenRoomList();
            UnityPlayer.Click(Rooms + "mRoomItems/" + item + "/mJoinButton");
            // Waiting for the formatted balance as well as the table makes sure the join's reply
            // has arrived before any deal; 100000 coins must show as
            // NumberFormat.CoinFormat(100000).
            StepUntil(() => UnityPlayer.Find(Table) != null && TextAt(Table + "textMoney") == NumberFormat.CoinFormat(coins));
            return account;
        }

        /// <summary>Sets the next deal's cards with the developer panel (buttons by index) and deals.</summary>
        static void DealCards(params int[] buttons)
        {
            UnityPlayer.Click(Table + "openBtn");
            // Cards are chosen by clicking the panel's buttons in the given order.
            foreach (int b in buttons) UnityPlayer.Click(Table + "cardArry/" + b);
            UnityPlayer.Click(Table + "send");
            // "CardType : /n" is 13 characters, so a length above 13 means the chosen cards follow
            // the prefix and the server took the setting.
            StepUntil(() => TextAt(Table + "cardTypeTxt").StartsWith("CardType : /n") && TextAt(Table + "cardTypeTxt").Length > 13);
            UnityPlayer.Click(Table + "dealOrDrw");
            // The hold buttons appear only once a dealt hand is on the table.
            StepUntil(() => UnityPlayer.Find(Table + "fiveHold/0/Button") != null);
        }

        static void HoldAndDraw(params int[] places)
        {
            // Places are 0 to 4, left to right; every place not clicked is replaced by the draw.
            foreach (int p in places) UnityPlayer.Click(Table + "fiveHold/" + p + "/Button");
            UnityPlayer.Click(Table + "dealOrDrw");
            // The hold buttons vanish when the draw has finished, so the hand's type and win can
            // be read.
            StepUntil(() => UnityPlayer.Find(Table + "fiveHold/0/Button") == null);
        }

        [Fact]
        public void OpensTheRoomListJoinsARoomAndViewsItsHistory()
        {
            string account = LogInNewAccount(1000000);
            OpenRoomList();
            Assert.Equal("PLAY", TextAt(Rooms + "mRoomItems/4/mJoinButton"));
            UnityPlayer.Click(Rooms + "mRoomItems/4/mJoinButton");
            StepUntil(() => UnityPlayer.Find(Table) != null);
            // Room 3005's bet is 10000.
            Assert.Equal("10000", TextAt(Table + "TextNum"));

            DealCards(12, 25, 38, 51, 1); // four kings and a two
            // Holding all five cards keeps the dealt four of a kind unchanged.
            HoldAndDraw(0, 1, 2, 3, 4);
            Assert.Equal("Four of a Kind", TextAt(Table + "mCardTypeText"));
            // 200000 is the 10000 bet times the four-of-a-kind ratio of 20.
            Assert.Equal("Win " + NumberFormat.CoinFormat(200000), TextAt(Table + "mWinCoinText"));

            UnityPlayer.Click(Table + "lobby");
            // The room list's item records the last hand as "4K" once the table is closed.
            StepUntil(() => UnityPlayer.Find(Table) == null && TextAt(Rooms + "mRoomItems/4/mHistoryText") != null && TextAt(Rooms + "mRoomItems/4/mHistoryText").Contains("4K"));
            // 1000000 - 10000 + 200000 = 1190000.
            Assert.Equal(1000000 - 10000 + 200000, Server.CoinOf(account));
            UnityPlayer.Click(Rooms + "mRoomItems/4");
            StepUntil(() => TextAt(History + "mTypeText") == "Tipe: 4K");
            Assert.Equal("Room3005 History", TextAt(History + "mHistoryIdText"));
            // The history shows its date in UTC plus seven hours, as day-month-year.
            string date = System.DateTime.UtcNow.AddHours(7).ToString("dd-MM-yyyy");
            Assert.StartsWith("Date: " + date, TextAt(History + "mDateText"));
            Assert.NotNull(UnityPlayer.Find(History + "mLeftButtonArray/0"));
        }
    
        public override void Dispose()
        {
            // LeavesTheTableAndIsSentOutAfterATimeWithoutPlay lowers this limit to 5; restoring it
            // keeps the shared server's limit from sending later tests' players out.
            Server.JokerIdleSeconds = 600;
            base.Dispose();
        }

        /// <summary>
        /// Ordered by hand type, with an empty entry at 0, so that IndexOf on the shown text gives
        /// the type directly.
        /// </summary>
        static readonly string[] Hands = { "", "Jacks or Queens", "Kings or Better", "Two Pair", "Three of a Kind", "Straight", "Flush", "Full House", "Four of a Kind", "Straight Flush", "Five of a Kind", "Royal Flush", "Happy Royal" };

        [Fact]
        public void ChoosesABetDealsHoldsCardsAndDrawsToAHandAndItsWin()
        {
            string account = EnterRoom(100000, 0);
            UnityPlayer.Click(Table + "changeOdds");
            UnityPlayer.Click(Table + "oddsContainer/500");
            Assert.Equal("500", TextAt(Table + "TextNum"));
            // 10k is 20 times the 500 bet.
            Assert.Equal("10k", TextAt(Table + "cardTypeOdds/7/num")); // four of a kind pays 20 for 1

            DealCards(12, 25, 38, 1, 15); // three kings, a two and a three
            // The server takes the bet at the deal: 100000 - 500 = 99500.
            StepUntil(() => Server.CoinOf(account) == 100000 - 500);
            Assert.Equal("Three of a Kind", TextAt(Table + "mCardTypeText"));
            HoldAndDraw(0, 1, 2);
            int type = System.Array.IndexOf(Hands, TextAt(Table + "mCardTypeText"));
            // Drawing two cards to three kings can only give three of a kind (4), a full house
            // (7), four of a kind (8) or, with the joker, five of a kind (10).
            Assert.Contains(type, new[] { 4, 7, 8, 10 });
            // For four of a kind, type 8 reads JokerRatio[7], and 500 x 20 = 10000.
            long win = 500L * StandInServer_Ratio(type);
            Assert.Equal("Win " + NumberFormat.CoinFormat(win), TextAt(Table + "mWinCoinText"));
        }

        /// <summary>
        /// JokerRatio is indexed from 0, so it is read at type - 1.
        /// </summary>
        static int StandInServer_Ratio(int type) => GameServer.StandInServer.JokerRatio[type - 1];

        [Fact]
        public void GamblesTheWinDoublesItAndSavesIt()
        {
            string account = EnterRoom(1000000, 1);
            DealCards(12, 25, 38, 51, 1); // four kings and a two: 20 x 500
            HoldAndDraw(0, 1, 2, 3, 4);
            Assert.Equal("Win 10,000", TextAt(Table + "mWinCoinText"));

            UnityPlayer.Click(Table + "btnGmable");
            const string Gamble = "UIRoot/UIGame30Gamble/";
            // The last win is the gamble's stake.
            StepUntil(() => TextAt(Gamble + "mAmountText") == "10,000");
            Assert.Equal("Pick a card higher than the dealer's.", TextAt(Gamble + "mResultText"));
            UnityPlayer.Click(Gamble + "mDoubleButton");
            StepUntil(() => TextAt(Gamble + "mAmountText") == "20,000");
            // The balance holds 1000000 - 500 - 10000 = 989500 while the doubled stake is at play.
            Assert.Equal(1000000 - 500 - 10000, Server.CoinOf(account));

            UnityPlayer.Click(Gamble + "mCardButtons/2");
            StepUntil(() => TextAt(Gamble + "mResultText") != "Pick a card higher than the dealer's.");
            string result = TextAt(Gamble + "mResultText");
            // A win doubles the 20000 stake to 40000, a draw keeps 20000, and a loss leaves
            // nothing.
            long amount = result.StartsWith("You win") ? 40000 : result.StartsWith("A draw") ? 20000 : 0;
            Assert.Equal(NumberFormat.CoinFormat(amount), TextAt(Gamble + "mAmountText"));
            // A stake is saved only when something is left of it.
            if (amount > 0)
            {
                UnityPlayer.Click(Gamble + "mSaveButton");
                StepUntil(() => UnityPlayer.Find(Gamble) == null);
            }
            Assert.Equal(1000000 - 500 - 10000 + amount, Server.CoinOf(account));
            StepUntil(() => TextAt(Table + "textMoney") == NumberFormat.CoinFormat(1000000 - 500 - 10000 + amount));
        }

        /// <summary>From the lobby's slot room (item 17) to its sixth game's page, game 25: a touch, and again on the
        /// current page, opens the room-25 list; back and a touch open it again.</summary>
        [Fact]
        public void Room25ListEntersARoom()
        {
            string account = LogInNewAccount(5000);
            // Game 25's page is the slot room's sixth page, index 5.
            const string Slots = "UIRoot/UIRoomSlotMachine/", Touch = Slots + "m_DragonScroll/Content/5/m_TouchButton";
            OpenFromTheCarousel("17");
            StepUntil(() => UnityPlayer.Find(Slots + "m_SlotMachineItemArray/25/m_HaveGameAndShowRoot") != null);
            UnityPlayer.Click(Touch);
            UnityPlayer.Step(0.5f);
            // The first touch makes the page current; the second opens its room list.
            UnityPlayer.Click(Touch);
            const string Page = "UIRoot/UIRoom25Page/";
            StepUntil(() => TextAt(Page + "mItems/0/mNoText") == "2501");
            Assert.Equal("2505", TextAt(Page + "mItems/4/mNoText"));
            UnityPlayer.Click(Page + "mItems/0/mJoinButton");
            // The server now records the player in room 2501.
            StepUntil(() => Server.Accounts.Find(account).InRoomId == "2501");
            UnityPlayer.Click(Page + "mBackButton");
            UnityPlayer.Step(0.1f);
            UnityPlayer.Click(Touch);
            // Opened again, the list shows the player's account as the holder of room 2501, with
            // the view button and the join button's image.
            StepUntil(() => TextAt(Page + "mItems/0/mNameText") == account);
            Assert.NotNull(UnityPlayer.Find(Page + "mItems/0/mViewButton"));
            Assert.NotNull(UnityPlayer.Find(Page + "mItems/0/mJoinButton/Image"));
        }

        [Fact]
        public void LeavesTheTableAndIsSentOutAfterATimeWithoutPlay()
        {
            string account = LogInNewAccount(50000);
            OpenRoomList();
            UnityPlayer.Click(Rooms + "mRoomItems/3/mJoinButton");
            StepUntil(() => UnityPlayer.Find(Table) != null);
            UnityPlayer.Click(Table + "lobby");
            StepUntil(() => UnityPlayer.Find(Table) == null);
            // Leaving clears the server's room record for the account.
            Assert.Equal("", Server.Accounts.Find(account).InRoomId);
            Assert.Equal("CStateHome", __StateStack._NowStateScriptName());
            StepUntil(() => UnityPlayer.Find(Rooms + "mRoomItems/3/mJoinButton") != null);

            // the table's jackpot query (every 10 s) is no play: it does not keep the player in
            Server.JokerIdleSeconds = 5;
            UnityPlayer.Click(Rooms + "mRoomItems/3/mJoinButton");
            StepUntil(() => UnityPlayer.Find(Table) != null);
            // Counts the table's jackpot queries among the requests that the server has received
            // so far.
            System.Func<int> queries = () => Server.ReceivedSnapshot().Count(r => r.Contains("\"subcmd\":16"));
            int before = queries();
            // At least one query must arrive while the table is still open, so that the close that
            // follows shows queries do not count as play.
            StepUntil(() => queries() > before && UnityPlayer.Find(Table) != null, 20f);
            // With a 5 s idle limit the server sends the player out, and the table closes.
            StepUntil(() => UnityPlayer.Find(Table) == null, 30f);
            Assert.Equal("", Server.Accounts.Find(account).InRoomId);
            StepUntil(() => UnityPlayer.ScreenText().Contains("You left the table after a long time without play."));
            StepUntil(() => UnityPlayer.Find(Rooms + "mRoomItems/3") != null);
        }
}
}
