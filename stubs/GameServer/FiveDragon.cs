// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// The slot room and Five Dragon (game 17). The slot room's game list (cmd 9 gameid "17" sub-command 21): the slot
// games 17-21 and 25 with their players (in Five Dragon: the players in its rooms) and Five Dragon's jackpots.
// The room list (sub-command 20): each room with its player's name (empty: free to play) and the minor and mini jackpots.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class StandInServer
    {
        private const string FiveDragonId = "17";
        private static readonly string[] SlotGameIds = { "17", "18", "19", "20", "21", "25" };

        // Five Dragon's jackpot pools (grand, major, minor, mini), grown by the bets.
        public long[] FiveDragonJackpots { get; } = { 5000000, 500000, 50000, 5000 };

        private readonly object fiveDragonGate = new object();
        // The player in each Five Dragon room, by room id.
        private readonly Dictionary<string, Connection> fiveDragonPlayers = new Dictionary<string, Connection>();

        // Game 17 requests (cmd 9, gameid "17"); false for any other.
        private bool HandleFiveDragon(Connection c, int cmd, JsonObject msg, List<JsonObject> replies)
        {
            if (cmd != 9 || Str(msg, "gameid") != FiveDragonId) return false;
            int sub = Int(msg, "subcmd");
            lock (fiveDragonGate)
            {
                if (sub == 20) replies.Add(GameMessage(FiveDragonId, 20, FiveDragonRoomList()));
                else if (sub == 21) replies.Add(GameMessage(FiveDragonId, 21, SlotGameList()));
            }
            return true;
        }

        // The rooms with their player's name (empty: free) and the minor and mini jackpots.
        private JsonObject FiveDragonRoomList()
        {
            JsonArray rooms = new JsonArray();
            foreach (GameRoom room in GameRooms.Where(r => r.GameId == FiveDragonId))
            {
                fiveDragonPlayers.TryGetValue(room.Id, out Connection player);
                rooms.Add(new JsonObject { ["roomId"] = int.Parse(room.Id), ["nick"] = player?.Account?.Nick ?? "", ["minor"] = FiveDragonJackpots[2], ["mini"] = FiveDragonJackpots[3] });
            }
            return new JsonObject { ["gameId"] = FiveDragonId, ["roomList"] = rooms };
        }

        private JsonObject SlotGameList()
        {
            JsonArray games = new JsonArray();
            foreach (string id in SlotGameIds)
            {
                JsonObject game = new JsonObject { ["gameId"] = id, ["playerCnt"] = id == FiveDragonId ? fiveDragonPlayers.Count : 0, ["privateData"] = "" };
                if (id == FiveDragonId)
                    game["privateData"] = new JsonObject { ["grandJackpot"] = FiveDragonJackpots[0], ["majorJackPot"] = FiveDragonJackpots[1] }.ToJsonString();
                games.Add(game);
            }
            return new JsonObject { ["Games"] = games };
        }
    }
}
