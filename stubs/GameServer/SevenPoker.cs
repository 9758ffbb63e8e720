// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// Seven poker (game 6): one-seat video-poker machines with a paytable; the first to enter a free machine plays it,
// others watch. The room list (cmd 40, gameid "6": the machines of a type, or of all types, with their player, the
// jackpots of the big hands at four bets and the big hands of today), entering (cmd 41; the player of the machine
// entering again resumes it) and leaving (cmd 32: refused while a round is on or credits are left), and the game
// messages (cmd 9, gameid "6"): 1 call in (cash to credits: callCoinCount steps of callInCoin credits, each credit
// coinToCash cash), 2 call out (credits back to cash, at most all of them), 3 set FUL (the rank whose full house
// pays the FUL bonus), 4 a bet (betType 5: one blind; the first bet deals four cards, each next bet one more) or
// hold (betType 1: no more bets, the rest of the seven cards are dealt), 6 the cards so far, 7 the hand compared
// with the paytable (best five of seven, the jokers wild), 8 save the win (the win shown to take), 14 take the win
// into the credits, then 10 the round's end and 9 the next round; 15 the cash as the account has it; 16 a room's
// last hands. The player's and the watchers' tables get each change, numbered in the machine's sequence (logicSeq).
// Subscribing to the seven-poker lobby (cmd 47) brings the room list again (of the type last asked for) each time a
// machine's player changes.
// Cards: 1-13 diamonds, 17-29 hearts, 33-45 clubs, 49-61 spades (1 the ace ... 13 the king); 65 and 66 the jokers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class StandInServer
    {
        private const string SevenPokerId = "6";
        private const int SevenCoinToCash = 10;
        private const int SevenMaxBets = 4;
        private const int SevenFulBonus = 20;
        // The paytable by card type: 0 nothing, 1 a pair of aces, 2 two pairs, 3 three of a kind, 4 straight, 5 flush,
        // 6 full house, 7 four of a kind, 8 straight flush, 9 five of a kind, 10 royal flush; times the bets.
        private static readonly int[] SevenPaytable = { 0, 1, 2, 3, 5, 7, 10, 40, 100, 200, 500 };
        private static readonly string[] SevenHandNames = { "-", "AP", "2P", "3K", "STRAIGHT", "FLUSH", "FUL", "4K", "STR", "5K", "ROYAL" };
        // The machines: id, type (the room list's tabs 2, 3, 4) and blind (credits a bet; a call-in step is one blind).
        private static readonly (string Id, int Type, int Blind)[] SevenMachines =
        {
            ("601", 2, 10), ("602", 2, 10), ("603", 2, 10), ("604", 2, 10), ("605", 2, 10),
            ("611", 3, 50), ("612", 3, 50), ("613", 3, 50), ("621", 4, 100),
        };

        // Seconds a round's result stays before the next round when there is no win to take.
        public double SevenPokerResultSeconds { get; set; } = 3;
        // The next deal's seven cards (in the order dealt), used once.
        public int[] SevenPokerNextCards { get; set; }

        private readonly object sevenGate = new object();
        private readonly Random sevenRandom = new Random();
        private readonly Dictionary<string, SevenMachine> sevenMachines = new Dictionary<string, SevenMachine>();
        // The lobby's subscribers, with the room type each asked for last.
        private readonly Dictionary<Connection, int> sevenSubscribers = new Dictionary<Connection, int>();
        private GameClock sevenClock;

        private class SevenMachine
        {
            public string Id;
            public int Type, Blind;
            public Connection Player;
            public Account Account;
            public List<Connection> Watchers = new List<Connection>();
            public int State = 1; // the client's enGameState: 1 waiting for credits, 3 waiting for the first bet, ...
            public int Seq, UniqueId;
            public long Credits;
            public int Ful = 1;
            public List<int> Bets = new List<int>();
            public List<int> Cards = new List<int>();
            public List<int> Deck = new List<int>();
            public JsonObject Result; // the last compare, while its win is not taken
            public long Win;
            public DateTime NextRound = DateTime.MaxValue;
            public List<JsonObject> History = new List<JsonObject>();
            public int[] Today = new int[11];
        }

        // Game 6 requests: the room list is answered by HandleSevenPokerRooms; here entering, leaving and the game
        // messages; false for any other.
        private bool HandleSevenPoker(Connection c, int cmd, JsonObject msg, List<JsonObject> replies)
        {
            JsonObject body = msg["body"] as JsonObject ?? new JsonObject();
            List<(Connection, JsonObject)> pushes = new List<(Connection, JsonObject)>();
            lock (sevenGate)
            {
                SevenMachine m = sevenMachines.Values.FirstOrDefault(x => x.Player == c || x.Watchers.Contains(c));
                if (cmd == 47)
                    sevenSubscribers[c] = sevenSubscribers.TryGetValue(c, out int type) ? type : -10;
                else if (cmd == 41 && Str(body, "gameid") == SevenPokerId)
                    SevenEnter(c, Str(body, "roomid"), replies, pushes);
                else if (cmd == 32 && m != null)
                    replies.Add(GameMessage(SevenPokerId, 13, SevenLeave(m, c, pushes)));
                else if (cmd == 9 && Str(msg, "gameid") == SevenPokerId)
                {
                    JsonObject data = GameData(msg);
                    int sub = Int(msg, "subcmd");
                    if (sub == 16)
                        replies.Add(GameMessage(SevenPokerId, 16, SevenHistory(Int(data, "roomid").ToString())));
                    else if (m != null && m.Player == c)
                        SevenMessage(m, sub, data, replies, pushes);
                }
                else
                    return false;
            }
            Send(pushes);
            return true;
        }

        // The room list (cmd 40 with gameid "6"); false for any other request.
        private bool HandleSevenPokerRooms(Connection c, int cmd, JsonObject body, List<JsonObject> replies)
        {
            if (cmd != 40 || Str(body, "gameid") != SevenPokerId) return false;
            lock (sevenGate)
            {
                if (sevenSubscribers.ContainsKey(c)) sevenSubscribers[c] = Int(body, "roomType");
                replies.Add(SevenRoomList(Int(body, "roomType")));
            }
            return true;
        }

        // The room list of a type (below 2: all the machines, as type 2).
        private JsonObject SevenRoomList(int type)
        {
            JsonArray rooms = new JsonArray();
            foreach (var r in SevenMachines.Where(r => type < 2 || r.Type == type))
            {
                SevenMachine m = SevenGet(r.Id);
                long top = (long)r.Blind * SevenMaxBets;
                rooms.Add(new JsonObject
                {
                    ["roomId"] = int.Parse(r.Id), ["nowName"] = m.Account == null ? "" : Display(m.Account),
                    ["royal"] = top * SevenPaytable[10], ["k5"] = top * SevenPaytable[9], ["str"] = top * SevenPaytable[8], ["k4"] = top * SevenPaytable[7],
                    ["hisToday"] = new JsonArray(m.Today.Skip(7).Reverse().Select(n => (JsonNode)n).ToArray()),
                    ["hisYesterday"] = new JsonArray(0, 0, 0, 0),
                });
            }
            return new JsonObject
            {
                ["cmd"] = 40, ["gameid"] = SevenPokerId, ["willShowMessage"] = "", ["roomType"] = type < 2 ? 2 : type,
                ["roomTypeList"] = new JsonArray(2, 3, 4), ["roomList"] = rooms,
            };
        }

        // A machine's player changed: the lobby's subscribers get the room list again.
        private void SevenPushRoomList(List<(Connection, JsonObject)> pushes)
        {
            foreach (Connection gone in sevenSubscribers.Keys.Where(s => s.Loop != null && s.Loop.IsCompleted).ToList())
                sevenSubscribers.Remove(gone);
            foreach (KeyValuePair<Connection, int> s in sevenSubscribers)
                pushes.Add((s.Key, SevenRoomList(s.Value)));
        }

        private SevenMachine SevenGet(string id)
        {
            if (!sevenMachines.TryGetValue(id, out SevenMachine m))
            {
                var r = SevenMachines.First(x => x.Id == id);
                sevenMachines[id] = m = new SevenMachine { Id = id, Type = r.Type, Blind = r.Blind };
            }
            return m;
        }

        // Entering a machine: a free one is played by the one entering, its player resumes it, others watch.
        private void SevenEnter(Connection c, string roomId, List<JsonObject> replies, List<(Connection, JsonObject)> pushes)
        {
            Account a = c.Account;
            bool known = SevenMachines.Any(r => r.Id == roomId);
            string err = a == null ? "not logged in" : !known ? "no such room" : "";
            JsonObject reply = new JsonObject { ["result"] = err.Length == 0, ["errmsg"] = err, ["gameid"] = SevenPokerId, ["roomid"] = roomId, ["isReconnect"] = false };
            if (err.Length == 0)
            {
                (sevenClock ??= new GameClock(this, "seven poker", SevenMove)).Start();
                foreach (SevenMachine other in sevenMachines.Values.Where(x => x.Id != roomId && x.Watchers.Contains(c)).ToList())
                    other.Watchers.Remove(c);
                SevenMachine m = SevenGet(roomId);
                bool resumed = m.Account == a;
                if (m.Account == null)
                {
                    m.Account = a;
                    m.State = m.Credits >= m.Blind ? 3 : 1;
                    SevenPushRoomList(pushes);
                }
                bool player = m.Account == a;
                reply["isReconnect"] = player ? resumed : m.Watchers.Contains(c);
                if (player) m.Player = c;
                else if (!m.Watchers.Contains(c)) m.Watchers.Add(c);
                lock (a) { a.InGameId = SevenPokerId; a.InRoomId = roomId; }
                JsonObject info = new JsonObject
                {
                    ["blind"] = m.Blind, ["coinToCash"] = SevenCoinToCash, ["callInCoin"] = m.Blind, ["gameStatus"] = SevenStatus(m),
                };
                reply["roomInfo"] = new JsonObject { ["roomid"] = roomId, ["roomtype"] = m.Type, ["fixRoomPrivate"] = info.ToJsonString() };
            }
            replies.Add(Message(41, reply));
        }

        private JsonObject SevenStatus(SevenMachine m) => new JsonObject
        {
            ["logicSeq"] = m.Seq, ["gameStatus"] = m.State, ["gameUniqueId"] = m.UniqueId, ["fullSet"] = m.Ful,
            ["mWinGet"] = new JsonArray(SevenPaytable.Select(n => (JsonNode)n).ToArray()),
            ["bBet"] = new JsonArray(m.Bets.Select(n => (JsonNode)n).ToArray()),
            ["nowPlayer"] = SevenPlayer(m),
            ["gameResult"] = m.Result?.DeepClone(),
        };

        private JsonObject SevenPlayer(SevenMachine m)
        {
            JsonObject p = new JsonObject
            {
                ["holeCards"] = new JsonArray(m.Cards.Select(n => (JsonNode)n).ToArray()),
                ["betLists"] = new JsonArray(m.Bets.Select(n => (JsonNode)n).ToArray()),
                ["totalJetton"] = m.Credits, ["fullSet"] = m.Ful,
            };
            if (m.Account != null)
            {
                p["playerid"] = m.Account.Id;
                p["playerNickName"] = Display(m.Account);
                lock (m.Account) p["allPacketJetton"] = m.Account.Coin;
            }
            return p;
        }

        // Leaving: the player only between rounds and with no credits left; the machine is then free.
        private JsonObject SevenLeave(SevenMachine m, Connection c, List<(Connection, JsonObject)> pushes)
        {
            Account a = c.Account;
            if (m.Player == c)
            {
                if (m.Credits > 0 || (m.State != 1 && m.State != 3))
                    return new JsonObject { ["result"] = false, ["reason"] = "The game is not over yet or There are still chips not taken out", ["levelPlayerId"] = a.Id, ["jetton"] = a.Coin };
                m.Player = null;
                m.Account = null;
                m.Cards.Clear();
                m.Bets.Clear();
                m.State = 1;
                SevenPushRoomList(pushes);
            }
            m.Watchers.Remove(c);
            lock (a)
            {
                if (a.InGameId == SevenPokerId) { a.InGameId = ""; a.InRoomId = ""; }
                return new JsonObject { ["result"] = true, ["reason"] = "", ["levelPlayerId"] = a.Id, ["jetton"] = a.Coin };
            }
        }

        private void SevenMessage(SevenMachine m, int sub, JsonObject data, List<JsonObject> replies, List<(Connection, JsonObject)> pushes)
        {
            Account a = m.Account;
            bool between = m.State == 1 || m.State == 3;
            switch (sub)
            {
                case 1:
                case 2:
                    long credits = (long)Math.Max(0, Int(data, "callCoinCount")) * m.Blind;
                    lock (a)
                    {
                        if (between && sub == 1 && credits * SevenCoinToCash <= a.Coin) { a.Coin -= credits * SevenCoinToCash; m.Credits += credits; }
                        if (between && sub == 2) { credits = Math.Min(credits, m.Credits); a.Coin += credits * SevenCoinToCash; m.Credits -= credits; }
                    }
                    // a call-out is not numbered (the table does not check it)
                    SevenPushAll(m, sub, new JsonObject { ["logicSeq"] = sub == 1 ? ++m.Seq : m.Seq, ["nowCoin"] = m.Credits, ["allPacketJetton"] = a.Coin }, pushes);
                    if (between && (m.State == 1) != (m.Credits < m.Blind)) SevenNewRound(m, pushes);
                    break;
                case 3:
                    int rank = Int(data, "card");
                    if (between && rank >= 1 && rank <= 13) m.Ful = rank;
                    SevenPushAll(m, 3, new JsonObject { ["logicSeq"] = ++m.Seq, ["card"] = m.Ful }, pushes);
                    break;
                case 4:
                    int betType = Int(data, "betType");
                    bool canBet = (m.State == 3 || m.State == 5 || m.State == 7 || m.State == 9) && m.Bets.Count < SevenMaxBets && m.Credits >= m.Blind;
                    if (betType == 5 && canBet) SevenBet(m, pushes);
                    else if (betType == 1 && m.Cards.Count > 0 && m.State != 12 && m.State != 13) SevenDealTo(m, 7, pushes);
                    break;
                case 8:
                    if (m.State == 12 && m.Win > 0)
                    {
                        m.State = 13;
                        JsonObject res = (JsonObject)m.Result.DeepClone();
                        res["logicSeq"] = ++m.Seq;
                        SevenPushAll(m, 8, res, pushes);
                    }
                    break;
                case 14:
                    if (m.State == 13)
                    {
                        m.Credits += m.Win;
                        SevenNewRound(m, pushes);
                    }
                    break;
                case 15:
                    lock (a) replies.Add(GameMessage(SevenPokerId, 15, new JsonObject { ["logicSeq"] = ++m.Seq, ["allPacketJetton"] = a.Coin }));
                    break;
            }
        }

        // A bet of one blind: the first deals four cards, each next one card more (the seventh ends the hand).
        private void SevenBet(SevenMachine m, List<(Connection, JsonObject)> pushes)
        {
            if (m.Bets.Count == 0)
            {
                m.Deck = Enumerable.Range(0, 4).SelectMany(s => Enumerable.Range(1, 13).Select(r => s * 16 + r)).Concat(new[] { 65, 66 })
                    .OrderBy(_ => sevenRandom.Next()).ToList();
                int[] set = SevenPokerNextCards;
                SevenPokerNextCards = null;
                if (set != null)
                {
                    m.Deck.RemoveAll(set.Contains);
                    m.Deck.InsertRange(0, set);
                }
                m.Cards.Clear();
                m.UniqueId++;
            }
            m.Credits -= m.Blind;
            m.Bets.Add(m.Blind);
            int cards = m.Bets.Count == 1 ? 4 : m.Cards.Count + 1;
            m.State = 2 + 2 * m.Bets.Count;
            lock (m.Account)
                SevenPushAll(m, 4, new JsonObject
                {
                    ["logicSeq"] = ++m.Seq, ["betType"] = 5, ["betLists"] = new JsonArray(m.Bets.Select(n => (JsonNode)n).ToArray()),
                    ["totalJetton"] = m.Credits, ["allPacketJetton"] = m.Account.Coin, ["mGameState"] = m.State,
                    ["murniWinGet"] = new JsonArray(SevenPaytable.Select(n => (JsonNode)n).ToArray()),
                }, pushes);
            SevenDealTo(m, cards, pushes);
        }

        // Deals up to that many cards; with seven the hand is compared with the paytable.
        private void SevenDealTo(SevenMachine m, int count, List<(Connection, JsonObject)> pushes)
        {
            while (m.Cards.Count < count)
            {
                m.Cards.Add(m.Deck[0]);
                m.Deck.RemoveAt(0);
            }
            if (m.Cards.Count < 7) m.State = 1 + 2 * (m.Bets.Count + 1);
            SevenPushAll(m, 6, new JsonObject { ["logicSeq"] = ++m.Seq, ["cardList"] = new JsonArray(m.Cards.Select(n => (JsonNode)n).ToArray()) }, pushes);
            if (m.Cards.Count == 7) SevenCompare(m, pushes);
        }

        private void SevenCompare(SevenMachine m, List<(Connection, JsonObject)> pushes)
        {
            (int type, int[] key, int triple) = SevenBest(m.Cards);
            long bet = m.Bets.Sum();
            long win = bet * SevenPaytable[type];
            long ful = type == 6 && triple == m.Ful ? bet * SevenFulBonus : 0;
            m.Win = win + ful;
            m.State = 12;
            if (type >= 6) m.Today[type]++;
            JsonObject player = SevenPlayer(m);
            player["winJetton"] = win;
            player["fullWin"] = ful;
            m.Result = new JsonObject
            {
                ["cardList"] = new JsonArray(m.Cards.Select(n => (JsonNode)n).ToArray()),
                ["ShowKeyCard"] = new JsonArray(key.Select(n => (JsonNode)n).ToArray()),
                ["cardType"] = type, ["jPCardType"] = type, ["nowPlayer"] = player,
            };
            JsonObject res = (JsonObject)m.Result.DeepClone();
            res["logicSeq"] = ++m.Seq;
            SevenPushAll(m, 7, res, pushes);
            m.History.Add(new JsonObject
            {
                ["roomId"] = int.Parse(m.Id), ["uniqueId"] = m.UniqueId, ["tipe"] = SevenHandNames[type], ["name"] = Display(m.Account),
                ["bet"] = bet, ["score"] = m.Win, ["cardList"] = new JsonArray(m.Cards.Select(n => (JsonNode)n).ToArray()),
                ["ShowKeyCard"] = new JsonArray(key.Select(n => (JsonNode)n).ToArray()), ["time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
            });
            if (m.History.Count > 20) m.History.RemoveAt(0);
            if (m.Win == 0) m.NextRound = DateTime.UtcNow.AddSeconds(SevenPokerResultSeconds);
        }

        // The round is over: the next one waits for a bet, or for credits when they are less than a blind.
        private void SevenNewRound(SevenMachine m, List<(Connection, JsonObject)> pushes)
        {
            bool wasRound = m.State != 1 && m.State != 3;
            m.NextRound = DateTime.MaxValue;
            m.Result = null;
            m.Win = 0;
            m.Bets.Clear();
            m.Cards.Clear();
            m.State = m.Credits >= m.Blind ? 3 : 1;
            if (wasRound) SevenPushAll(m, 10, new JsonObject { ["logicSeq"] = ++m.Seq }, pushes);
            SevenPushAll(m, 9, new JsonObject
            {
                ["logicSeq"] = ++m.Seq, ["gameStatus"] = m.State, ["gameUniqueId"] = m.UniqueId, ["nowPlayer"] = SevenPlayer(m),
                ["murniWinGet"] = new JsonArray(SevenPaytable.Select(n => (JsonNode)n).ToArray()),
            }, pushes);
        }

        private void SevenPushAll(SevenMachine m, int sub, JsonObject data, List<(Connection, JsonObject)> pushes)
        {
            foreach (Connection w in (m.Player == null ? new Connection[0] : new[] { m.Player }).Concat(m.Watchers))
                pushes.Add((w, GameMessage(SevenPokerId, sub, (JsonObject)data.DeepClone())));
        }

        private JsonObject SevenHistory(string roomId)
        {
            JsonArray list = new JsonArray();
            lock (sevenGate)
                if (sevenMachines.TryGetValue(roomId, out SevenMachine m))
                    foreach (JsonObject h in m.History) list.Add(h.ToJsonString());
            return new JsonObject { ["msg"] = list };
        }

        // Rounds with no win to take go on to the next after their pause; players whose connection is gone leave
        // the watchers; the player keeps the machine to resume it, unless it has no credits and no round.
        private void SevenMove(List<(Connection, JsonObject)> pushes)
        {
            lock (sevenGate)
                foreach (SevenMachine m in sevenMachines.Values)
                {
                    m.Watchers.RemoveAll(w => w.Loop != null && w.Loop.IsCompleted);
                    if (m.Player != null && m.Player.Loop != null && m.Player.Loop.IsCompleted)
                    {
                        // nothing to resume (no credits, no round): the machine is free again
                        if (m.Credits == 0 && (m.State == 1 || m.State == 3)) SevenLeave(m, m.Player, pushes);
                        m.Player = null;
                    }
                    if (DateTime.UtcNow >= m.NextRound) SevenNewRound(m, pushes);
                }
        }

        // The best five of the seven cards (the jokers 65 and 66 stand for any card): the card type, the cards that
        // make it, and for a full house the rank of its three.
        private static (int type, int[] key, int triple) SevenBest(List<int> cards)
        {
            (int type, int[] key, int triple) best = (0, new int[0], 0);
            int[] all = cards.ToArray();
            int n = all.Length;
            for (int mask = 0; mask < 1 << n; mask++)
            {
                if (System.Numerics.BitOperations.PopCount((uint)mask) != 5) continue;
                int[] five = Enumerable.Range(0, n).Where(i => (mask & (1 << i)) != 0).Select(i => all[i]).ToArray();
                var r = SevenWithJokers(five);
                if (r.type > best.type) best = r;
            }
            return best;
        }

        private static (int type, int[] key, int triple) SevenWithJokers(int[] five)
        {
            int[] real = five.Where(c => c < 64).ToArray();
            int jokers = five.Length - real.Length;
            int[] deck = Enumerable.Range(0, 4).SelectMany(s => Enumerable.Range(1, 13).Select(r => s * 16 + r)).ToArray();
            (int type, int[] key, int triple) best = (-1, null, 0);
            IEnumerable<int[]> fills = jokers == 0 ? new[] { new int[0] }
                : jokers == 1 ? deck.Select(x => new[] { x })
                : deck.SelectMany(x => deck.Select(y => new[] { x, y }));
            foreach (int[] fill in fills)
            {
                int[] hand = real.Concat(fill).ToArray();
                (int type, int[] idx, int triple) = SevenKind(hand);
                if (type > best.type)
                {
                    // the cards that make it, the jokers standing in for the filled ones
                    int[] key = idx.Select(i => i < real.Length ? real[i] : five.Where(c => c >= 64).ElementAt(i - real.Length)).ToArray();
                    best = (type, key, triple);
                }
            }
            return best;
        }

        // The kind of five cards: its type, the indices of the cards that make it, and a full house's three rank.
        private static (int type, int[] idx, int triple) SevenKind(int[] hand)
        {
            int[] rank = hand.Select(c => (c - 1) % 16 + 1).ToArray();
            bool flush = hand.Select(c => (c - 1) / 16).Distinct().Count() == 1;
            int[] sorted = rank.OrderBy(r => r).ToArray();
            bool distinct = sorted.Distinct().Count() == 5;
            bool royal = distinct && sorted.SequenceEqual(new[] { 1, 10, 11, 12, 13 });
            bool straight = distinct && (sorted[4] - sorted[0] == 4 || royal);
            int[] all = Enumerable.Range(0, 5).ToArray();
            var groups = Enumerable.Range(0, 5).GroupBy(i => rank[i]).OrderByDescending(g => g.Count()).ToList();
            if (flush && royal) return (10, all, 0);
            if (groups[0].Count() == 5) return (9, all, 0);
            if (flush && straight) return (8, all, 0);
            if (groups[0].Count() == 4) return (7, groups[0].ToArray(), 0);
            if (groups[0].Count() == 3 && groups[1].Count() == 2) return (6, all, groups[0].Key);
            if (flush) return (5, all, 0);
            if (straight) return (4, all, 0);
            if (groups[0].Count() == 3) return (3, groups[0].ToArray(), 0);
            if (groups[0].Count() == 2 && groups[1].Count() == 2) return (2, groups[0].Concat(groups[1]).ToArray(), 0);
            var aces = groups.FirstOrDefault(g => g.Key == 1 && g.Count() == 2);
            if (aces != null) return (1, aces.ToArray(), 0);
            return (0, new int[0], 0);
        }
    }
}
