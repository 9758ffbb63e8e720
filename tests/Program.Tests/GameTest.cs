using System;
using System.Linq;
using System.Threading;
using Firebase.Messaging;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The game started as the Player starts it (the boot object holding Boot), against one stand-in server
    /// that the PROGRAM_SERVER setting points at (the client keeps the first server address it was given).
    /// </summary>
    public abstract class GameTest : PlayerTest
    {
        /// <summary>
        /// One server serves every test class that derives from this one. It starts once, when the
        /// type is first used, so its port stays the same for the whole run.
        /// </summary>
        protected static readonly StandInServer Server = StartServer();

        static StandInServer StartServer()
        {
            var server = new StandInServer();
            server.Start();
            return server;
        }

        protected GameTest()
        {
            // This must be set before Boot. The client keeps the first address it was given, so
            // every test must point it at the same port.
            Environment.SetEnvironmentVariable("PROGRAM_SERVER", "127.0.0.1:" + Server.Port);
            // Clearing messaging and the connection before booting keeps the previous test's
            // client state out of this one.
            FirebaseMessaging.Reset();
            __GameNetManager.Disconnect();
            UnityPlayer.Boot(typeof(Boot));
            // If the client never connects, the test fails in its constructor after 30 s of player
            // time.
            StepUntil(() => __GameNetManager.State == myConnectStatus.enConnectStatus_Connected, 30f);
        }

        public override void Dispose()
        {
            __GameNetManager.Disconnect();
            Server.Start();
            base.Dispose();
        }

        /// <summary>Runs frames (and lets the network thread work) until the condition holds.</summary>
        protected static void StepUntil(Func<bool> condition, float seconds = 10f)
        {
            // Time advances in 0.1 s frames, so the default 10 s is about 100 frames. The 20 ms
            // sleep per frame gives the network thread real time to deliver replies.
            for (float t = 0; t < seconds; t += 0.1f)
            {
                if (condition()) return;
                UnityPlayer.Step(0.1f);
                Thread.Sleep(20);
            }
            // The condition is checked once more after the last frame, so one that becomes true on
            // the final step still passes.
            if (!condition()) throw new TimeoutException("condition not met within " + seconds + " s of player time");
        }

        /// <summary>Logs a new account in through the login page and waits for the lobby's player bar (an account
        /// shown the cashier gets the login's notice first: it is closed).</summary>
        protected static string LogInNewAccount(long coins, bool cashier = false)
        {
            // A fresh six-character name on each call keeps accounts from earlier tests on the
            // shared server from colliding.
            var account = "player" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Server.AddAccount(account, "pw", coins);
            // This must be set before the login click, because the notice comes with the login
            // reply.
            Server.Accounts.Find(account).ShowCashier = cashier;
            UnityPlayer.Type("UIRoot/UILoginPage/mUserNameInputField", account);
            UnityPlayer.Type("UIRoot/UILoginPage/mPasswordInputField", "pw");
            UnityPlayer.Click("UIRoot/UILoginPage/mLoginButton");
            if (cashier)
            {
                StepUntil(() => UnityPlayer.Find("UIRoot/UIAnnouncementPage/mCloseButton") != null);
                UnityPlayer.Click("UIRoot/UIAnnouncementPage/mCloseButton");
            }
            // The chips text stays empty until the lobby's bar is filled, so a non-empty value
            // means the login has completed.
            StepUntil(() => !string.IsNullOrEmpty(TextAt("UIRoot/UILobby/mPlayerInfo/mChipsText")));
            return account;
        }

        /// <summary>Taps the game's carousel item twice (the first tap brings it to the middle, the second opens it).</summary>
        protected static void OpenFromTheCarousel(string game)
        {
            UnityPlayer.Step(0.1f);
            UnityPlayer.Click("UIRoot/UILobby/mGameLoopView/" + game);
            // The half second lets the carousel bring the item to the middle before the second tap
            // opens it.
            UnityPlayer.Step(0.5f);
            UnityPlayer.Click("UIRoot/UILobby/mGameLoopView/" + game);
        }

        /// <summary>Opens the domino hall from the carousel (no other game holds the player) and waits for its rooms.</summary>
        protected static void OpenTheDominoHall()
        {
            OpenFromTheCarousel("5");
            // Waiting for the fourth room's "004" ensures the room list is filled, not only the
            // title.
            StepUntil(() => TextAt("UIRoot/UIIxlaRioHallPage/mTitleText") == "Domino" && TextAt("UIRoot/UIIxlaRioHallPage/mRoomItems/3/mIndexText") == "004");
        }

        /// <summary>From the lobby's carousel to the roulette page, its 36-ball tables and table 1 (room 711).</summary>
        protected static void OpenTheRouletteTable()
        {
            const string Room = "UIRoot/UIRoomCasinoRoulettePage/";
            OpenFromTheCarousel("7");
            StepUntil(() => UnityPlayer.Find(Room + "mTable36Item") != null);
            UnityPlayer.Click(Room + "mTable36Item/mButton");
            UnityPlayer.Click(Room + "mButtonRoot/mTable1Btn");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIGame7Root") != null);
        }

        /// <summary>The roulette table's leave and the confirm box's OK: the table closes.</summary>
        protected static void LeaveTheRouletteTable()
        {
            UnityPlayer.Click("UIRoot/UIGame7Root/mTableButtonsScp/mLeaveButton");
            UnityPlayer.Click("UIRoot/UIGame7Root/mBoxInfoScp/mButtonOk");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIGame7Root") == null);
        }

        /// <summary>The server stops (the client says the connection is lost and the table closes) and starts again; the
        /// player logs in again.</summary>
        protected static void LogInAgainAfterTheServerRestarts(string account, string table)
        {
            Server.Stop();
            StepUntil(() => UnityPlayer.Find("UIRoot/UIMessageBoxPage/mOkButton") != null, 15f);
            Assert.Null(UnityPlayer.Find(table));
            // The server is started again before OK, so the reconnect from the login page finds it
            // listening.
            Server.Start();
            UnityPlayer.Click("UIRoot/UIMessageBoxPage/mOkButton");
            UnityPlayer.Type("UIRoot/UILoginPage/mUserNameInputField", account);
            UnityPlayer.Type("UIRoot/UILoginPage/mPasswordInputField", "pw");
            // the first tap connects again, the second logs in
            UnityPlayer.Click("UIRoot/UILoginPage/mLoginButton");
            StepUntil(() => __GameNetManager.State == myConnectStatus.enConnectStatus_Connected && UnityPlayer.Find("UIRoot/UILoadingPage") == null);
            UnityPlayer.Click("UIRoot/UILoginPage/mLoginButton");
        }

        /// <summary>
        /// Returns null while the object is not shown, so conditions can be polled before a page
        /// exists.
        /// </summary>
        protected static string TextAt(string path) => UnityPlayer.Find(path)?.GetComponent<Text>().text;

        /// <summary>
        /// The comma after the number keeps the match exact: cmd 10 or 102 is not counted as cmd 1.
        /// </summary>
        protected static int Requests(string cmd) => Server.ReceivedSnapshot().Count(r => r.Contains("\"cmd\":" + cmd + ","));
    }
}
