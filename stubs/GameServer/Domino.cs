// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// Domino (IxlaRio "Point", game 5): the hall's room list (cmd 9 gameid "5" sub-command 20: rooms of 5 and 7 seats,
// each with its blind and buy-in range), entering a room (cmd 41) as a watcher, sitting down (cmd 29 with a chair and
// the coins taken to the table, through DominoSat), and the rounds: when two seats have chips, a round starts (2): the
// dealer moves on, the next two seats put in half a blind and a blind, four random dominoes each (or the dominoes set
// for the next round). Then the betting turns (3 to everyone, 4 the moves): a seat checks, calls, bets (a blind more
// than the highest), goes all in or folds (4 from the player); a move chosen ahead (6: 1 fold, 2 check or fold,
// 3 check, 4 call any, 5 call, 6 all in; 0 none) is taken at the seat's turn; a seat out of time checks or folds. When the
// bets are even, the dominoes are compared (5): a hand type as CardTypeJudgeLogic reads it (six gods, twin series,
// big series, small series, best first) beats points; points are the first two dominoes' pips mod 10, then the last
// two's; the pot goes to the best (shared on a tie) less nothing. Also: chat relay (7), the last domino shown (16),
// the table's past rounds (9), the jackpot (11: a thousandth of each pot; a winner with six gods takes a hundredth of it), standing up (10) and leaving (19: the
// table's chips back to the wallet; also when the connection is gone). Empty tables get the server's own player when a player sits alone (it checks
// or calls). Dominoes are two digits, the pips of their halves: 0 to 66 with the tens digit not above the ones.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class StandInServer
    {
        private const string DominoId = "5";

        // Seconds of a turn before the server moves for the seat, of the server's own player's thinking, between
        // the result and the next round, and from two seats with chips to the round's start.
        public double DominoTurnSeconds { get; set; } = 20;
        public double DominoRobotSeconds { get; set; } = 1;
        public double DominoResultSeconds { get; set; } = 4;
        public double DominoStartSeconds { get; set; } = 1;
        // Whether a player sitting alone gets the server's own player.
        public bool DominoRobots { get; set; } = true;
        // The next round's dominoes by chair (four each; a null hand is dealt from the rest), used once.
        public int[][] DominoNextDeal { get; set; }
        public long DominoJackpot { get; private set; } = 1000000;

        private static readonly int[] DominoSet = Enumerable.Range(0, 7).SelectMany(a => Enumerable.Range(a, 7 - a).Select(b => a * 10 + b)).ToArray();

        // A domino room: its seats (5 or 7), blind, buy-in range and whether it is fast.
        private class DominoRoom
        {
            public string Id;
            public int Type, Seats;
            public long Blind, MinGold, MaxGold;
            public bool Fast;
        }

        private static readonly DominoRoom[] DominoRooms =
        {
            new DominoRoom { Id = "1", Type = 1, Seats = 5, Blind = 100, MinGold = 2000, MaxGold = 20000 },
            new DominoRoom { Id = "2", Type = 1, Seats = 7, Blind = 100, MinGold = 2000, MaxGold = 20000 },
            new DominoRoom { Id = "3", Type = 2, Seats = 5, Blind = 500, MinGold = 10000, MaxGold = 100000, Fast = true },
            new DominoRoom { Id = "4", Type = 2, Seats = 7, Blind = 1000, MinGold = 20000, MaxGold = 200000 },
        };

        private readonly object dominoGate = new object();
        private readonly Random dominoRandom = new Random();
        private readonly Dictionary<string, DominoTable> dominoTables = new Dictionary<string, DominoTable>();
        private GameClock dominoClock;

        private class DominoSeat
        {
            public Connection Connection; // null for the server's own player
            public Account Account;
            public string Id, Name, Icon;
            public long Jetton, TurnBet;
            public bool Playing, Folded, AllIn, Acted;
            public int BetState;
            public int PreSelect;
            public int[] Hand = new int[0];
            public bool Robot => Connection == null;
        }

        private class DominoTable
        {
            public DominoRoom Room;
            public DominoSeat[] Seats;
            public List<Connection> Watchers = new List<Connection>();
            public int Status; // 0 waiting, 1 betting, 2 result
            public int Dealer = -1, Cur = -1, GameNum;
            public long Pot, MaxBet;
            public DateTime Deadline = DateTime.MaxValue; // of the seat's turn
            public DateTime WaitFrom = DateTime.MaxValue; // since when two seats wait for a round (or the result shows)
            public List<JsonObject> History = new List<JsonObject>();
        }

        // Game 5 requests (cmd 9, gameid "5") and entering a domino room (cmd 41); false for any other.
        private bool HandleDomino(Connection c, int cmd, JsonObject msg, List<JsonObject> replies)
        {
            if (cmd == 41 && Str(msg["body"] as JsonObject ?? new JsonObject(), "gameid") == DominoId)
            {
                lock (dominoGate) DominoEnter(c, msg["body"] as JsonObject, replies);
                return true;
            }
            if (cmd != 9 || Str(msg, "gameid") != DominoId) return false;
            JsonObject data = GameData(msg);
            int sub = Int(msg, "subcmd");
            List<(Connection, JsonObject)> pushes = new List<(Connection, JsonObject)>();
            lock (dominoGate)
            {
                if (sub == 20)
                {
                    replies.Add(GameMessage(DominoId, 20, DominoRoomList()));
                    return true;
                }
                if (sub == 11)
                {
                    replies.Add(GameMessage(DominoId, 11, new JsonObject { ["jackpot"] = DominoJackpot }));
                    return true;
                }
                DominoTable t = dominoTables.Values.FirstOrDefault(x => x.Watchers.Contains(c));
                string err = t == null ? "You are not at a domino table." : null;
                if (err == null)
                {
                    int chair = Array.FindIndex(t.Seats, s => s != null && s.Connection == c);
                    switch (sub)
                    {
                        case 4:
                            err = chair < 0 ? "Sit down first." : DominoBet(t, chair, Int(data, "betState"), pushes);
                            break;
                        case 6:
                            if (chair < 0) err = "Sit down first.";
                            else
                            {
                                t.Seats[chair].PreSelect = Int(data, "index");
                                int left = t.Status == 1 && t.Cur == chair ? Math.Max(0, (int)(t.Deadline - DateTime.UtcNow).TotalSeconds) : 0;
                                replies.Add(GameMessage(DominoId, 6, new JsonObject { ["selectRes"] = t.Seats[chair].PreSelect, ["seconds"] = left }));
                            }
                            break;
                        case 7:
                            DominoPushAll(t, 7, w => new JsonObject
                            {
                                ["chair"] = chair, ["name"] = chair < 0 ? Display(c.Account) : t.Seats[chair].Name,
                                ["isText"] = Bool(data, "isText"), ["content"] = Str(data, "content"),
                            }, pushes);
                            break;
                        case 16:
                            if (chair < 0 || !t.Seats[chair].Playing) err = "You have no dominoes to show.";
                            else DominoPushAll(t, 16, w => new JsonObject { ["chair"] = chair, ["card"] = t.Seats[chair].Hand[3] }, pushes);
                            break;
                        case 9:
                            replies.Add(GameMessage(DominoId, 9, new JsonObject { ["rounds"] = new JsonArray(t.History.Select(h => (JsonNode)h.DeepClone()).ToArray()) }));
                            break;
                        case 10:
                            if (chair < 0) err = "Sit down first.";
                            else DominoStand(t, chair, pushes);
                            break;
                        case 19:
                            replies.Add(GameMessage(DominoId, 19, DominoLeave(t, c, chair, pushes)));
                            break;
                        default: err = "Unknown request."; break;
                    }
                }
                if (err != null)
                    replies.Add(GameMessage(DominoId, 8, new JsonObject { ["errmsg"] = err }));
            }
            Send(pushes);
            return true;
        }

        private static bool Bool(JsonObject o, string key)
        {
            try { return o[key]?.GetValue<bool>() ?? false; } catch (Exception) { return false; }
        }

        private JsonObject DominoRoomList()
        {
            JsonArray rooms = new JsonArray();
            foreach (DominoRoom r in DominoRooms)
            {
                dominoTables.TryGetValue(r.Id, out DominoTable t);
                rooms.Add(new JsonObject
                {
                    ["roomId"] = r.Id, ["RoomType"] = r.Type, ["CurNum"] = t == null ? 0 : t.Seats.Count(s => s != null),
                    ["ConfigNum"] = r.Seats, ["BlindAmount"] = r.Blind, ["minCoin"] = r.MinGold, ["MaxCoin"] = r.MaxGold,
                    ["FastBetMode"] = r.Fast,
                });
            }
            return new JsonObject { ["gameId"] = DominoId, ["roomList"] = rooms };
        }

        private void DominoEnter(Connection c, JsonObject body, List<JsonObject> replies)
        {
            string roomId = Str(body, "roomid");
            DominoRoom room = DominoRooms.FirstOrDefault(r => r.Id == roomId);
            Account a = c.Account;
            string err = a == null ? "not logged in" : room == null ? "no such room" : "";
            JsonObject reply = new JsonObject { ["result"] = err.Length == 0, ["errmsg"] = err, ["gameid"] = DominoId, ["roomid"] = roomId, ["isReconnect"] = false };
            List<(Connection, JsonObject)> pushes = new List<(Connection, JsonObject)>();
            if (err.Length == 0)
            {
                (dominoClock ??= new GameClock(this, "domino", DominoMove)).Start();
                if (!dominoTables.TryGetValue(room.Id, out DominoTable t))
                    dominoTables[room.Id] = t = new DominoTable { Room = room, Seats = new DominoSeat[room.Seats] };
                reply["isReconnect"] = t.Watchers.Contains(c);
                if (!t.Watchers.Contains(c)) t.Watchers.Add(c);
                lock (a) { a.InGameId = DominoId; a.InRoomId = roomId; }
                reply["roomInfo"] = new JsonObject
                {
                    ["roomid"] = roomId, ["roomtype"] = room.Type,
                    ["fixRoomPrivate"] = new JsonObject
                    {
                        ["minGold"] = room.MinGold, ["maxGold"] = room.MaxGold, ["blind"] = room.Blind, ["maxPlayer"] = room.Seats, ["fastBetMode"] = room.Fast,
                    }.ToJsonString(),
                };
                replies.Add(Message(41, reply));
                replies.Add(GameMessage(DominoId, 1, DominoSeats(t, -1, false)));
                return;
            }
            replies.Add(Message(41, reply));
        }

        // Sitting down at the domino table the player watches (cmd 29, after its coins were taken): the chair and the
        // chips; a refused seat gives the coins back and answers 8.
        private void DominoSat(Connection c, JsonObject body, long take, List<JsonObject> replies)
        {
            if (take <= 0 || Str(body, "gameid") != DominoId && !dominoTables.Values.Any(x => x.Watchers.Contains(c))) return;
            List<(Connection, JsonObject)> pushes = new List<(Connection, JsonObject)>();
            lock (dominoGate)
            {
                DominoTable t = dominoTables.Values.FirstOrDefault(x => x.Watchers.Contains(c));
                if (t == null) return;
                int chair = Int(body, "chair");
                string err = Array.Exists(t.Seats, s => s != null && s.Connection == c) ? "You are already seated."
                    : chair < 0 || chair >= t.Seats.Length ? "No such seat."
                    : t.Seats[chair] != null ? "This seat is taken."
                    : take < t.Room.MinGold ? "The buy-in is too little: at least " + t.Room.MinGold.ToString("N0") + "."
                    : null;
                Account a = c.Account;
                if (err != null)
                {
                    lock (a) a.Coin += take;
                    replies.Add(GameMessage(DominoId, 8, new JsonObject { ["errmsg"] = err }));
                    return;
                }
                t.Seats[chair] = new DominoSeat { Connection = c, Account = a, Id = a.Id, Name = Display(a), Icon = a.Icon, Jetton = take };
                if (DominoRobots && t.Seats.Count(s => s != null) == 1)
                {
                    int free = Enumerable.Range(1, t.Seats.Length - 1).Select(i => (chair + i) % t.Seats.Length).First(i => t.Seats[i] == null);
                    t.Seats[free] = new DominoSeat { Id = "robot" + (free + 1), Name = "Bot " + (free + 1), Icon = ((free + 3) % 10).ToString(), Jetton = 50 * t.Room.MinGold };
                }
                DominoPushAll(t, 1, w => DominoSeats(t, chair, true), pushes);
                if (t.Status == 0 && t.WaitFrom == DateTime.MaxValue) t.WaitFrom = DateTime.UtcNow;
            }
            Send(pushes);
        }

        private JsonObject DominoSeats(DominoTable t, int changed, bool sitDown) => new JsonObject
        {
            ["changedChair"] = changed, ["sitDown"] = sitDown,
            ["members"] = new JsonArray(Enumerable.Range(0, t.Seats.Length).Select(i => (JsonNode)DominoMember(t, i, null)).ToArray()),
        };

        // A seat as the messages carry it (hisMemberInfo); its dominoes only for the seat's own connection.
        private static JsonObject DominoMember(DominoTable t, int chair, Connection to)
        {
            DominoSeat s = t.Seats[chair];
            return new JsonObject
            {
                ["iChairId"] = chair, ["bIsSet"] = s != null, ["playerid"] = s?.Id ?? "", ["name"] = s?.Name ?? "", ["icon"] = s?.Icon ?? "0",
                ["totalJetton"] = s?.Jetton ?? 0, ["turnJetton"] = s?.TurnBet ?? 0, ["betState"] = s?.BetState ?? 0,
                ["isPlaying"] = s != null && s.Playing,
                ["handCards"] = new JsonArray((s != null && to != null && s.Connection == to ? s.Hand : new int[0]).Select(x => (JsonNode)x).ToArray()),
            };
        }

        private void DominoPushAll(DominoTable t, int sub, Func<Connection, JsonObject> body, List<(Connection, JsonObject)> pushes)
        {
            foreach (Connection w in t.Watchers)
                pushes.Add((w, GameMessage(DominoId, sub, body(w))));
        }

        // A round starts when two seats have at least a blind.
        private void DominoStart(DominoTable t, List<(Connection, JsonObject)> pushes)
        {
            List<int> ready = Enumerable.Range(0, t.Seats.Length).Where(i => t.Seats[i] != null && t.Seats[i].Jetton >= t.Room.Blind).ToList();
            if (ready.Count < 2)
            {
                t.Status = 0;
                t.WaitFrom = DateTime.MaxValue;
                return;
            }
            List<int> deck = DominoSet.ToList();
            int[][] set = DominoNextDeal;
            DominoNextDeal = null;
            if (set != null)
                foreach (int[] hand in set.Where(h => h != null)) deck.RemoveAll(hand.Contains);
            deck = deck.OrderBy(_ => dominoRandom.Next()).ToList();
            for (int i = 0; i < t.Seats.Length; i++)
            {
                DominoSeat s = t.Seats[i];
                if (s == null) continue;
                s.Playing = ready.Contains(i);
                s.Folded = s.AllIn = s.Acted = false;
                s.TurnBet = 0;
                s.BetState = 0;
                s.PreSelect = 0;
                s.Hand = new int[0];
                if (!s.Playing) continue;
                if (set != null && i < set.Length && set[i] != null) s.Hand = set[i];
                else
                {
                    s.Hand = deck.Take(4).ToArray();
                    deck.RemoveRange(0, 4);
                }
            }
            t.Status = 1;
            t.WaitFrom = DateTime.MaxValue;
            t.GameNum++;
            t.Pot = 0;
            t.MaxBet = 0;
            t.Dealer = DominoNext(t, t.Dealer);
            int small = DominoNext(t, t.Dealer), big = DominoNext(t, small);
            DominoPut(t, small, t.Room.Blind / 2, 1);
            DominoPut(t, big, t.Room.Blind, 2);
            t.Seats[small].Acted = t.Seats[big].Acted = false;
            DominoPushAll(t, 2, w => new JsonObject
            {
                ["gameNum"] = t.GameNum, ["dealerChair"] = t.Dealer, ["blind"] = t.Room.Blind, ["pot"] = t.Pot,
                ["members"] = new JsonArray(Enumerable.Range(0, t.Seats.Length).Select(i => (JsonNode)DominoMember(t, i, w)).ToArray()),
                ["myCards"] = new JsonArray((t.Seats.FirstOrDefault(s => s != null && s.Connection == w)?.Hand ?? new int[0]).Select(x => (JsonNode)x).ToArray()),
            }, pushes);
            DominoTurn(t, DominoNext(t, big), pushes);
        }

        // The next chair in the round after the given one (a seat still able to bet).
        private static int DominoNext(DominoTable t, int from)
        {
            for (int i = 1; i <= t.Seats.Length; i++)
            {
                int c = ((from + i) % t.Seats.Length + t.Seats.Length) % t.Seats.Length;
                DominoSeat s = t.Seats[c];
                if (s != null && s.Playing && !s.Folded && !s.AllIn) return c;
            }
            return -1;
        }

        private static void DominoPut(DominoTable t, int chair, long chips, int state)
        {
            DominoSeat s = t.Seats[chair];
            chips = Math.Min(chips, s.Jetton);
            s.Jetton -= chips;
            s.TurnBet += chips;
            t.Pot += chips;
            t.MaxBet = Math.Max(t.MaxBet, s.TurnBet);
            s.BetState = state;
            if (s.Jetton == 0) s.AllIn = true;
            s.Acted = true;
        }

        private void DominoTurn(DominoTable t, int chair, List<(Connection, JsonObject)> pushes)
        {
            List<DominoSeat> inRound = t.Seats.Where(s => s != null && s.Playing && !s.Folded).ToList();
            bool even = inRound.All(s => s.AllIn || (s.Acted && s.TurnBet == t.MaxBet));
            if (inRound.Count < 2 || chair < 0 || even || inRound.Count(s => !s.AllIn) == 0 || (inRound.Count(s => !s.AllIn) == 1 && t.Seats[chair].TurnBet == t.MaxBet))
            {
                DominoCompare(t, pushes);
                return;
            }
            t.Cur = chair;
            DominoSeat seat = t.Seats[chair];
            t.Deadline = DateTime.UtcNow.AddSeconds(seat.Robot ? DominoRobotSeconds : DominoTurnSeconds);
            long call = t.MaxBet - seat.TurnBet;
            DominoPushAll(t, 3, w => new JsonObject
            {
                ["chair"] = chair, ["seconds"] = (int)Math.Ceiling(seat.Robot ? DominoRobotSeconds : DominoTurnSeconds),
                ["bShowCheck"] = call == 0, ["bShowBet"] = seat.Jetton > call + t.Room.Blind,
                ["callValue"] = Math.Min(call, seat.Jetton), ["iAllInVal"] = seat.Jetton, ["minBet"] = call + t.Room.Blind,
            }, pushes);
            if (!seat.Robot && seat.PreSelect > 0) DominoPreSelected(t, chair, pushes);
        }

        // The move chosen ahead, taken at the seat's turn (check: only when there is nothing to call).
        private void DominoPreSelected(DominoTable t, int chair, List<(Connection, JsonObject)> pushes)
        {
            DominoSeat s = t.Seats[chair];
            bool canCheck = s.TurnBet == t.MaxBet;
            int state = s.PreSelect switch
            {
                1 => 8,
                2 => canCheck ? 3 : 8,
                3 => canCheck ? 3 : -1,
                4 => canCheck ? 3 : 4,
                5 => canCheck ? -1 : 4,
                6 => 7,
                _ => -1,
            };
            if (state < 0) return;
            s.PreSelect = 0;
            DominoBet(t, chair, state, pushes);
        }

        // A move of the seat at its turn (EnBetState: 3 check, 4 call, 5/6 bet a blind over the highest, 7 all in, 8 fold).
        private string DominoBet(DominoTable t, int chair, int state, List<(Connection, JsonObject)> pushes)
        {
            if (t.Status != 1 || t.Cur != chair) return "It is not your turn.";
            DominoSeat s = t.Seats[chair];
            long call = t.MaxBet - s.TurnBet;
            long before = s.TurnBet;
            switch (state)
            {
                case 3:
                    if (call > 0) return "You cannot check: call " + call.ToString("N0") + " or fold.";
                    s.BetState = 3;
                    s.Acted = true;
                    break;
                case 4: DominoPut(t, chair, call, 4); break;
                case 5:
                case 6:
                    if (s.Jetton <= call + t.Room.Blind) return "Not enough chips to bet.";
                    DominoPut(t, chair, call + t.Room.Blind, state);
                    break;
                case 7: DominoPut(t, chair, s.Jetton, 7); break;
                case 8:
                    s.Folded = true;
                    s.BetState = 8;
                    s.Acted = true;
                    break;
                default: return "Unknown move.";
            }
            long put = s.TurnBet - before;
            t.Deadline = DateTime.MaxValue;
            DominoPushAll(t, 4, w => new JsonObject
            {
                ["chair"] = chair, ["betState"] = s.BetState, ["chip"] = put, ["turnJetton"] = s.TurnBet, ["remain"] = s.Jetton, ["pot"] = t.Pot,
            }, pushes);
            DominoTurn(t, DominoNext(t, chair), pushes);
            return null;
        }

        // A hand's rank: its type (5 six gods ... 2 small series, 1 points) then its points.
        private static int DominoRank(int[] hand)
        {
            int[,] pips = new int[4, 2];
            for (int i = 0; i < 4; i++) { pips[i, 0] = hand[i] / 10 % 10; pips[i, 1] = hand[i] % 10; }
            int sum = 0;
            for (int i = 0; i < 4; i++) sum += pips[i, 0] + pips[i, 1];
            int nonEmptySum = 0;
            for (int i = 0; i < 4; i++) if (pips[i, 0] != 0 || pips[i, 1] != 0) nonEmptySum += pips[i, 0] + pips[i, 1];
            bool sixGod = Enumerable.Range(0, 4).All(i => pips[i, 0] + pips[i, 1] == 6);
            bool twin = Enumerable.Range(0, 4).All(i => pips[i, 0] == pips[i, 1]);
            int type = sixGod ? 5 : twin ? 4 : nonEmptySum >= 39 ? 3 : sum <= 9 ? 2 : 1;
            int first = (pips[0, 0] + pips[0, 1] + pips[1, 0] + pips[1, 1]) % 10;
            int second = (pips[2, 0] + pips[2, 1] + pips[3, 0] + pips[3, 1]) % 10;
            return type * 100 + (type == 1 ? first * 10 + second : 0);
        }

        // EN_PlayerLootCardsType of a hand: 2 six gods, 3 twin series, 4 big series, 5 small series, 1 none.
        private static int DominoWinType(int[] hand)
        {
            switch (DominoRank(hand) / 100)
            {
                case 5: return 2;
                case 4: return 3;
                case 3: return 4;
                case 2: return 5;
                default: return 1;
            }
        }

        private void DominoCompare(DominoTable t, List<(Connection, JsonObject)> pushes)
        {
            t.Status = 2;
            t.Cur = -1;
            List<int> left = Enumerable.Range(0, t.Seats.Length).Where(i => t.Seats[i] != null && t.Seats[i].Playing && !t.Seats[i].Folded).ToList();
            int best = left.Max(i => DominoRank(t.Seats[i].Hand));
            List<int> winners = left.Where(i => DominoRank(t.Seats[i].Hand) == best).ToList();
            long share = t.Pot / winners.Count;
            JsonArray pots = new JsonArray();
            foreach (int w in winners)
            {
                long win = share + (w == winners[0] ? t.Pot - share * winners.Count : 0);
                t.Seats[w].Jetton += win;
                pots.Add(new JsonObject { ["winChair"] = w, ["playerid"] = t.Seats[w].Id, ["winJetton"] = win, ["potJetton"] = t.Pot });
            }
            DominoJackpot += t.Pot / 1000;
            JsonArray players = new JsonArray();
            foreach (int i in Enumerable.Range(0, t.Seats.Length).Where(i => t.Seats[i] != null && t.Seats[i].Playing))
            {
                DominoSeat s = t.Seats[i];
                long jackpot = !s.Folded && winners.Contains(i) && DominoRank(s.Hand) / 100 == 5 ? DominoJackpot / 100 : 0;
                DominoJackpot -= jackpot;
                if (jackpot > 0) lock (JackpotWins) JackpotWins.Add(new JackpotWin { GameId = DominoId, Type = 1, Date = DateTime.Now.ToString("yyyy-MM-dd"), Name = s.Name, Win = jackpot, RoomId = int.Parse(t.Room.Id) });
                s.Jetton += jackpot;
                long wallet = s.Account == null ? 0 : s.Account.Coin;
                players.Add(new JsonObject
                {
                    ["CharId"] = i, ["playerid"] = s.Id, ["name"] = s.Name, ["winType"] = s.Folded ? 1 : DominoWinType(s.Hand),
                    ["handCards"] = new JsonArray((s.Folded ? new int[0] : s.Hand).Select(x => (JsonNode)x).ToArray()),
                    ["totalJetton"] = s.Jetton, ["allPacketJetton"] = wallet + s.Jetton, ["jackpotJetton"] = jackpot,
                });
            }
            JsonObject result = new JsonObject { ["GameResult"] = pots, ["AllPlayerCmpRes"] = players };
            t.History.Insert(0, new JsonObject { ["gameNum"] = t.GameNum, ["players"] = players.DeepClone() });
            DominoPushAll(t, 5, w => (JsonObject)result.DeepClone(), pushes);
            t.Pot = 0;
            t.Deadline = DateTime.MaxValue;
            t.WaitFrom = DateTime.UtcNow;
        }

        private void DominoStand(DominoTable t, int chair, List<(Connection, JsonObject)> pushes)
        {
            DominoSeat s = t.Seats[chair];
            if (t.Status == 1 && s.Playing && !s.Folded)
            {
                if (t.Cur == chair) DominoBet(t, chair, 8, pushes);
                else { s.Folded = true; s.BetState = 8; }
            }
            if (s.Account != null) lock (s.Account) s.Account.Coin += s.Jetton;
            t.Seats[chair] = null;
            if (t.Seats.All(x => x == null || x.Robot))
                for (int i = 0; i < t.Seats.Length; i++) t.Seats[i] = null;
            DominoPushAll(t, 1, w => DominoSeats(t, chair, false), pushes);
            if (t.Seats.All(x => x == null)) { t.Status = 0; t.Dealer = -1; t.Deadline = t.WaitFrom = DateTime.MaxValue; }
        }

        private JsonObject DominoLeave(DominoTable t, Connection c, int chair, List<(Connection, JsonObject)> pushes)
        {
            if (chair >= 0) DominoStand(t, chair, pushes);
            t.Watchers.Remove(c);
            pushes.RemoveAll(p => p.Item1 == c);
            Account a = c.Account;
            if (a == null) return new JsonObject { ["result"] = true, ["coin"] = 0 };
            lock (a) { if (a.InGameId == DominoId) { a.InGameId = ""; a.InRoomId = ""; } }
            return new JsonObject { ["result"] = true, ["coin"] = a.Coin };
        }

        private void DominoMove(List<(Connection, JsonObject)> pushes)
        {
            lock (dominoGate)
            {
                foreach (DominoTable t in dominoTables.Values)
                {
                    // a player whose connection is gone leaves the table
                    foreach (Connection gone in t.Watchers.Where(w => w.Loop != null && w.Loop.IsCompleted).ToList())
                        DominoLeave(t, gone, Array.FindIndex(t.Seats, s => s != null && s.Connection == gone), pushes);
                    DateTime now = DateTime.UtcNow;
                    if (t.Status == 1 && t.Cur >= 0 && now >= t.Deadline)
                    {
                        DominoSeat s = t.Seats[t.Cur];
                        bool canCheck = s.TurnBet == t.MaxBet;
                        DominoBet(t, t.Cur, canCheck ? 3 : s.Robot ? 4 : 8, pushes);
                    }
                    else if (t.Status != 1 && t.WaitFrom != DateTime.MaxValue
                        && now >= t.WaitFrom.AddSeconds(t.Status == 2 ? DominoResultSeconds : DominoStartSeconds))
                    {
                        foreach (DominoSeat s in t.Seats.Where(s => s != null)) s.Playing = false;
                        DominoStart(t, pushes);
                    }
                }
            }
        }
    }
}
