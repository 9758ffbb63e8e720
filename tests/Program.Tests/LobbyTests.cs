/*
 * Drives the lobby and its pages through UnityPlayer by clicking and typing at scene paths, then
 * checks the texts, sprites and saved settings shown, and what the Server received or stored. The
 * constructor logs in a new account with 5,000 coins before every test, so each test starts in the
 * lobby with its own Server record under Account. Replies from the Server arrive over later
 * frames, so checks that depend on them wait with StepUntil. Checks the client makes by itself are
 * asserted straight after the click.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    public class LobbyTests : GameTest
    {
        /// <summary>
        /// Prefix of the lobby's player bar, where the name, coins and avatar show; Profile is the
        /// prefix of the page the bar's head button opens.
        /// </summary>
        const string Bar = "UIRoot/UILobby/mPlayerInfo/";
        const string Profile = "UIRoot/UIProfilePage/";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh account whose
        /// 5,000 coins show as "5,000".
        /// </summary>
        public LobbyTests()
        {
            Account = LogInNewAccount(5000);
        }

        string Account { get; }

        [Fact]
        public void ProfileChangesNameAvatarAndPasswordAndThePlayerBarShowsThem()
        {
            Assert.Equal("5,000", TextAt(Bar + "mChipsText"));
            UnityPlayer.Click(Bar + "mHeadButton");
            UnityPlayer.Click(Profile + "mEditButton");
            UnityPlayer.Type(Profile + "mNameInputField", "Ace");
            StepUntil(() => TextAt(Bar + "mNameText") == "Ace");

            // Picks the cloned head item with suffix #4; once the change comes back, the bar's
            // head image uses sprite head_4.
            UnityPlayer.Click(Profile + "mRootObject/mHeadItemPrefab(Clone)#4/mHeadItemButton");
            StepUntil(() => UnityPlayer.Find(Bar + "mHeadImage").GetComponent<Image>().sprite.name == "head_4");

            // the page closed by a lost connection, not by its back button: after the next login a new name still shows
            LogInAgainAfterTheServerRestarts(Account, "UIRoot/UIProfilePage");
            StepUntil(() => TextAt(Bar + "mNameText") == "Ace");
            UnityPlayer.Click(Bar + "mHeadButton");
            UnityPlayer.Click(Profile + "mEditButton");
            UnityPlayer.Type(Profile + "mNameInputField", "Bea");
            StepUntil(() => TextAt(Bar + "mNameText") == "Bea");

            // The old password is wrong and the two new ones differ, but the mismatch is reported
            // first and at once, with no Server reply, so the assert needs no stepping.
            UnityPlayer.Type(Profile + "mOldPasswordInputField", "wrong");
            UnityPlayer.Type(Profile + "mNewPasswordInputField", "pw2");
            UnityPlayer.Type(Profile + "mConfirmPasswordInputField", "pw3");
            UnityPlayer.Click(Profile + "mSubmitButton");
            Assert.Equal("The new passwords do not match.", TextAt("UIRoot/UITipsPage/mContentText"));
            // With matching new passwords the request goes out and the Server rejects the old one;
            // the third try with "pw", the new account's password, succeeds, and the Server record
            // then holds "pw2".
            UnityPlayer.Type(Profile + "mConfirmPasswordInputField", "pw2");
            UnityPlayer.Click(Profile + "mSubmitButton");
            StepUntil(() => TextAt("UIRoot/UITipsPage/mContentText") == "the old password is wrong");
            UnityPlayer.Type(Profile + "mOldPasswordInputField", "pw");
            UnityPlayer.Click(Profile + "mSubmitButton");
            StepUntil(() => TextAt("UIRoot/UITipsPage/mContentText") == "The password has been changed.");
            Assert.Equal("pw2", Server.Accounts.Find(Account).Password);

            // A short step lets the back button's close finish before the page is looked up.
            UnityPlayer.Click(Profile + "mBackButton");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find("UIRoot/UIProfilePage"));
        }

        [Fact]
        public void CarouselOpensTheChosenGameOrSaysAnotherGameIsRunning()
        {
            // Carousel item "17" opens the slot machine room; closing it leaves no game running.
            OpenFromTheCarousel("17");
            Assert.NotNull(UnityPlayer.Find("UIRoot/UIRoomSlotMachine"));
            UnityPlayer.Click("UIRoot/UIRoomSlotMachine/m_CloseButton");

            // While the roulette table is open, the same item is refused with a message naming
            // Roulette instead of opening a second game.
            OpenTheRouletteTable();
            OpenFromTheCarousel("17");
            Assert.Equal("You are still playing Roulette.", TextAt("UIRoot/UIMessageBoxPage/mContentText"));
        }

        [Fact]
        public void SettingsKeepMusicAndSoundReTextTheLanguageAndLogOut()
        {
            const string Settings = "UIRoot/UISettingPage/";
            UnityPlayer.Click("UIRoot/UILobby/mSettingButton");
            // Music starts on, shown by mOpenSprite; turning it off stops channel 0, the first
            // AudioSource on the SoundManager, and turning sound off saves 1 under SoundDefine.SE.
            Assert.Equal("mOpenSprite", UnityPlayer.Find(Settings + "mMusicImage").GetComponent<Image>().sprite.name);
            UnityPlayer.Click(Settings + "mMusicButton");
            UnityPlayer.Click(Settings + "mSoundButton");
            var channels = LMMonoSingleton<SoundManager>.GetInstance().GetComponents<AudioSource>();
            Assert.False(channels[0].isPlaying);
            Assert.Equal(1, PlayerPrefs.GetInt(SoundDefine.SE));

            // List option 2 re-texts the page at once and is also sent to the Server as cmd 102
            // with language 2, the same index as the option.
            UnityPlayer.Click(Settings + "mSettingDropdown/mDropDownBtn");
            UnityPlayer.Click(Settings + "mSettingDropdown/mListViewGo/2");
            Assert.Equal("Pengaturan", TextAt(Settings + "mTitleText"));
            Assert.Equal("Keluar", TextAt(Settings + "mLogOutText"));
            StepUntil(() => Server.ReceivedSnapshot().Contains("{\"cmd\":102,\"language\":2}"));

            // The logout question comes in the chosen language; confirming returns to the login
            // page and leaves LoginManager with no account info.
            UnityPlayer.Click(Settings + "mLogoutButton");
            Assert.Equal("Apakah Anda ingin keluar?", TextAt("UIRoot/UIMessageBoxPage/mContentText"));
            UnityPlayer.Click("UIRoot/UIMessageBoxPage/mOkButton");
            UnityPlayer.Step(0.1f);
            Assert.NotNull(UnityPlayer.Find("UIRoot/UILoginPage"));
            Assert.Null(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo());

            // A full restart shows the music setting is kept: after booting again, channel 0
            // starts muted.
            __GameNetManager.Disconnect();
            UnityPlayer.Reset();
            UnityPlayer.Boot(typeof(Boot));
            UnityPlayer.Step(0.1f);
            Assert.True(LMMonoSingleton<SoundManager>.GetInstance().GetComponents<AudioSource>()[0].mute);
        }

        [Fact]
        public void SendAMailOrGetTheMessageForAnEmptyTitle()
        {
            const string Mail = "UIRoot/UISendMailPage/";
            UnityPlayer.Click("UIRoot/UILobby/mMailButton");
            // Content without a title is refused on the client with a tip.
            UnityPlayer.Type(Mail + "mContentField", "Please add more tables");
            UnityPlayer.Click(Mail + "mSendButton");
            Assert.Equal("Please enter a title.", TextAt("UIRoot/UITipsPage/mContentText"));

            UnityPlayer.Type(Mail + "mTitleInputField", "Tables");
            UnityPlayer.Click(Mail + "mSendButton");
            // The page closing shows the send went through; the Server stores title and content
            // joined by a newline.
            StepUntil(() => UnityPlayer.Find("UIRoot/UISendMailPage") == null);
            Assert.Equal("Your mail has been sent.", TextAt("UIRoot/UITipsPage/mContentText"));
            Assert.Equal(new[] { "Tables\nPlease add more tables" }, Server.Accounts.Find(Account).Mail);
        }

        [Fact]
        public void JackpotWinnersOfTexasAndOfDomino()
        {
            const string Jackpot = "UIRoot/UIJackpotPage/";
            // The win is added before the page opens, so the Server's list includes it on the
            // first request, which the wait circle covers.
            Server.JackpotWins.Add(new GameServer.StandInServer.JackpotWin { GameId = "5", Type = 2, Date = "12-10", Name = "dora", Win = 77000, RoomId = 3 });
            UnityPlayer.Click("UIRoot/UILobby/mJackpotButton");
            StepUntil(() => UnityPlayer.Find(Jackpot + "mWaitCircle") == null);
            Assert.Equal("Royal Flush", TextAt(Jackpot + "mTapBar/0/Text"));
            // The page opens on Texas, with "Royal Flush" on its first tab and no rows, since the
            // only win is for game "5".
            Assert.False(UnityPlayer.Find(Jackpot + "mContent/0") != null);

            UnityPlayer.Click(Jackpot + "mDuominoButton");
            StepUntil(() => TextAt(Jackpot + "mTapBar/0/Text") == "Six God");
            // On the domino page the added win, of Type 2, is listed under tab 1, with its Win
            // shown as "77000" without grouping.
            UnityPlayer.Click(Jackpot + "mTapBar/1");
            Assert.Equal("dora", TextAt(Jackpot + "mContent/0/name"));
            Assert.Equal("Twin Series", TextAt(Jackpot + "mContent/0/prize"));
            Assert.Equal("77000", TextAt(Jackpot + "mContent/0/win"));
        }

        [Fact]
        public void QuickSeatByLevelPlayersAndSpeedOpensAFittingTexasTableToSitAt()
        {
            const string Seat = "UIRoot/UIQuickSeatPage/";
            const string Me = "UIRoot/UIGame4Root/mPlayers/0/";
            UnityPlayer.Click("UIRoot/UILobby/mQuickSeatButton");
            // The tap bars are built from mQuickSeatInfo, so the test waits for it before clicking
            // them.
            StepUntil(() => LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatInfo != null);
            // the third level is the fast table of five seats; the first, nine seats
            UnityPlayer.Click(Seat + "mTableLimitTapBar/2");
            Assert.NotNull(UnityPlayer.Find(Seat + "mPlayerLimitTapBar/3"));
            Assert.Null(UnityPlayer.Find(Seat + "mPlayerLimitTapBar/7"));
            // Back at level 0, player-limit tab 3 is gone again, so the tabs are rebuilt for each
            // level.
            UnityPlayer.Click(Seat + "mTableLimitTapBar/0");
            Assert.Null(UnityPlayer.Find(Seat + "mPlayerLimitTapBar/3"));
            // The search sends cmd 17 for game "4" with the level-0 choices, maxPlayer 9 and not
            // fast, and opens a Texas table with blinds 100/200.
            UnityPlayer.Click(Seat + "mSearchBtn");
            StepUntil(() => TextAt("UIRoot/UIGame4Root/mRoomText") == "Blind:100/200");
            Assert.Contains(Server.ReceivedSnapshot(), r => r.StartsWith("{\"cmd\":17,\"body\":{\"gameid\":\"4\"") && r.Contains("\"roomType\":2,\"maxPlayer\":9,\"isFast\":false}"));
            Assert.Equal("4", LMMonoSingleton<LobbyManager>.GetInstance().getCurrentGame());

            // Sitting down opens the take-coin page; after buying, the account sits in player slot
            // 0 and the Server holds 0 coins for it, so all 5,000 went to the table.
            StepUntil(() => UnityPlayer.Find(Me + "mSitdownRootObj") != null);
            UnityPlayer.Click(Me + "mSitdownRootObj/mSitdownButton");
            UnityPlayer.Step(0.1f);
            UnityPlayer.Click("UIRoot/UITakeCoinPage/mBuyBtn");
            StepUntil(() => TextAt(Me + "mUIGame4PlayerPokerGame/mNickName") == Account);
            Assert.Equal(0, Server.CoinOf(Account));
        }

        [Fact]
        public void NetworkPingShowsItsLevelTheNetworkPageClosesAndSpritesAnimate()
        {
            // The ping image gets its sprite only after a ping, so the wait allows up to 5
            // seconds.
            StepUntil(() => UnityPlayer.Find("UIRoot/UILobby/mNetPing/mNetImage").GetComponent<Image>().sprite != null, 5f);
            Assert.StartsWith("mSpriteArray[", UnityPlayer.Find("UIRoot/UILobby/mNetPing/mNetImage").GetComponent<Image>().sprite.name);

            // The network page is still open after 2 seconds and gone by 3.5, so it closes itself
            // in between.
            UIManager.OpenUI(UIManager.NetworkUI, false);
            UnityPlayer.Step(2f);
            Assert.NotNull(UnityPlayer.Find("UIRoot/UINetworkPage"));
            UnityPlayer.Step(1.5f);
            Assert.Null(UnityPlayer.Find("UIRoot/UINetworkPage"));

            var coin = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Effects/CoinSpin"));
            var animation = coin.GetComponent<UISpriteAnimation>();
            // Frame 1 is set to play btn_click; after 0.45 seconds the animation is at frame 2 and
            // channel 1 holds that clip, so passing frame 1 played it.
            animation.SetSoundFrame(1, "btn_click");
            animation.StartPlaying();
            Assert.Equal("SpriteFrames[0]", coin.GetComponent<Image>().sprite.name);
            UnityPlayer.Step(0.45f);
            Assert.Equal("SpriteFrames[2]", coin.GetComponent<Image>().sprite.name);
            Assert.Equal("btn_click", LMMonoSingleton<SoundManager>.GetInstance().GetComponents<AudioSource>()[1].clip.name);
        }
    }
}
