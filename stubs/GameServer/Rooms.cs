// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// The room lists of the games (roulette: 24, 36 and 50-ball tables, four rooms each at most; sic bo: one table kind,
// type 1, without balls; Joker poker, game 30, and game 25: five rooms each, listed by JokerPoker.cs;
// Big Two, game 14: four tables by small stake, the fast ones type 2, listed by BigTwo.cs; Texas, game 4: four tables
// by small and big blind, listed by Texas.cs; Five Dragon, game 17: five one-player rooms, the bet a line from
// BlindMin to BlindMax, listed by FiveDragon.cs).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class StandInServer
    {
        // A room of a game: its table type (2, 3, 4 = 24, 36, 50 balls for roulette), balls and bet limits.
        public class GameRoom
        {
            public string GameId;
            public string Id;
            public int Type;
            public int Balls;
            public long BlindMin;
            public long BlindMax;
        }

        public static readonly GameRoom[] GameRooms =
        {
            new GameRoom { GameId = "7", Id = "701", Type = 2, Balls = 24, BlindMin = 100, BlindMax = 5000 },
            new GameRoom { GameId = "7", Id = "702", Type = 2, Balls = 24, BlindMin = 1000, BlindMax = 50000 },
            new GameRoom { GameId = "7", Id = "711", Type = 3, Balls = 36, BlindMin = 100, BlindMax = 10000 },
            new GameRoom { GameId = "7", Id = "712", Type = 3, Balls = 36, BlindMin = 500, BlindMax = 20000 },
            new GameRoom { GameId = "7", Id = "713", Type = 3, Balls = 36, BlindMin = 2000, BlindMax = 100000 },
            new GameRoom { GameId = "7", Id = "721", Type = 4, Balls = 50, BlindMin = 200, BlindMax = 20000 },
            new GameRoom { GameId = "13", Id = "1301", Type = 1, BlindMin = 100, BlindMax = 5000 },
            new GameRoom { GameId = "13", Id = "1302", Type = 1, BlindMin = 1000, BlindMax = 50000 },
            new GameRoom { GameId = "30", Id = "3001", Type = 1, BlindMin = 100, BlindMax = 5000 },
            new GameRoom { GameId = "30", Id = "3002", Type = 1, BlindMin = 500, BlindMax = 25000 },
            new GameRoom { GameId = "30", Id = "3003", Type = 1, BlindMin = 1000, BlindMax = 50000 },
            new GameRoom { GameId = "30", Id = "3004", Type = 1, BlindMin = 5000, BlindMax = 250000 },
            new GameRoom { GameId = "30", Id = "3005", Type = 1, BlindMin = 10000, BlindMax = 500000 },
            new GameRoom { GameId = "14", Id = "1401", Type = 1, BlindMin = 100, BlindMax = 100 },
            new GameRoom { GameId = "14", Id = "1402", Type = 1, BlindMin = 500, BlindMax = 500 },
            new GameRoom { GameId = "14", Id = "1403", Type = 2, BlindMin = 1000, BlindMax = 1000 },
            new GameRoom { GameId = "14", Id = "1404", Type = 2, BlindMin = 5000, BlindMax = 5000 },
            new GameRoom { GameId = "4", Id = "401", Type = 1, BlindMin = 50, BlindMax = 100 },
            new GameRoom { GameId = "4", Id = "402", Type = 2, BlindMin = 100, BlindMax = 200 },
            new GameRoom { GameId = "4", Id = "403", Type = 3, BlindMin = 500, BlindMax = 1000 },
            new GameRoom { GameId = "4", Id = "404", Type = 4, BlindMin = 1000, BlindMax = 2000 },
            new GameRoom { GameId = "17", Id = "1701", Type = 1, BlindMin = 10, BlindMax = 100 },
            new GameRoom { GameId = "17", Id = "1702", Type = 1, BlindMin = 10, BlindMax = 100 },
            new GameRoom { GameId = "17", Id = "1703", Type = 1, BlindMin = 10, BlindMax = 100 },
            new GameRoom { GameId = "17", Id = "1704", Type = 1, BlindMin = 10, BlindMax = 100 },
            new GameRoom { GameId = "17", Id = "1705", Type = 1, BlindMin = 10, BlindMax = 100 },
            new GameRoom { GameId = "25", Id = "2501", Type = 1, BlindMin = 100, BlindMax = 10000 },
            new GameRoom { GameId = "25", Id = "2502", Type = 1, BlindMin = 100, BlindMax = 10000 },
            new GameRoom { GameId = "25", Id = "2503", Type = 1, BlindMin = 100, BlindMax = 10000 },
            new GameRoom { GameId = "25", Id = "2504", Type = 1, BlindMin = 100, BlindMax = 10000 },
            new GameRoom { GameId = "25", Id = "2505", Type = 1, BlindMin = 100, BlindMax = 10000 },
        };

        // Answers a room list request (cmd 40) or leaving a game's room list (cmd 91); false for any other cmd.
        private bool HandleRooms(Connection c, int cmd, JsonObject body, List<JsonObject> replies)
        {
            if (HandleSevenPokerRooms(c, cmd, body, replies)) return true;
            if (cmd == 40)
            {
                string gameId = Str(body, "gameid");
                int type = Int(body, "roomType");
                JsonArray rooms = new JsonArray();
                foreach (GameRoom r in GameRooms.Where(r => r.GameId == gameId && (type < 0 || r.Type == type)))
                {
                    int players = Accounts.All().Count(a => a.InGameId == r.GameId && a.InRoomId == r.Id);
                    rooms.Add(new JsonObject
                    {
                        ["roomType"] = r.Type, ["blindMin"] = r.BlindMin, ["blindMax"] = r.BlindMax,
                        ["playerCount"] = players, ["roomId"] = int.Parse(r.Id), ["balls"] = r.Balls,
                    });
                }
                replies.Add(new JsonObject { ["cmd"] = 40, ["gameid"] = gameId, ["willShowMessage"] = "", ["roomList"] = rooms });
                return true;
            }
            if (cmd == 91)
            {
                Account a = c.Account;
                GameRoom room = a == null ? null : GameRooms.FirstOrDefault(r => r.GameId == a.InGameId && r.Id == a.InRoomId);
                replies.Add(new JsonObject
                {
                    ["cmd"] = 91, ["isOk"] = room == null, ["inGameId"] = room?.GameId ?? "", ["inRoomId"] = room == null ? 0 : int.Parse(room.Id),
                    ["roomType"] = room?.Type ?? 0, ["blindMin"] = room?.BlindMin ?? 0, ["blindMax"] = room?.BlindMax ?? 0,
                });
                return true;
            }
            return false;
        }
    }
}
