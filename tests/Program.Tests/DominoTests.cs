using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>Domino (IxlaRio "Point", game 5) against the stand-in server: the hall, entering a room.</summary>
    public class DominoTests : GameTest
    {
        const string Hall = "UIRoot/UIIxlaRioHallPage/";

        static void OpenHall()
        {
            UnityPlayer.Step(0.1f);
            UnityPlayer.Click("UIRoot/UILobby/mGameLoopView/5");
            UnityPlayer.Step(0.5f);
            UnityPlayer.Click("UIRoot/UILobby/mGameLoopView/5");
            StepUntil(() => TextAt(Hall + "mRoomItems/3/mIndexText") == "004");
        }

        [Fact]
        public void TheHallListsTheRoomsWithSeatsBlindAndBuyIn()
        {
            LogInNewAccount(100000);
            OpenHall();
            Assert.Equal("001", TextAt(Hall + "mRoomItems/0/mIndexText"));
            Assert.Equal("0/5", TextAt(Hall + "mRoomItems/0/mTableMemberCountText"));
            Assert.Equal("0/7", TextAt(Hall + "mRoomItems/1/mTableMemberCountText"));
            Assert.Equal("100", TextAt(Hall + "mRoomItems/0/mBlindText"));
            Assert.Equal("2K/20K", TextAt(Hall + "mRoomItems/0/mMinMaxText"));
            Assert.True(UnityPlayer.Find(Hall + "mRoomItems/2/mFastImg").activeSelf);
            Assert.Null(UnityPlayer.Find(Hall + "mRoomItems/0/mFastImg"));
        }
    }
}
