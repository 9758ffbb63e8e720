// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// Texas hold'em (game 4): the room list (cmd 9 gameid "4" sub-command 20: four tables with their blinds, buy-in
// bounds of 20 to 200 big blinds, seats and speed), entering a table (cmd 41, through the roulette's enter:
// TexasEnter) as a watcher, sitting down at a chair with a buy-in (cmd 29 at a Texas table: TexasSit; less than the
// minimum or more than the maximum refused), the hand loop and leaving (19: the table's chips back to the wallet).
// A hand starts a few seconds after two players with a big blind's chips sit (the server's own player takes a seat
// when the player sits alone): the button moves on, the blinds are posted (two players: the button's is the small),
// two random cards each and the board are drawn; each turn has a time limit (out of time: check, or fold); bets (3: fold, check, call, raise by at least the
// last raise, all-in) move chips to the pot; a street ends when everyone in has acted and matched the bet, then the
// flop, turn and river are shown; the hand ends when one player is left or at the showdown, where the pot goes to a
// player still in by the stand-in's draw (TexasNextWinner sets it), the part of the biggest bet no one matched back to
// its player first; a thousandth of each pot goes to the room's jackpot (TexasJackpots), sent with the table. The
// winner's hand is named (high card ... royal flush) from its cards. Every change goes to everyone at the table as 1
// (the table, each with its own cards), the end as 4 (the result); a refused request gets 7 with the reason. Each room
// keeps its hands (cmd 49: those the player sat in at the room the player is in, as the player saw them). The
// jackpot's multipliers ride with the room's info.
// Cards: 1-13 diamonds, 17-29 hearts, 33-45 clubs, 49-61 spades (1 the ace, 2-13 two to king).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class StandInServer
    {
        private const string TexasId = "4";
        private const int TexasFold = 1, TexasCheck = 2, TexasCall = 3, TexasBet = 4, TexasRaise = 5, TexasAllIn = 6,
            TexasSmallBlind = 7, TexasBigBlind = 8;

        // Seconds of a player's turn, of the server's player's thinking, before a hand starts and after its result.
        public double TexasTurnSeconds { get; set; } = 20;
        public double TexasRobotSeconds { get; set; } = 1;
        public double TexasStartSeconds { get; set; } = 2;
        public double TexasResultSeconds { get; set; } = 4;
        // Whether the server's own player sits down beside a player sitting alone.
        public bool TexasRobots { get; set; } = true;
        // The chair the next showdown's pot goes to (if still in), used once; null: a random player still in.
        public int? TexasNextWinner { get; set; }
        // Each Texas room's jackpot by room id: 1,000,000 when the room is first entered, a thousandth of each pot added.
        public Dictionary<string, long> TexasJackpots { get; } = new Dictionary<string, long>();

        private readonly object texasGate = new object();
        private readonly Random texasRandom = new Random();
        private readonly Dictionary<string, TexasTable> texasTables = new Dictionary<string, TexasTable>();
        private readonly Dictionary<string, List<TexasHand>> texasHistory = new Dictionary<string, List<TexasHand>>();
        private GameClock texasClock;

        private class TexasSeat
        {
            public Connection Connection; // null for the server's own player
            public Account Account;
            public string Id, Name, Icon;
            public long Jetton;
            public bool Playing, Acted;
            public int Bet; // this street's bet kind (TexasFold ...), 0 none yet
            public long TurnBet, HandBet;
            public int[] Hole = new int[0];
            public bool Robot => Connection == null;
            public bool In => Playing && Bet != TexasFold;
        }

        private class TexasTable
        {
            public GameRoom Room;
            public TexasSeat[] Seats;
            public List<Connection> Watchers = new List<Connection>();
            public int State; // 0 waiting, 1 a hand is played
            public int HandId, Button = -1, Cur = -1, Street, Seq;
            public List<int> Board = new List<int>();
            public int[] Drawn = new int[0]; // the hand's five board cards, shown street by street
            public long Pot, CurrentBet, MinRaise;
            public DateTime Deadline = DateTime.MaxValue, NextHand = DateTime.MaxValue;
            public DateTime? Ended; // the last hand's end: the next starts TexasResultSeconds later
        }

        // A hand of a room's history: its seats as they ended.
        private class TexasHand
        {
            public int Id, Button, Time;
            public bool Showdown;
            public int[] Board;
            public List<(int chair, string id, string name, string icon, int[] hole, long win, int bet, bool played)> Seats =
                new List<(int, string, string, string, int[], long, int, bool)>();
        }

        private static int TexasMax(GameRoom r) => r.Type == 4 ? 5 : 9;
        private static long TexasBigBlindOf(GameRoom r) => r.BlindMax;
        private static long TexasMin(GameRoom r) => 20 * TexasBigBlindOf(r);
        private static long TexasMaxGold(GameRoom r) => 200 * TexasBigBlindOf(r);

        // Game 4 requests (cmd 9, gameid "4") and the hand history (cmd 49); false for any other.
        private bool HandleTexas(Connection c, int cmd, JsonObject msg, List<JsonObject> replies)
        {
            if (cmd == 49 && Str(msg, "gameid") == TexasId)
            {
                lock (texasGate) replies.Add(new JsonObject { ["cmd"] = 49, ["gameid"] = TexasId, ["historys"] = TexasHistory(c) });
                return true;
            }
            if (cmd != 9 || Str(msg, "gameid") != TexasId) return false;
            JsonObject data = GameData(msg);
            int sub = Int(msg, "subcmd");
            List<(Connection, JsonObject)> pushes = new List<(Connection, JsonObject)>();
            lock (texasGate)
            {
                if (sub == 20)
                {
                    replies.Add(GameMessage(TexasId, 20, TexasRoomList()));
                    return true;
                }
                TexasTable t = texasTables.Values.FirstOrDefault(x => x.Watchers.Contains(c));
                string err = t == null ? "You are not at a Texas table." : null;
                if (err == null)
                {
                    int chair = Array.FindIndex(t.Seats, s => s != null && s.Connection == c);
                    if (sub == 3) err = chair < 0 ? "Sit down first." : TexasAct(t, chair, Int(data, "betState"), Long(data, "jetton"), pushes);
                    else if (sub == 19) replies.Add(GameMessage(TexasId, 19, TexasLeave(t, c, chair, pushes)));
                    else err = "Unknown request.";
                }
                if (err != null) replies.Add(GameMessage(TexasId, 7, new JsonObject { ["errmsg"] = err }));
            }
            Send(pushes);
            return true;
        }

        private JsonObject TexasRoomList()
        {
            JsonArray rooms = new JsonArray();
            foreach (GameRoom r in GameRooms.Where(r => r.GameId == TexasId))
            {
                texasTables.TryGetValue(r.Id, out TexasTable t);
                rooms.Add(new JsonObject
                {
                    ["roomId"] = r.Id, ["roomType"] = r.Type, ["smallBlind"] = r.BlindMin, ["bigBlind"] = TexasBigBlindOf(r),
                    ["minGold"] = TexasMin(r), ["maxGold"] = TexasMaxGold(r), ["maxPlayer"] = TexasMax(r), ["isFast"] = r.Type == 4,
                    ["memberCount"] = t == null ? 0 : t.Seats.Count(s => s != null),
                });
            }
            return new JsonObject { ["gameId"] = TexasId, ["roomList"] = rooms };
        }

        // Entering (cmd 41, checked by the roulette's enter) a room of game 4: the player watches the table and the
        // answer gets the room's blinds, bounds, multipliers and state; false for another game's room.
        private bool TexasEnter(Connection c, GameRoom room, JsonObject reply, List<JsonObject> replies)
        {
            if (room.GameId != TexasId) return false;
            lock (texasGate)
            {
                (texasClock ??= new GameClock(this, "texas", TexasMove)).Start();
                foreach (TexasTable other in texasTables.Values.Where(x => x.Room != room && x.Watchers.Contains(c)).ToList())
                    TexasLeave(other, c, Array.FindIndex(other.Seats, s => s != null && s.Connection == c), new List<(Connection, JsonObject)>());
                if (!texasTables.TryGetValue(room.Id, out TexasTable t))
                    texasTables[room.Id] = t = new TexasTable { Room = room, Seats = new TexasSeat[TexasMax(room)], MinRaise = TexasBigBlindOf(room) };
                TexasJackpots.TryAdd(room.Id, 1000000);
                reply["isReconnect"] = t.Watchers.Contains(c);
                if (!t.Watchers.Contains(c)) t.Watchers.Add(c);
                lock (c.Account) { c.Account.InGameId = room.GameId; c.Account.InRoomId = room.Id; }
                JsonObject info = new JsonObject
                {
                    ["smallBlind"] = room.BlindMin, ["bigBlind"] = TexasBigBlindOf(room), ["minGold"] = TexasMin(room), ["maxGold"] = TexasMaxGold(room),
                    ["maxPlayer"] = TexasMax(room), ["royalFlushTimes"] = 500, ["straightFlushTimes"] = 100, ["fourKindTimes"] = 50,
                    ["fullHouseTimes"] = 10, ["gameStatus"] = TexasStatus(t, c),
                };
                reply["roomInfo"] = new JsonObject { ["roomid"] = room.Id, ["roomtype"] = room.Type, ["fixRoomPrivate"] = info.ToJsonString() };
            }
            replies.Add(Message(41, reply));
            return true;
        }

        // Sitting down (cmd 29) while watching a Texas table: the chair, the buy-in within the room's bounds, taken
        // from the wallet to the table; false when the player is at no Texas table.
        private bool TexasSit(Connection c, JsonObject body, List<JsonObject> replies)
        {
            List<(Connection, JsonObject)> pushes = new List<(Connection, JsonObject)>();
            lock (texasGate)
            {
                TexasTable t = texasTables.Values.FirstOrDefault(x => x.Watchers.Contains(c));
                if (t == null) return false;
                int chair = Int(body, "chair");
                long take = Long(body, "takeInJetton");
                Account a = c.Account;
                string err = Array.Exists(t.Seats, s => s != null && s.Connection == c) ? "You are already seated."
                    : chair < 0 || chair >= t.Seats.Length ? "No such seat."
                    : t.Seats[chair] != null ? "This seat is taken."
                    : take < TexasMin(t.Room) ? "The buy-in is too little: at least " + TexasMin(t.Room).ToString("N0") + "."
                    : take > TexasMaxGold(t.Room) ? "The buy-in is too much: at most " + TexasMaxGold(t.Room).ToString("N0") + "."
                    : null;
                if (err == null)
                    lock (a)
                    {
                        if (take > a.Coin) err = "Not enough coins.";
                        else a.Coin -= take;
                    }
                replies.Add(Message(29, new JsonObject
                {
                    ["result"] = err == null, ["errmsg"] = err ?? "", ["gameid"] = TexasId, ["roomid"] = t.Room.Id, ["coin"] = a.Coin,
                }));
                if (err == null)
                {
                    t.Seats[chair] = new TexasSeat { Connection = c, Account = a, Id = a.Id, Name = Display(a), Icon = a.Icon, Jetton = take };
                    if (TexasRobots && t.Seats.Count(s => s != null) < 2)
                    {
                        int free = Enumerable.Range(1, t.Seats.Length).Select(i => (chair + i) % t.Seats.Length).First(i => t.Seats[i] == null);
                        t.Seats[free] = new TexasSeat { Id = "robot" + (free + 1), Name = "Bot " + (free + 1), Icon = ((free + 3) % 10).ToString(), Jetton = 100 * TexasBigBlindOf(t.Room) };
                    }
                    if (t.State == 0) t.NextHand = DateTime.UtcNow.AddSeconds(TexasStartSeconds);
                    TexasPushAll(t, pushes);
                }
            }
            Send(pushes);
            return true;
        }

        private void TexasStart(TexasTable t)
        {
            long bb = TexasBigBlindOf(t.Room);
            List<int> deck = Enumerable.Range(0, 4).SelectMany(s => Enumerable.Range(1, 13).Select(r => s * 16 + r)).OrderBy(_ => texasRandom.Next()).ToList();
            foreach (TexasSeat s in t.Seats.Where(s => s != null))
            {
                s.Playing = s.Jetton >= bb;
                s.Bet = 0; s.TurnBet = 0; s.HandBet = 0; s.Acted = false;
                s.Hole = s.Playing ? deck.Take(2).ToArray() : new int[0];
                if (s.Playing) deck.RemoveRange(0, 2);
            }
            t.Drawn = deck.Take(5).ToArray();
            t.Board.Clear();
            t.State = 1;
            t.HandId++;
            t.Street = 0;
            t.Pot = 0;
            t.Button = TexasNextChair(t, t.Button, s => s.Playing);
            // two players: the button posts the small blind (and acts first before the flop)
            int sb = t.Seats.Count(s => s != null && s.Playing) == 2 ? t.Button : TexasNextChair(t, t.Button, s => s.Playing);
            int bbChair = TexasNextChair(t, sb, s => s.Playing);
            TexasPay(t.Seats[sb], t.Room.BlindMin);
            t.Seats[sb].Bet = TexasSmallBlind;
            TexasPay(t.Seats[bbChair], bb);
            t.Seats[bbChair].Bet = TexasBigBlind;
            t.CurrentBet = bb;
            t.MinRaise = bb;
            TexasTurn(t, TexasNextChair(t, bbChair, s => s.In && s.Jetton > 0));
        }

        private int TexasNextChair(TexasTable t, int from, Func<TexasSeat, bool> ok)
        {
            int n = t.Seats.Length;
            for (int i = 1; i <= n; i++)
            {
                int chair = ((from + i) % n + n) % n;
                if (t.Seats[chair] != null && ok(t.Seats[chair])) return chair;
            }
            return -1;
        }

        private static void TexasPay(TexasSeat s, long amount)
        {
            long paid = Math.Min(amount, s.Jetton);
            s.Jetton -= paid;
            s.TurnBet += paid;
            s.HandBet += paid;
        }

        private void TexasTurn(TexasTable t, int chair)
        {
            t.Cur = chair;
            t.Deadline = chair < 0 ? DateTime.MaxValue : DateTime.UtcNow.AddSeconds(t.Seats[chair].Robot ? TexasRobotSeconds : TexasTurnSeconds);
        }

        // A bet of the chair whose turn it is; null when taken, else why not.
        private string TexasAct(TexasTable t, int chair, int bet, long jetton, List<(Connection, JsonObject)> pushes)
        {
            TexasSeat s = t.Seats[chair];
            if (t.State != 1 || !s.In) return "You are not in this hand.";
            if (t.Cur != chair) return "It is not your turn.";
            long toCall = t.CurrentBet - s.TurnBet;
            switch (bet)
            {
                case TexasFold:
                    break;
                case TexasCheck:
                    if (toCall > 0) return "You cannot check: call or fold.";
                    break;
                case TexasCall:
                    if (toCall == 0) return "There is nothing to call: check.";
                    TexasPay(s, toCall);
                    break;
                case TexasBet:
                case TexasRaise:
                    long raise = Math.Max(jetton, t.MinRaise);
                    if (toCall + raise >= s.Jetton)
                    {
                        bet = TexasAllIn;
                        goto case TexasAllIn;
                    }
                    TexasPay(s, toCall + raise);
                    TexasRaiseTo(t, s, raise);
                    break;
                case TexasAllIn:
                    TexasPay(s, s.Jetton);
                    if (s.TurnBet > t.CurrentBet) TexasRaiseTo(t, s, Math.Max(t.MinRaise, s.TurnBet - t.CurrentBet));
                    break;
                default:
                    return "Unknown bet.";
            }
            s.Bet = bet == TexasCall && s.Jetton == 0 ? TexasAllIn : bet;
            s.Acted = true;
            TexasAdvance(t, pushes);
            return null;
        }

        private static void TexasRaiseTo(TexasTable t, TexasSeat raiser, long raise)
        {
            t.CurrentBet = raiser.TurnBet;
            t.MinRaise = raise;
            foreach (TexasSeat o in t.Seats.Where(o => o != null && o != raiser)) o.Acted = false;
        }

        // After a bet: the next turn, or the street's end (the next street or the showdown), or the hand's end when
        // one player is left.
        private void TexasAdvance(TexasTable t, List<(Connection, JsonObject)> pushes)
        {
            List<TexasSeat> inHand = t.Seats.Where(s => s != null && s.In).ToList();
            if (inHand.Count == 1)
            {
                TexasEnd(t, inHand[0], false, pushes);
                return;
            }
            int next = TexasNextChair(t, t.Cur, s => s.In && s.Jetton > 0 && (!s.Acted || s.TurnBet < t.CurrentBet));
            if (next >= 0)
            {
                TexasTurn(t, next);
                TexasPushAll(t, pushes);
                return;
            }
            // the street is over: its bets go to the pot
            foreach (TexasSeat s in t.Seats.Where(s => s != null && s.Playing))
            {
                t.Pot += s.TurnBet;
                s.TurnBet = 0;
                s.Acted = false;
                if (s.Bet != TexasFold) s.Bet = s.Jetton == 0 ? TexasAllIn : 0;
            }
            t.CurrentBet = 0;
            t.MinRaise = TexasBigBlindOf(t.Room);
            bool canBet = inHand.Count(s => s.Jetton > 0) >= 2;
            do
            {
                t.Street++;
                if (t.Street > 3)
                {
                    TexasEnd(t, null, true, pushes);
                    return;
                }
                t.Board = t.Drawn.Take(t.Street == 1 ? 3 : t.Street + 2).ToList();
            }
            while (!canBet);
            TexasTurn(t, TexasNextChair(t, t.Button, s => s.In && s.Jetton > 0));
            TexasPushAll(t, pushes);
        }

        // The hand's end: the pot to the one left, or at the showdown to a player still in by the draw.
        private void TexasEnd(TexasTable t, TexasSeat winner, bool showdown, List<(Connection, JsonObject)> pushes)
        {
            List<TexasSeat> inHand = t.Seats.Where(s => s != null && s.In).ToList();
            if (showdown)
            {
                t.Board = t.Drawn.ToList();
                int? chosen = TexasNextWinner;
                TexasNextWinner = null;
                winner = chosen != null && chosen >= 0 && chosen < t.Seats.Length && t.Seats[chosen.Value] != null && t.Seats[chosen.Value].In
                    ? t.Seats[chosen.Value] : inHand[texasRandom.Next(inHand.Count)];
            }
            foreach (TexasSeat s in t.Seats.Where(s => s != null && s.Playing)) { t.Pot += s.TurnBet; s.TurnBet = 0; }
            // the part of the biggest bet that no one matched goes back to its player
            List<TexasSeat> bets = t.Seats.Where(s => s != null && s.Playing).OrderByDescending(s => s.HandBet).ToList();
            long uncalled = bets[0].HandBet - bets[1].HandBet;
            bets[0].Jetton += uncalled; bets[0].HandBet -= uncalled; t.Pot -= uncalled;
            long pot = t.Pot;
            winner.Jetton += pot;
            TexasJackpots[t.Room.Id] += pot / 1000;
            JsonArray cmp = new JsonArray();
            int[] keyCards = null;
            int winType = 0;
            foreach (TexasSeat s in new[] { winner }.Concat(showdown ? inHand.Where(s => s != winner) : new TexasSeat[0]))
            {
                // without a showdown no hole card is shown: the hand is named from the board alone
                (int type, int[] key) = TexasKind((showdown ? s.Hole : new int[0]).Concat(t.Board).ToArray());
                if (s == winner) { keyCards = key; winType = type; }
                cmp.Add(new JsonObject
                {
                    ["chairId"] = Array.IndexOf(t.Seats, s), ["cardType"] = type, ["cardList"] = TexasCards(key),
                    ["holeCards"] = TexasCards(showdown ? s.Hole : new int[0]), ["winJetton"] = s == winner ? pot : 0,
                });
            }
            TexasHand hand = new TexasHand { Id = t.HandId, Button = t.Button, Showdown = showdown, Board = t.Board.ToArray(), Time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
            for (int i = 0; i < t.Seats.Length; i++)
            {
                TexasSeat s = t.Seats[i];
                if (s != null) hand.Seats.Add((i, s.Id, s.Name, s.Icon, s.Hole, s == winner ? pot - s.HandBet : -s.HandBet, s.Bet, s.Playing));
            }
            if (!texasHistory.TryGetValue(t.Room.Id, out List<TexasHand> list)) texasHistory[t.Room.Id] = list = new List<TexasHand>();
            list.Add(hand);
            JsonObject result = new JsonObject
            {
                ["potRes"] = new JsonObject
                {
                    ["CmpPlayerList"] = cmp, ["ShowKeyCard"] = TexasCards(keyCards), ["winNoticeType"] = winType,
                },
                ["winName"] = winner.Name, ["members"] = TexasMembers(t), ["publicCards"] = TexasCards(t.Board.ToArray()),
            };
            t.State = 0;
            t.Pot = 0;
            TexasTurn(t, -1);
            foreach (TexasSeat s in t.Seats.Where(s => s != null)) { s.Playing = false; s.Bet = 0; s.HandBet = 0; s.Acted = false; }
            for (int i = 0; i < t.Seats.Length; i++)
                if (t.Seats[i] != null && t.Seats[i].Robot && t.Seats[i].Jetton < TexasBigBlindOf(t.Room)) t.Seats[i].Jetton = 100 * TexasBigBlindOf(t.Room);
            t.Ended = DateTime.UtcNow;
            t.Seq++;
            foreach (Connection w in t.Watchers) pushes.Add((w, GameMessage(TexasId, 4, result.DeepClone().AsObject())));
        }

        // The kind of the best hand in the cards (1 high card, 2 pair, 3 two pair, 4 three of a kind, 5 straight,
        // 6 flush, 7 full house, 8 four of a kind, 9 straight flush, 10 royal flush; 0 no cards) and the cards that
        // make it.
        private static (int type, int[] key) TexasKind(int[] cards)
        {
            if (cards.Length == 0) return (0, new int[0]);
            int Rank(int c) => c % 16 == 1 ? 14 : c % 16;
            int[] Straight(IEnumerable<int> cs)
            {
                List<int> list = cs.ToList();
                for (int top = 14; top >= 5; top--)
                {
                    int[] run = Enumerable.Range(0, 5).Select(k => top - k == 1 ? 14 : top - k).Select(r => list.FirstOrDefault(c => Rank(c) == r)).ToArray();
                    if (run.All(c => c != 0)) return run;
                }
                return null;
            }
            IGrouping<int, int> flushSuit = cards.GroupBy(c => c / 16).FirstOrDefault(g => g.Count() >= 5);
            if (flushSuit != null)
            {
                int[] sf = Straight(flushSuit);
                if (sf != null) return (Rank(sf[0]) == 14 ? 10 : 9, sf);
            }
            var groups = cards.GroupBy(Rank).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).ToList();
            if (groups[0].Count() == 4) return (8, groups[0].ToArray());
            if (groups[0].Count() == 3 && groups.Count > 1 && groups[1].Count() >= 2) return (7, groups[0].Concat(groups[1].Take(2)).ToArray());
            if (flushSuit != null) return (6, flushSuit.OrderByDescending(Rank).Take(5).ToArray());
            int[] straight = Straight(cards);
            if (straight != null) return (5, straight);
            if (groups[0].Count() == 3) return (4, groups[0].ToArray());
            if (groups[0].Count() == 2 && groups.Count > 1 && groups[1].Count() == 2) return (3, groups[0].Concat(groups[1]).ToArray());
            if (groups[0].Count() == 2) return (2, groups[0].ToArray());
            return (1, new[] { cards.OrderByDescending(Rank).First() });
        }

        private static JsonArray TexasCards(IEnumerable<int> cards) => new JsonArray((cards ?? new int[0]).Select(x => (JsonNode)x).ToArray());

        // Leaving the table: the chips go back to the wallet (a player in a hand folds first).
        private JsonObject TexasLeave(TexasTable t, Connection c, int chair, List<(Connection, JsonObject)> pushes)
        {
            Account a = c.Account;
            t.Watchers.Remove(c);
            if (chair >= 0)
            {
                TexasSeat s = t.Seats[chair];
                if (t.State == 1 && s.In)
                {
                    s.Bet = TexasFold;
                    if (t.Cur == chair) TexasAdvance(t, pushes);
                    else if (t.Seats.Count(x => x != null && x.In) == 1) TexasEnd(t, t.Seats.First(x => x != null && x.In), false, pushes);
                }
                lock (a) a.Coin += s.Jetton;
                t.Seats[chair] = null;
                if (t.Seats.All(x => x == null || x.Robot))
                {
                    // no player left: the table starts afresh (the server's players go, the button with them)
                    t.Seats = new TexasSeat[t.Seats.Length];
                    t.Button = -1;
                    t.State = 0;
                    t.Ended = null;
                    TexasTurn(t, -1);
                    t.NextHand = DateTime.MaxValue;
                }
                TexasPushAll(t, pushes);
            }
            lock (a) { if (a.InGameId == TexasId) { a.InGameId = ""; a.InRoomId = ""; } }
            return new JsonObject { ["result"] = true, ["reason"] = "", ["coin"] = a.Coin };
        }

        private void TexasMove(List<(Connection, JsonObject)> pushes)
        {
            lock (texasGate)
            {
                foreach (TexasTable t in texasTables.Values)
                {
                    foreach (Connection gone in t.Watchers.Where(w => w.Loop != null && w.Loop.IsCompleted).ToList())
                        TexasLeave(t, gone, Array.FindIndex(t.Seats, s => s != null && s.Connection == gone), pushes);
                    if (t.State == 0 && (DateTime.UtcNow >= t.NextHand || (t.Ended != null && DateTime.UtcNow >= t.Ended.Value.AddSeconds(TexasResultSeconds))))
                    {
                        t.NextHand = DateTime.MaxValue;
                        t.Ended = null;
                        if (t.Seats.Count(s => s != null && s.Jetton >= TexasBigBlindOf(t.Room)) >= 2)
                        {
                            TexasStart(t);
                            TexasPushAll(t, pushes);
                        }
                    }
                    else if (t.State == 1 && t.Cur >= 0 && DateTime.UtcNow >= t.Deadline)
                    {
                        // the server's player calls or checks; a player out of time checks or folds
                        TexasSeat s = t.Seats[t.Cur];
                        bool owes = t.CurrentBet > s.TurnBet;
                        TexasAct(t, t.Cur, owes ? (s.Robot ? TexasCall : TexasFold) : TexasCheck, 0, pushes);
                    }
                }
            }
        }

        private JsonArray TexasMembers(TexasTable t)
        {
            JsonArray members = new JsonArray();
            for (int i = 0; i < t.Seats.Length; i++)
            {
                TexasSeat s = t.Seats[i];
                if (s == null) continue;
                members.Add(new JsonObject
                {
                    ["chair"] = i, ["id"] = s.Id, ["name"] = s.Name, ["icon"] = s.Icon, ["jetton"] = s.Jetton, ["betState"] = s.Bet,
                    ["turnBet"] = s.TurnBet, ["isPlaying"] = s.Playing,
                });
            }
            return members;
        }

        private JsonObject TexasStatus(TexasTable t, Connection c)
        {
            int mine = Array.FindIndex(t.Seats, s => s != null && s.Connection == c);
            TexasSeat me = mine >= 0 ? t.Seats[mine] : null;
            int remain = t.Cur < 0 ? 0 : (int)Math.Ceiling(Math.Max(0, (t.Deadline - DateTime.UtcNow).TotalSeconds));
            return new JsonObject
            {
                ["state"] = t.State, ["handId"] = t.HandId, ["maxPlayer"] = t.Seats.Length, ["members"] = TexasMembers(t),
                ["button"] = t.Button, ["curChair"] = t.Cur, ["turnSeconds"] = (int)Math.Ceiling(TexasTurnSeconds), ["turnRemain"] = remain,
                ["pot"] = t.Pot + t.Seats.Where(s => s != null).Sum(s => s.TurnBet), ["publicCards"] = TexasCards(t.Board),
                ["myChair"] = mine, ["myCards"] = TexasCards(me != null && me.Playing ? me.Hole : new int[0]),
                ["toCall"] = me == null ? 0 : Math.Min(me.Jetton, Math.Max(0, t.CurrentBet - me.TurnBet)), ["minRaise"] = t.MinRaise,
                ["seq"] = t.Seq, ["JackPot"] = TexasJackpots[t.Room.Id],
            };
        }

        // The table's state after a change, to each connection at the table, each with its own cards.
        private void TexasPushAll(TexasTable t, List<(Connection, JsonObject)> pushes)
        {
            t.Seq++;
            foreach (Connection w in t.Watchers) pushes.Add((w, GameMessage(TexasId, 1, TexasStatus(t, w))));
        }

        // The hands the player sat in at the room the player is in, as the player saw them (oldest first, the last 20):
        // the player's own cards, and the others' shown at a showdown.
        private JsonArray TexasHistory(Connection c)
        {
            Account a = c.Account;
            JsonArray hands = new JsonArray();
            if (a == null || a.InGameId != TexasId || !texasHistory.TryGetValue(a.InRoomId, out List<TexasHand> list)) return hands;
            GameRoom room = GameRooms.First(r => r.GameId == TexasId && r.Id == a.InRoomId);
            List<TexasHand> mine = list.Where(h => h.Seats.Any(s => s.id == a.Id)).ToList();
            foreach (TexasHand h in mine.Skip(Math.Max(0, mine.Count - 20)))
            {
                int self = h.Seats.First(s => s.id == a.Id).chair;
                JsonArray mem = new JsonArray();
                foreach (var s in h.Seats)
                {
                    mem.Add(new JsonObject
                    {
                        ["iChairId"] = s.chair, ["name"] = s.name, ["icon"] = s.icon, ["handCards"] = TexasCards(s.id == a.Id || (h.Showdown && s.bet != TexasFold) ? s.hole : new int[0]),
                        ["winJetton"] = s.win, ["feeJetton"] = 0, ["betState"] = s.bet == TexasFold ? 1 : 0, ["bIsSet"] = true, ["bIsPlay"] = s.played,
                    });
                }
                // the free chairs, for the page to show them empty
                foreach (int free in Enumerable.Range(0, TexasMax(room)).Where(i => h.Seats.All(s => s.chair != i)))
                    mem.Add(new JsonObject { ["iChairId"] = free, ["bIsSet"] = false, ["handCards"] = TexasCards(null) });
                JsonObject hand = new JsonObject
                {
                    ["uniqueId"] = room.Id + "-" + h.Id, ["roomId"] = int.Parse(room.Id), ["roomType"] = room.Type, ["mxPlayer"] = TexasMax(room),
                    ["smallBlindCount"] = room.BlindMin, ["bigBlindCount"] = TexasBigBlindOf(room), ["JackPot"] = 0,
                    ["publicCardList"] = TexasCards(h.Board), ["selfChair"] = self, ["memList"] = mem,
                    ["Button"] = h.Button, ["time"] = h.Time,
                };
                hands.Add(hand.ToJsonString());
            }
            return hands;
        }
    }
}
