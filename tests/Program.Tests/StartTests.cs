/*
 * Checks the client's start-up and connection behaviour: the login page and heartbeat after boot,
 * reconnection after the server drops, and a return to login when reconnecting fails. It also
 * checks push notifications shown as a top tip, the announcement fetched at boot, and login music
 * with a mute setting kept in PlayerPrefs across a fresh boot. The tests control the server by
 * stopping, starting and logging it, and step the Unity player until the UI or state stack shows
 * the expected result.
 */
using System.Linq;
using System.Threading;
using Firebase.Messaging;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    public class StartTests : GameTest
    {
        static StartTests()
        {
            // A static constructor adds the login account once for the whole class, not once per
            // test.
            Server.AddAccount("starter", "secret", 5000);
        }

        [Fact]
        public void StartShowsTheLoginPageAndKeepsTheHeartbeat()
        {
            Assert.NotNull(UnityPlayer.Find("UIRoot/UILoginPage/mLoginButton"));
            Assert.Equal("CStateLogin", __StateStack._NowStateScriptName());
            int beats = Requests("6");
            // At least two more requests keyed 6 must arrive within 8 seconds of stepping.
            StepUntil(() => Requests("6") >= beats + 2, 8f);
            Assert.Equal(myConnectStatus.enConnectStatus_Connected, __GameNetManager.State);
        }

        [Fact]
        public void LostConnectionReconnectsOrGoesBackToLoginAfterThreeTries()
        {
            UnityPlayer.Type("UIRoot/UILoginPage/mUserNameInputField", "Starter");
            UnityPlayer.Type("UIRoot/UILoginPage/mPasswordInputField", "secret");
            UnityPlayer.Click("UIRoot/UILoginPage/mLoginButton");
            StepUntil(() => __StateStack._NowStateScriptName() == "CStateHome");

            int reconnects = Requests("7");
            Server.Stop();
            StepUntil(() => UnityPlayer.Find("UIRoot/UILoadingPage") != null);
            Server.Start();
            // Once the server is back, the client must reconnect and drop the loading page with
            // exactly one more request keyed 7.
            StepUntil(() => __GameNetManager.State == myConnectStatus.enConnectStatus_Connected && UnityPlayer.Find("UIRoot/UILoadingPage") == null);
            Assert.Equal(reconnects + 1, Requests("7"));
            UnityPlayer.Step(4f);
            // After 4 more seconds the client must still be at home, not sent back to login.
            Assert.Equal("CStateHome", __StateStack._NowStateScriptName());

            // stopped as Ctrl+C stops it, the client running on (another player's client is slow to answer the close):
            // the client's tries are refused, not accepted and then dropped
            using var other = new System.Net.WebSockets.ClientWebSocket();
            other.ConnectAsync(new System.Uri("ws://127.0.0.1:" + Server.Port + "/"), default).Wait();
            Thread.Sleep(200);
            // Stop runs on another task because it waits on the other client, and the game loop
            // must keep stepping meanwhile.
            System.Threading.Tasks.Task stopping = System.Threading.Tasks.Task.Run(Server.Stop);
            StepUntil(() => __StateStack._NowStateScriptName() == "CStateLogin", 15f);
            // Joins the stop before the message box is checked, so the server is fully down.
            stopping.Wait();
            StepUntil(() => UnityPlayer.Find("UIRoot/UIMessageBoxPage") != null);
            Assert.Equal("Connection to the server was lost. Please log in again.", TextAt("UIRoot/UIMessageBoxPage/mContentText"));
        }

        [Fact]
        public void PushNotificationShowsItsBodyInTheTopTip()
        {
            FirebaseMessaging.RaiseMessage(new FirebaseMessage { From = "/topics/alluser", Notification = new FirebaseNotification { Body = "Jackpot at table 7!" } });
            Assert.Equal("Jackpot at table 7!", TextAt("UIRoot/NotificationTopTipsPage/mContentText"));
            Assert.Contains("/topics/android", FirebaseMessaging.Topics);
        }

        [Fact]
        public void AnnouncementShowsTheTextTheServerServes()
        {
            int served = 0;
            // Interlocked keeps the count correct if the log callback runs on another thread.
            Server.Log = line => { if (line == "GET /server.dat") Interlocked.Increment(ref served); };
            Server.Announcement = "Maintenance tonight at 02:00";
            Boot.Instance().CreateImageCacheSystem();
            // both of the boot's addresses answer, and each answer opens the page: close it after the second
            StepUntil(() => served == 2 && TextAt("UIRoot/UIAnnouncementPage/mContentText") == "Maintenance tonight at 02:00");
            // Clears the callback so later requests no longer touch the local counter.
            Server.Log = null;
            // Short steps with sleeps let work still pending from the boot finish before the page
            // is closed.
            for (int i = 0; i < 10; i++) { UnityPlayer.Step(0.1f); Thread.Sleep(20); }
            UnityPlayer.Click("UIRoot/UIAnnouncementPage/mCloseButton");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find("UIRoot/UIAnnouncementPage"));
        }

        [Fact]
        public void LoginMusicAndButtonSoundPlayAndMuteIsKept()
        {
            var channels = LMMonoSingleton<SoundManager>.GetInstance().GetComponents<AudioSource>();
            // Channel 0 carries the background music and channel 1 the button sound.
            Assert.Equal("bgm_login", channels[0].clip.name);
            Assert.True(channels[0].isPlaying);
            Assert.False(channels[0].mute);

            UnityPlayer.Click("UIRoot/UILoginPage/mLoginButton");
            Assert.Equal("btn_click", channels[1].clip.name);
            Assert.True(channels[1].isPlaying);

            // A BGM value of 1 must leave the music channel muted after a fresh boot, so mute
            // survives a restart through PlayerPrefs.
            PlayerPrefs.SetInt(SoundDefine.BGM, 1);
            // Drops the connection before the player is reset and booted again.
            __GameNetManager.Disconnect();
            UnityPlayer.Reset();
            UnityPlayer.Boot(typeof(Boot));
            UnityPlayer.Step(0.1f);
            Assert.True(LMMonoSingleton<SoundManager>.GetInstance().GetComponents<AudioSource>()[0].mute);
        }
    }
}
