using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>The slot room and Five Dragon (game 17) against the stand-in server.</summary>
    public class FiveDragonTests : GameTest
    {
        const string Slots = "UIRoot/UIRoomSlotMachine/";
        const string Pages = Slots + "m_DragonScroll/";

        static void OpenSlotRoom()
        {
            UnityPlayer.Step(0.1f);
            UnityPlayer.Click("UIRoot/UILobby/mGameLoopView/17");
            UnityPlayer.Step(0.5f);
            UnityPlayer.Click("UIRoot/UILobby/mGameLoopView/17");
            StepUntil(() => TextAt(Slots + "m_SlotMachineItemArray/17/m_TopImgText/m_Text") == Server.FiveDragonJackpots[0].ToString());
        }

        const string Rooms = "UIRoot/UIRoomDragonNewPage/";

        /// <summary>Touches the slot room's first page (Five Dragon) and, it being the current page then, again:
        /// the game's room list opens.</summary>
        static void OpenRoomList()
        {
            UnityPlayer.Click(Pages + "Content/0/m_TouchButton");
            UnityPlayer.Step(0.5f);
            UnityPlayer.Click(Pages + "Content/0/m_TouchButton");
            StepUntil(() => TextAt(Rooms + "m_RoomItems/4/m_NumText") == "1705");
        }

        static int CurrentPage() => UnityPlayer.Find(Pages).GetComponent<Evrolia.ViewForDragons>().GetCurIndex();

        /// <summary>The slot room lists the app's slot games with their players and Five Dragon's jackpots; the
        /// arrows page through the games.</summary>
        [Fact]
        public void SlotRoomListsGamesAndPages()
        {
            LogInNewAccount(100000);
            OpenSlotRoom();
            Assert.Equal(Server.FiveDragonJackpots[1].ToString(), TextAt(Slots + "m_SlotMachineItemArray/17/m_BotImgText/m_Text"));
            Assert.Equal("0", TextAt(Slots + "m_SlotMachineItemArray/17/m_TotalPlayerText"));
            Assert.NotNull(UnityPlayer.Find(Slots + "m_SlotMachineItemArray/17/m_HaveGameAndShowRoot"));
            Assert.NotNull(UnityPlayer.Find(Slots + "m_SlotMachineItemArray/21/m_HaveGameAndShowRoot"));
            // games not in this app stay closed; the old Five Dragon's item is gone
            Assert.NotNull(UnityPlayer.Find(Slots + "m_SlotMachineItemArray/19/m_NoGameAndHideRoot"));
            Assert.Null(UnityPlayer.Find(Slots + "m_SlotMachineItemArray/1017"));

            Assert.Equal(1, CurrentPage());
            UnityPlayer.Click(Pages + "m_RightPageButton");
            Assert.Equal(2, CurrentPage());
            UnityPlayer.Click(Pages + "m_LeftPageButton");
            UnityPlayer.Click(Pages + "m_LeftPageButton");
            UnityPlayer.Click(Pages + "m_LeftPageButton");
            Assert.Equal(0, CurrentPage());
        }
    
        /// <summary>Five Dragon's page in the slot room opens its room list (free rooms to play); back returns to
        /// the slot room's games.</summary>
        [Fact]
        public void RoomListOpensFromTheSlotRoomAndGoesBack()
        {
            LogInNewAccount(100000);
            OpenSlotRoom();
            OpenRoomList();
            Assert.Equal("1701", TextAt(Rooms + "m_RoomItems/0/m_NumText"));
            Assert.Equal("PLAY", TextAt(Rooms + "m_RoomItems/0/m_PlayBtnText"));
            Assert.Equal("50k", TextAt(Rooms + "m_RoomItems/0/m_MinorText"));
            Assert.Null(UnityPlayer.Find(Slots + "m_GameListRoot"));

            UnityPlayer.Click(Rooms + "m_BackButton");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find(Rooms));
            Assert.NotNull(UnityPlayer.Find(Slots + "m_GameListRoot"));
        }
    }
}
