// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// The bank of each account: the player registers a bank account, deposits move coins from the wallet into the bank,
// withdrawals move them back; every move is a record, every deposit has a bonus on the bonus list.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class StandInServer
    {
        // The banks an account may be registered at, with the length of their account numbers.
        private static readonly (string name, int length)[] Banks = { ("BCA", 10), ("BNI", 10), ("BRI", 15), ("Mandiri", 13) };

        // The bank's own account, that deposits are transferred to.
        private static readonly (string name, string number, string holder) HouseBank = ("BCA", "8800112233", "Program Casino");

        // The record type of the lobby's bank records; any other (a number game's, 88) lists the roulette and sic bo rounds.
        private const int LobbyRecords = 67;

        private string bankRules;

        // The bank's rules, shown before the bank opens (empty: the bank opens at once).
        public string BankRules
        {
            get { return bankRules ?? "Deposits and withdrawals are made in coins. One withdrawal a minute."; }
            set { bankRules = value; }
        }

        // Answers a bank request; false for any other cmd.
        private bool HandleBank(Connection c, int cmd, JsonObject body, List<JsonObject> replies)
        {
            if (cmd != 98 && (cmd < 20 || cmd > 28) && cmd != 30) return false;
            Account a = c.Account;
            if (a == null)
            {
                replies.Add(cmd == 30 ? Message(30, Records(Str(body, "date"), new List<BankRecord>()))
                    : Message(cmd, new JsonObject { ["result"] = false, ["errmsg"] = "not logged in" }));
                return true;
            }
            if (cmd == 30 && Int(body, "type") != LobbyRecords)
            {
                lock (rouletteGate) replies.Add(Message(30, NumberGameRecords(a.Id, Str(body, "date"))));
                return true;
            }
            lock (a)
            {
                switch (cmd)
                {
                    case 20: replies.Add(BankPage(a, Int(body, "type"))); break;
                    case 21: // the banks and the length of their account numbers
                    {
                        JsonArray banks = new JsonArray();
                        foreach ((string name, int length) in Banks) banks.Add(new JsonObject { ["bankName"] = name, ["accNumberLength"] = length });
                        replies.Add(Message(21, new JsonObject { ["result"] = true, ["errmsg"] = "", ["bank"] = banks }));
                        break;
                    }
                    case 26: replies.Add(Result(26, RegisterBank(a, body["bank"] as JsonObject ?? new JsonObject()), a)); break;
                    case 27: replies.Add(Result(27, Deposit(a, Long(body, "amount"), Str(body, "date")), a)); break;
                    case 28: replies.Add(Result(28, Withdraw(a, Long(body, "amount")), a)); break;
                    case 30: // the records of a day (empty: every day)
                    {
                        string day = Str(body, "date");
                        replies.Add(Message(30, Records(day, a.BankRecords.Where(r => r.Time.ToString("yyyy-MM-dd") == day || day.Length == 0))));
                        break;
                    }
                    case 98: replies.Add(Message(98, new JsonObject { ["result"] = true, ["errmsg"] = "", ["content"] = BankRules })); break;
                    default: // 22-25 are the server's answers, not requests
                        replies.Add(Message(cmd, new JsonObject { ["result"] = false, ["errmsg"] = "not a bank request" }));
                        break;
                }
            }
            return true;
        }

        // The page of a tab: 1 deposit, 2 withdraw (both need a registered bank account), 3 records, 4 bonus list.
        private JsonObject BankPage(Account a, int type)
        {
            if ((type == 1 || type == 2) && a.BankAccNumber.Length == 0)
                return Message(20, new JsonObject { ["result"] = true, ["errmsg"] = "", ["isShowInsertBank"] = true });
            JsonObject yourBank = new JsonObject { ["bankName"] = a.BankName, ["accNumber"] = a.BankAccNumber, ["accName"] = a.BankAccName };
            switch (type)
            {
                case 1:
                    return Message(22, new JsonObject
                    {
                        ["yourBank"] = yourBank,
                        ["transToBan"] = new JsonObject { ["bankName"] = HouseBank.name, ["accNumber"] = HouseBank.number, ["accName"] = HouseBank.holder },
                        ["date"] = DateTime.Now.ToString("yyyy-MM-dd"), ["depositAmount"] = 0,
                    });
                case 2:
                    return Message(23, new JsonObject { ["bank"] = yourBank, ["balance"] = a.BankCoin });
                case 3:
                    return Message(24, Records("", a.BankRecords));
                case 4:
                {
                    JsonArray bonus = new JsonArray();
                    foreach (BankRecord r in a.BankRecords.Where(r => r.IsDeposit).Reverse())
                        bonus.Add(new JsonObject { ["time"] = Day(r), ["amount"] = r.Amount, ["bonus"] = Bonus(r.Amount) });
                    return Message(25, new JsonObject { ["bonus"] = bonus });
                }
                default:
                    return Message(20, new JsonObject { ["result"] = false, ["errmsg"] = "no bank page " + type, ["isShowInsertBank"] = false });
            }
        }

        // Records, newest first.
        private static JsonObject Records(string day, IEnumerable<BankRecord> records)
        {
            JsonArray trans = new JsonArray();
            foreach (BankRecord r in records.Reverse())
                trans.Add(Row(r.Time.ToString("yyyy-MM-dd HH:mm:ss"), r.IsDeposit ? "Deposit" : "Withdraw", r.Amount, "Done"));
            return new JsonObject { ["date"] = day, ["trans"] = trans };
        }

        // The number games' records (88) from the account's roulette and sic bo rounds, newest first: with no day, a row a
        // day (its rounds and what they won or lost together); with a day, each round of it. Lock rouletteGate.
        private JsonObject NumberGameRecords(string id, string day)
        {
            List<RouletteHistory> rounds = rouletteHistory.TryGetValue(id, out List<RouletteHistory> h) ? h : new List<RouletteHistory>();
            JsonArray trans = new JsonArray();
            if (day.Length == 0)
                foreach (IGrouping<string, RouletteHistory> d in rounds.GroupBy(r => r.Time.ToString("yyyy-MM-dd")).Reverse())
                    trans.Add(Row(d.Key, "Rounds: " + d.Count(), d.Sum(r => r.WinLose), "Done"));
            else
                foreach (RouletteHistory r in rounds.Where(r => r.Time.ToString("yyyy-MM-dd") == day).Reverse())
                    trans.Add(Row(r.Time.ToString("yyyy-MM-dd HH:mm:ss"), (r.GameId == SicBoId ? "Sic Bo " : "Roulette ") + r.Periode, r.WinLose, r.WinLose > 0 ? "WIN" : "BET"));
            return new JsonObject { ["date"] = day, ["trans"] = trans };
        }

        // A row of the records: when, what, how much and its state.
        private static JsonObject Row(string time, string ket, long amount, string status) => new JsonObject
        {
            ["time"] = time, ["ket"] = ket, ["nominal"] = amount.ToString("#,0", CultureInfo.InvariantCulture), ["status"] = status,
        };

        // A deposit's bonus: 1 % of it.
        private static long Bonus(long amount) => amount / 100;

        // The day of a deposit: the one the player gave, else the day it was taken.
        private static string Day(BankRecord r) => r.Date.Length > 0 ? r.Date : r.Time.ToString("yyyy-MM-dd");

        private static JsonObject Result(int cmd, string err, Account a) =>
            Message(cmd, new JsonObject { ["result"] = err.Length == 0, ["errmsg"] = err, ["coin"] = a.Coin });

        // Registers the player's bank account: a bank on the list, an account number of its length, a name.
        private static string RegisterBank(Account a, JsonObject bank)
        {
            string name = Str(bank, "bankName"), number = Str(bank, "accNumber").Trim(), holder = Str(bank, "accName").Trim();
            int i = Array.FindIndex(Banks, b => b.name == name);
            if (i < 0) return "unknown bank " + name;
            if (number.Length != Banks[i].length || !number.All(char.IsDigit))
                return "an account number at " + name + " has " + Banks[i].length + " digits";
            if (holder.Length == 0) return "the account has no name";
            a.BankName = name;
            a.BankAccNumber = number;
            a.BankAccName = holder;
            return "";
        }

        // A deposit moves coins from the wallet into the bank.
        private static string Deposit(Account a, long amount, string date)
        {
            if (a.BankAccNumber.Length == 0) return "register a bank account first";
            if (amount <= 0) return "the amount must be more than 0";
            if (amount > a.Coin) return "you do not have that many coins";
            a.Coin -= amount;
            a.BankCoin += amount;
            a.BankRecords.Add(new BankRecord { Time = DateTime.Now, IsDeposit = true, Amount = amount, Date = date });
            return "";
        }

        // A withdrawal moves coins from the bank back into the wallet: not more than the balance, one a minute.
        private static string Withdraw(Account a, long amount)
        {
            if (a.BankAccNumber.Length == 0) return "register a bank account first";
            if (amount <= 0) return "the amount must be more than 0";
            if (amount > a.BankCoin) return "the amount is more than the balance";
            if ((DateTime.Now - a.LastWithdraw).TotalSeconds < 60) return "one withdrawal a minute: please wait";
            a.BankCoin -= amount;
            a.Coin += amount;
            a.LastWithdraw = DateTime.Now;
            a.BankRecords.Add(new BankRecord { Time = a.LastWithdraw, IsDeposit = false, Amount = amount });
            return "";
        }
    }
}
