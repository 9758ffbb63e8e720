using System;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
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
            OpenFromTheCarousel("17");
            // The slot room counts as loaded once the top jackpot text matches the server's first
            // jackpot.
            StepUntil(() => TextAt(Slots + "m_SlotMachineItemArray/17/m_TopImgText/m_Text") == Server.FiveDragonJackpots[0].ToString());
        }

        const string Rooms = "UIRoot/UIRoomDragonNewPage/";

        /// <summary>Touches the slot room's first page (Five Dragon) and, it being the current page then, again:
        /// the game's room list opens.</summary>
        static void OpenRoomList()
        {
            // The slot room opens at page 1, so the first touch only turns to page 0. The second
            // touch, on the current page, opens the list.
            UnityPlayer.Click(Pages + "Content/0/m_TouchButton");
            UnityPlayer.Step(0.5f);
            UnityPlayer.Click(Pages + "Content/0/m_TouchButton");
            // Room items are numbered from 1701 (item 1 is 1702, item 4 is 1705), so the list is
            // complete once item 4 shows.
            StepUntil(() => TextAt(Rooms + "m_RoomItems/4/m_NumText") == "1705");
        }

        static int CurrentPage() => UnityPlayer.Find(Pages).GetComponent<Evrolia.ViewForDragons>().GetCurIndex();

        /// <summary>The slot room lists the app's slot games with their players and Five Dragon's jackpots; the
        /// arrows page through the games.</summary>
        [Fact]
        public void SlotRoomListsGamesAndPages()
        {
            LogInNewAccount(100000);
            Server.FiveDragonJackpots[0] = 876354290; // beyond a float's whole numbers: the top text still ends on it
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
            // Three lefts from page 2 stop at 0, because the pages do not wrap.
            Assert.Equal(0, CurrentPage());

            // a touch on the current page opens its game by id: Birds Party (21), the fifth game, enters its room
            UnityPlayer.Click(Pages + "Content/4/m_TouchButton");
            UnityPlayer.Step(0.5f);
            UnityPlayer.Click(Pages + "Content/4/m_TouchButton");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIGame21Root") != null);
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
            // The game list is hidden while the room list is open, and back brings it again.
            Assert.Null(UnityPlayer.Find(Slots + "m_GameListRoot"));

            UnityPlayer.Click(Rooms + "m_BackButton");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find(Rooms));
            Assert.NotNull(UnityPlayer.Find(Slots + "m_GameListRoot"));
        }

        const string Table = "UIRoot/UIGame17NewRoot/";
        const string Buttons = Table + "m_GameButtonScp/";
        const string Gamble = "UIRoot/UIGame17NewGamble/";

        // Reels, row by row (0 nine ... 5 ace, 9 wild, 10 scatter): three aces from the left on the middle line only.
        static readonly int[] ThreeAces = { 0, 1, 2, 3, 4, 5, 5, 5, 2, 3, 6, 7, 8, 0, 1 };
        // Three scatters, no line win.
        static readonly int[] ThreeScatters = { 10, 1, 10, 3, 10, 5, 6, 7, 2, 3, 6, 7, 8, 0, 1 };
        // No win at all.
        static readonly int[] Nothing = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 0, 6, 7, 0, 1, 2 };

        /// <summary>Steps the player clock in half seconds (the reels and stages take seconds).</summary>
        static void StepSlowlyUntil(System.Func<bool> condition, float seconds = 60f)
        {
            // Player time advances 0.5 per step up to the limit. The 10 ms real sleep lets the
            // server's messages arrive between steps.
            for (float t = 0; t < seconds && !condition(); t += 0.5f)
            {
                UnityPlayer.Step(0.5f);
                System.Threading.Thread.Sleep(10);
            }
            // This fails the test if the limit ran out first.
            Assert.True(condition());
        }

        /// <summary>A new player in the slot room, the room list, and the room of the item: the table shows.</summary>
        static string EnterTable(int item, long coins, bool cashier = false)
        {
            string account = LogInNewAccount(coins, cashier);
            OpenSlotRoom();
            OpenRoomList();
            // a player of an earlier test may still hold the room until the server sees the connection close: back, and the list again
            StepUntil(() =>
            {
                string play = TextAt(Rooms + "m_RoomItems/" + item + "/m_PlayBtnText");
                if (play == "PLAY") return true;
                if (play != null)
                {
                    // Back and a touch on the current page reopen the list, which then reads the
                    // room again.
                    UnityPlayer.Click(Rooms + "m_BackButton");
                    UnityPlayer.Click(Pages + "Content/0/m_TouchButton");
                }
                Thread.Sleep(50);
                return false;
            });
            UnityPlayer.Click(Rooms + "m_RoomItems/" + item + "/m_PlayButton");
            StepUntil(() => TextAt(Table + "m_PlayerInfoScp/m_StatusText") == "PLAY");
            return account;
        }

        /// <summary>
        /// Null when a cell has no sprite.
        /// </summary>
        static string Cell(int i) => UnityPlayer.Find(Table + "m_ScrollWhirlScp/m_Cells/" + i).GetComponent<Image>().sprite?.name;

        static void Spin(int[] reels)
        {
            Server.FiveDragonNextReels = reels;
            UnityPlayer.Click(Buttons + "m_SpinButtonH");
            // Waiting for the turning sprite first keeps the next wait from passing on the last
            // spin's stopped reels.
            StepUntil(() => Cell(0) == "spin");
            StepSlowlyUntil(() => Cell(0) != "spin" && UnityPlayer.Find(Table + "m_ScrollWhirlScp").GetComponent<Game17New.UIGame17NewScrollWhirlScp>().GetState() == Game17New.UIGame17NewScrollWhirlScp.ScrollState.Idle);
        }

        /// <summary>Play from the room list enters a free room: the player's bar, the bet and the jackpots show; the
        /// room then lists the player, and the slot room counts one player in Five Dragon.</summary>
        [Fact]
        public void PlayEntersAFreeRoom()
        {
            EnterTable(1, 5000);
            Assert.Equal("5,000", TextAt(Table + "m_PlayerInfoScp/m_CoinText"));
            Assert.Equal("1", TextAt(Table + "m_GameTextScp/m_BetText"));
            // The total bet is the bet times 25 lines: 1 x 25.
            Assert.Equal("25", TextAt(Table + "m_GameTextScp/m_TotalBetText"));
            Assert.Equal("1702", TextAt(Table + "m_GameTextScp/m_RoomText"));
            Assert.Equal(Server.FiveDragonJackpots[0].ToString("#,0"), TextAt(Table + "m_GameTextScp/m_GrandText"));
            // The join goes to the server as cmd 41 with the room id, and item 1 is room 1702.
            Assert.Contains(Server.ReceivedSnapshot(), r => r.Contains("\"cmd\":41") && r.Contains("\"roomid\":\"1702\""));
            Assert.Null(UnityPlayer.Find(Buttons + "m_BankButtonH")); // no cashier for this account
        }

        /// <summary>An account shown the cashier has the bank button at the table; it opens the bank.</summary>
        [Fact]
        public void TheBankButtonOpensTheBankForAnAccountShownTheCashier()
        {
            EnterTable(3, 5000, true);
            UnityPlayer.Click(Buttons + "m_BankButtonH");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIBankPageForVertical") != null);
        }

        /// <summary>A spin: the reels turn and stop on the server's draw, the line win and the wallet show; the bet goes
        /// up and down through the room's bets; turbo shows on the spin button.</summary>
        [Fact]
        public void SpinShowsReelsWinAndBalanceAndTheBetChanges()
        {
            string account = EnterTable(2, 1000);
            Spin(ThreeAces);
            Assert.Equal(new[] { "Ace", "Ace", "Ace", "Jack" }, new[] { Cell(5), Cell(6), Cell(7), Cell(8) });
            Assert.Equal("10", TextAt(Table + "m_GameTextScp/m_WinText"));
            // 1,000 - 25 + 10 = 985, both at the table and on the server.
            Assert.Equal("985", TextAt(Table + "m_PlayerInfoScp/m_CoinText"));
            Assert.Equal(985, Server.CoinOf(account));

            UnityPlayer.Click(Buttons + "m_BetAddButtonH");
            StepUntil(() => TextAt(Table + "m_GameTextScp/m_BetText") == "2");
            // 2 x 25 = 50.
            Assert.Equal("50", TextAt(Table + "m_GameTextScp/m_TotalBetText"));
            UnityPlayer.Click(Buttons + "m_BetCutButtonH");
            StepUntil(() => TextAt(Table + "m_GameTextScp/m_BetText") == "1");
            UnityPlayer.Click(Buttons + "m_BetCutButtonH"); // below the lowest: the highest
            StepUntil(() => TextAt(Table + "m_GameTextScp/m_BetText") == "10");

            UnityPlayer.Click(Buttons + "m_TurboH");
            Assert.NotNull(UnityPlayer.Find(Buttons + "m_SpinImgGoLstH/2"));
        }

        /// <summary>Auto: the count chosen spins on by itself until the auto button stops it.</summary>
        [Fact]
        public void AutoSpinsUntilStopped()
        {
            EnterTable(3, 100000);
            // two plain spins (a random draw could win free games, which stop the auto spins)
            Server.FiveDragonNextReels = Nothing;
            UnityPlayer.Click(Buttons + "m_AutoButtonH");
            UnityPlayer.Click(Buttons + "m_AutoSelectRootGoH/m_AutoSelectItemPrefabH(Clone)#4");
            // The counter drops once a spin starts: 49 for the first, 48 for the second.
            StepUntil(() => TextAt(Buttons + "m_AutoTimesTxtH") == "49");
            Server.FiveDragonNextReels = Nothing;
            StepSlowlyUntil(() => TextAt(Buttons + "m_AutoTimesTxtH") == "48");
            UnityPlayer.Click(Buttons + "m_AutoButtonH");
            Assert.Null(UnityPlayer.Find(Buttons + "m_AutoTimesTxtH"));
            // The trailing comma keeps subcmd 10 and above out of the count.
            int spins = Server.ReceivedSnapshot().Count(r => r.Contains("\"gameid\":\"17\",\"subcmd\":1,"));
            StepSlowlyUntil(() => UnityPlayer.Find(Table + "m_ScrollWhirlScp").GetComponent<Game17New.UIGame17NewScrollWhirlScp>().GetState() == Game17New.UIGame17NewScrollWhirlScp.ScrollState.Idle);
            // The spin in play may finish. Three more seconds after it bring no new spin request.
            UnityPlayer.Step(3f);
            Assert.Equal(spins, Server.ReceivedSnapshot().Count(r => r.Contains("\"gameid\":\"17\",\"subcmd\":1,")));
        }

        /// <summary>Three scatters: the dragon choice opens; the yellow dragon gives five free games, which run one
        /// after the other without a bet; then their total shows and the main game is back.</summary>
        [Fact]
        public void FreeGamesRunWithTheChosenDragon()
        {
            string account = EnterTable(4, 1000);
            Spin(ThreeScatters);
            StepSlowlyUntil(() => UnityPlayer.Find("UIRoot/UIGame17NewChoiceDragonPage") != null);
            // Button 4 is the yellow dragon, which gives five free games.
            UnityPlayer.Click("UIRoot/UIGame17NewChoiceDragonPage/m_ChoiceDragonButton/4");
            StepSlowlyUntil(() => UnityPlayer.Find(Buttons + "m_FreeGameButtonH") != null);
            Assert.Null(UnityPlayer.Find("UIRoot/UIGame17NewChoiceDragonPage"));
            long before = Server.CoinOf(account);
            Server.FiveDragonNextReels = ThreeAces;
            UnityPlayer.Click(Buttons + "m_FreeGameButtonH");
            StepSlowlyUntil(() => TextAt(Table + "m_GameTextScp/m_FreeTimesText") == "5/5", 120f);
            StepSlowlyUntil(() => UnityPlayer.Find(Table + "m_MainGameRoot") != null && UnityPlayer.Find(Buttons + "m_FreeGameButtonH") == null);
            // The free games bet nothing, so the wallet can only rise, by at least the 10 of one
            // ThreeAces line.
            Assert.True(Server.CoinOf(account) >= before + 10);
            Assert.Equal("", TextAt(Table + "m_GameTextScp/m_FreeTimesText"));
            Assert.Equal("", TextAt(Table + "m_GameTextScp/m_SelectTimesText"));
        }

        /// <summary>Gamble: the last win at stake; a right colour doubles it, collect takes it to the wallet; a wrong
        /// guess loses it and the gamble ends.</summary>
        [Fact]
        public void GambleOnColourAndSuitWinsOrLosesAndCollects()
        {
            string account = EnterTable(0, 1000);
            Spin(ThreeAces);
            UnityPlayer.Click(Buttons + "m_GambleButtonH");
            StepUntil(() => TextAt(Gamble + "m_GambleAmountText") == "10");
            Assert.Equal("20", TextAt(Gamble + "m_DoubleAmountText"));
            Assert.Equal("40", TextAt(Gamble + "m_QuadrupleAmountText"));
            // The 10 at stake is taken off the wallet: 985 - 10 = 975.
            Assert.Equal(975, Server.CoinOf(account));

            Server.FiveDragonNextCard = 13; // the ace of hearts: red
            UnityPlayer.Click(Gamble + "m_RedButton");
            StepUntil(() => TextAt(Gamble + "m_ResultText") == "WIN 20");
            Assert.Equal("Heart_1", UnityPlayer.Find(Gamble + "m_CardImage").GetComponent<Image>().sprite.name);
            UnityPlayer.Click(Gamble + "m_CollectButton");
            StepSlowlyUntil(() => UnityPlayer.Find(Gamble) == null);
            // Collect pays the doubled 20: 975 + 20 = 995.
            Assert.Equal(995, Server.CoinOf(account));
            Assert.Equal("995", TextAt(Table + "m_PlayerInfoScp/m_CoinText"));

            Spin(ThreeAces);
            UnityPlayer.Click(Buttons + "m_GambleButtonH");
            StepUntil(() => TextAt(Gamble + "m_GambleAmountText") == "10");
            Server.FiveDragonNextCard = 26; // the ace of clubs: not a diamond
            UnityPlayer.Click(Gamble + "m_SuitButtons/3");
            StepUntil(() => TextAt(Gamble + "m_ResultText") == "LOSE");
            StepSlowlyUntil(() => UnityPlayer.Find(Gamble) == null);
            // The new spin costs 25, and its 10 is lost in the gamble: 995 - 25 = 970.
            Assert.Equal(970, Server.CoinOf(account));
        }

        /// <summary>The rules page by page; leaving (confirmed) closes the table and the room list shows again.</summary>
        [Fact]
        public void RulesAndLeaveBackToTheSlotRoom()
        {
            EnterTable(3, 1000);
            UnityPlayer.Click(Buttons + "m_RuleBtnH");
            StepUntil(() => UnityPlayer.Find("UIRoot/UIGame17NewRulePage") != null);
            Assert.StartsWith("Five reels, 25 lines.", TextAt("UIRoot/UIGame17NewRulePage/m_RuleText"));
            UnityPlayer.Click("UIRoot/UIGame17NewRulePage/m_NextButton");
            Assert.Equal("2/4", TextAt("UIRoot/UIGame17NewRulePage/m_PageText"));
            UnityPlayer.Click("UIRoot/UIGame17NewRulePage/m_CloseButton");
            UnityPlayer.Step(0.1f);
            Assert.Null(UnityPlayer.Find("UIRoot/UIGame17NewRulePage"));

            UnityPlayer.Click(Buttons + "m_LeaveButtonH");
            UnityPlayer.Click("UIRoot/UIMessageBoxPage/mOkButton");
            StepUntil(() => UnityPlayer.Find(Table) == null);
            // The room lists PLAY again once the player has left it.
            StepUntil(() => TextAt(Rooms + "m_RoomItems/3/m_PlayBtnText") == "PLAY");
            Assert.NotNull(UnityPlayer.Find("UIRoot/UIRoomSlotMachine"));
        }

        /// <summary>Another player's client: logged in and seated in a room (by the server's protocol, no pages).</summary>
        static ClientWebSocket OtherPlayerIn(string roomId, string account)
        {
            Server.AddAccount(account, "pw", 5000);
            ClientWebSocket socket = new ClientWebSocket();
            // Wait(5000) returns false after five seconds rather than throwing.
            socket.ConnectAsync(new Uri("ws://127.0.0.1:" + Server.Port + "/"), CancellationToken.None).Wait(5000);
            SendRaw(socket, "{\"cmd\":1,\"body\":{\"account\":\"" + account + "\",\"password\":\"pw\",\"version\":999}}");
            SendRaw(socket, "{\"cmd\":41,\"body\":{\"gameid\":\"17\",\"roomid\":\"" + roomId + "\"}}");
            // This polls up to 50 x 20 ms = 1 s for the server to have this room's join, then
            // waits 100 ms more.
            for (int i = 0; i < 50 && !Server.ReceivedSnapshot().Any(r => r.Contains("\"roomid\":\"" + roomId + "\"") && r.Contains("\"cmd\":41")); i++)
                Thread.Sleep(20);
            Thread.Sleep(100);
            return socket;
        }

        static void SendRaw(ClientWebSocket socket, string text)
        {
            socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, CancellationToken.None).Wait(5000);
        }

        /// <summary>A room in play lists its player and VIEW; entering it watches: no spin for the watcher, and the
        /// player's spins show on the watcher's reels.</summary>
        [Fact]
        public void ViewWatchesAnotherPlayersRoom()
        {
            // A new account name for each run, made from six hex digits of a new GUID.
            string other = "fd" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (ClientWebSocket socket = OtherPlayerIn("1705", other))
            {
                LogInNewAccount(1000);
                OpenSlotRoom();
                OpenRoomList();
                Assert.Equal("VIEW", TextAt(Rooms + "m_RoomItems/4/m_PlayBtnText"));
                Assert.Equal(other, TextAt(Rooms + "m_RoomItems/4/m_NickNameText"));
                UnityPlayer.Click(Rooms + "m_RoomItems/4/m_PlayButton");
                StepUntil(() => TextAt(Table + "m_PlayerInfoScp/m_StatusText") == "VIEW");
                Assert.Equal(other, TextAt(Table + "m_PlayerInfoScp/m_NameText"));
                // The watcher's spin button is disabled.
                Assert.False(UnityPlayer.Find(Buttons + "m_SpinButtonH").GetComponent<Button>().enabled);

                Server.FiveDragonNextReels = ThreeAces;
                // The other client spins over the socket. The data field is a JSON string inside
                // the JSON.
                SendRaw(socket, "{\"cmd\":9,\"gameid\":\"17\",\"subcmd\":1,\"data\":\"{\\\"LineCount\\\":25,\\\"iBet\\\":10}\"}");
                StepSlowlyUntil(() => Cell(6) == "Ace" && TextAt(Table + "m_GameTextScp/m_WinText") == "10");
                // 5,000 - 25 + 10 = 4,985, the same change as 1,000 to 985 above.
                Assert.Equal(4985, Server.CoinOf(other));
            }
        }

        /// <summary>The wild stands in for the ace on a line; a spin the wallet cannot pay is refused with a tip, and
        /// no request goes.</summary>
        [Fact]
        public void WildStandsInAndAShortWalletRefusesTheSpin()
        {
            string account = EnterTable(2, 30);
            // A clone, so the shared ThreeAces array stays as it is for the other tests.
            int[] wildLine = (int[])ThreeAces.Clone();
            // Cell 6 is on the middle row, one of the three aces.
            wildLine[6] = 9;
            Spin(wildLine);
            Assert.Equal("Wild", Cell(6));
            Assert.Equal("10", TextAt(Table + "m_GameTextScp/m_WinText"));
            // 30 - 25 + 10 = 15.
            Assert.Equal(15, Server.CoinOf(account));

            int spins = Server.ReceivedSnapshot().Count(r => r.Contains("\"gameid\":\"17\",\"subcmd\":1,"));
            UnityPlayer.Click(Buttons + "m_SpinButtonH");
            // 15 cannot pay the 25 total bet, so only the tip shows. The spin request count and
            // the wallet stay the same.
            StepUntil(() => TextAt("UIRoot/UITipsPage/mContentText") == "Not enough coins for this bet.");
            Assert.Equal(spins, Server.ReceivedSnapshot().Count(r => r.Contains("\"gameid\":\"17\",\"subcmd\":1,")));
            Assert.Equal(15, Server.CoinOf(account));
        }
    }
}
