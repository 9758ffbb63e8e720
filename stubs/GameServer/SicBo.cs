// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// Sic bo (game 13): its rooms run on the roulette tables' loop (Games.cs: entering with cmd 41, leaving with cmd 32,
// bets, confirm, undo, clear, same, double, the player's history and a round's detail, the round's phases) with
// three dice instead of a ball. Here: its odds and limits, which bets the dice pay, the room's statistics (13), the
// dice of the last rounds (16), and the bet errors (17).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class StandInServer
    {
        private const string SicBoId = "13";

        // The round's times, in seconds: betting open, bets closed before the shake, the shake, the result shown.
        public double SicBoBetSeconds { get; set; } = 20;
        public double SicBoStopSeconds { get; set; } = 1;
        public double SicBoDealSeconds { get; set; } = 3;
        public double SicBoResultSeconds { get; set; } = 4;
        // The dice of the next results (a test's choice, three faces 1-6); null: random dice.
        public int[] SicBoNextDice { get; set; }

        // The kinds of spot (the client's enSicBoOddsType) in order, and what each pays for one coin; a total's kind is
        // SicBoSum4 + total - 4.
        private const int SicBoBigSmall = 0, SicBoAnyTriple = 1, SicBoTriple = 2, SicBoTwoFaces = 3, SicBoSingle = 4,
            SicBoOddEven = 5, SicBoPair = 6, SicBoSum4 = 7;
        private static readonly float[] SicBoOdds = { 1, 30, 180, 5, 1, 1, 10, 50, 30, 18, 12, 8, 6, 6, 6, 6, 8, 12, 18, 30, 50 };
        // On a triple big/small and odd/even lose; the totals are paid (the client's enLeopardType.EAT_EXCEPT_NUMBER_DICE).
        private const int SicBoLeopardType = 2;

        private readonly Dictionary<RouletteTable, List<(int round, int[] dice)>> sicBoRolls = new Dictionary<RouletteTable, List<(int, int[])>>();

        // The room's odds and limits: a spot paying 10 or more takes a tenth of the room's most.
        private static void SicBoLimits(RouletteTable t)
        {
            t.Odds = (float[])SicBoOdds.Clone();
            t.MinList = Enumerable.Repeat(t.Room.BlindMin, SicBoOdds.Length).ToArray();
            t.MaxList = SicBoOdds.Select(o => o >= 10 ? Math.Max(t.Room.BlindMin, t.Room.BlindMax / 10) : t.Room.BlindMax).ToArray();
        }

        // The room's part of the enter answer: the roulette's, with the chips without the custom one, and the triple's rule.
        private JsonObject SicBoRoomInfo(RouletteTable t, RoulettePlayer p)
        {
            JsonObject info = RoomInfo(t, p);
            JsonArray chips = info["blindShow"].AsArray();
            chips.RemoveAt(chips.Count - 1);
            JsonObject status = info["gameStatus"].AsObject();
            status.Remove("bigBallList");
            status["leopardType"] = SicBoLeopardType;
            return info;
        }

        private static int BetErrorSub(RoulettePlayer p) => p.GameId == SicBoId ? 17 : 16;

        // Whether the bet's number names a spot of its kind on the table.
        private static bool ValidStart(RouletteTable t, RouletteBet b)
        {
            if (t.Room.GameId != SicBoId) return b.Start >= 1 && b.Start <= t.Room.Balls;
            switch (b.Type)
            {
                case SicBoBigSmall: return b.Start == 4 || b.Start == 17;
                case SicBoOddEven: return b.Start == 5 || b.Start == 6;
                case SicBoAnyTriple: return b.Start == 0;
                case SicBoTwoFaces: return b.Start / 10 >= 1 && b.Start / 10 < b.Start % 10 && b.Start % 10 <= 6;
                case SicBoTriple:
                case SicBoSingle:
                case SicBoPair: return b.Start >= 1 && b.Start <= 6;
                default: return b.Start == b.Type - SicBoSum4 + 4;
            }
        }

        // What a bet pays back with these dice, stake included; 0 when it loses.
        private static long SicBoPayout(RouletteTable t, RouletteBet b, int[] dice)
        {
            int sum = dice.Sum();
            bool triple = dice[0] == dice[1] && dice[1] == dice[2];
            int Count(int face) => dice.Count(d => d == face);
            bool wins;
            switch (b.Type)
            {
                case SicBoBigSmall: wins = !triple && (b.Start == 4 ? sum <= 10 : sum >= 11); break;
                case SicBoOddEven: wins = !triple && sum % 2 == (b.Start == 5 ? 1 : 0); break;
                case SicBoAnyTriple: wins = triple; break;
                case SicBoTriple: wins = Count(b.Start) == 3; break;
                case SicBoPair: wins = Count(b.Start) >= 2; break;
                case SicBoTwoFaces: wins = Count(b.Start / 10) > 0 && Count(b.Start % 10) > 0; break;
                case SicBoSingle: return Count(b.Start) == 0 ? 0 : (long)(b.Count * (1 + Count(b.Start) * t.Odds[b.Type]));
                default: wins = sum == b.Start && (!triple || SicBoLeopardType == 2); break;
            }
            return wins ? (long)(b.Count * (t.Odds[b.Type] + 1)) : 0;
        }

        // The room's statistics: the totals of its last rounds (newest first), even/odd and small/big counts of them.
        private static JsonObject SicBoBallLists(RouletteTable t)
        {
            List<int> totals = t.Balls.Select(d => d / 100 + d / 10 % 10 + d % 10).ToList();
            return new JsonObject
            {
                ["balls"] = new JsonArray(totals.Select(s => (JsonNode)s).ToArray()),
                ["evenLists"] = new JsonArray(totals.Count(s => s % 2 == 0), totals.Count(s => s % 2 != 0)),
                ["bigLists"] = new JsonArray(totals.Count(s => s <= 10), totals.Count(s => s > 10)),
            };
        }

        // The dice are shown: three faces (the test's, or random); the table keeps them as digits (e.g. 356).
        private void SicBoResult(RouletteTable t, List<(Connection, JsonObject)> pushes)
        {
            int[] dice = SicBoNextDice != null && SicBoNextDice.Length == 3 && SicBoNextDice.All(d => d >= 1 && d <= 6)
                ? (int[])SicBoNextDice.Clone()
                : new[] { rouletteRandom.Next(1, 7), rouletteRandom.Next(1, 7), rouletteRandom.Next(1, 7) };
            int packed = dice[0] * 100 + dice[1] * 10 + dice[2];
            t.Balls.Insert(0, packed);
            if (t.Balls.Count > 20) t.Balls.RemoveAt(20);
            foreach (RouletteTable gone in sicBoRolls.Keys.Where(k => !rouletteTables.ContainsValue(k)).ToList()) sicBoRolls.Remove(gone);
            if (!sicBoRolls.TryGetValue(t, out List<(int, int[])> rolls)) sicBoRolls[t] = rolls = new List<(int, int[])>();
            rolls.Insert(0, (t.Round, dice));
            if (rolls.Count > 20) rolls.RemoveAt(20);
            Settle(t, pushes, packed, new JsonArray(dice[0], dice[1], dice[2]), b => SicBoPayout(t, b, dice), SicBoBallLists(t));
        }

        // A sic bo table message: the room's statistics (13) and dice (16) here, the rest as at the roulette table.
        private void SicBoMessage(Connection c, int subCmd, JsonObject data, List<JsonObject> replies, List<(Connection, JsonObject)> pushes)
        {
            RouletteTable t = FindTable(c, out RoulettePlayer p);
            if (t == null) return;
            if (subCmd == 13)
                replies.Add(GameMessage(SicBoId, 13, new JsonObject { ["bigBallList"] = SicBoBallLists(t) }));
            else if (subCmd == 16)
            {
                List<(int round, int[] dice)> rolls = sicBoRolls.TryGetValue(t, out List<(int, int[])> r) ? r : new List<(int, int[])>();
                replies.Add(GameMessage(SicBoId, 16, new JsonObject
                {
                    ["his"] = new JsonArray(rolls.Select(x => (JsonNode)new JsonObject
                        { ["periode"] = x.round, ["ball"] = new JsonArray(x.dice[0], x.dice[1], x.dice[2]) }).ToArray()),
                }));
            }
            else
                RouletteMessage(c, subCmd, data, replies, pushes);
        }
    }
}
