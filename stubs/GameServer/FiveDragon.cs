// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// The slot room and Five Dragon (game 17). The slot room's game list (cmd 9 gameid "17" sub-command 21): the slot
// games 17-21 and 25 with their players (in Five Dragon: the players in its rooms) and Five Dragon's jackpots.
// The room list (sub-command 20): each room with its player's name (empty: free to play) and the minor and mini jackpots.
// A room (entered with cmd 41, through the roulette's enter: FiveDragonEnter) has one player; who enters a room in play
// watches it and gets the player's spins too. The reels: five of three rows, symbols 0-10 (nine, ten, jack, queen,
// king, ace, fish, turtle, coin, wild on the middle reels only, scatter), a random draw or the reels set for the next
// spin. 25 lines pay from the left (wild stands for any symbol but the scatter) the symbol's pay times the line bet;
// three or more scatters give free games. Requests (sub-commands): 1 spin (the bet taken from the wallet, the win
// added), 10 the line bet (one of the room's bets), 6 the dragon chosen for the free games (its games and the
// multipliers of the wilds in a winning line), 2 a free spin, 15 the gamble on the last win, 13 a guess (colour pays
// twice, suit four times; a wrong guess loses the stake), 14 collect, 3 auto times, 4 the jackpots, 18 the balance;
// leaving (cmd 32) answers 19. Each answer is numbered in the player's sequence (logicSeq).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class StandInServer
    {
        private const string FiveDragonId = "17";
        private const int FiveDragonLines = 25;
        private static readonly string[] SlotGameIds = { "17", "18", "19", "20", "21", "25" };
        private static readonly int[] FiveDragonBets = { 10, 20, 50, 100 }; // tenths of a coin a line
        private const int Wild = 9, Scatter = 10;
        // The pay of three, four and five of a symbol on a line, in line bets.
        private static readonly int[][] FiveDragonPays =
        {
            new[] { 5, 10, 100 }, new[] { 5, 10, 100 }, new[] { 5, 15, 100 }, new[] { 5, 15, 100 }, new[] { 10, 20, 125 },
            new[] { 10, 20, 125 }, new[] { 15, 40, 200 }, new[] { 15, 50, 300 }, new[] { 20, 100, 500 },
        };
        // The rows of each line on the five reels.
        private static readonly int[][] FiveDragonLineRows =
        {
            new[] { 1, 1, 1, 1, 1 }, new[] { 0, 0, 0, 0, 0 }, new[] { 2, 2, 2, 2, 2 }, new[] { 0, 1, 2, 1, 0 }, new[] { 2, 1, 0, 1, 2 },
            new[] { 1, 0, 0, 0, 1 }, new[] { 1, 2, 2, 2, 1 }, new[] { 0, 0, 1, 2, 2 }, new[] { 2, 2, 1, 0, 0 }, new[] { 1, 2, 1, 0, 1 },
            new[] { 1, 0, 1, 2, 1 }, new[] { 0, 1, 1, 1, 0 }, new[] { 2, 1, 1, 1, 2 }, new[] { 0, 1, 0, 1, 0 }, new[] { 2, 1, 2, 1, 2 },
            new[] { 1, 1, 0, 1, 1 }, new[] { 1, 1, 2, 1, 1 }, new[] { 0, 0, 2, 0, 0 }, new[] { 2, 2, 0, 2, 2 }, new[] { 0, 2, 2, 2, 0 },
            new[] { 2, 0, 0, 0, 2 }, new[] { 1, 2, 0, 2, 1 }, new[] { 1, 0, 2, 0, 1 }, new[] { 0, 2, 0, 2, 0 }, new[] { 2, 0, 2, 0, 2 },
        };
        // The dragons: free games and the multipliers a wild gives a winning line.
        private static readonly Dictionary<string, (int games, int[] multipliers)> FiveDragonDragons = new Dictionary<string, (int, int[])>
        {
            { "White", (20, new[] { 2, 3, 5 }) }, { "Red", (15, new[] { 3, 5, 8 }) }, { "Black", (13, new[] { 5, 8, 10 }) },
            { "Blue", (10, new[] { 8, 10, 15 }) }, { "Yellow", (5, new[] { 10, 15, 30 }) },
        };

        // Five Dragon's jackpot pools (grand, major, minor, mini), grown by the bets.
        public long[] FiveDragonJackpots { get; } = { 5000000, 500000, 50000, 5000 };
        // The reels of the next spin or free spin (15 symbols, row by row), used once; null: a random draw.
        public int[] FiveDragonNextReels { get; set; }
        // The next gamble card (suit * 13 + rank - 1; suits spade, heart, club, diamond), used once; null: random.
        public int? FiveDragonNextCard { get; set; }

        private readonly object fiveDragonGate = new object();
        private readonly Random fiveDragonRandom = new Random();
        private readonly Dictionary<string, FiveDragonTable> fiveDragonTables = new Dictionary<string, FiveDragonTable>();
        private long fiveDragonPeriode = 170000;

        private class FiveDragonTable
        {
            public GameRoom Room;
            public Connection Player;
            public List<Connection> Watchers = new List<Connection>();
            public int Seq;
            public int Bet = FiveDragonBets[0];
            public long LastWin;
            public bool SelectDragon; // free games won, the dragon not chosen yet
            public int FreeTotal, FreeUsed;
            public int[] Multipliers = new int[0];
            public long FreeWin;
            public long Gamble = -1; // the amount at stake while gambling, else -1
            public List<int> Cards = new List<int>();
        }

        // Game 17 requests (cmd 9, gameid "17") and leaving its room (cmd 32); false for any other.
        private bool HandleFiveDragon(Connection c, int cmd, JsonObject msg, List<JsonObject> replies)
        {
            List<(Connection, JsonObject)> pushes = new List<(Connection, JsonObject)>();
            lock (fiveDragonGate)
            {
                if (cmd == 32)
                {
                    FiveDragonTable left = fiveDragonTables.Values.FirstOrDefault(t => t.Player == c || t.Watchers.Contains(c));
                    if (left == null) return false;
                    FiveDragonLeave(left, c, replies);
                    return true;
                }
                if (cmd != 9 || Str(msg, "gameid") != FiveDragonId) return false;
                JsonObject data = GameData(msg);
                int sub = Int(msg, "subcmd");
                if (sub == 20) replies.Add(GameMessage(FiveDragonId, 20, FiveDragonRoomList()));
                else if (sub == 21) replies.Add(GameMessage(FiveDragonId, 21, SlotGameList()));
                else
                {
                    FiveDragonTable t = fiveDragonTables.Values.FirstOrDefault(x => x.Player == c);
                    if (t != null) FiveDragonMessage(t, sub, data, pushes);
                }
            }
            Send(pushes);
            return true;
        }

        // Enters a Five Dragon room (cmd 41): as its player if free, else as a watcher; false for another game.
        private bool FiveDragonEnter(Connection c, GameRoom room, JsonObject reply, List<JsonObject> replies)
        {
            if (room.GameId != FiveDragonId) return false;
            lock (fiveDragonGate)
            {
                if (!fiveDragonTables.TryGetValue(room.Id, out FiveDragonTable t))
                    fiveDragonTables[room.Id] = t = new FiveDragonTable { Room = room };
                foreach (FiveDragonTable other in fiveDragonTables.Values)
                    other.Watchers.Remove(c);
                if (t.Player != null && !Alive(t.Player)) t.Player = null;
                if (t.Player == null)
                {
                    t.Player = c;
                    t.Seq = 0;
                    t.Bet = FiveDragonBets[0];
                    t.LastWin = 0;
                    t.Gamble = -1;
                    t.SelectDragon = false;
                    t.FreeTotal = t.FreeUsed = 0;
                    lock (c.Account) { c.Account.InGameId = room.GameId; c.Account.InRoomId = room.Id; }
                }
                else if (t.Player != c) t.Watchers.Add(c);
                Account p = t.Player.Account;
                int state = t.SelectDragon ? 2 : t.FreeTotal > t.FreeUsed ? 3 : 1;
                JsonObject info = new JsonObject
                {
                    ["logicSeq"] = t.Seq, ["roomType"] = 1, ["lineCnt"] = FiveDragonLines, ["betCnt"] = t.Bet,
                    ["betArry"] = new JsonArray(FiveDragonBets.Select(b => (JsonNode)b).ToArray()), ["bOpenGamble"] = true,
                    ["curTimestamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), ["GrandScore"] = FiveDragonJackpots[0],
                    ["MajorScore"] = FiveDragonJackpots[1], ["MinorScore"] = FiveDragonJackpots[2], ["MiniScore"] = FiveDragonJackpots[3],
                    ["gameUniqueId"] = fiveDragonPeriode, ["gameStatus"] = state, ["playerState"] = 2, ["sceneInfo"] = "", ["lastSubMessage"] = "",
                };
                reply["isReconnect"] = false;
                reply["roomInfo"] = new JsonObject { ["roomid"] = room.Id, ["roomtype"] = room.Type, ["fixRoomPrivate"] = info.ToJsonString() };
                reply["memberlist"] = new JsonArray(new JsonObject
                    { ["id"] = p.Id, ["name"] = p.Nick, ["icon"] = p.Icon, ["jetton"] = p.Coin, ["chair"] = 0 });
                replies.Add(Message(41, reply));
            }
            return true;
        }

        private bool Alive(Connection c)
        {
            lock (gate) return connections.Contains(c);
        }

        private void FiveDragonLeave(FiveDragonTable t, Connection c, List<JsonObject> replies)
        {
            t.Watchers.Remove(c);
            if (t.Player == c)
            {
                t.Player = null;
                lock (c.Account) { c.Account.InGameId = ""; c.Account.InRoomId = ""; }
            }
            replies.Add(FiveDragonNumbered(t, 19, new JsonObject
                { ["levelPlayerId"] = c.Account?.Id ?? "", ["result"] = true, ["jetton"] = c.Account?.Coin ?? 0, ["reason"] = "", ["bMustOut"] = true }));
        }

        // A message numbered in the room's player's sequence.
        private static JsonObject FiveDragonNumbered(FiveDragonTable t, int sub, JsonObject data)
        {
            data["logicSeq"] = ++t.Seq;
            return GameMessage(FiveDragonId, sub, data);
        }

        private JsonObject FiveDragonJackpotJson(JsonObject data)
        {
            data["GrandScore"] = FiveDragonJackpots[0];
            data["MajorScore"] = FiveDragonJackpots[1];
            data["MinorScore"] = FiveDragonJackpots[2];
            data["MiniScore"] = FiveDragonJackpots[3];
            return data;
        }

        // A request of the room's player; the answer goes to the player (and a spin's to the watchers).
        private void FiveDragonMessage(FiveDragonTable t, int sub, JsonObject data, List<(Connection, JsonObject)> pushes)
        {
            Account a = t.Player.Account;
            JsonObject answer = null;
            int answerSub = sub;
            bool toWatchers = false;
            lock (a)
            {
                switch (sub)
                {
                    case 1: // spin
                        long bet = (long)t.Bet * FiveDragonLines / 10;
                        if (t.SelectDragon || t.FreeTotal > t.FreeUsed || t.Gamble >= 0 || a.Coin < bet) return;
                        a.Coin -= bet;
                        for (int i = 0; i < 4; i++) FiveDragonJackpots[i] += bet / (100 * (i + 1));
                        int[] reels = FiveDragonReels();
                        JsonArray lines = FiveDragonWins(reels, null, out long lineWin);
                        long win = lineWin * t.Bet / 10;
                        a.Coin += win;
                        t.LastWin = win;
                        bool free = reels.Count(s => s == Scatter) >= 3;
                        t.SelectDragon = free;
                        answer = FiveDragonJackpotJson(new JsonObject
                        {
                            ["iBet"] = t.Bet, ["iLineCnt"] = FiveDragonLines, ["iLineBolck"] = FiveDragonReelsJson(reels), ["winPayLineInfo"] = lines,
                            ["iTotalWinScore"] = win, ["curJetton"] = a.Coin, ["bHaveJackPot"] = false, ["bHaveSmallGame"] = free,
                            ["bOpenGamble"] = true, ["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), ["periode"] = ++fiveDragonPeriode,
                        });
                        toWatchers = true;
                        break;
                    case 6: // the dragon for the free games
                        string name = Str(data, "SelectWildName");
                        if (!t.SelectDragon || !FiveDragonDragons.TryGetValue(name, out var dragon)) return;
                        t.SelectDragon = false;
                        t.FreeTotal = dragon.games;
                        t.FreeUsed = 0;
                        t.FreeWin = 0;
                        t.Multipliers = dragon.multipliers;
                        answer = FiveDragonJackpotJson(new JsonObject
                        {
                            ["SelectWildName"] = name, ["rmaindSelectDragonTimes"] = 0, ["curFreeTimes"] = 0, ["curTotalFreeTimes"] = t.FreeTotal,
                            ["PayLineNum"] = FiveDragonLines, ["iBet"] = t.Bet, ["bOpenGamble"] = true,
                        });
                        break;
                    case 2: // a free spin
                        if (t.FreeTotal <= t.FreeUsed) return;
                        t.FreeUsed++;
                        int[] freeReels = FiveDragonReels();
                        JsonArray freeLines = FiveDragonWins(freeReels, t.Multipliers, out long freeLineWin);
                        long freeWin = freeLineWin * t.Bet / 10;
                        a.Coin += freeWin;
                        t.FreeWin += freeWin;
                        t.LastWin = t.FreeWin;
                        answer = FiveDragonJackpotJson(new JsonObject
                        {
                            ["iLineBolck"] = FiveDragonReelsJson(freeReels), ["winPayLineInfo"] = freeLines, ["iTotalWinScore"] = t.FreeWin,
                            ["curJetton"] = a.Coin, ["curUseFreeTimes"] = t.FreeUsed, ["curTotalFreeTimes"] = t.FreeTotal,
                            ["rmaindSelectDragonTimes"] = 0, ["PayLineNum"] = FiveDragonLines, ["RedEnvelopeTimes"] = 0, ["bAddSmallGame"] = false,
                            ["bHaveJackPot"] = 0, ["bOpenGamble"] = true, ["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                        });
                        if (t.FreeUsed == t.FreeTotal) t.FreeTotal = t.FreeUsed = 0;
                        toWatchers = true;
                        break;
                    case 10: // the line bet
                        int newBet = Int(data, "bet");
                        if (!FiveDragonBets.Contains(newBet) || t.SelectDragon || t.FreeTotal > t.FreeUsed) return;
                        t.Bet = newBet;
                        answer = new JsonObject { ["bet"] = t.Bet };
                        break;
                    case 15: // the gamble on the last win: it is at stake
                        if (t.LastWin <= 0 || t.Gamble >= 0 || t.FreeTotal > t.FreeUsed) return;
                        a.Coin -= t.LastWin;
                        t.Gamble = t.LastWin;
                        t.LastWin = 0;
                        answer = FiveDragonGamble(t, a, -1, false);
                        break;
                    case 13: // a guess: 0-3 a suit, 4 red, 5 black
                        if (t.Gamble <= 0) return;
                        int guess = Int(data, "selectNextCardSuit");
                        int card = FiveDragonNextCard ?? fiveDragonRandom.Next(52);
                        FiveDragonNextCard = null;
                        int suit = card / 13;
                        bool red = suit == 1 || suit == 3;
                        bool right = guess < 4 ? guess == suit : (guess == 4) == red;
                        t.Gamble = right ? t.Gamble * (guess < 4 ? 4 : 2) : 0;
                        t.Cards.Insert(0, card);
                        answer = FiveDragonGamble(t, a, card, right);
                        if (!right) t.Gamble = -1;
                        break;
                    case 14: // collect
                        if (t.Gamble < 0) return;
                        a.Coin += t.Gamble;
                        t.Gamble = -1;
                        answer = FiveDragonGamble(t, a, -1, false);
                        answer["GambleAmount"] = 0;
                        break;
                    case 3: // auto times
                        answer = new JsonObject { ["autoTimes"] = Math.Max(0, Int(data, "autoTimes")) };
                        break;
                    case 4:
                        answer = FiveDragonJackpotJson(new JsonObject());
                        break;
                    case 18:
                        answer = new JsonObject { ["curJetton"] = a.Coin };
                        break;
                    default:
                        return;
                }
            }
            JsonObject message = FiveDragonNumbered(t, answerSub, answer);
            pushes.Add((t.Player, message));
            if (toWatchers)
                foreach (Connection w in t.Watchers.Where(Alive))
                    pushes.Add((w, GameMessage(FiveDragonId, answerSub, answer)));
        }

        private static JsonObject FiveDragonGamble(FiveDragonTable t, Account a, int card, bool win) => new JsonObject
        {
            ["card"] = card, ["win"] = win, ["cardColorHistory"] = new JsonArray(t.Cards.Take(5).Select(x => (JsonNode)x).ToArray()),
            ["GambleAmount"] = Math.Max(0, t.Gamble), ["curJetton"] = a.Coin,
        };

        // The reels set for the next spin, or a random draw (wilds on the middle reels only).
        private int[] FiveDragonReels()
        {
            int[] set = FiveDragonNextReels;
            FiveDragonNextReels = null;
            if (set != null && set.Length == 15) return set;
            int[] reels = new int[15];
            for (int i = 0; i < 15; i++)
            {
                int reel = i % 5;
                int roll = fiveDragonRandom.Next(100);
                reels[i] = roll < 4 ? Scatter : roll < 10 && reel >= 1 && reel <= 3 ? Wild : fiveDragonRandom.Next(9);
            }
            return reels;
        }

        private static JsonArray FiveDragonReelsJson(int[] reels) => new JsonArray(reels.Select(s => (JsonNode)s).ToArray());

        // The winning lines (pay in line bets, times a dragon's multiplier for a line with a wild in free games).
        private JsonArray FiveDragonWins(int[] reels, int[] multipliers, out long total)
        {
            JsonArray wins = new JsonArray();
            total = 0;
            for (int line = 0; line < FiveDragonLineRows.Length; line++)
            {
                int[] cells = Enumerable.Range(0, 5).Select(r => reels[FiveDragonLineRows[line][r] * 5 + r]).ToArray();
                int symbol = cells.FirstOrDefault(s => s != Wild);
                if (cells.All(s => s == Wild) || symbol == Scatter) continue;
                int count = 0;
                while (count < 5 && (cells[count] == symbol || cells[count] == Wild)) count++;
                if (count < 3) continue;
                bool withWild = cells.Take(count).Contains(Wild);
                int multiplier = withWild && multipliers != null && multipliers.Length > 0 ? multipliers[fiveDragonRandom.Next(multipliers.Length)] : 1;
                int pay = FiveDragonPays[symbol][count - 3];
                total += (long)pay * multiplier;
                wins.Add(new JsonObject { ["iLineNum"] = line + 1, ["WinSymbol"] = symbol, ["iCount"] = count, ["winScore"] = pay, ["SelectMultiplier"] = multiplier });
            }
            return wins;
        }

        // The rooms with their player's name (empty: free) and the minor and mini jackpots.
        private JsonObject FiveDragonRoomList()
        {
            JsonArray rooms = new JsonArray();
            foreach (GameRoom room in GameRooms.Where(r => r.GameId == FiveDragonId))
            {
                fiveDragonTables.TryGetValue(room.Id, out FiveDragonTable t);
                Connection player = t != null && t.Player != null && Alive(t.Player) ? t.Player : null;
                rooms.Add(new JsonObject { ["roomId"] = int.Parse(room.Id), ["nick"] = player?.Account?.Nick ?? "", ["minor"] = FiveDragonJackpots[2], ["mini"] = FiveDragonJackpots[3] });
            }
            return new JsonObject { ["gameId"] = FiveDragonId, ["roomList"] = rooms };
        }

        private JsonObject SlotGameList()
        {
            int players = fiveDragonTables.Values.Count(t => t.Player != null && Alive(t.Player));
            JsonArray games = new JsonArray();
            foreach (string id in SlotGameIds)
            {
                JsonObject game = new JsonObject { ["gameId"] = id, ["playerCnt"] = id == FiveDragonId ? players : 0, ["privateData"] = "" };
                if (id == FiveDragonId)
                    game["privateData"] = new JsonObject { ["grandJackpot"] = FiveDragonJackpots[0], ["majorJackPot"] = FiveDragonJackpots[1] }.ToJsonString();
                games.Add(game);
            }
            return new JsonObject { ["Games"] = games };
        }
    }
}
