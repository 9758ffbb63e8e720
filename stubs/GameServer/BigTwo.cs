// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// Big Two (game 14): the room list (cmd 9 gameid "14" sub-command 20), entering a table (cmd 41, through the roulette's
// enter: BigTwoEnter) as a watcher, sitting down with a buy-in (5: at least 37 small stakes, taken from the wallet to
// the table), ready (3 with betType 0), the deal (13 random cards each, or the cards set for the next deal; the holder
// of the three of clubs leads and must play it), plays (3 with betType 1: accepted when they beat the last play by the
// game's ranks) and passes (3 with betType 2), the round won by the first to empty the hand (each other seat pays a
// small stake for each card left), and leaving (19: the table's chips back to the wallet). Empty seats are filled by
// the server's own simple players when everyone seated is ready: they pass or play the lowest combination that beats
// the last play. Every change goes to everyone at the table: 1 the seats, 2 the deal, 3 a play or pass, 4 the round's
// end; a refused request gets 7 with the reason.
// Cards: 1-13 clubs, 17-29 spades, 33-45 hearts, 49-61 diamonds (in each suit 1 the ace, 2 the two, 3-13 three to
// king). Ranks: 3 lowest ... king, ace, two highest; suits: clubs, hearts, spades, diamonds (the client's order).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class StandInServer
    {
        private const string BigTwoId = "14";
        private const int BigTwoBuyInStakes = 37;
        private const int ThreeOfClubs = 3;

        // Seconds the server's players think, and of a player's turn before the server passes for it (or, leading,
        // plays its lowest card).
        public double BigTwoRobotSeconds { get; set; } = 1;
        public double BigTwoTurnSeconds { get; set; } = 60;
        // Whether the server fills empty seats with its own players when everyone seated is ready.
        public bool BigTwoRobots { get; set; } = true;
        // The next deal's hands by chair (13 cards each; a null hand is dealt from the rest), used once.
        public int[][] BigTwoNextDeal { get; set; }

        private readonly object bigTwoGate = new object();
        private readonly Random bigTwoRandom = new Random();
        private readonly Dictionary<string, BigTwoTable> bigTwoTables = new Dictionary<string, BigTwoTable>();
        private GameClock bigTwoClock;

        private class BigTwoSeat
        {
            public Connection Connection; // null for the server's own player
            public Account Account;
            public string Id, Name, Icon;
            public long Jetton;
            public bool Ready, Playing;
            public List<int> Hand = new List<int>();
            public int Action; // this trick: 0 none, 1 played, 2 passed
            public int[] Played = new int[0];
            public bool Robot => Connection == null;
        }

        private class BigTwoTable
        {
            public GameRoom Room;
            public BigTwoSeat[] Seats = new BigTwoSeat[4];
            public List<Connection> Watchers = new List<Connection>();
            public int Status; // 0 waiting, 1 playing
            public int Cur = -1, LastChair = -1, LastType;
            public int[] LastCards = new int[0];
            public bool FirstPlay;
            public int Seq;
            public DateTime Deadline = DateTime.MaxValue;
        }

        // Game 14 requests (cmd 9, gameid "14"); false for any other.
        private bool HandleBigTwo(Connection c, int cmd, JsonObject msg, List<JsonObject> replies)
        {
            if (cmd != 9 || Str(msg, "gameid") != BigTwoId) return false;
            JsonObject data = GameData(msg);
            int sub = Int(msg, "subcmd");
            List<(Connection, JsonObject)> pushes = new List<(Connection, JsonObject)>();
            lock (bigTwoGate)
            {
                if (sub == 20)
                {
                    replies.Add(GameMessage(BigTwoId, 20, BigTwoRoomList()));
                    return true;
                }
                BigTwoTable t = bigTwoTables.Values.FirstOrDefault(x => x.Watchers.Contains(c));
                string err = t == null ? "You are not at a Big Two table." : null;
                if (err == null)
                {
                    int chair = Array.FindIndex(t.Seats, s => s != null && s.Connection == c);
                    switch (sub)
                    {
                        case 5: err = BigTwoSit(t, c, chair, Int(data, "chair"), Long(data, "takeInJetton"), pushes); break;
                        case 3:
                            int betType = Int(data, "betType");
                            if (chair < 0) err = "Sit down first.";
                            else if (betType == 0) err = BigTwoReady(t, chair, pushes);
                            else if (betType == 1) err = BigTwoPlay(t, chair, (data["cardList"] as JsonArray)?.Select(n => (int)n).ToArray() ?? new int[0], pushes);
                            else if (betType == 2) err = BigTwoPass(t, chair, pushes);
                            break;
                        case 19:
                            replies.Add(GameMessage(BigTwoId, 19, BigTwoLeave(t, c, chair, pushes)));
                            break;
                        default: err = "Unknown request."; break;
                    }
                }
                if (err != null)
                    replies.Add(GameMessage(BigTwoId, 7, new JsonObject { ["errmsg"] = err, ["myChair"] = -1 }));
            }
            Send(pushes);
            return true;
        }

        private JsonObject BigTwoRoomList()
        {
            JsonArray rooms = new JsonArray();
            foreach (GameRoom r in GameRooms.Where(r => r.GameId == BigTwoId))
            {
                bigTwoTables.TryGetValue(r.Id, out BigTwoTable t);
                BigTwoSeat[] seats = t?.Seats ?? new BigTwoSeat[4];
                rooms.Add(new JsonObject
                {
                    ["roomId"] = int.Parse(r.Id), ["roomType"] = r.Type, ["leftBlind"] = r.BlindMin, ["isFast"] = r.Type == 2,
                    ["memberCount"] = seats.Count(s => s != null),
                    ["seatman"] = new JsonArray(seats.Select(s => (JsonNode)(s == null ? -1 : int.TryParse(s.Icon, out int i) ? i : 0)).ToArray()),
                    ["seatmanName"] = new JsonArray(seats.Select(s => (JsonNode)(s == null ? "" : s.Name)).ToArray()),
                });
            }
            return new JsonObject { ["gameId"] = BigTwoId, ["roomList"] = rooms };
        }

        // Entering (cmd 41, checked by the roulette's enter) a room of game 14: the player watches the table and the
        // answer gets its state; false for another game's room.
        private bool BigTwoEnter(Connection c, GameRoom room, JsonObject reply, List<JsonObject> replies)
        {
            if (room.GameId != BigTwoId) return false;
            lock (bigTwoGate)
            {
                (bigTwoClock ??= new GameClock(this, "big two", BigTwoMove)).Start();
                foreach (BigTwoTable other in bigTwoTables.Values.Where(x => x.Room != room && x.Watchers.Contains(c)).ToList())
                    BigTwoLeave(other, c, Array.FindIndex(other.Seats, s => s != null && s.Connection == c), new List<(Connection, JsonObject)>());
                if (!bigTwoTables.TryGetValue(room.Id, out BigTwoTable t)) bigTwoTables[room.Id] = t = new BigTwoTable { Room = room };
                reply["isReconnect"] = t.Watchers.Contains(c);
                if (!t.Watchers.Contains(c)) t.Watchers.Add(c);
                lock (c.Account) { c.Account.InGameId = room.GameId; c.Account.InRoomId = room.Id; }
                JsonObject info = new JsonObject { ["smallStake"] = room.BlindMin, ["maxmember"] = 4, ["gameStatus"] = BigTwoStatus(t, c) };
                reply["roomInfo"] = new JsonObject { ["roomid"] = room.Id, ["roomtype"] = room.Type, ["fixRoomPrivate"] = info.ToJsonString() };
            }
            replies.Add(Message(41, reply));
            return true;
        }

        private string BigTwoSit(BigTwoTable t, Connection c, int seated, int chair, long take, List<(Connection, JsonObject)> pushes)
        {
            long min = BigTwoBuyInStakes * t.Room.BlindMin;
            if (seated >= 0) return "You are already seated.";
            if (chair < 0 || chair > 3) return "No such seat.";
            if (t.Seats[chair] != null) return "This seat is taken.";
            if (take < min) return "The buy-in is too little: at least " + min.ToString("N0") + ".";
            Account a = c.Account;
            lock (a)
            {
                if (take > a.Coin) return "Not enough coins.";
                a.Coin -= take;
            }
            t.Seats[chair] = new BigTwoSeat { Connection = c, Account = a, Id = a.Id, Name = Display(a), Icon = a.Icon, Jetton = take };
            BigTwoPushAll(t, 1, null, pushes);
            return null;
        }

        private string BigTwoReady(BigTwoTable t, int chair, List<(Connection, JsonObject)> pushes)
        {
            if (t.Status == 1) return "The round is being played.";
            BigTwoSeat seat = t.Seats[chair];
            if (seat.Jetton < t.Room.BlindMin) return "Not enough chips at the table.";
            seat.Ready = true;
            BigTwoPushAll(t, 1, e => { e["opChair"] = chair; e["opType"] = 4; }, pushes);
            if (t.Seats.Any(s => s != null && !s.Robot && !s.Ready)) return null;
            if (BigTwoRobots)
                for (int i = 0; i < 4; i++)
                    if (t.Seats[i] == null)
                        t.Seats[i] = new BigTwoSeat { Id = "robot" + (i + 1), Name = "Bot " + (i + 1), Icon = ((i + 3) % 10).ToString(), Jetton = 1000 * t.Room.BlindMin, Ready = true };
            if (t.Seats.Count(s => s != null && s.Ready) >= 2) BigTwoDeal(t, pushes);
            return null;
        }

        private void BigTwoDeal(BigTwoTable t, List<(Connection, JsonObject)> pushes)
        {
            List<int> deck = Enumerable.Range(0, 4).SelectMany(s => Enumerable.Range(1, 13).Select(r => s * 16 + r)).ToList();
            int[][] set = BigTwoNextDeal;
            BigTwoNextDeal = null;
            if (set != null)
                foreach (int[] hand in set.Where(h => h != null)) deck.RemoveAll(hand.Contains);
            deck = deck.OrderBy(_ => bigTwoRandom.Next()).ToList();
            for (int i = 0; i < 4; i++)
            {
                BigTwoSeat s = t.Seats[i];
                if (s == null || !s.Ready) continue;
                s.Playing = true;
                s.Action = 0;
                s.Played = new int[0];
                if (set != null && i < set.Length && set[i] != null) s.Hand = set[i].ToList();
                else
                {
                    s.Hand = deck.Take(13).ToList();
                    deck.RemoveRange(0, Math.Min(13, deck.Count));
                }
            }
            t.Status = 1;
            t.LastChair = -1;
            t.LastCards = new int[0];
            t.LastType = 0;
            t.FirstPlay = true;
            int leader = Array.FindIndex(t.Seats, s => s != null && s.Playing && s.Hand.Contains(ThreeOfClubs));
            if (leader < 0)
            {
                // no one holds the three of clubs (fewer than four hands): the lowest card leads
                int low = t.Seats.Where(s => s != null && s.Playing).SelectMany(s => s.Hand).OrderBy(BigTwoValue).First();
                leader = Array.FindIndex(t.Seats, s => s != null && s.Playing && s.Hand.Contains(low));
                t.FirstPlay = false;
            }
            BigTwoTurn(t, leader);
            BigTwoPushAll(t, 2, e => { e["opType"] = 6; }, pushes);
        }

        private void BigTwoTurn(BigTwoTable t, int chair)
        {
            t.Cur = chair;
            t.Deadline = DateTime.UtcNow.AddSeconds(t.Seats[chair].Robot ? BigTwoRobotSeconds : BigTwoTurnSeconds);
        }

        private string BigTwoPlay(BigTwoTable t, int chair, int[] cards, List<(Connection, JsonObject)> pushes)
        {
            if (t.Status != 1 || !t.Seats[chair].Playing) return "The round has not started.";
            if (t.Cur != chair) return "It is not your turn.";
            BigTwoSeat seat = t.Seats[chair];
            if (cards.Length == 0 || cards.Distinct().Count() != cards.Length || !cards.All(seat.Hand.Contains)) return "You do not hold these cards.";
            if (t.FirstPlay && !cards.Contains(ThreeOfClubs)) return "The first play must include the 3 of clubs.";
            (int type, int key) = BigTwoKind(cards);
            if (type == 0) return "These cards do not make a hand.";
            if (t.LastCards.Length > 0 && !BigTwoBeats(type, key, cards.Length, t.LastType, BigTwoKind(t.LastCards).key, t.LastCards.Length))
                return "These cards do not beat the last play.";
            seat.Hand.RemoveAll(cards.Contains);
            seat.Action = 1;
            seat.Played = cards;
            t.LastChair = chair;
            t.LastCards = cards;
            t.LastType = type;
            t.FirstPlay = false;
            BigTwoPushAll(t, 3, e => { e["opChair"] = chair; e["opType"] = 1; e["opCards"] = new JsonArray(cards.Select(x => (JsonNode)x).ToArray()); e["opCardType"] = type; }, pushes, () => BigTwoNext(t, chair));
            if (seat.Hand.Count == 0) BigTwoWin(t, chair, pushes);
            return null;
        }

        private string BigTwoPass(BigTwoTable t, int chair, List<(Connection, JsonObject)> pushes)
        {
            if (t.Status != 1 || !t.Seats[chair].Playing) return "The round has not started.";
            if (t.Cur != chair) return "It is not your turn.";
            if (t.LastCards.Length == 0) return "You lead: play some cards.";
            t.Seats[chair].Action = 2;
            t.Seats[chair].Played = new int[0];
            BigTwoPushAll(t, 3, e => { e["opChair"] = chair; e["opType"] = 2; }, pushes, () => BigTwoNext(t, chair));
            return null;
        }

        // The turn passes on; back at the last player, the trick is over and that player leads.
        private void BigTwoNext(BigTwoTable t, int chair)
        {
            if (t.Status != 1) return;
            int next = chair;
            do next = (next + 1) % 4; while (t.Seats[next] == null || !t.Seats[next].Playing);
            if (next == t.LastChair)
            {
                t.LastCards = new int[0];
                t.LastType = 0;
                foreach (BigTwoSeat s in t.Seats.Where(s => s != null)) { s.Action = 0; s.Played = new int[0]; }
            }
            BigTwoTurn(t, next);
        }

        // The round is won: each other seat pays a small stake for each card left (at most its chips).
        private void BigTwoWin(BigTwoTable t, int winner, List<(Connection, JsonObject)> pushes)
        {
            long[] moved = new long[4];
            for (int i = 0; i < 4; i++)
            {
                BigTwoSeat s = t.Seats[i];
                if (s == null || !s.Playing || i == winner) continue;
                long pay = Math.Min(s.Jetton, s.Hand.Count * t.Room.BlindMin);
                s.Jetton -= pay;
                moved[i] = -pay;
                moved[winner] += pay;
            }
            t.Seats[winner].Jetton += moved[winner];
            t.Status = 0;
            t.Cur = -1;
            t.Deadline = DateTime.MaxValue;
            foreach (BigTwoSeat s in t.Seats.Where(s => s != null)) { s.Playing = false; s.Ready = false; s.Hand.Clear(); s.Action = 0; s.Played = new int[0]; }
            BigTwoPushAll(t, 4, e => { e["opType"] = 7; e["winChair"] = winner; e["winCoins"] = new JsonArray(moved.Select(m => (JsonNode)m).ToArray()); }, pushes);
            for (int i = 0; i < 4; i++)
                if (t.Seats[i] != null && t.Seats[i].Robot) t.Seats[i] = null;
            t.LastChair = -1;
            t.LastCards = new int[0];
            t.LastType = 0;
        }

        // Leaving the table: the chips go back to the wallet; a seat in a round is played on by the server.
        private JsonObject BigTwoLeave(BigTwoTable t, Connection c, int chair, List<(Connection, JsonObject)> pushes)
        {
            Account a = c.Account;
            t.Watchers.Remove(c);
            if (chair >= 0)
            {
                BigTwoSeat s = t.Seats[chair];
                a = s.Account;
                lock (a) a.Coin += s.Jetton;
                if (t.Status == 1 && s.Playing)
                {
                    t.Seats[chair] = new BigTwoSeat { Id = "robot" + (chair + 1), Name = "Bot " + (chair + 1), Icon = s.Icon, Jetton = 1000 * t.Room.BlindMin, Ready = true, Playing = true, Hand = s.Hand, Action = s.Action, Played = s.Played };
                    if (t.Cur == chair) BigTwoTurn(t, chair);
                }
                else t.Seats[chair] = null;
                BigTwoPushAll(t, 1, e => { e["opChair"] = chair; e["opType"] = 5; }, pushes);
            }
            if (a == null) return new JsonObject { ["result"] = true, ["reason"] = "", ["coin"] = 0 };
            lock (a) { if (a.InGameId == BigTwoId) { a.InGameId = ""; a.InRoomId = ""; } }
            return new JsonObject { ["result"] = true, ["reason"] = "", ["coin"] = a.Coin };
        }

        // The turns that are due: the server's players play, a player out of time passes (or, leading, plays its
        // lowest card); players whose connection is gone leave.
        private void BigTwoMove(List<(Connection, JsonObject)> pushes)
        {
            lock (bigTwoGate)
            {
                foreach (BigTwoTable t in bigTwoTables.Values)
                {
                    // a player whose connection is gone leaves the table
                    foreach (Connection gone in t.Watchers.Where(w => w.Loop != null && w.Loop.IsCompleted).ToList())
                        BigTwoLeave(t, gone, Array.FindIndex(t.Seats, s => s != null && s.Connection == gone), pushes);
                    if (t.Status != 1 || DateTime.UtcNow < t.Deadline) continue;
                    BigTwoSeat s = t.Seats[t.Cur];
                    int[] play = s.Robot ? BigTwoLowestBeating(t, s.Hand) : t.LastCards.Length == 0 ? BigTwoLowestBeating(t, s.Hand) : null;
                    if (play == null) BigTwoPass(t, t.Cur, pushes);
                    else BigTwoPlay(t, t.Cur, play, pushes);
                }
            }
        }

        // The server's simple player: the lowest combination of the hand that beats the last play (of the same size),
        // or leading, its lowest single (the three of clubs on the round's first play); null to pass.
        private int[] BigTwoLowestBeating(BigTwoTable t, List<int> hand)
        {
            if (t.LastCards.Length == 0)
                return new[] { t.FirstPlay && hand.Contains(ThreeOfClubs) ? ThreeOfClubs : hand.OrderBy(BigTwoValue).First() };
            int n = t.LastCards.Length;
            (int lastType, int lastKey) = BigTwoKind(t.LastCards);
            int[] best = null;
            (int type, int key) bestKind = (int.MaxValue, int.MaxValue);
            foreach (int[] combo in BigTwoCombinations(hand.OrderBy(BigTwoValue).ToList(), n))
            {
                (int type, int key) = BigTwoKind(combo);
                if (type == 0 || !BigTwoBeats(type, key, n, lastType, lastKey, n)) continue;
                if (type < bestKind.type || (type == bestKind.type && key < bestKind.key)) { best = combo; bestKind = (type, key); }
            }
            return best;
        }

        private static IEnumerable<int[]> BigTwoCombinations(List<int> cards, int n, int start = 0)
        {
            if (n == 0) { yield return new int[0]; yield break; }
            for (int i = start; i <= cards.Count - n; i++)
                foreach (int[] rest in BigTwoCombinations(cards, n - 1, i + 1))
                    yield return new[] { cards[i] }.Concat(rest).ToArray();
        }

        // A card's rank, 3 (three) to 15 (two), and its value with the suit (clubs, hearts, spades, diamonds).
        private static int BigTwoRank(int card) => card % 16 <= 2 ? card % 16 + 13 : card % 16;
        private static int BigTwoSuit(int card) => new[] { 1, 3, 2, 4 }[card / 16];
        private static int BigTwoValue(int card) => BigTwoRank(card) * 4 + BigTwoSuit(card);

        // The kind of a play (1 single, 2 pair, 3 triple, 4 straight, 5 flush, 6 full house, 7 four of a kind with a
        // card, 8 straight flush; 0 none) and the key that orders plays of that kind.
        private static (int type, int key) BigTwoKind(int[] cards)
        {
            int[] ranks = cards.Select(BigTwoRank).OrderBy(r => r).ToArray();
            int top = cards.Max(BigTwoValue);
            switch (cards.Length)
            {
                case 1: return (1, top);
                case 2: return ranks[0] == ranks[1] ? (2, top) : (0, 0);
                case 3: return ranks[0] == ranks[2] ? (3, ranks[0]) : (0, 0);
                case 5:
                    var groups = ranks.GroupBy(r => r).Select(g => (rank: g.Key, count: g.Count())).OrderByDescending(g => g.count).ToArray();
                    bool flush = cards.Select(BigTwoSuit).Distinct().Count() == 1;
                    int straightTop = BigTwoStraightTop(cards);
                    if (straightTop > 0 && flush) return (8, straightTop);
                    if (groups[0].count == 4) return (7, groups[0].rank);
                    if (groups[0].count == 3 && groups[1].count == 2) return (6, groups[0].rank);
                    if (flush) return (5, top);
                    if (straightTop > 0) return (4, straightTop);
                    return (0, 0);
                default: return (0, 0);
            }
        }

        // Five cards in sequence (the ace high after the king or low before the two; no sequence runs on past the
        // ace): the value of the top card, 0 when not a straight.
        private static int BigTwoStraightTop(int[] cards)
        {
            int[] natural = cards.Select(c => c % 16).OrderBy(r => r).ToArray(); // ace 1 ... king 13
            bool low = natural.Zip(natural.Skip(1), (a, b) => b - a).All(d => d == 1);
            bool aceHigh = natural.SequenceEqual(new[] { 1, 10, 11, 12, 13 });
            if (!low && !aceHigh) return 0;
            int topRank = aceHigh ? 1 : natural[4];
            int topCard = cards.Where(c => c % 16 == topRank).First();
            return aceHigh || topRank > 2 ? BigTwoValue(topCard) : topRank * 4 + BigTwoSuit(topCard);
        }

        private static bool BigTwoBeats(int type, int key, int count, int lastType, int lastKey, int lastCount)
        {
            if (count != lastCount) return false;
            if (count == 5 && type != lastType) return type > lastType;
            return type == lastType && key > lastKey;
        }

        private JsonObject BigTwoStatus(BigTwoTable t, Connection c)
        {
            int mine = Array.FindIndex(t.Seats, s => s != null && s.Connection == c);
            JsonArray chairs = new JsonArray();
            for (int i = 0; i < 4; i++)
            {
                BigTwoSeat s = t.Seats[i];
                if (s == null) continue;
                chairs.Add(new JsonObject
                {
                    ["chair"] = i, ["id"] = s.Id, ["name"] = s.Name, ["icon"] = s.Icon, ["jetton"] = s.Jetton, ["isReady"] = s.Ready,
                    ["isPlaying"] = s.Playing, ["playerAction"] = s.Action, ["playCardList"] = new JsonArray(s.Played.Select(x => (JsonNode)x).ToArray()),
                    ["cardCount"] = s.Hand.Count, ["isRobot"] = s.Robot,
                });
            }
            return new JsonObject
            {
                ["logicSeq"] = t.Seq, ["smallStake"] = t.Room.BlindMin, ["status"] = t.Status, ["curChair"] = t.Cur, ["lastChair"] = t.LastChair,
                ["lastCardType"] = t.LastType, ["lastCards"] = new JsonArray(t.LastCards.Select(x => (JsonNode)x).ToArray()), ["chairList"] = chairs,
                ["myCards"] = new JsonArray((mine >= 0 ? t.Seats[mine].Hand : new List<int>()).Select(x => (JsonNode)x).ToArray()), ["myChair"] = mine,
            };
        }

        // The table's state after a change (first moved on by 'after': the next turn), to each connection at the table,
        // each with its own hand.
        private void BigTwoPushAll(BigTwoTable t, int sub, Action<JsonObject> what, List<(Connection, JsonObject)> pushes, Action after = null)
        {
            after?.Invoke();
            t.Seq++;
            foreach (Connection w in t.Watchers)
            {
                JsonObject status = BigTwoStatus(t, w);
                what?.Invoke(status);
                pushes.Add((w, GameMessage(BigTwoId, sub, status)));
            }
        }
    }
}
