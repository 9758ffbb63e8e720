// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// The 4D lottery (game 40): a draw's room is entered with cmd 41 (room "40" + currency + country: currency 1 stakes in
// thousands, 2 in coins; countries 1-4), answered with the draw's state (its period, date, mode and its games with odds
// and discounts). Game messages (cmd 9, gameid "40"): 1 bets, each checked against the draw's games and odds, their cost
// after the game's discount taken from the wallet when the wallet holds it all, and kept as the player's receipt; 14 the
// wallet; 12 leaving for the lobby. Each draw runs on a timer: a random four-digit number (or the one a test set)
// settles the room's bets and each player there gets 2: the number, the last one, each bet with what it won, the wallet.
// A bet wins on the number's digits: 4D the four, 3D the last three, 2D the first (3), middle (4) or last (5) two (mode B:
// 21-25); of the last two digits as a number: 601 middle (25-74) / 602 edge, 701 big (50-99) / 702 small / 703 odd /
// 704 even; 501-512 (SHIO) the animal of the last two (1-100, 00 is 100, counted round the twelve); of the last
// digit (50-50): 801 big (5-9) / 802 small / 803 odd / 804 even; 201 (COLOK BEBAS) the digit anywhere in the number;
// of the front, middle or rear pair i: 901 + 2i odd and even mixed / 902 + 2i alike, 1001 + 3i rising / 1002 + 3i
// falling / 1003 + 3i a double. A win pays the stake times the odds (in ten-thousandths).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public partial class StandInServer
    {
        private const string LotteryId = "40";

        // Seconds between the draws (from the room's last draw), and the next draws' number (a test's choice, used by the
        // rooms drawn next); null: a random number.
        public double LotteryDrawSeconds { get; set; } = 60;
        public int? LotteryNextNumber { get; set; }

        private readonly object lotteryGate = new object();
        private readonly Random lotteryRandom = new Random();
        private readonly Dictionary<string, LotteryRoom> lotteryRooms = new Dictionary<string, LotteryRoom>();
        private Timer lotteryTimer;

        private class LotteryBet
        {
            public Account Account;
            public int RoomType, BetType, Odds, Disc;
            public string Number;
            public long Jetton, Actual;
            public JsonObject Json(long win) => new JsonObject
            {
                ["roomType"] = RoomType, ["betType"] = BetType, ["betNumber"] = Number, ["betJetton"] = Jetton,
                ["betActualJetton"] = Actual, ["disc"] = Disc, ["odds"] = Odds, ["winJetton"] = win,
            };
        }

        private class LotteryPlayer
        {
            public Connection Connection;
            public Account Account;
            public int Seq;
        }

        private class LotteryRoom
        {
            public string Id;
            public int Country, Multiple, Period = 1, LastNumber;
            public DateTime LastDraw = DateTime.UtcNow;
            public DateTime NextDraw(double seconds) => LastDraw.AddSeconds(Math.Min(seconds, 1e7));
            public List<LotteryPlayer> Players = new List<LotteryPlayer>();
            public List<LotteryBet> Bets = new List<LotteryBet>();
        }

        // Every room draws at the next tick (then again after LotteryDrawSeconds), with the number given (null: random).
        public void LotteryDrawNow(int? number)
        {
            lock (lotteryGate)
            {
                LotteryNextNumber = number;
                foreach (LotteryRoom room in lotteryRooms.Values) room.LastDraw = DateTime.MinValue;
            }
        }

        // The bets a player holds for the coming draws (the receipts kept), as "betType:number:stake".
        public List<string> LotteryBetsOf(string account)
        {
            lock (lotteryGate)
                return lotteryRooms.Values.SelectMany(r => r.Bets).Where(b => b.Account.Name == account)
                    .Select(b => b.BetType + ":" + b.Number + ":" + b.Jetton).ToList();
        }

        // The draw's games: roomType, the discount of its bets (ten-thousandths) and the odds of its kinds of bet.
        private static readonly (int room, int disc, (int type, int odds)[] odds)[] LotteryGames =
        {
            (1, 0, new[] { (1, 30000000), (2, 4000000), (3, 700000), (4, 700000), (5, 700000) }),
            (8, 200, new[] { (601, 19500), (602, 19500) }),
            (9, 200, new[] { (701, 19500), (702, 19500), (703, 19500), (704, 19500) }),
            (11, 200, Enumerable.Range(901, 6).Select(t => (t, 19500)).ToArray()),
            (12, 200, Enumerable.Range(1001, 9).Select(t => (t, t % 3 == 0 ? 70000 : 28000)).ToArray()),
            (4, 200, new[] { (201, 15000) }),
            (7, 200, Enumerable.Range(501, 12).Select(t => (t, 95000)).ToArray()),
            (10, 200, new[] { (801, 19000), (802, 19000), (803, 19000), (804, 19000) }),
        };

        // Discounts of the 4D game (mode A) by kind: 4D, 3D, 2D.
        private const int Disc4D = 6600, Disc3D = 5900, Disc2D = 2900;

        private static int LotteryDisc(int roomType, int betType)
        {
            if (roomType > 2) return LotteryGames.First(g => g.room == roomType).disc;
            int kind = betType % 20;
            return kind == 1 ? Disc4D : kind == 2 ? Disc3D : Disc2D;
        }

        // Game 40: entering a draw's room (cmd 41) and its messages (cmd 9); false for any other.
        private bool HandleLottery(Connection c, int cmd, JsonObject msg, List<JsonObject> replies)
        {
            JsonObject body = msg["body"] as JsonObject ?? new JsonObject();
            if (!(cmd == 41 && Str(body, "gameid") == LotteryId) && !(cmd == 9 && Str(msg, "gameid") == LotteryId)) return false;
            Account a = c.Account;
            lock (lotteryGate)
            {
                if (cmd == 41)
                {
                    replies.Add(Message(41, LotteryEnter(c, Str(body, "roomid"))));
                    return true;
                }
                JsonObject data = GameData(msg);
                LotteryRoom room = lotteryRooms.Values.FirstOrDefault(r => r.Players.Any(p => p.Connection == c));
                LotteryPlayer player = room?.Players.First(p => p.Connection == c);
                int sub = Int(msg, "subcmd");
                if (room == null || a == null) return true;
                if (sub == 1)
                    replies.Add(Numbered(player, 1, LotteryBets(room, player, data)));
                else if (sub == 14)
                    lock (a) replies.Add(Numbered(player, 14, new JsonObject { ["allPacketJetton"] = a.Coin }));
                else if (sub == 12)
                {
                    room.Players.Remove(player);
                    lock (a)
                    {
                        a.InGameId = ""; a.InRoomId = "";
                        replies.Add(GameMessage(LotteryId, 12, new JsonObject { ["result"] = true, ["levelPlayerId"] = a.Id, ["jetton"] = a.Coin, ["reason"] = "" }));
                    }
                }
            }
            return true;
        }

        private static JsonObject Numbered(LotteryPlayer p, int subCmd, JsonObject data)
        {
            data["logicSeq"] = ++p.Seq;
            return GameMessage(LotteryId, subCmd, data);
        }

        private JsonObject LotteryEnter(Connection c, string roomId)
        {
            Account a = c.Account;
            int currency = roomId.Length == 4 && roomId.StartsWith(LotteryId) ? roomId[2] - '0' : 0;
            int country = roomId.Length == 4 ? roomId[3] - '0' : 0;
            string err = a == null ? "not logged in" : currency < 1 || currency > 2 || country < 1 || country > 4 ? "no such room" : "";
            JsonObject reply = new JsonObject { ["result"] = err.Length == 0, ["errmsg"] = err, ["gameid"] = LotteryId, ["roomid"] = roomId, ["isReconnect"] = false };
            if (err.Length > 0) return reply;
            if (lotteryTimer == null) lotteryTimer = new Timer(_ => LotteryTick(), null, 100, 100);
            if (!lotteryRooms.TryGetValue(roomId, out LotteryRoom room))
                lotteryRooms[roomId] = room = new LotteryRoom
                {
                    Id = roomId, Country = country, Multiple = currency == 1 ? 1000 : 1,
                    LastNumber = lotteryRandom.Next(10000),
                };
            foreach (LotteryRoom other in lotteryRooms.Values) other.Players.RemoveAll(p => p.Connection == c && other != room);
            LotteryPlayer player = room.Players.FirstOrDefault(p => p.Connection == c);
            reply["isReconnect"] = player != null;
            if (player == null) room.Players.Add(player = new LotteryPlayer { Connection = c, Account = a });
            long coin;
            lock (a) { a.InGameId = LotteryId; a.InRoomId = roomId; coin = a.Coin; }
            JsonArray games = new JsonArray();
            foreach ((int type, int disc, (int type, int odds)[] odds) g in LotteryGames)
                games.Add(new JsonObject
                {
                    ["roomType"] = g.type, ["multiple"] = room.Multiple, ["minBet"] = room.Multiple, ["maxBet"] = room.Multiple * 100000,
                    ["disc"] = new JsonObject { ["disc_normal"] = g.disc, ["disc_4d"] = Disc4D, ["disc_3d"] = Disc3D, ["disc_2d"] = Disc2D },
                    ["odds"] = new JsonArray(g.odds.Select(o => (JsonNode)new JsonObject { ["betType"] = o.type, ["odds"] = o.odds }).ToArray()),
                    ["specailOdds"] = new JsonArray(),
                });
            JsonObject status = new JsonObject
            {
                ["logicSeq"] = player.Seq, ["countryType"] = country, ["isPlayModeA"] = true,
                ["gameUniqueId"] = LotteryPeriod(room), ["dateStr"] = room.NextDraw(LotteryDrawSeconds).ToString("yyyy-MM-dd"), ["roomLists"] = games,
            };
            reply["roomInfo"] = new JsonObject { ["roomid"] = roomId, ["roomtype"] = 1, ["fixRoomPrivate"] = status.ToJsonString() };
            reply["memberlist"] = new JsonArray(new JsonObject { ["id"] = a.Id, ["name"] = a.Name, ["icon"] = a.Icon, ["jetton"] = coin, ["chair"] = 0 });
            return reply;
        }

        private static string LotteryPeriod(LotteryRoom room) => room.Id + "-" + room.Period.ToString("D4");

        // The bets of sub-command 1: each must be of a game and kind of the draw with a stake of whole units; all of them
        // must cost (after discounts) no more than the wallet holds.
        private JsonObject LotteryBets(LotteryRoom room, LotteryPlayer player, JsonObject data)
        {
            Account a = player.Account;
            List<LotteryBet> bets = new List<LotteryBet>();
            string err = null;
            foreach (JsonObject b in (data["betLists"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
            {
                int roomType = Int(b, "roomType"), betType = Int(b, "betType");
                long jetton = Long(b, "betJetton");
                string number = Str(b, "betNumber");
                var game = LotteryGames.FirstOrDefault(g => g.room == (roomType <= 2 ? 1 : roomType));
                int kind = roomType <= 2 ? betType % 20 : betType;
                var odds = game.odds?.FirstOrDefault(o => o.type == kind) ?? default;
                int digits = kind == 1 ? 4 : kind == 2 ? 3 : 2;
                if (game.odds == null || odds.type == 0) err = "No such bet.";
                else if (jetton <= 0 || jetton % room.Multiple != 0) err = "Wrong stake.";
                else if (roomType <= 2 && (number.Length != digits || !number.All(char.IsDigit))) err = "Wrong number.";
                if (err != null) break;
                int disc = LotteryDisc(roomType, betType);
                bets.Add(new LotteryBet
                {
                    Account = a, RoomType = roomType, BetType = betType, Number = number, Jetton = jetton,
                    Actual = jetton * (10000 - disc) / 10000, Disc = disc, Odds = odds.odds,
                });
            }
            if (err == null && bets.Count == 0) err = "No bets.";
            long cost = bets.Sum(b => b.Actual);
            lock (a)
            {
                if (err == null && cost > a.Coin) err = "Not enough coins for these bets.";
                if (err == null)
                {
                    a.Coin -= cost;
                    room.Bets.AddRange(bets);
                }
                return new JsonObject
                {
                    ["playerid"] = a.Id, ["isOk"] = err == null, ["error"] = err ?? "", ["totalJetton"] = a.Coin,
                    ["gameUniqueId"] = LotteryPeriod(room), ["dateStr"] = room.NextDraw(LotteryDrawSeconds).ToString("yyyy-MM-dd"),
                    ["betLists"] = new JsonArray(bets.Select(b => (JsonNode)b.Json(0)).ToArray()),
                };
            }
        }

        // Whether a bet wins on the drawn number (four digits).
        private static bool LotteryWins(LotteryBet bet, string drawn)
        {
            int type = bet.RoomType <= 2 ? bet.BetType % 20 : bet.BetType;
            int last2 = int.Parse(drawn.Substring(2));
            switch (type)
            {
                case 1: return bet.Number == drawn;
                case 2: return bet.Number == drawn.Substring(1);
                case 3: return bet.Number == drawn.Substring(0, 2);
                case 4: return bet.Number == drawn.Substring(1, 2);
                case 5: return bet.Number == drawn.Substring(2);
                case 601: return last2 >= 25 && last2 <= 74;
                case 602: return last2 < 25 || last2 > 74;
                case 701: return last2 >= 50;
                case 702: return last2 < 50;
                case 703: return last2 % 2 == 1;
                case 704: return last2 % 2 == 0;
                case 201: return drawn.Contains(bet.Number);
                case 801: return drawn[3] >= '5';
                case 802: return drawn[3] < '5';
                case 803: return (drawn[3] - '0') % 2 == 1;
                case 804: return (drawn[3] - '0') % 2 == 0;
            }
            if (type >= 501 && type <= 512)
                return ((last2 == 0 ? 100 : last2) - 1) % 12 == type - 501;
            if (type >= 901 && type <= 906)
            {
                int pair = (type - 901) / 2;
                bool mixed = (drawn[pair] - '0') % 2 != (drawn[pair + 1] - '0') % 2;
                return (type - 901) % 2 == 0 ? mixed : !mixed;
            }
            if (type >= 1001 && type <= 1009)
            {
                int pair = (type - 1001) / 3;
                int d = drawn[pair + 1].CompareTo(drawn[pair]);
                return (type - 1001) % 3 == 0 ? d > 0 : (type - 1001) % 3 == 1 ? d < 0 : d == 0;
            }
            return false;
        }

        private void LotteryTick()
        {
            List<(Connection, JsonObject)> pushes = new List<(Connection, JsonObject)>();
            lock (lotteryGate)
            {
                List<LotteryRoom> due = lotteryRooms.Values.Where(r => DateTime.UtcNow >= r.NextDraw(LotteryDrawSeconds)).ToList();
                int? next = LotteryNextNumber;
                if (due.Count > 0) LotteryNextNumber = null;
                foreach (LotteryRoom room in due)
                {
                    int number = next ?? lotteryRandom.Next(10000);
                    string drawn = number.ToString("D4");
                    foreach (LotteryPlayer p in room.Players)
                    {
                        long won = 0;
                        JsonArray lines = new JsonArray();
                        foreach (LotteryBet bet in room.Bets.Where(b => b.Account == p.Account))
                        {
                            long win = LotteryWins(bet, drawn) ? bet.Jetton * bet.Odds / 10000 : 0;
                            won += win;
                            lines.Add(bet.Json(win));
                        }
                        long coin;
                        lock (p.Account) { p.Account.Coin += won; coin = p.Account.Coin; }
                        pushes.Add((p.Connection, GameMessage(LotteryId, 2, new JsonObject
                        {
                            ["playerid"] = p.Account.Id, ["lastNumber"] = room.LastNumber, ["drawNumber"] = number,
                            ["winJetton"] = won, ["totalJetton"] = coin, ["betLists"] = lines,
                        })));
                    }
                    // bets of players who left are settled too
                    foreach (var gone in room.Bets.Where(b => room.Players.All(p => p.Account != b.Account)))
                        if (LotteryWins(gone, drawn))
                            lock (gone.Account) gone.Account.Coin += gone.Jetton * gone.Odds / 10000;
                    room.Bets.Clear();
                    room.LastNumber = number;
                    room.Period++;
                    room.LastDraw = DateTime.UtcNow;
                }
            }
            Send(pushes);
        }
    }
}
