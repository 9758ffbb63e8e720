/*
 * Walks the roulette lobby page opened from the carousel: the room list with its limits and ball
 * counts, the 36-ball room's own table list, going home, and coming back through the lobby to join
 * a table.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    public class RouletteRoomTests : GameTest
    {
        const string Room = "UIRoot/UIRoomCasinoRoulettePage/";

        [Fact]
        public void RouletteRoomPageListsTheTablesEntersARoomAndGoesHome()
        {
            LogInNewAccount(3000);
            OpenFromTheCarousel("7");
            StepUntil(() => UnityPlayer.Find(Room + "mTable36Item") != null);
            Assert.Equal("100-100k", TextAt(Room + "mTable36Item/mLimitText"));
            Assert.Equal("36", TextAt(Room + "mTable36Item/mBallsText"));
            Assert.Equal("50", TextAt(Room + "mTable50Item/mBallsText"));
            // Table buttons are absent until a room is entered.
            Assert.Null(UnityPlayer.Find(Room + "mButtonRoot/mTable1Btn"));

            UnityPlayer.Click(Room + "mTable36Item/mButton");
            Assert.Equal("36-ball roulette", TextAt(Room + "mTitleText"));
            Assert.Equal("500-20k", TextAt(Room + "mTableIDRText/1"));
            UnityPlayer.Click(Room + "mHomeBtn");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIRoomCasinoRoulettePage") == null);
            Assert.NotNull(UnityPlayer.Find("UIRoot/UILobby"));

            UnityPlayer.Click("UIRoot/UILobby/mGameLoopView/7");
            StepUntil(() => UnityPlayer.Find(Room + "mTable36Item") != null);
            UnityPlayer.Click(Room + "mTable36Item/mButton");
            UnityPlayer.Click(Room + "mButtonRoot/mTable2Btn");
            // The second table button of the 36-ball room must produce a join request, cmd 41 for
            // room 712, among the messages the server has received.
            StepUntil(() => Server.ReceivedSnapshot().Any(r => r.Contains("\"cmd\":41,") && r.Contains("\"roomid\":\"712\"")));
        }
    }
}
