// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// The game tables: game messages (cmd 9 and the games' own commands) and the rounds the tables wait for.
// Roulette (game 7; sic bo, game 13, runs on the same loop: SicBo.cs): entering a room (cmd 41), leaving it (cmd 32), the bets (cmd 9, gameid "7", sub-commands
// 1-6), the player's history and a round's detail (14, 15); each room runs its rounds on a timer: start (8), stop
// betting (9), the ball thrown (10), the result (7) with the room's statistics (13), then the next round.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public partial class StandInServer
    {
        // The round's times, in seconds: betting open, bets closed before the throw, the throw, the result shown.
        public double RouletteBetSeconds { get; set; } = 20;
        public double RouletteStopSeconds { get; set; } = 1;
        public double RouletteDealSeconds { get; set; } = 3;
        public double RouletteResultSeconds { get; set; } = 4;
        // The ball of the next results (a test's choice); null: a random ball.
        public int? RouletteNextBall { get; set; }

        // The kinds of spot (the client's enOddsType) in order.
        private const int OddsStraight = 0, OddsRedBlack = 1, OddsSmallBig = 2, OddsEvenOdd = 3, OddsDozen = 4,
            Odds2To1 = 5, OddsHead = 6, OddsBigEvenOdd = 7, OddsSmallEvenOdd = 8;
        private static readonly int[] Red24 = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23 };
        private static readonly int[] Red36 = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };

        private readonly object rouletteGate = new object();
        private readonly Dictionary<string, RouletteTable> rouletteTables = new Dictionary<string, RouletteTable>();
        private readonly Dictionary<string, List<RouletteHistory>> rouletteHistory = new Dictionary<string, List<RouletteHistory>>();
        private readonly Random rouletteRandom = new Random();
        private int rouletteRound = 1000;
        private int rouletteHistoryId = 1;

        private class RouletteBet
        {
            public int Type;
            public int Start;
            public long Count;
            public RouletteBet Copy(long factor = 1) => new RouletteBet { Type = Type, Start = Start, Count = Count * factor };
            public JsonObject Json() => new JsonObject { ["betType"] = Type, ["betStart"] = Start, ["betCount"] = Count };
        }

        private class RoulettePlayer
        {
            public Connection Connection;
            public Account Account;
            public string GameId = "7"; // the game of the table: "7" roulette, "13" sic bo
            public int Seq; // the logic sequence of the last numbered message sent to this player
            public List<RouletteBet> Unconfirmed = new List<RouletteBet>();
            public List<RouletteBet> Confirmed = new List<RouletteBet>();
            public List<RouletteBet> LastRound = new List<RouletteBet>();
        }

        private class RouletteTable
        {
            public GameRoom Room;
            public int State; // the client's enGameState: 0 no start, 1 bet, 2 bets closed, 3 dealing, 4 result
            public int Round;
            public DateTime PhaseStart, PhaseEnd;
            public Timer Timer;
            public List<RoulettePlayer> Players = new List<RoulettePlayer>();
            public List<int> Balls = new List<int>(); // newest first
            public float[] Odds;
            public long[] MinList, MaxList;
        }

        private class RouletteHistory
        {
            public int Id;
            public string GameId = "7";
            public DateTime Time = DateTime.Now; // when the round was settled (server time)
            public int Periode;
            public int RoomType;
            public int Ball;
            public long WinLose;
            public long FinalCoin;
            public List<(RouletteBet bet, long win)> Bets = new List<(RouletteBet, long)>();
        }

        // Answers a game request; false for any other cmd.
        private bool HandleGame(Connection c, int cmd, JsonObject msg, List<JsonObject> replies)
        {
            if (HandleLottery(c, cmd, msg, replies)) return true;
            if (HandleJokerPoker(c, cmd, msg, replies)) return true;
            if (HandleBigTwo(c, cmd, msg, replies)) return true;
            if (HandleTexas(c, cmd, msg, replies)) return true;
            if (HandleBirdsParty(c, cmd, msg, replies)) return true;
            if (HandleSevenPoker(c, cmd, msg, replies)) return true;
            if (HandleDomino(c, cmd, msg, replies)) return true;
            if (HandleFiveDragon(c, cmd, msg, replies)) return true;
            List<(Connection, JsonObject)> pushes = new List<(Connection, JsonObject)>();
            bool handled = true;
            lock (rouletteGate)
            {
                if (cmd == 41)
                    EnterRouletteRoom(c, msg["body"] as JsonObject ?? new JsonObject(), replies);
                else if (cmd == 32)
                    LeaveRouletteRoom(c, replies);
                else if (cmd == 9 && (Str(msg, "gameid") == "7" || Str(msg, "gameid") == SicBoId))
                {
                    JsonObject data = GameData(msg);
                    if (Str(msg, "gameid") == SicBoId) SicBoMessage(c, Int(msg, "subcmd"), data, replies, pushes);
                    else RouletteMessage(c, Int(msg, "subcmd"), data, replies, pushes);
                }
                else
                    handled = false;
            }
            Send(pushes);
            return handled;
        }

        // Stops the rooms' rounds (the server stops).
        private void StopGames()
        {
            lock (rouletteGate)
            {
                foreach (RouletteTable t in rouletteTables.Values) t.Timer.Dispose();
                rouletteTables.Clear();
            }
        }

        // A game message's data (the JSON text it carries), empty when it has none.
        private static JsonObject GameData(JsonObject msg)
        {
            try { return JsonNode.Parse(Str(msg, "data")) as JsonObject ?? new JsonObject(); } catch (Exception) { return new JsonObject(); }
        }

        // A table game's clock: every 100 ms while the server listens it runs the game's step, which adds, under the
        // game's own lock, what is to be pushed; that is sent after. It stops with the server; entering a table after
        // a restart starts it again.
        private sealed class GameClock
        {
            private readonly StandInServer server;
            private readonly string game;
            private readonly Action<List<(Connection, JsonObject)>> step;
            private Timer timer;

            public GameClock(StandInServer server, string game, Action<List<(Connection, JsonObject)>> step)
            {
                this.server = server;
                this.game = game;
                this.step = step;
            }

            public void Start()
            {
                lock (this) if (timer == null) timer = new Timer(_ => Tick(), null, 100, 100);
            }

            private void Tick()
            {
                if (server.listener == null)
                {
                    lock (this)
                    {
                        timer?.Dispose();
                        timer = null;
                    }
                    return;
                }
                List<(Connection, JsonObject)> pushes = new List<(Connection, JsonObject)>();
                try
                {
                    step(pushes);
                    server.Send(pushes);
                }
                catch (Exception e) { server.Log?.Invoke(game + ": " + e.Message); }
            }
        }

        private static JsonObject GameMessage(string gameId, int subCmd, JsonObject data) =>
            new JsonObject { ["cmd"] = 9, ["gameid"] = gameId, ["subcmd"] = subCmd, ["data"] = data.ToJsonString() };

        // A message numbered in the player's sequence (logicSeq), as the table checks it.
        private static JsonObject Numbered(RoulettePlayer p, int subCmd, JsonObject data)
        {
            data["logicSeq"] = ++p.Seq;
            return GameMessage(p.GameId, subCmd, data);
        }

        // Sends pushes outside the lock; a player whose connection is gone leaves the table.
        private void Send(List<(Connection c, JsonObject m)> pushes)
        {
            foreach ((Connection c, JsonObject m) in pushes)
            {
                bool ok;
                try { ok = c.Push(m).Wait(2000); } catch (Exception) { ok = false; }
                if (!ok)
                    lock (rouletteGate)
                        foreach (RouletteTable t in rouletteTables.Values)
                            foreach (RoulettePlayer gone in t.Players.Where(p => p.Connection == c).ToList())
                            {
                                t.Players.Remove(gone);
                                lock (gone.Account) { gone.Account.InGameId = ""; gone.Account.InRoomId = ""; }
                            }
            }
        }

        private RouletteTable FindTable(Connection c, out RoulettePlayer player)
        {
            foreach (RouletteTable t in rouletteTables.Values)
            {
                player = t.Players.FirstOrDefault(p => p.Connection == c);
                if (player != null) return t;
            }
            player = null;
            return null;
        }

        private void EnterRouletteRoom(Connection c, JsonObject body, List<JsonObject> replies)
        {
            string gameId = Str(body, "gameid"), roomId = Str(body, "roomid");
            GameRoom room = GameRooms.FirstOrDefault(r => r.GameId == gameId && r.Id == roomId);
            Account a = c.Account;
            string err = a == null ? "not logged in" : room == null ? "no such room" : "";
            JsonObject reply = new JsonObject { ["result"] = err.Length == 0, ["errmsg"] = err, ["gameid"] = gameId, ["roomid"] = roomId, ["isReconnect"] = false };
            if (err.Length > 0)
            {
                replies.Add(Message(41, reply));
                return;
            }
            if (JokerSit(c, room, reply, replies)) return;
            if (BigTwoEnter(c, room, reply, replies)) return;
            if (TexasEnter(c, room, reply, replies)) return;
            if (FiveDragonEnter(c, room, reply, replies)) return;
            RouletteTable old = FindTable(c, out RoulettePlayer player);
            if (old != null && old.Room != room)
            {
                old.Players.Remove(player);
                player = null;
            }
            if (!rouletteTables.TryGetValue(room.Id, out RouletteTable table))
            {
                table = NewTable(room);
                rouletteTables[room.Id] = table;
            }
            reply["isReconnect"] = player != null;
            if (player == null)
            {
                player = new RoulettePlayer { Connection = c, Account = a, GameId = gameId };
                table.Players.Add(player);
            }
            lock (a) { a.InGameId = gameId; a.InRoomId = roomId; }
            reply["roomInfo"] = new JsonObject { ["roomid"] = roomId, ["roomtype"] = room.Type, ["fixRoomPrivate"] = (gameId == SicBoId ? SicBoRoomInfo(table, player) : RoomInfo(table, player)).ToJsonString() };
            replies.Add(Message(41, reply));
        }

        private RouletteTable NewTable(GameRoom room)
        {
            long straightMax = Math.Max(room.BlindMin, room.BlindMax / 5);
            RouletteTable t = new RouletteTable
            {
                Room = room,
                Odds = room.Balls == 24 ? new float[] { 22, 1, 1, 1, 0, 2, 0, 3, 3 }
                    : room.Balls == 36 ? new float[] { 35, 1, 1, 1, 2, 2, 0, 0, 0 }
                    : new float[] { 48, 0, 1, 1, 0, 0, 4, 3, 3 },
                MinList = Enumerable.Repeat(room.BlindMin, 9).ToArray(),
                MaxList = Enumerable.Range(0, 9).Select(i => i == OddsStraight ? straightMax : room.BlindMax).ToArray(),
                PhaseStart = DateTime.UtcNow,
                PhaseEnd = DateTime.UtcNow.AddSeconds(0.3),
            };
            if (room.GameId == SicBoId) SicBoLimits(t);
            t.Timer = new Timer(_ => NextPhase(t), null, 300, Timeout.Infinite);
            return t;
        }

        // The room's own part of the enter answer, for this player.
        private JsonObject RoomInfo(RouletteTable t, RoulettePlayer p)
        {
            GameRoom r = t.Room;
            long min = r.BlindMin;
            JsonArray chips = new JsonArray(min, min * 5, min * 10, min * 50, min * 100, min * 500, -1L);
            int all = (int)((t.PhaseEnd - t.PhaseStart).TotalMilliseconds);
            int remain = Math.Max(0, (int)((t.PhaseEnd - DateTime.UtcNow).TotalMilliseconds));
            return new JsonObject
            {
                ["blindMin"] = r.BlindMin, ["blindMax"] = r.BlindMax, ["blindShow"] = chips,
                ["blindMinLists"] = new JsonArray(t.MinList.Select(v => (JsonNode)v).ToArray()),
                ["blindMaxLists"] = new JsonArray(t.MaxList.Select(v => (JsonNode)v).ToArray()),
                ["odds"] = new JsonArray(t.Odds.Select(v => (JsonNode)v).ToArray()),
                ["gameStatus"] = new JsonObject
                {
                    ["logicSeq"] = ++p.Seq, ["gameStatus"] = t.State, ["gameUniqueId"] = t.Round.ToString(),
                    ["nowPlayer"] = new JsonObject
                    {
                        ["playerid"] = p.Account.Id, ["playerNickName"] = p.Account.Nick, ["jetton"] = p.Account.Coin,
                        ["notSureBetList"] = Bets(p.Unconfirmed), ["confirmBetLists"] = Bets(p.Confirmed),
                    },
                    ["bigBallList"] = BallLists(t),
                    ["allConfirmBetLists"] = Bets(t.Players.Where(o => o != p).SelectMany(o => o.Confirmed)),
                    ["vedioAddress"] = VideoAddress(t), ["curOpAllSce"] = all, ["curOpRemainSec"] = remain,
                },
            };
        }

        private string VideoAddress(RouletteTable t) => "rtmp://127.0.0.1:" + Port + (t.Room.GameId == SicBoId ? "/live/sicbo" : "/live/roulette") + t.Room.Id;

        private static JsonArray Bets(IEnumerable<RouletteBet> bets) => new JsonArray(bets.Select(b => (JsonNode)b.Json()).ToArray());

        private static JsonObject BallLists(RouletteTable t)
        {
            int mid = t.Room.Balls / 2;
            return new JsonObject
            {
                ["balls"] = new JsonArray(t.Balls.Select(b => (JsonNode)b).ToArray()),
                ["evenLists"] = new JsonArray(t.Balls.Count(b => b % 2 == 0), t.Balls.Count(b => b % 2 != 0)),
                ["bigLists"] = new JsonArray(t.Balls.Count(b => b <= mid), t.Balls.Count(b => b > mid)),
            };
        }

        private void LeaveRouletteRoom(Connection c, List<JsonObject> replies)
        {
            Account a = c.Account;
            RouletteTable t = FindTable(c, out RoulettePlayer p);
            bool pending = t != null && p.Confirmed.Count > 0 && t.State != 4;
            if (t != null && !pending)
            {
                t.Players.Remove(p);
                if (a != null) lock (a) { a.InGameId = ""; a.InRoomId = ""; }
            }
            long coin = 0;
            if (a != null) lock (a) coin = a.Coin;
            replies.Add(GameMessage(t?.Room.GameId ?? "7", 12, new JsonObject
            {
                ["levelPlayerId"] = a?.Id ?? "", ["result"] = !pending, ["jetton"] = coin,
                ["reason"] = pending ? "Your bets of this round are still on the table." : "",
            }));
        }

        // A table message of a player; the answers go to the player, confirmed bets to the others too.
        private void RouletteMessage(Connection c, int subCmd, JsonObject data, List<JsonObject> replies, List<(Connection, JsonObject)> pushes)
        {
            RouletteTable t = FindTable(c, out RoulettePlayer p);
            if (t == null) return;
            Account a = p.Account;
            long coin;
            lock (a) coin = a.Coin;
            string id = a.Id;
            switch (subCmd)
            {
                case 1: // a bet
                {
                    RouletteBet bet = new RouletteBet { Type = Int(data, "betType"), Start = Int(data, "betStart"), Count = Long(data, "betCount") };
                    string err = BetError(t, p, new[] { bet }, coin, false);
                    if (err != null) { replies.Add(Numbered(p, BetErrorSub(p), new JsonObject { ["errorMsg"] = err })); return; }
                    p.Unconfirmed.Add(bet);
                    replies.Add(Numbered(p, 1, new JsonObject { ["playerid"] = id, ["bet"] = bet.Json(), ["totalJetton"] = coin }));
                    break;
                }
                case 2: // confirm
                {
                    long sum = p.Unconfirmed.Sum(b => b.Count);
                    string err = t.State != 1 ? "Betting is closed." : p.Unconfirmed.Count == 0 ? "There is no bet to confirm." : null;
                    if (err == null)
                        lock (a)
                        {
                            if (a.Coin < sum) err = "Not enough coins.";
                            else a.Coin -= sum;
                        }
                    if (err != null) { replies.Add(Numbered(p, BetErrorSub(p), new JsonObject { ["errorMsg"] = err })); return; }
                    List<RouletteBet> confirmed = p.Unconfirmed;
                    p.Confirmed.AddRange(confirmed);
                    p.Unconfirmed = new List<RouletteBet>();
                    replies.Add(Numbered(p, 2, new JsonObject { ["playerid"] = id, ["betConfirm"] = Bets(confirmed) }));
                    foreach (RoulettePlayer o in t.Players.Where(o => o != p))
                        pushes.Add((o.Connection, Numbered(o, 2, new JsonObject { ["playerid"] = id, ["betConfirm"] = Bets(confirmed) })));
                    break;
                }
                case 3: // undo the last bet
                    if (p.Unconfirmed.Count > 0) p.Unconfirmed.RemoveAt(p.Unconfirmed.Count - 1);
                    replies.Add(Numbered(p, 3, new JsonObject { ["playerid"] = id, ["newBetLists"] = Bets(p.Unconfirmed) }));
                    break;
                case 4: // clear
                    p.Unconfirmed.Clear();
                    replies.Add(Numbered(p, 4, new JsonObject { ["playerid"] = id }));
                    break;
                case 5: // the bets of the last round again
                case 6: // double
                {
                    List<RouletteBet> next = subCmd == 5 ? p.LastRound.Select(b => b.Copy()).ToList() : p.Unconfirmed.Select(b => b.Copy(2)).ToList();
                    string err = next.Count == 0 ? null : BetError(t, p, next, coin, true);
                    if (err == null && next.Count > 0) p.Unconfirmed = next;
                    replies.Add(Numbered(p, subCmd, new JsonObject
                    {
                        ["playerid"] = id, ["errorMsg"] = err ?? "", ["newBetLists"] = Bets(err == null ? next : new List<RouletteBet>()),
                    }));
                    break;
                }
                case 14: // the player's history, oldest first
                {
                    List<RouletteHistory> rows = rouletteHistory.TryGetValue(id, out List<RouletteHistory> h) ? h.Where(r => r.GameId == p.GameId).ToList() : new List<RouletteHistory>();
                    replies.Add(GameMessage(p.GameId, 14, new JsonObject
                    {
                        ["his"] = new JsonArray(rows.Select(r => (JsonNode)new JsonObject
                        {
                            ["periode"] = r.Periode, ["type"] = r.WinLose > 0 ? "WIN" : "BET", ["amount"] = r.WinLose, ["finalJetton"] = r.FinalCoin,
                            ["historyUniqueId"] = r.Id, ["gameId"] = r.GameId, ["roomType"] = r.RoomType,
                        }).ToArray()),
                    }));
                    break;
                }
                case 15: // a round of the history
                {
                    int hid = Int(data, "historyUniqueId");
                    RouletteHistory r = rouletteHistory.TryGetValue(id, out List<RouletteHistory> h) ? h.FirstOrDefault(x => x.Id == hid) : null;
                    if (r == null) return;
                    replies.Add(GameMessage(r.GameId, 15, new JsonObject
                    {
                        ["historyUniqueId"] = r.Id, ["ball"] = r.Ball, ["gameId"] = r.GameId,
                        ["betLists"] = new JsonArray(r.Bets.Select(x => (JsonNode)new JsonObject
                            { ["betType"] = x.bet.Type, ["betStart"] = x.bet.Start, ["betCount"] = x.bet.Count, ["winJetton"] = x.win }).ToArray()),
                    }));
                    break;
                }
            }
        }

        // Why these bets may not be placed (betting closed, no such spot, over a spot's limit, not enough coins), or null.
        // replace: they replace the unconfirmed bets instead of joining them.
        private static string BetError(RouletteTable t, RoulettePlayer p, IEnumerable<RouletteBet> bets, long coin, bool replace)
        {
            if (t.State != 1) return "Betting is closed.";
            List<RouletteBet> unconfirmed = replace ? new List<RouletteBet>() : p.Unconfirmed;
            foreach (RouletteBet b in bets)
                if (b.Type < 0 || b.Type >= t.Odds.Length || t.Odds[b.Type] == 0 || !ValidStart(t, b) || b.Count <= 0)
                    return "There is no such spot on this table.";
            foreach (IGrouping<(int, int), RouletteBet> spot in bets.GroupBy(b => (b.Type, b.Start)))
            {
                RouletteBet first = spot.First();
                long onSpot = spot.Sum(b => b.Count) + unconfirmed.Concat(p.Confirmed).Where(b => b.Type == first.Type && b.Start == first.Start).Sum(b => b.Count);
                if (onSpot < t.MinList[first.Type] || onSpot > t.MaxList[first.Type])
                    return "A bet on this spot must be " + t.MinList[first.Type] + " to " + t.MaxList[first.Type] + ".";
            }
            if (coin - unconfirmed.Sum(b => b.Count) - bets.Sum(b => b.Count) < 0) return "Not enough coins.";
            return null;
        }

        // Whether a bet on that spot wins with that ball.
        private static bool Wins(int balls, RouletteBet b, int ball)
        {
            int mid = balls / 2;
            switch (b.Type)
            {
                case OddsStraight: return b.Start == ball;
                case OddsRedBlack: return (balls == 24 ? Red24 : Red36).Contains(ball) == (b.Start == 1);
                case OddsSmallBig: return (ball <= mid) == (b.Start <= mid);
                case OddsEvenOdd: return ball % 2 == b.Start % 2;
                case OddsDozen: return (ball - 1) / 12 == (b.Start - 1) / 12;
                case Odds2To1: return ball % 3 == b.Start % 3;
                case OddsHead: return ball % 50 / 10 == b.Start % 50 / 10;
                case OddsBigEvenOdd: return ball > mid && ball % 2 == b.Start % 2;
                case OddsSmallEvenOdd: return ball <= mid && ball % 2 == b.Start % 2;
            }
            return false;
        }

        // The round moves on: start, bets closed, the throw, the result, and again; a room nobody sits in stops.
        private void NextPhase(RouletteTable t)
        {
            List<(Connection, JsonObject)> pushes = new List<(Connection, JsonObject)>();
            lock (rouletteGate)
            {
                if (!rouletteTables.TryGetValue(t.Room.Id, out RouletteTable current) || current != t) return;
                if (t.Players.Count == 0)
                {
                    t.Timer.Dispose();
                    rouletteTables.Remove(t.Room.Id);
                    return;
                }
                double seconds;
                switch (t.State)
                {
                    case 0:
                    case 4: // a new round: betting opens
                        t.State = 1;
                        t.Round = ++rouletteRound;
                        seconds = t.Room.GameId == SicBoId ? SicBoBetSeconds : RouletteBetSeconds;
                        foreach (RoulettePlayer p in t.Players)
                        {
                            if (p.Confirmed.Count > 0) p.LastRound = p.Confirmed;
                            p.Confirmed = new List<RouletteBet>();
                            p.Unconfirmed.Clear();
                            pushes.Add((p.Connection, Numbered(p, 8, new JsonObject
                            {
                                ["gameUniqueId"] = t.Round.ToString(), ["waitTime"] = (int)(seconds * 1000), ["vedioAddress"] = VideoAddress(t),
                            })));
                        }
                        break;
                    case 1: // no more bets: what is not confirmed is void
                        t.State = 2;
                        seconds = t.Room.GameId == SicBoId ? SicBoStopSeconds : RouletteStopSeconds;
                        foreach (RoulettePlayer p in t.Players)
                        {
                            p.Unconfirmed.Clear();
                            pushes.Add((p.Connection, Numbered(p, 9, new JsonObject { ["gameUniqueId"] = t.Round.ToString(), ["gameStatus"] = 2 })));
                        }
                        break;
                    case 2: // the ball is thrown
                        t.State = 3;
                        seconds = t.Room.GameId == SicBoId ? SicBoDealSeconds : RouletteDealSeconds;
                        foreach (RoulettePlayer p in t.Players)
                            pushes.Add((p.Connection, Numbered(p, 10, new JsonObject { ["gameUniqueId"] = t.Round.ToString(), ["gameStatus"] = 3 })));
                        break;
                    default: // the result
                        t.State = 4;
                        seconds = t.Room.GameId == SicBoId ? SicBoResultSeconds : RouletteResultSeconds;
                        if (t.Room.GameId == SicBoId) SicBoResult(t, pushes);
                        else Result(t, pushes);
                        break;
                }
                t.PhaseStart = DateTime.UtcNow;
                t.PhaseEnd = t.PhaseStart.AddSeconds(seconds);
                t.Timer.Change((int)(seconds * 1000), Timeout.Infinite);
            }
            Send(pushes);
        }

        private void Result(RouletteTable t, List<(Connection, JsonObject)> pushes)
        {
            int ball = RouletteNextBall ?? rouletteRandom.Next(1, t.Room.Balls + 1);
            if (ball < 1 || ball > t.Room.Balls) ball = rouletteRandom.Next(1, t.Room.Balls + 1);
            t.Balls.Insert(0, ball);
            if (t.Balls.Count > 20) t.Balls.RemoveAt(20);
            Settle(t, pushes, ball, ball, b => Wins(t.Room.Balls, b, ball) ? (long)(b.Count * (t.Odds[b.Type] + 1)) : 0L, BallLists(t));
        }

        // Pays the confirmed bets of the round (payout: what a bet pays back, stake included, 0 when it loses), keeps the
        // players' history and sends each the result (7, with ballJson) and the room's statistics (13).
        private void Settle(RouletteTable t, List<(Connection, JsonObject)> pushes, int historyBall, JsonNode ballJson, Func<RouletteBet, long> payout, JsonObject stats)
        {
            foreach (RoulettePlayer p in t.Players)
            {
                Account a = p.Account;
                long stake = p.Confirmed.Sum(b => b.Count);
                List<(RouletteBet bet, long win)> paid = p.Confirmed.Select(b => (b, payout(b))).ToList();
                long won = paid.Sum(x => x.Item2);
                long before, after;
                lock (a)
                {
                    before = a.Coin;
                    a.Coin += won;
                    after = a.Coin;
                }
                if (stake > 0)
                {
                    if (!rouletteHistory.TryGetValue(a.Id, out List<RouletteHistory> rows)) rouletteHistory[a.Id] = rows = new List<RouletteHistory>();
                    rows.Add(new RouletteHistory { Id = rouletteHistoryId++, GameId = t.Room.GameId, Periode = t.Round, RoomType = t.Room.Type, Ball = historyBall, WinLose = won - stake, FinalCoin = after, Bets = paid });
                    if (rows.Count > 20) rows.RemoveAt(0);
                }
                pushes.Add((p.Connection, Numbered(p, 7, new JsonObject
                {
                    ["gameUniqueId"] = t.Round.ToString(), ["ball"] = ballJson.DeepClone(),
                    ["nowPlayer"] = new JsonObject
                    {
                        ["playerid"] = a.Id, ["nickName"] = a.Nick, ["confirmBet"] = stake, ["bet"] = stake, ["totalJetton"] = before, ["winLose"] = won - stake,
                    },
                    ["winBet"] = new JsonArray(paid.Where(x => x.Item2 > 0).Select(x => (JsonNode)new JsonObject
                        { ["betType"] = x.Item1.Type, ["betStart"] = x.Item1.Start, ["winJetton"] = x.Item2 }).ToArray()),
                    ["bigBallList"] = stats.DeepClone(),
                })));
                pushes.Add((p.Connection, GameMessage(t.Room.GameId, 13, new JsonObject { ["bigBallList"] = stats.DeepClone() })));
            }
        }
    }
}
