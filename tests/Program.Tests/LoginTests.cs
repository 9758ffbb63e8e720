/*
 * Tests the login page against the Server: logging in, its errors, the remembered account,
 * registering, the language, the first-login name page, the Escape question and QuickLogin. One
 * account with password pw1 and 4,321 coins is added for the whole class, so every test can log in
 * with it. LogIn only fills the two fields and clicks, and each test then waits for the page it
 * expects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    public class LoginTests : GameTest
    {
        const string Page = "UIRoot/UILoginPage/";

        /// <summary>
        /// A static constructor runs once per class, not once per test, so the account is added
        /// only once although xUnit makes an instance for each test.
        /// </summary>
        static LoginTests()
        {
            Server.AddAccount("walker", "pw1", 4321);
        }

        static void LogIn(string account, string password)
        {
            UnityPlayer.Type(Page + "mUserNameInputField", account);
            UnityPlayer.Type(Page + "mPasswordInputField", password);
            UnityPlayer.Step(0.1f);
            UnityPlayer.Click(Page + "mLoginButton");
        }

        /// <summary>
        /// Steps until an object exists at the path; whether it is active is not checked.
        /// </summary>
        static void StepUntilOpen(string path) => StepUntil(() => UnityPlayer.Find(path) != null);

        [Fact]
        public void LogInLowercasesTheNameAndOpensTheLobbyWithNameAndCoins()
        {
            // The name is typed capitalised, but the field already holds it in lowercase, and the
            // lobby bar shows that name with the coins grouped as "4,321".
            LogIn("Walker", "pw1");
            Assert.Equal("walker", UnityPlayer.Find(Page + "mUserNameInputField").GetComponent<InputField>().text);
            StepUntil(() => TextAt("UIRoot/UILobby/mPlayerInfo/mNameText") == "walker");
            Assert.Equal("4,321", TextAt("UIRoot/UILobby/mPlayerInfo/mChipsText"));
            Assert.Equal("CStateHome", __StateStack._NowStateScriptName());
            Assert.Null(UnityPlayer.Find("UIRoot/UILoginPage"));
        }

        [Fact]
        public void WrongPasswordAndEmptyAccountShowTheMessageOnTheLoginPage()
        {
            // A wrong password is answered by the Server, so the message box is waited for; OK
            // closes it and leaves the login page open.
            LogIn("walker", "nope");
            StepUntilOpen("UIRoot/UIMessageBoxPage");
            Assert.Equal("account or password is wrong", TextAt("UIRoot/UIMessageBoxPage/mContentText"));
            UnityPlayer.Click("UIRoot/UIMessageBoxPage/mOkButton");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find("UIRoot/UIMessageBoxPage"));

            // An empty name is caught on the client: the message shows straight after the click
            // and the state stays CStateLogin.
            LogIn("", "pw1");
            Assert.Equal("Username or password is empty!", TextAt("UIRoot/UIMessageBoxPage/mContentText"));
            Assert.Equal("CStateLogin", __StateStack._NowStateScriptName());
        }

        [Fact]
        public void RememberMeBringsTheAccountBackAtTheNextStart()
        {
            LogIn("walker", "pw1");
            StepUntilOpen("UIRoot/UILobby");
            // Disconnecting, resetting and booting again acts as a new start; the fields come back
            // filled with the last account and its password.
            __GameNetManager.Disconnect();
            UnityPlayer.Reset();
            UnityPlayer.Boot(typeof(Boot));
            StepUntilOpen(Page + "mUserNameInputField");
            Assert.Equal("walker", UnityPlayer.Find(Page + "mUserNameInputField").GetComponent<InputField>().text);
            Assert.Equal("pw1", UnityPlayer.Find(Page + "mPasswordInputField").GetComponent<InputField>().text);
        }

        [Fact]
        public void RegisterANewAccountAndLogInWithIt()
        {
            UnityPlayer.Click(Page + "mRegisterButton");
            UnityPlayer.Type(Page + "mRegisterPage/mAccountInputField", "rookie");
            UnityPlayer.Type(Page + "mRegisterPage/mPasswordInputField", "pw2");
            UnityPlayer.Click(Page + "mRegisterPage/mRegisterButton");
            // a registered account is shown the cashier: the login's notice comes first and leads on to the lobby
            StepUntilOpen("UIRoot/UIAnnouncementPage/mCloseButton");
            // The lobby is not open while the notice shows; closing it leads to the name page, the
            // Server has given the new account 100,000 coins, and the request carried the typed
            // account and password with version 218.
            Assert.Null(UnityPlayer.Find("UIRoot/UILobby"));
            UnityPlayer.Click("UIRoot/UIAnnouncementPage/mCloseButton");
            StepUntilOpen("UIRoot/UIInputNamePage");
            Assert.Equal(100000, Server.CoinOf("rookie"));
            Assert.Contains(Server.ReceivedSnapshot(), r => r.Contains("\"account\":\"rookie\",\"password\":\"pw2\",\"version\":218"));
        }

        [Fact]
        public void PickingALanguageReTextsThePageAndTellsTheServer()
        {
            UnityPlayer.Click(Page + "mSettingDropdown/mDropDownBtn");
            UnityPlayer.Click(Page + "mSettingDropdown/mListViewGo/1");
            // Option 1 re-texts the dropdown at once and is sent as cmd 102 with language 1; the
            // empty-field message then comes in that language.
            Assert.Equal("ภาษาไทย", TextAt(Page + "mSettingDropdown/mCurText"));
            StepUntil(() => Server.ReceivedSnapshot().Contains("{\"cmd\":102,\"language\":1}"));
            LogIn("", "");
            Assert.Equal("ชื่อผู้ใช้หรือรหัสผ่านว่างเปล่า!", TextAt("UIRoot/UIMessageBoxPage/mContentText"));
        }

        [Fact]
        public void FirstLoginAsksForADisplayNameAndAnAvatar()
        {
            // TryAdd makes an account that was never named, so its first login opens the name page
            // instead of the lobby.
            Server.Accounts.TryAdd("nameless", "pw3", 50, out _);
            LogIn("nameless", "pw3");
            StepUntilOpen("UIRoot/UIInputNamePage");
            UnityPlayer.Click("UIRoot/UIInputNamePage/mRootObject/mHeadItemPrefab(Clone)#3/mHeadItemButton");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIInputNamePage/mHeadImage").GetComponent<Image>().sprite.name == "head_3");

            // "ab" has 2 characters, under the minimum of 3, and is refused on the client;
            // "Winner" is accepted and shows in the bar as "winner".
            UnityPlayer.Type("UIRoot/UIInputNamePage/mNameInputField", "ab");
            UnityPlayer.Click("UIRoot/UIInputNamePage/mSubmitButton");
            Assert.Equal("The name must have at least 3 characters.", TextAt("UIRoot/UITipsPage/mContentText"));

            UnityPlayer.Type("UIRoot/UIInputNamePage/mNameInputField", "Winner");
            UnityPlayer.Step(0.1f);
            UnityPlayer.Click("UIRoot/UIInputNamePage/mSubmitButton");
            StepUntil(() => TextAt("UIRoot/UILobby/mPlayerInfo/mNameText") == "winner");
            Assert.Null(UnityPlayer.Find("UIRoot/UIInputNamePage"));
        }

        [Fact]
        public void EscapeAsksToExitAndQuickLoginLogsIn()
        {
            UnityPlayer.Key("Escape");
            UnityPlayer.Step(0.1f);
            Assert.Equal("Do you want to quit the game?", TextAt("UIRoot/UIMessageBoxPage/mContentText"));
            UnityPlayer.Click("UIRoot/UIMessageBoxPage/mCancelButton");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find("UIRoot/UIMessageBoxPage"));

            // QuickLogin sends the same login request with isLoginTwice set to true and leads to
            // the lobby.
            UILoginPage.GetSingletonLogin().QuickLogin("walker", "pw1");
            StepUntilOpen("UIRoot/UILobby");
            Assert.Contains(Server.ReceivedSnapshot(), r => r.Contains("\"account\":\"walker\",\"password\":\"pw1\",\"version\":218,\"isLoginTwice\":true"));
        }
    }
}
