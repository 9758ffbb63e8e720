// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// Joker poker (game 30) and the room-25 list: the room lists (cmd 9 sub-command 20, gameid "30" or "25"), a room's big
// hands (21), entering a room (cmd 41, through the roulette's enter: JokerSit) and leaving it (cmd 32, answered with
// sub-command 19); at the table: the deal (1: the bet taken, five cards from a deck of 52 and a joker), hold and draw
// (2: the hand and its win from the hand table), the gamble (12 start, 13 the pick, 14 double: the player stakes the
// win again), saving the win (17), the jackpots (16, on asking and pushed every JokerJackpotSeconds) and the developer
// message that sets the next deal's cards (18). A player idle for JokerIdleSeconds is sent out (19 with the time-out
// reason).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public partial class StandInServer
    {
        private const string JokerId = "30";
        private const int Joker = 66;

        // Seconds between the jackpot pushes, and of no play (a request but the jackpot query) before a player is sent out.
        public double JokerJackpotSeconds { get; set; } = 10;
        public double JokerIdleSeconds { get; set; } = 600;

        // What each hand type (1-12) pays for one coin bet: jacks or queens, kings or better, two pair, three of a
        // kind, straight, flush, full house, four of a kind, straight flush, five of a kind, royal flush, natural royal.
        public static readonly int[] JokerRatio = { 1, 1, 1, 2, 3, 5, 7, 20, 50, 200, 100, 800 };
        private const int JokerBigHand = 6; // a flush or better goes into the room's history

        private readonly object jokerGate = new object();
        private readonly Random jokerRandom = new Random();
        private readonly Dictionary<Connection, JokerSeat> jokerSeats = new Dictionary<Connection, JokerSeat>();
        private readonly Dictionary<string, List<JsonObject>> jokerHistory = new Dictionary<string, List<JsonObject>>();
        private readonly Dictionary<string, long> jokerLocalJackpot = new Dictionary<string, long>();
        private readonly HashSet<Connection> jokerSentOut = new HashSet<Connection>();
        private long jokerOnlineJackpot = 500000;
        private int jokerPeriode = 1;
        private Timer jokerTimer;

        private class JokerSeat
        {
            public Connection Connection;
            public Account Account;
            public GameRoom Room;
            public int Seq;
            public long Bet;
            public int[] Cards; // the hand dealt, before the draw (null: none)
            public List<int> Deck;
            public long Win; // a win not yet saved
            public int DealerCard;
            public int[] NextCards; // the developer's cards of the next deal
            public DateTime LastRequest = DateTime.UtcNow;
        }

        // Game 30 and 25 requests; false for any other.
        private bool HandleJokerPoker(Connection c, int cmd, JsonObject msg, List<JsonObject> replies)
        {
            string gameId = Str(msg, "gameid");
            lock (jokerGate)
            {
                bool seated = jokerSeats.TryGetValue(c, out JokerSeat seat);
                if (cmd == 32 && (seated || jokerSentOut.Remove(c)))
                {
                    replies.Add(GameMessage(seat?.Room.GameId ?? JokerId, 19, JokerLeave(c, 0)));
                    return true;
                }
                if (cmd != 9 || (gameId != JokerId && gameId != "25")) return false;
                JsonObject data = GameData(msg);
                int sub = Int(msg, "subcmd");
                if (sub == 20) replies.Add(GameMessage(gameId, 20, JokerRoomList(gameId)));
                else if (sub == 21) replies.Add(GameMessage(gameId, 21, JokerRoomHistory(gameId, Int(data, "roomId").ToString())));
                else if (seated)
                {
                    if (sub != 16) seat.LastRequest = DateTime.UtcNow; // the jackpot query is no play
                    JsonObject reply = JokerTable(seat, sub, data);
                    if (reply != null)
                    {
                        reply["logicSeq"] = ++seat.Seq;
                        replies.Add(GameMessage(gameId, sub == 14 ? 12 : sub, reply));
                    }
                }
                return true;
            }
        }

        private JsonObject JokerRoomList(string gameId)
        {
            JsonArray rooms = new JsonArray();
            foreach (GameRoom r in GameRooms.Where(r => r.GameId == gameId))
            {
                JokerSeat s = jokerSeats.Values.FirstOrDefault(p => p.Room == r);
                JsonArray results = new JsonArray(JokerHistoryOf(r).Take(8).Select(h => (JsonNode)new JsonObject { ["t"] = 0, ["c"] = (int)h["cardType"] }).ToArray());
                rooms.Add(new JsonObject
                {
                    ["roomId"] = int.Parse(r.Id), ["name"] = s == null ? "" : Display(s.Account), ["money"] = s == null ? 0 : s.Account.Coin, ["results"] = results,
                });
            }
            return new JsonObject { ["gameId"] = gameId, ["roomList"] = rooms };
        }

        private static string Display(Account a) => a.Nick.Length > 0 ? a.Nick : a.Name;

        private List<JsonObject> JokerHistoryOf(GameRoom r)
        {
            if (!jokerHistory.TryGetValue(r.Id, out List<JsonObject> list)) jokerHistory[r.Id] = list = new List<JsonObject>();
            return list;
        }

        // The room's big hands, newest first.
        private JsonObject JokerRoomHistory(string gameId, string roomId)
        {
            GameRoom r = GameRooms.FirstOrDefault(g => g.GameId == gameId && g.Id == roomId);
            JsonArray list = new JsonArray(r == null ? new JsonNode[0] : JokerHistoryOf(r).Select(h => (JsonNode)h.DeepClone()).ToArray());
            return new JsonObject { ["roomId"] = int.Parse(roomId), ["histroyList"] = list };
        }

        // Entering (cmd 41, checked by the roulette's enter) a room of game 30 or 25: the player takes a seat there and
        // the answer gets the table's state; false for another game's room.
        private bool JokerSit(Connection c, GameRoom room, JsonObject reply, List<JsonObject> replies)
        {
            if (room.GameId != JokerId && room.GameId != "25") return false;
            lock (jokerGate)
            {
                if (jokerTimer == null) jokerTimer = new Timer(_ => JokerTick(), null, 200, 200);
                bool again = jokerSeats.TryGetValue(c, out JokerSeat seat) && seat.Room == room;
                if (!again) jokerSeats[c] = seat = new JokerSeat { Connection = c, Account = c.Account, Room = room };
                seat.LastRequest = DateTime.UtcNow;
                jokerSentOut.Remove(c);
                reply["isReconnect"] = again;
                lock (c.Account) { c.Account.InGameId = room.GameId; c.Account.InRoomId = room.Id; }
                reply["roomInfo"] = new JsonObject { ["roomid"] = room.Id, ["roomtype"] = room.Type, ["fixRoomPrivate"] = JokerTableInfo(seat).ToJsonString() };
            }
            replies.Add(Message(41, reply));
            return true;
        }

        private JsonObject JokerTableInfo(JokerSeat s)
        {
            long min = s.Room.BlindMin;
            return new JsonObject
            {
                ["logicSeq"] = s.Seq, ["betList"] = new JsonArray(min, min * 2, min * 5, min * 10, min * 20, min * 50), ["myMoney"] = s.Account.Coin,
                ["ratio"] = new JsonArray(JokerRatio.Select(v => (JsonNode)v).ToArray()),
                ["localJackpotScore"] = LocalJackpot(s.Room), ["onlineJackpotScore"] = jokerOnlineJackpot,
                ["state"] = s.Cards == null ? 0 : 1, ["cardList"] = new JsonArray((s.Cards ?? new int[0]).Select(v => (JsonNode)v).ToArray()),
                ["bet"] = s.Bet, ["winCoin"] = s.Win,
            };
        }

        private long LocalJackpot(GameRoom r) => jokerLocalJackpot.TryGetValue(r.Id, out long v) ? v : jokerLocalJackpot[r.Id] = 20000;

        // Unseats the player (a win not saved goes to the money); the leave message's data.
        private JsonObject JokerLeave(Connection c, int reason)
        {
            long money = 0;
            if (jokerSeats.TryGetValue(c, out JokerSeat s))
            {
                jokerSeats.Remove(c);
                lock (s.Account) { s.Account.Coin += s.Win; s.Account.InGameId = ""; s.Account.InRoomId = ""; }
            }
            Account a = c.Account;
            if (a != null) lock (a) money = a.Coin;
            return new JsonObject { ["result"] = true, ["reason"] = reason, ["myMoney"] = money };
        }

        // A table request of a seated player; the answer's data, or null for none.
        private JsonObject JokerTable(JokerSeat s, int sub, JsonObject data)
        {
            Account a = s.Account;
            switch (sub)
            {
                case 1: // deal: the bet is taken, five cards dealt
                {
                    long bet = Int(data, "iBet");
                    string err = s.Cards != null ? "Draw first." : bet <= 0 ? "Choose a bet." : "";
                    lock (a)
                    {
                        a.Coin += s.Win;
                        s.Win = 0;
                        if (err.Length == 0 && a.Coin < bet) err = "Not enough coins.";
                        if (err.Length == 0) a.Coin -= bet;
                    }
                    if (err.Length > 0) return new JsonObject { ["result"] = false, ["errmsg"] = err, ["myMoney"] = a.Coin };
                    s.Bet = bet;
                    s.Deck = Enumerable.Range(0, 4).SelectMany(suit => Enumerable.Range(1, 13).Select(rank => suit * 16 + rank)).Append(Joker).OrderBy(_ => jokerRandom.Next()).ToList();
                    s.Cards = new int[5];
                    for (int i = 0; i < 5; i++)
                    {
                        int card = s.NextCards != null && i < s.NextCards.Length ? s.NextCards[i] : s.Deck.First(d => s.NextCards == null || !s.NextCards.Contains(d));
                        s.Deck.Remove(card);
                        s.Cards[i] = card;
                    }
                    s.NextCards = null;
                    long share = Math.Max(1, bet / 100);
                    jokerLocalJackpot[s.Room.Id] = LocalJackpot(s.Room) + share;
                    jokerOnlineJackpot += share;
                    return new JsonObject { ["result"] = true, ["errmsg"] = "", ["bet"] = bet, ["cardList"] = Cards(s.Cards), ["cardType"] = JokerHand(s.Cards, out _), ["myMoney"] = a.Coin };
                }
                case 2: // hold and draw
                {
                    if (s.Cards == null) return new JsonObject { ["result"] = false, ["errmsg"] = "Deal first." };
                    HashSet<int> hold = new HashSet<int>((data["holdList"] as JsonArray ?? new JsonArray()).Select(n => (int)n));
                    for (int i = 0; i < 5; i++)
                        if (!hold.Contains(i)) { s.Cards[i] = s.Deck[0]; s.Deck.RemoveAt(0); }
                    int type = JokerHand(s.Cards, out int[] winCards);
                    long win = type == 0 ? 0 : s.Bet * JokerRatio[type - 1];
                    int bigType = type == 12 ? 2 : type >= 10 ? 1 : 0;
                    long bigCoin = 0;
                    if (bigType == 1) { bigCoin = LocalJackpot(s.Room); jokerLocalJackpot[s.Room.Id] = 20000; }
                    if (bigType == 2) { bigCoin = jokerOnlineJackpot; jokerOnlineJackpot = 500000; }
                    lock (a) a.Coin += bigCoin;
                    s.Win = win;
                    int[] cards = s.Cards;
                    s.Cards = null;
                    if (type >= JokerBigHand)
                        JokerHistoryOf(s.Room).Insert(0, new JsonObject
                        {
                            ["roomId"] = int.Parse(s.Room.Id), ["cardType"] = type, ["nickName"] = Display(a), ["Bet"] = s.Bet, ["score"] = win + bigCoin,
                            ["cardList"] = Cards(cards), ["WinCardList"] = Cards(winCards), ["periode"] = bigType == 0 ? 0 : jokerPeriode++,
                            ["timeStamp"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                        });
                    return new JsonObject
                    {
                        ["result"] = true, ["errmsg"] = "", ["cardList"] = Cards(cards), ["cardType"] = type, ["winCardList"] = Cards(winCards),
                        ["winCoin"] = win, ["myMoney"] = a.Coin, ["bigType"] = bigType, ["bigCoin"] = bigCoin,
                    };
                }
                case 12: // the gamble starts on the win
                case 14: // double: the player stakes the win again from the money
                {
                    string err = s.Win <= 0 ? "No win to gamble." : "";
                    lock (a)
                    {
                        if (err.Length == 0 && sub == 14 && a.Coin < s.Win) err = "Not enough coins.";
                        if (err.Length == 0 && sub == 14) { a.Coin -= s.Win; s.Win *= 2; }
                    }
                    s.DealerCard = err.Length > 0 ? 0 : RandomCard();
                    return new JsonObject { ["result"] = err.Length == 0, ["errmsg"] = err, ["GambleAmount"] = s.Win, ["dealerCard"] = s.DealerCard, ["myMoney"] = a.Coin };
                }
                case 13: // the pick: higher than the dealer's card doubles the amount, lower loses it, equal keeps it
                {
                    if (s.Win <= 0 || s.DealerCard == 0) return null;
                    int index = Math.Clamp(Int(data, "index"), 0, 3);
                    int[] four = Enumerable.Range(0, 4).Select(_ => RandomCard()).ToArray();
                    int mine = Rank(four[index]), dealer = Rank(s.DealerCard);
                    int result = mine > dealer ? 1 : mine == dealer ? 0 : -1;
                    s.Win = result > 0 ? s.Win * 2 : result < 0 ? 0 : s.Win;
                    JsonObject reply = new JsonObject { ["index"] = index, ["dealerCard"] = s.DealerCard, ["cardList"] = Cards(four), ["result"] = result, ["GambleAmount"] = s.Win };
                    s.DealerCard = 0;
                    return reply;
                }
                case 16: // the jackpots
                    return new JsonObject { ["localJackpotScore"] = LocalJackpot(s.Room), ["onlineJackpotScore"] = jokerOnlineJackpot };
                case 17: // save the win
                {
                    long saved = s.Win;
                    lock (a) a.Coin += saved;
                    s.Win = 0;
                    return new JsonObject { ["saveCoin"] = saved, ["myMoney"] = a.Coin };
                }
                case 18: // the developer's cards of the next deal
                {
                    int[] cards = (data["keyCardList"] as JsonArray ?? new JsonArray()).Select(n => (int)n).Where(IsCard).Distinct().Take(5).ToArray();
                    s.NextCards = cards.Length == 5 ? cards : null;
                    return new JsonObject { ["keyCardList"] = Cards(cards), ["cardType"] = cards.Length == 5 ? JokerHand(cards, out _) : 0 };
                }
            }
            return null;
        }

        private static bool IsCard(int c) => c == Joker || (c / 16 < 4 && c % 16 >= 1 && c % 16 <= 13);
        private int RandomCard() => jokerRandom.Next(4) * 16 + jokerRandom.Next(1, 14);
        private static int Rank(int card) => card % 16 == 1 ? 14 : card % 16; // the ace is high
        private static JsonArray Cards(IEnumerable<int> cards) => new JsonArray(cards.Select(v => (JsonNode)v).ToArray());

        // The hand type of five cards (the joker stands for the card that makes the best hand), and the cards that make it.
        public static int JokerHand(int[] cards, out int[] winCards)
        {
            int j = Array.IndexOf(cards, Joker);
            if (j < 0) return NaturalHand(cards, out winCards, false);
            int best = 0;
            winCards = new int[0];
            for (int suit = 0; suit < 4; suit++)
                for (int rank = 1; rank <= 13; rank++)
                {
                    int[] tryCards = (int[])cards.Clone();
                    tryCards[j] = suit * 16 + rank;
                    int type = NaturalHand(tryCards, out int[] w, true);
                    if (type > best)
                    {
                        best = type;
                        winCards = w.Select(c => Array.IndexOf(tryCards, c) == j ? Joker : c).ToArray();
                    }
                }
            return best;
        }

        private static int NaturalHand(int[] cards, out int[] winCards, bool wild)
        {
            winCards = cards.ToArray();
            int[] ranks = cards.Select(Rank).OrderBy(r => r).ToArray();
            bool flush = cards.All(c => c / 16 == cards[0] / 16);
            bool straight = ranks.Distinct().Count() == 5 && (ranks[4] - ranks[0] == 4 || ranks.SequenceEqual(new[] { 2, 3, 4, 5, 14 }));
            var groups = cards.GroupBy(Rank).OrderByDescending(g => g.Count()).ThenByDescending(g => g.Key).ToList();
            if (groups[0].Count() == 5) return 10;
            if (straight && flush) return ranks[0] == 10 ? (wild ? 11 : 12) : 9;
            if (groups[0].Count() == 4) { winCards = groups[0].ToArray(); return 8; }
            if (groups[0].Count() == 3 && groups[1].Count() == 2) return 7;
            if (flush) return 6;
            if (straight) return 5;
            if (groups[0].Count() == 3) { winCards = groups[0].ToArray(); return 4; }
            if (groups[0].Count() == 2 && groups[1].Count() == 2) { winCards = groups[0].Concat(groups[1]).ToArray(); return 3; }
            if (groups[0].Count() == 2 && groups[0].Key >= 11) { winCards = groups[0].ToArray(); return groups[0].Key >= 13 ? 2 : 1; }
            winCards = new int[0];
            return 0;
        }

        // Every tick: the seats of closed connections freed; the jackpots pushed to the seated players when due; idle
        // players sent out. The timer ends with the server.
        private DateTime jokerNextJackpot = DateTime.UtcNow;
        private void JokerTick()
        {
            if (listener == null) { lock (jokerGate) { jokerTimer?.Dispose(); jokerTimer = null; } return; } // the server has stopped
            List<(Connection, JsonObject)> pushes = new List<(Connection, JsonObject)>();
            lock (jokerGate)
            {
                bool jackpot = DateTime.UtcNow >= jokerNextJackpot;
                if (jackpot) jokerNextJackpot = DateTime.UtcNow.AddSeconds(JokerJackpotSeconds);
                foreach (JokerSeat s in jokerSeats.Values.ToList())
                {
                    if (s.Connection.Loop != null && s.Connection.Loop.IsCompleted) // the connection is gone
                        JokerLeave(s.Connection, 0);
                    else if ((DateTime.UtcNow - s.LastRequest).TotalSeconds >= JokerIdleSeconds)
                    {
                        jokerSentOut.Add(s.Connection);
                        pushes.Add((s.Connection, GameMessage(s.Room.GameId, 19, JokerLeave(s.Connection, 1))));
                    }
                    else if (jackpot && s.Room.GameId == JokerId)
                        pushes.Add((s.Connection, GameMessage(JokerId, 16, JokerTable(s, 16, null))));
                }
            }
            foreach ((Connection c, System.Threading.Tasks.Task sent) in pushes.Select(p => (p.Item1, p.Item2 == null ? null : p.Item1.Push(p.Item2))).ToList())
                try { sent.Wait(2000); } catch (Exception) { lock (jokerGate) jokerSeats.Remove(c); }
        }
    }
}
