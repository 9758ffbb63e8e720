// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// Birds Party (game 21), a cascading slot, one room (2101) where each player plays alone: entering (cmd 41, the room's
// table info: the bets, the stage, the free game if one is under way, the last result), a spin (cmd 9, sub 1: the bet
// taken from the wallet), the free spins (sub 2, ten of them, nothing taken), changing the bet (sub 10), leaving (cmd
// 32, answered with sub 11), coming back after a lost step (cmd 8: the room's info again) and the player sent out
// (sub 11 with the reason) when idle too long or a spin's bet is beyond the wallet; a request refused is answered
// with sub 11, result false, and the reason. Each answer to the player's own messages carries the player's logic sequence.
// The board: stage 1 to 3 has 4, 5 or 6 columns of as many rows (posx the column, posy the row from the bottom),
// symbols 1-7 birds and 8 the free symbol. A spin draws the board; every orthogonally joined group of at least 4 alike
// birds goes and wins bet * bird * (size - 3); the rest drops and new symbols fall in from the top; again until no
// group is left. Each group of more than 5 counts toward the stage (10 of them: the next stage, after the third the
// first). Three free symbols on the board as it lands win ten free spins (again in the free game: ten more).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public partial class StandInServer
    {
        private const string BirdsPartyId = "21";
        private const string BirdsPartyRoom = "2101";
        private const int BirdsFreeSymbol = 8, BirdsFreeSpins = 10, BirdsStageTotal = 10, BirdsMinGroup = 4;
        private static readonly int[] BirdsBets = { 10, 20, 50, 100, 200, 500 };

        // The symbols drawn next (a test's choice; column by column from the bottom, then each stage's new symbols
        // column by column), used before random ones; and seconds a player may stay idle before being sent out.
        public Queue<int> BirdsPartyNextSymbols { get; } = new Queue<int>();
        public double BirdsPartyIdleSeconds { get; set; } = 600;

        private readonly object birdsGate = new object();
        private readonly Dictionary<string, BirdsPlayer> birdsPlayers = new Dictionary<string, BirdsPlayer>(); // by account id
        private readonly Random birdsRandom = new Random();
        private Timer birdsTimer;
        private int birdsRound = 1;

        private class BirdsPlayer
        {
            public Connection Connection;
            public Account Account;
            public int Seq;
            public int Bet = BirdsBets[0];
            public int Stage = 1, StageCount;
            public int FreeTotal, FreeUsed, FreeWon;
            public long FreeWin;
            public string LastMessage = "";
            public DateTime LastActive = DateTime.UtcNow;
        }

        // Answers Birds Party's requests; false for anything else.
        private bool HandleBirdsParty(Connection c, int cmd, JsonObject msg, List<JsonObject> replies)
        {
            JsonObject body = msg["body"] as JsonObject ?? new JsonObject();
            lock (birdsGate)
            {
                BirdsPlayer p = c.Account == null ? null : birdsPlayers.GetValueOrDefault(c.Account.Id);
                if (cmd == 41 && Str(body, "gameid") == BirdsPartyId)
                    BirdsEnter(c, Str(body, "roomid"), replies);
                else if (cmd == 32 && p != null && p.Connection == c)
                    replies.Add(BirdsSendOut(p, ""));
                else if (cmd == 9 && Str(msg, "gameid") == BirdsPartyId && p != null)
                {
                    JsonObject data = GameData(msg);
                    p.Connection = c;
                    p.LastActive = DateTime.UtcNow;
                    p.Seq++;
                    replies.Add(BirdsMessage(p, Int(msg, "subcmd"), data));
                }
                else
                    return false;
            }
            return true;
        }

        // After a lost step (cmd 8): the room's info again, as on entering, for a player at the table.
        private void BirdsPartyRevert(Connection c, List<JsonObject> replies)
        {
            lock (birdsGate)
                if (c.Account != null && birdsPlayers.TryGetValue(c.Account.Id, out BirdsPlayer p))
                    replies.Add(Message(41, BirdsRoom(p, true)));
        }

        private void BirdsEnter(Connection c, string roomId, List<JsonObject> replies)
        {
            Account a = c.Account;
            string err = a == null ? "not logged in" : roomId != BirdsPartyRoom ? "no such room" : "";
            if (err.Length > 0)
            {
                replies.Add(Message(41, new JsonObject { ["result"] = false, ["errmsg"] = err, ["gameid"] = BirdsPartyId, ["roomid"] = roomId }));
                return;
            }
            if (birdsTimer == null) birdsTimer = new Timer(_ => BirdsTick(), null, 100, 100);
            bool back = birdsPlayers.TryGetValue(a.Id, out BirdsPlayer p);
            if (!back) birdsPlayers[a.Id] = p = new BirdsPlayer { Account = a };
            p.Connection = c;
            p.LastActive = DateTime.UtcNow;
            lock (a) { a.InGameId = BirdsPartyId; a.InRoomId = BirdsPartyRoom; }
            replies.Add(Message(41, BirdsRoom(p, back)));
        }

        private JsonObject BirdsRoom(BirdsPlayer p, bool back)
        {
            bool free = p.FreeTotal > 0;
            JsonObject info = new JsonObject
            {
                ["logicSeq"] = p.Seq, ["roomType"] = 1, ["betCnt"] = p.Bet, ["betArry"] = new JsonArray(BirdsBets.Select(b => (JsonNode)b).ToArray()),
                ["stageInfo"] = BirdsStage(p), ["gameStatus"] = free ? 2 : 1, ["playerState"] = free ? 4 : 1,
                ["sceneInfo"] = free ? new JsonObject { ["totalWin"] = p.FreeWin, ["curFreeTimes"] = p.FreeUsed, ["TotalFreeTimes"] = p.FreeTotal }.ToJsonString() : "",
                ["gameUniqueId"] = birdsRound.ToString(), ["lastSubMessage"] = p.LastMessage,
            };
            Account a = p.Account;
            return new JsonObject
            {
                ["result"] = true, ["errmsg"] = "", ["gameid"] = BirdsPartyId, ["roomid"] = BirdsPartyRoom, ["isReconnect"] = back,
                ["roomInfo"] = new JsonObject { ["roomid"] = BirdsPartyRoom, ["roomtype"] = 1, ["fixRoomPrivate"] = info.ToJsonString() },
                ["memberlist"] = new JsonArray(new JsonObject { ["id"] = a.Id, ["name"] = a.Nick.Length > 0 ? a.Nick : a.Name, ["icon"] = a.Icon, ["jetton"] = a.Coin, ["chair"] = 0 }),
            };
        }

        private static JsonObject BirdsStage(BirdsPlayer p) => new JsonObject
        {
            ["curStage"] = p.Stage, ["curStageSymbol"] = p.Stage, ["curStageSymbolCnt"] = p.StageCount, ["curStageSymbolTotal"] = BirdsStageTotal,
        };

        // A game message of the player: the answer, numbered in the player's sequence.
        private JsonObject BirdsReply(BirdsPlayer p, int subCmd, JsonObject data)
        {
            data["logicSeq"] = p.Seq;
            return GameMessage(BirdsPartyId, subCmd, data);
        }

        private JsonObject BirdsLeave(BirdsPlayer p, bool result, string reason) => GameMessage(BirdsPartyId, 11, new JsonObject
        {
            ["levelPlayerId"] = p.Account.Id, ["result"] = result, ["jetton"] = p.Account.Coin, ["reason"] = reason, ["bMustOut"] = result,
        });

        // The player out of the table (leaving, or sent out for the reason given).
        private JsonObject BirdsSendOut(BirdsPlayer p, string reason)
        {
            birdsPlayers.Remove(p.Account.Id);
            lock (p.Account) { p.Account.InGameId = ""; p.Account.InRoomId = ""; }
            return BirdsLeave(p, true, reason);
        }

        private JsonObject BirdsMessage(BirdsPlayer p, int subCmd, JsonObject data)
        {
            Account a = p.Account;
            if (subCmd == 10)
            {
                int bet = Int(data, "bet");
                if (!BirdsBets.Contains(bet) || p.FreeTotal > 0) return BirdsLeave(p, false, "This bet can't be chosen now.");
                p.Bet = bet;
                return BirdsReply(p, 10, new JsonObject { ["bet"] = bet });
            }
            if (subCmd == 1)
            {
                if (p.FreeTotal > 0) return BirdsLeave(p, false, "The free game is under way.");
                lock (a)
                {
                    if (a.Coin < p.Bet) return BirdsSendOut(p, "Not enough coins.");
                    a.Coin -= p.Bet;
                }
                int lastStage = p.Stage;
                JsonObject result = BirdsSpin(p, out long win, out int free);
                lock (a) a.Coin += win;
                if (free >= 3) { p.FreeTotal = BirdsFreeSpins; p.FreeUsed = 0; p.FreeWin = 0; p.FreeWon = 1; }
                result["iBet"] = p.Bet; result["periode"] = (birdsRound++).ToString(); result["curJetton"] = a.Coin;
                result["iTotalWinScore"] = win; result["bHaveSmallGame"] = free >= 3; result["freeGameOverride"] = 1; // the main game pays x1
                result["lastStage"] = lastStage;
                return BirdsKeep(p, 1, result);
            }
            if (subCmd == 2)
            {
                if (p.FreeTotal == 0 || p.FreeUsed >= p.FreeTotal) return BirdsLeave(p, false, "No free spins left.");
                p.FreeUsed++;
                JsonObject result = BirdsSpin(p, out long win, out int free);
                lock (a) a.Coin += win;
                p.FreeWin += win;
                if (free >= 3) { p.FreeTotal += BirdsFreeSpins; p.FreeWon++; }
                result["curJetton"] = a.Coin; result["iTotalWinScore"] = p.FreeWin; result["curTotalFreeTimes"] = p.FreeTotal;
                result["curUseFreeTimes"] = p.FreeUsed; result["bAddSmallGame"] = free >= 3; result["freeGameOverride"] = p.FreeWon;
                if (p.FreeUsed >= p.FreeTotal) p.FreeTotal = p.FreeUsed = 0;
                return BirdsKeep(p, 2, result);
            }
            return BirdsLeave(p, false, "Unknown request.");
        }

        // The result, kept as the player's last message (to play it again on coming back).
        private JsonObject BirdsKeep(BirdsPlayer p, int subCmd, JsonObject result)
        {
            JsonObject reply = BirdsReply(p, subCmd, result);
            p.LastMessage = new JsonObject { ["gameid"] = BirdsPartyId, ["subcmd"] = subCmd, ["body"] = new JsonObject { ["privatedata"] = result.ToJsonString() } }.ToJsonString();
            return reply;
        }

        private int BirdsDraw() => BirdsPartyNextSymbols.Count > 0 ? BirdsPartyNextSymbols.Dequeue() : birdsRandom.Next(40) == 0 ? BirdsFreeSymbol : 1 + birdsRandom.Next(7);

        // Draws the board at the player's stage and runs its cascade: the board as it landed, the stages with what
        // goes, what it wins and what falls in; the win, the free symbols on the landed board; the stage moves on.
        private JsonObject BirdsSpin(BirdsPlayer p, out long win, out int freeSymbols)
        {
            int size = p.Stage + 3;
            List<List<int>> board = Enumerable.Range(0, size).Select(_ => Enumerable.Range(0, size).Select(__ => BirdsDraw()).ToList()).ToList();
            JsonArray all = new JsonArray();
            for (int x = 0; x < size; x++)
                for (int y = 0; y < size; y++)
                    all.Add(new JsonObject { ["posx"] = x, ["posy"] = y, ["symbol"] = board[x][y] });
            freeSymbols = board.Sum(col => col.Count(s => s == BirdsFreeSymbol));
            JsonArray stages = new JsonArray();
            win = 0;
            while (true)
            {
                List<List<(int x, int y)>> groups = BirdsGroups(board);
                if (groups.Count == 0) break;
                JsonArray gone = new JsonArray();
                long stageWin = 0;
                HashSet<(int, int)> cells = new HashSet<(int, int)>();
                foreach (List<(int x, int y)> g in groups)
                {
                    int bird = board[g[0].x][g[0].y];
                    stageWin += (long)p.Bet * bird * (g.Count - 3);
                    if (g.Count > 5) p.StageCount++;
                    foreach ((int x, int y) in g)
                    {
                        cells.Add((x, y));
                        gone.Add(new JsonObject { ["posx"] = x, ["posy"] = y, ["symbol"] = bird });
                    }
                }
                JsonArray added = new JsonArray();
                for (int x = 0; x < size; x++)
                {
                    int col = x;
                    board[x] = board[x].Where((s, y) => !cells.Contains((col, y))).ToList();
                    while (board[x].Count < size)
                    {
                        int s = BirdsDraw();
                        added.Add(new JsonObject { ["posx"] = x, ["posy"] = board[x].Count, ["symbol"] = s });
                        board[x].Add(s);
                    }
                }
                win += stageWin;
                stages.Add(new JsonObject { ["allPoint"] = gone, ["winScore"] = stageWin, ["addPoint"] = added });
            }
            if (p.StageCount >= BirdsStageTotal)
            {
                p.StageCount -= BirdsStageTotal;
                p.Stage = p.Stage % 3 + 1;
            }
            JsonObject result = BirdsStage(p);
            result["allSymbol"] = all;
            result["delInfo"] = stages;
            return result;
        }

        // The groups of at least BirdsMinGroup orthogonally joined alike birds.
        private static List<List<(int x, int y)>> BirdsGroups(List<List<int>> board)
        {
            List<List<(int x, int y)>> groups = new List<List<(int x, int y)>>();
            HashSet<(int, int)> seen = new HashSet<(int, int)>();
            for (int x = 0; x < board.Count; x++)
                for (int y = 0; y < board[x].Count; y++)
                {
                    if (!seen.Add((x, y)) || board[x][y] == BirdsFreeSymbol) continue;
                    List<(int x, int y)> group = new List<(int x, int y)> { (x, y) };
                    for (int i = 0; i < group.Count; i++)
                        foreach ((int nx, int ny) in new[] { (group[i].x + 1, group[i].y), (group[i].x - 1, group[i].y), (group[i].x, group[i].y + 1), (group[i].x, group[i].y - 1) })
                            if (nx >= 0 && nx < board.Count && ny >= 0 && ny < board[nx].Count && board[nx][ny] == board[x][y] && seen.Add((nx, ny)))
                                group.Add((nx, ny));
                    if (group.Count >= BirdsMinGroup) groups.Add(group);
                }
            return groups;
        }

        // Sends out the players idle longer than BirdsPartyIdleSeconds.
        private void BirdsTick()
        {
            List<(Connection, JsonObject)> pushes = new List<(Connection, JsonObject)>();
            lock (birdsGate)
                foreach (BirdsPlayer p in birdsPlayers.Values.Where(p => (DateTime.UtcNow - p.LastActive).TotalSeconds > BirdsPartyIdleSeconds).ToList())
                {
                    pushes.Add((p.Connection, BirdsSendOut(p, "You were idle too long and left the table.")));
                }
            foreach ((Connection c, JsonObject m) in pushes)
                try { c.Push(m).Wait(2000); } catch (Exception) { }
        }
    }
}
