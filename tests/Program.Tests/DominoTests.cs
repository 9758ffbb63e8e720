/*
 * End-to-end domino checks drive the client through UnityPlayer clicks, keys and timed steps.
 * Meanwhile they set the test Server's timers and next deal, and read its coin balances and
 * received messages. SitDown brings every test to the same start: a new account in chair 1 with
 * the buy-in dialog's default, Bot 3 in chair 2, and no round begun. StartRound then releases one
 * round with chosen dominoes and keeps its result on screen, so the table can be read between
 * rounds without a race. The coin figures asserted after each round follow from the room's buy-in,
 * the stakes and the pot won or lost.
 */
using System.Linq;
using IxlaRio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>Domino (IxlaRio "Point", game 5) against the stand-in server: the hall, entering a room, sitting down
    /// with a buy-in, rounds on the 2D and the 3D table against the server's own player, chat and the move log, a
    /// player's info panel, the last domino shown, leaving and the history. Each test uses its own room.</summary>
    public class DominoTests : GameTest
    {
        const string Hall = "UIRoot/UIIxlaRioHallPage/";
        const string Table = "UIRoot/RootForIxlaRio/";
        const string Operate = Table + "mOperateRoot/";
        const string Seat1 = Table + "mPlayersRoot/PlayerInfo_1 (1)/";
        const string Seat2 = Table + "mPlayersRoot/PlayerInfo_2 (2)/";
        /// <summary>
        /// Chair 1 and chair 2 hold different child objects, PokerGame for the player and
        /// PokerWatch for the server's player, so their labels are reached by different paths.
        /// </summary>
        const string Mine = Seat1 + "mUIGame4PlayerPokerGame/";
        const string Bot = Seat2 + "mUIGame4PlayerPokerWatch/";

        /// <summary>Logs in, enters the hall's room of the item, sits at chair 1 with the buy-in dialog's default and
        /// waits for the seat; the server's player sits at chair 2.</summary>
        static string SitDown(int item, long coins = 100000)
        {
            // The account starts with the given coins; the buy-in moves part of them to the table,
            // so the server's balance drops, for example from 100,000 to 80,000 in room 0.
            string account = LogInNewAccount(coins);
            // A 60 s start delay keeps any round from starting while the test sits down; only a
            // later change to DominoStartSeconds lets one begin.
            Server.DominoStartSeconds = 60;
            OpenTheDominoHall();
            UnityPlayer.Click(Hall + "mRoomItems/" + item + "/mRoomPageItemButton");
            StepUntil(() => TextAt(Table + "mStateText") == "Tap an empty seat to sit down.");
            UnityPlayer.Click(Seat1 + "mSitdownButton");
            StepUntil(() => UnityPlayer.Find("UIRoot/UITakeCoinPage/mBuyBtn") != null);
            UnityPlayer.Step(0.2f);
            UnityPlayer.Click("UIRoot/UITakeCoinPage/mBuyBtn");
            // Both names must show before returning: the player's account at chair 1 and the
            // server's player at chair 2.
            StepUntil(() => TextAt(Mine + "mNameText") == account && TextAt(Bot + "mNameText") == "Bot 3");
            return account;
        }

        /// <summary>The next round starts now with the dominoes set: chair 1 (the player) and chair 2 (the server's); its
        /// result stays up.</summary>
        static void StartRound(int[] mine, int[] bots)
        {
            // The server's player acts after 0.1 s, so a round ends soon after the player moves.
            Server.DominoRobotSeconds = 0.1;
            // Index 0 is null; the player at chair 1 gets mine and chair 2 gets bots.
            Server.DominoNextDeal = new[] { null, mine, bots };
            // Zero start and result delays end any result still shown and start the next round at
            // once.
            Server.DominoStartSeconds = Server.DominoResultSeconds = 0;
            // Waiting for the player's turn shows that the round was dealt.
            StepUntil(() => TextAt(Table + "mStateText") == "Your turn.");
            // The result delay goes back to 60 s only once the turn has come, so this round's
            // result stays on screen for the test to read.
            Server.DominoResultSeconds = 60;
        }

        /// <summary>
        /// Matches a whole line of the screen dump (the path, two spaces, then the quoted text), so
        /// a longer text at the same path does not count.
        /// </summary>
        static bool OnScreen(string path, string shows) => UnityPlayer.ScreenText().Split('\n').Contains(path + "  \"" + shows + "\"");

        [Fact]
        public void TheHallListsTheRoomsAndASeatIsTakenWithABuyIn()
        {
            string account = SitDown(0);
            // Room 0's default buy-in takes 20,000 of the 100,000 coins, leaving 80,000 on the
            // server.
            Assert.Equal("20,000", TextAt(Mine + "mCoinText"));
            Assert.Equal("m_HuanpiTableDomino5", UnityPlayer.Find(Table + "mTableImage").GetComponent<Image>().sprite.name);
            Assert.Equal("m_HuanpiBgDomino", UnityPlayer.Find(Table + "mBgImage").GetComponent<Image>().sprite.name);
            Assert.Equal(80000, Server.CoinOf(account));
            // No round starts while the start delay set by SitDown is running.
            Assert.Equal("Waiting for the next round.", TextAt(Table + "mStateText"));
        }

        // Six gods (each domino's halves sum to six; they win a part of the jackpot) and a twin series (doubles) beat
        // the server's points.
        static readonly int[] SixGods = { 6, 15, 24, 33 };
        static readonly int[] Twins = { 11, 22, 44, 55 };
        static readonly int[] Points = { 12, 13, 14, 16 };

        [Fact]
        public void TwoRoundsOnThe2DTableABetAndAFoldLoseThePotAndTheNextRoundStartsClear()
        {
            SitDown(1);
            // Before any round the profile shows 80,000 off the table: 100,000 less the 20,000
            // buy-in.
            UnityPlayer.Click(Mine + "mHeadButton");
            StepUntil(() => TextAt(Profile + "AllChipsGroup/mChipsAll") == "80,000");
            UnityPlayer.Click(Profile + "mCloseButton");
            StartRound(Points, Twins);
            Assert.Equal("m_HuanpiTableDomino7", UnityPlayer.Find(Table + "mTableImage").GetComponent<Image>().sprite.name);
            // Room 1 takes 100 from each chair at the start, so the pot shows 200.
            Assert.Equal("100", TextAt(Mine + "mBetText"));
            Assert.Equal("100", TextAt(Bot + "mBetText"));
            Assert.Equal("200", TextAt(Table + "mTableJackPotText"));
            // Points lose to twins. After the bet the pot of 400 holds 200 from each side: the
            // player's 20,000 drops to 19,800 and the server's player nets +200, reaching 100,200.
            UnityPlayer.Click(Operate + "mBetButton");
            StepUntil(() => TextAt(Bot + "mResultText") == "+400");
            Assert.Equal("Bot 3 +400", TextAt(Table + "mTablePKText"));
            StepUntil(() => TextAt(Bot + "mCoinText") == "100,200");
            Assert.Equal("19,800", TextAt(Mine + "mCoinText"));
            Assert.Equal("0", TextAt(Table + "mTableJackPotText"));
            // In the second round the player puts in 50 and the server's player 100, a pot of 150;
            // the previous result and dominoes are cleared first.
            StartRound(Points, Twins);
            Assert.Equal("", TextAt(Bot + "mResultText"));
            Assert.Null(UnityPlayer.Find(Bot + "mCardImages/0"));
            Assert.Equal("19,750", TextAt(Mine + "mCoinText"));
            Assert.Equal("150", TextAt(Table + "mTableJackPotText"));
            // Folding gives the 150 to the server's player (100,200 − 100 + 150 = 100,250) and
            // leaves the player's stack at 19,750.
            UnityPlayer.Click(Operate + "mFoldButton");
            StepUntil(() => TextAt(Table + "mTablePKText") == "Bot 3 +150");
            StepUntil(() => TextAt(Bot + "mCoinText") == "100,250");
            Assert.Equal("19,750", TextAt(Mine + "mCoinText"));
            Assert.Equal("0", TextAt(Table + "mTableJackPotText"));
            // The off-table balance is still 80,000; only the table stack moved.
            UnityPlayer.Click(Mine + "mHeadButton");
            StepUntil(() => TextAt(Profile + "AllChipsGroup/mChipsAll") == "80,000");
            Assert.Equal("19,750", TextAt(Profile + "ChipsGroup/mChips"));
        }

        const string Chat = "UIRoot/m_IxlaRioChatPagePrefab/Page/";

        [Fact]
        public void AnEmojiAndAPhraseGoToTheSeatAndTheMoveLogKeepsTheRound()
        {
            string account = SitDown(0);
            StartRound(Twins, Points);
            // Twins beat points, so checking wins the pot of 200 for the player.
            UnityPlayer.Click(Operate + "mCheckButton");
            StepUntil(() => TextAt(Mine + "mResultText") == "+200");
            UnityPlayer.Click(Table + "mChatButton");
            StepUntil(() => UnityPlayer.Find(Chat + "mEmotionRootObj/mEmotionPrefabObj(Clone)/mItemButton") != null);
            UnityPlayer.Click(Chat + "mEmotionRootObj/mEmotionPrefabObj(Clone)/mItemButton");
            // Picking an emoji shows it at the player's seat and closes the chat page.
            StepUntil(() => UnityPlayer.Find(Seat1 + "mTalk/mEmojiImage") != null);
            Assert.Null(UnityPlayer.Find(Chat));
            UnityPlayer.Click(Table + "mChatButton");
            StepUntil(() => UnityPlayer.Find(Chat + "mShorMsgRootObj/mShorMsgPrefabObj(Clone)/mItemButton") != null);
            Assert.Equal("Hello everyone!", TextAt(Chat + "mShorMsgRootObj/mShorMsgPrefabObj(Clone)/mItemText"));
            UnityPlayer.Click(Chat + "mShorMsgRootObj/mShorMsgPrefabObj(Clone)/mItemButton");
            StepUntil(() => TextAt(Seat1 + "mTalk/mMsgText") == "Hello everyone!");
            UnityPlayer.Click(Table + "mChatButton");
            // The move log is read only once it contains the phrase, so the message has reached
            // it.
            StepUntil(() => TextAt(Chat + "mGameMoveText") != null && TextAt(Chat + "mGameMoveText").Contains("Hello everyone!"));
            string log = TextAt(Chat + "mGameMoveText");
            Assert.Matches("Round [0-9]+ starts", log);
            Assert.Contains(account + " : check", log);
            // This log line carries a closing color tag before the hand name, so the test matches
            // the raw text.
            Assert.Contains(account + " : </color>Twin Series", log);
            Assert.Contains(account + " : Hello everyone!", log);
            // mTapBarChat switches between the move log and the chat list; each click shows one
            // and removes the other.
            UnityPlayer.Click(Chat + "mTapBarChat");
            Assert.NotNull(UnityPlayer.Find(Chat + "mGameMoveTransFather"));
            Assert.Null(UnityPlayer.Find(Chat + "mChatTransFather"));
            UnityPlayer.Click(Chat + "mTapBarChat");
            Assert.NotNull(UnityPlayer.Find(Chat + "mChatTransFather"));
            Assert.Null(UnityPlayer.Find(Chat + "mGameMoveTransFather"));
        }

        const string Table3D = Table + "m_3DController/";

        [Fact]
        public void OnThe3DTableABetTakesThePotTheLastDominoIsShownByDoubleClickAndAFoldLosesThePot()
        {
            string account = SitDown(3);
            // mViewButton switches to the 3D table, which removes the 2D seats.
            UnityPlayer.Click(Table + "mViewButton");
            Assert.Null(UnityPlayer.Find(Table + "mPlayersRoot"));
            // a stack of exactly 100,000 is one heap of two 50,000 chips
            StepUntil(() => UnityPlayer.Find(Table3D + "m_PlayerChipsItems/0/0-0")?.GetComponent<MeshFilter>().mesh.name == "m_ChipsMesh[14]");
            // Room 3 takes 1,000 from each side. The pool shows 2,000 as zero-padded groups of
            // three digits, and the player's 100,000 drops to 99,000.
            StartRound(Twins, Points);
            Assert.True(OnScreen(Table3D + "m_TableChipPoolCountText", "000,002,000"));
            Assert.True(OnScreen(Table3D + "m_PlayerInfoItems/0/m_ChipText", "99,000"));
            Assert.True(OnScreen(Table3D + "m_SendChipsItems/0/m_UIChipsRootGo/m_UIChipsText", "1,000"));
            // The server's player's chips arrive after the player's, so the test waits for them.
            StepUntil(() => OnScreen(Table3D + "m_SendChipsItems/1/m_UIChipsRootGo/m_UIChipsText", "1,000"));
            Assert.True(OnScreen(Table3D + "m_PlayerInfoItems/1/m_ChipText", "999,000"));
            // The bet adds 1,000 from each side, and the player's twins take the pool of 4,000:
            // 99,000 − 1,000 + 4,000 = 102,000, while the server's player goes from 999,000 to
            // 998,000.
            UnityPlayer.Click(Operate + "mBetButton");
            StepUntil(() => OnScreen(Table3D + "m_PoolChipsItems/0/m_UIChipsRootGo/m_UIChipsText", "4,000"));
            // Once pooled, the sent chips are gone; after the pool is paid out the pool chips go
            // too and the count reads zero.
            Assert.Null(UnityPlayer.Find(Table3D + "m_SendChipsItems/1/m_UIChipsRootGo"));
            StepUntil(() => OnScreen(Table3D + "m_PlayerChipsItems/0/m_UIChipsRootGo/m_UIChipsText", "102,000"));
            Assert.True(OnScreen(Table3D + "m_TableChipPoolCountText", "000,000,000"));
            Assert.Null(UnityPlayer.Find(Table3D + "m_PoolChipsItems/0/m_UIChipsRootGo"));
            StepUntil(() => OnScreen(Table3D + "m_PlayerInfoItems/0/m_ChipText", "102,000"));
            Assert.True(OnScreen(Table3D + "m_PlayerInfoItems/1/m_ChipText", "998,000"));
            // The player puts in 500 and the server's player 1,000, a pool of 1,500.
            StartRound(Points, Twins);
            Assert.True(OnScreen(Table3D + "m_TableChipPoolCountText", "000,001,500"));
            // Two clicks on the player's dominoes count as a double click, which sends a message
            // with subcmd 16; the fourth domino's mesh then changes.
            UnityPlayer.Click(Table3D + "m_CardItems/0/m_CardClick");
            UnityPlayer.Click(Table3D + "m_CardItems/0/m_CardClick");
            StepUntil(() => Server.ReceivedSnapshot().Any(r => r.Contains("\"subcmd\":16")));
            StepUntil(() => UnityPlayer.Find(Table3D + "m_CardItems/0/m_Cards/3").GetComponent<MeshFilter>().mesh.name == "m_CardMesh[12]");
            // After folding, the player's head is masked and the 1,500 goes to the server's
            // player: 998,000 − 1,000 + 1,500 = 998,500; the player keeps 102,000 − 500 = 101,500.
            UnityPlayer.Click(Operate + "mFoldButton");
            StepUntil(() => UnityPlayer.Find(Table3D + "m_PlayerInfoItems/0/m_HeadBlackMaskGo") != null);
            StepUntil(() => TextAt(Table + "mTablePKText") == "Bot 3 +1,500");
            StepUntil(() => OnScreen(Table3D + "m_PlayerInfoItems/1/m_ChipText", "998,500"));
            Assert.True(OnScreen(Table3D + "m_PlayerInfoItems/0/m_ChipText", "101,500"));
            // In room 3 the whole 100,000 went to the table, so nothing is left on the server.
            Assert.Equal(0, Server.CoinOf(account));
        }

        const string Profile = "UIRoot/UIGame5ProfilePage/";

        [Fact]
        public void AfterARoundTappingAPlayerOpensItsInfoPanelOnThe3DTableAndItsProfileOnThe2DTable()
        {
            // With 50,000 coins and the 20,000 buy-in, 30,000 stay off the table.
            SitDown(0, 50000);
            StartRound(Twins, Points);
            UnityPlayer.Click(Operate + "mCheckButton");
            // Winning the pot of 200 adds 100 net to the 20,000 stack.
            StepUntil(() => TextAt(Mine + "mCoinText") == "20,100");
            UnityPlayer.Click(Table + "mViewButton");
            // On the 3D table, tapping the server's player opens the IxlaRio info panel, with its
            // table chips (100,000 less the 100 lost) and no off-table total.
            UnityPlayer.Click(Table3D + "m_PlayerInfoItems/1/m_ClickInUIRootGo");
            StepUntil(() => TextAt("UIRoot/m_IxlaRioProfilePagePrefab/Page/mNameText") == "Bot 3");
            Assert.Equal("99,900", TextAt("UIRoot/m_IxlaRioProfilePagePrefab/Page/mChips"));
            Assert.Null(UnityPlayer.Find("UIRoot/m_IxlaRioProfilePagePrefab/Page/mChipsAll"));
            UnityPlayer.Click("UIRoot/m_IxlaRioProfilePagePrefab/Page/mCloseButton");
            StepUntil(() => UnityPlayer.Find("UIRoot/m_IxlaRioProfilePagePrefab") == null);
            // Back on the 2D table, the player's own head opens the Game5 profile with both
            // totals, while the server's player's profile hides the off-table group.
            UnityPlayer.Click(Table + "mViewButton");
            UnityPlayer.Click(Mine + "mHeadButton");
            StepUntil(() => TextAt(Profile + "AllChipsGroup/mChipsAll") == "30,000");
            Assert.Equal("20,100", TextAt(Profile + "ChipsGroup/mChips"));
            UnityPlayer.Click(Profile + "mCloseButton");
            StepUntil(() => UnityPlayer.Find(Profile) == null);
            UnityPlayer.Click(Bot + "mHeadButton");
            StepUntil(() => TextAt(Profile + "mNameText") == "Bot 3");
            Assert.Null(UnityPlayer.Find(Profile + "AllChipsGroup"));
        }

        [Fact]
        public void TheHistoryListsThePastRoundAndLeavingAsksFirstWithTheBackButtonOrEsc()
        {
            string account = SitDown(1);
            StartRound(Twins, Points);
            UnityPlayer.Click(Operate + "mCheckButton");
            StepUntil(() => TextAt(Mine + "mResultText") == "+200");
            UnityPlayer.Click(Table + "mHistoryButton");
            // The history is read only once it names the account, so the past round's lines have
            // arrived.
            StepUntil(() => TextAt("UIRoot/m_IxlaRioHistoryPagePrefab/mHistoryText") != null && TextAt("UIRoot/m_IxlaRioHistoryPagePrefab/mHistoryText").Contains(account));
            Assert.Matches("^Round [0-9]+ starts", TextAt("UIRoot/m_IxlaRioHistoryPagePrefab/mHistoryText"));
            // Each domino's two digits show as its halves, 11 as 1:1 and 12 as 1:2. Row 0 is the
            // player's twins, row 1 the server's points, and there is no third row.
            Assert.Equal(new[] { "1:1", "2:2", "4:4", "5:5" }, Enumerable.Range(0, 4).Select(i => TextAt("UIRoot/m_IxlaRioHistoryPagePrefab/mResultItems/0/mPokerArray/" + i)));
            Assert.Equal(new[] { "1:2", "1:3", "1:4", "1:6" }, Enumerable.Range(0, 4).Select(i => TextAt("UIRoot/m_IxlaRioHistoryPagePrefab/mResultItems/1/mPokerArray/" + i)));
            Assert.Null(UnityPlayer.Find("UIRoot/m_IxlaRioHistoryPagePrefab/mResultItems/2"));
            UnityPlayer.Click("UIRoot/m_IxlaRioHistoryPagePrefab/mCloseButton");
            // The back button asks first; cancelling leaves the table up.
            UnityPlayer.Click(Table + "mBackButton");
            StepUntil(() => UnityPlayer.Find("UIRoot/m_IxlaRioConfirmPagePrefab/mCancelButton") != null);
            UnityPlayer.Click("UIRoot/m_IxlaRioConfirmPagePrefab/mCancelButton");
            UnityPlayer.Step(0.5f);
            Assert.NotNull(UnityPlayer.Find(Table));
            // Escape brings up a different confirm dialog, and its OK leaves the table.
            UnityPlayer.Key("Escape");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIMessageBoxPage/mOkButton") != null);
            UnityPlayer.Click("UIRoot/UIMessageBoxPage/mOkButton");
            StepUntil(() => UnityPlayer.Find(Table) == null);
            // Leaving returns the 20,100 table stack to the 80,000 on the server, and the lobby
            // shows the sum.
            Assert.Equal(80000 + 20100, Server.CoinOf(account));
            StepUntil(() => TextAt("UIRoot/UILobby/mPlayerInfo/mChipsText") == "100,100");
        }

        // Game5 pieces: the sit-down alert, the action bar's move chosen ahead, the rules, a jackpot win.

        [Fact]
        public void SittingDownWithLessThanTheMinimumShowsTheAlert()
        {
            // With 1,500 coins, tapping the seat in room 0 brings up the alert and never the
            // buy-in page.
            LogInNewAccount(1500);
            OpenTheDominoHall();
            UnityPlayer.Click(Hall + "mRoomItems/0/mRoomPageItemButton");
            StepUntil(() => TextAt(Table + "mStateText") == "Tap an empty seat to sit down.");
            UnityPlayer.Click(Seat1 + "mSitdownButton");
            StepUntil(() => TextAt("UIRoot/UITipsPage/mContentText") == "Not enough coins to sit down at this table.");
            Assert.Null(UnityPlayer.Find("UIRoot/UITakeCoinPage"));
        }

        const string Bar = Table + "mUserBar/mUserBarItemArray/";

        [Fact]
        public void AMoveChosenAheadOnTheActionBarIsTakenAtThePlayersTurn()
        {
            string account = SitDown(0);
            // Counts the subcmd 4 messages sent so far, to show later that the chosen move added
            // none.
            int bets = Server.ReceivedSnapshot().Count(r => r.Contains("\"subcmd\":4"));
            // The round is set up here rather than with StartRound, which waits for the player's
            // turn, because the bar must be used before that turn; the server's player takes 2 s
            // to act.
            Server.DominoRobotSeconds = 2;
            Server.DominoResultSeconds = 60;
            Server.DominoNextDeal = new[] { null, Twins, Points };
            Server.DominoStartSeconds = 0;
            // At this point the bar shows Check and Fold but no Call or All-in.
            StepUntil(() => UnityPlayer.Find(Bar + "CheckButton") != null && UnityPlayer.Find(Bar + "CallButton") == null);
            Assert.NotNull(UnityPlayer.Find(Bar + "FoldButton"));
            Assert.Null(UnityPlayer.Find(Bar + "AllInButton"));
            UnityPlayer.Click(Bar + "CheckButton");
            // The bar item stays selected until the turn comes.
            StepUntil(() => UnityPlayer.Find(Bar + "CheckButton").GetComponent<Game5.UIGame5UserBarItem>().IsSelect());
            // Up to 20 s are allowed for the turn to come and the round to end.
            StepUntil(() => TextAt(Mine + "mResultText") == "+200", 20f);
            Assert.Equal(bets, Server.ReceivedSnapshot().Count(r => r.Contains("\"subcmd\":4")));
            // The chosen move went out as a subcmd 6 message carrying index 3.
            Assert.Contains(Server.ReceivedSnapshot(), r => r.Contains("\"subcmd\":6") && r.Contains("\\u0022index\\u0022:3"));
        }

        const string Rules = "UIRoot/UIGame5RulesPage/";

        [Fact]
        public void TheRulesTurnThroughFourPages()
        {
            SitDown(1);
            UnityPlayer.Click(Table + "mRuleButton");
            StepUntil(() => UnityPlayer.Find(Rules + "mPg1") != null);
            // Only one page exists at a time; the right and left buttons swap pages at once, so
            // they are checked without stepping.
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find(Rules + "mPg2"));
            UnityPlayer.Click(Rules + "mPage1RightBtn");
            Assert.NotNull(UnityPlayer.Find(Rules + "mPg2"));
            Assert.Null(UnityPlayer.Find(Rules + "mPg1"));
            UnityPlayer.Click(Rules + "mPage2RightBtn");
            UnityPlayer.Click(Rules + "mPage3RightBtn");
            Assert.NotNull(UnityPlayer.Find(Rules + "mPg4"));
            UnityPlayer.Click(Rules + "mPage4LeftBtn");
            Assert.NotNull(UnityPlayer.Find(Rules + "mPg3"));
            UnityPlayer.Click(Rules + "mCloseButton");
            StepUntil(() => UnityPlayer.Find(Rules) == null);
        }

        const string Jackpot = "UIRoot/UIGame5WinJackpotPage/";

        [Fact]
        public void SixGodsWinAPartOfTheJackpotThatCountsUpAndClosesOnTapAndIsListedInTheLobby()
        {
            string account = SitDown(2);
            // The test expects the six-gods win to be one hundredth of the server's jackpot.
            long part = Server.DominoJackpot / 100;
            StartRound(SixGods, Points);
            UnityPlayer.Click(Operate + "mCheckButton");
            StepUntil(() => UnityPlayer.Find(Jackpot + "mContentText") != null);
            // After one second the count-up shows a value from 1 to one less than the win.
            UnityPlayer.Step(1f);
            long shown = long.Parse(TextAt(Jackpot + "mContentText"));
            Assert.InRange(shown, 1, part - 1);
            // The first tap jumps the count to the full win; the second closes the page.
            UnityPlayer.Click(Jackpot + "mCloseMask");
            Assert.Equal(part, long.Parse(TextAt(Jackpot + "mContentText")));
            UnityPlayer.Click(Jackpot + "mCloseMask");
            StepUntil(() => UnityPlayer.Find(Jackpot) == null);
            // The stack ends at 100,000 less the 500 stake, plus the pool of 1,000, plus the
            // jackpot part.
            StepUntil(() => TextAt(Mine + "mCoinText") == NumberFormat.CoinFormat(100000 - 500 + 1000 + part));

            // the win is on the lobby's jackpot page, domino's six gods, newest first
            UnityPlayer.Key("Escape");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIMessageBoxPage/mOkButton") != null);
            UnityPlayer.Click("UIRoot/UIMessageBoxPage/mOkButton");
            StepUntil(() => UnityPlayer.Find("UIRoot/UILobby/mJackpotButton") != null);
            UnityPlayer.Click("UIRoot/UILobby/mJackpotButton");
            // The domino tab lists wins newest first, so row 0 is this win, with its prize name,
            // amount and room id.
            UnityPlayer.Click("UIRoot/UIJackpotPage/mDuominoButton");
            StepUntil(() => TextAt("UIRoot/UIJackpotPage/mContent/0/name") == account);
            Assert.Equal("Six God", TextAt("UIRoot/UIJackpotPage/mContent/0/prize"));
            Assert.Equal(part.ToString(), TextAt("UIRoot/UIJackpotPage/mContent/0/win"));
            Assert.Equal("3", TextAt("UIRoot/UIJackpotPage/mContent/0/roomId"));
        }
    }
}
