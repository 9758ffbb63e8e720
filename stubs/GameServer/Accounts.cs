// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// Its in-memory account store: accounts, passwords, coins, the token of the last login and each account's bank.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Account
    {
        public string Id;
        public string Name;
        public string Nick = ""; // the display name; empty until the player sets one
        public string Password;
        public long Coin;
        public string Icon = "0";
        public int Language;
        public string Email = "";
        public string Phone = "";
        public string Token; // null until the account logs in
        public bool ShowCashier; // whether the login shows the player the cashier (on for demo and registered accounts)
        public string InGameId = "", InRoomId = ""; // the room the player sits in, if any
        public List<string> Mail = new List<string>(); // mails the player sent: title, a newline, the text
        // The bank (lock the account): the player's bank account (empty until registered), the coins kept in the bank,
        // its records (oldest first) and the time of the last withdrawal taken.
        public string BankName = "";
        public string BankAccNumber = "";
        public string BankAccName = "";
        public long BankCoin;
        public List<BankRecord> BankRecords = new List<BankRecord>();
        public DateTime LastWithdraw = DateTime.MinValue;
    }

    // A deposit or withdrawal of an account's bank: when (server time), which, how much, and the deposit's date as the
    // player gave it (empty: none given).
    public class BankRecord
    {
        public DateTime Time;
        public bool IsDeposit;
        public long Amount;
        public string Date = "";
    }

    public class AccountStore
    {
        private readonly object gate = new object();
        private readonly Dictionary<string, Account> byName = new Dictionary<string, Account>();
        private int nextId = 10001;

        // Adds an account; false if the name is empty or taken.
        public bool TryAdd(string account, string password, long coin, out Account created)
        {
            created = null;
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password)) return false;
            lock (gate)
            {
                if (byName.ContainsKey(account)) return false;
                created = new Account { Id = (nextId++).ToString(), Name = account, Password = password, Coin = coin };
                byName[account] = created;
                return true;
            }
        }

        public void AddAccount(string account, string password, long coin)
        {
            if (!TryAdd(account, password, coin, out Account created))
                throw new ArgumentException("account name empty or taken: " + account);
            created.Nick = account;
        }

        // Every account, as a snapshot.
        public Account[] All()
        {
            lock (gate) return new List<Account>(byName.Values).ToArray();
        }

        public Account Find(string account)
        {
            if (account == null) return null;
            lock (gate) return byName.TryGetValue(account, out Account a) ? a : null;
        }

        public Account FindByToken(string id, string token)
        {
            if (string.IsNullOrEmpty(token)) return null;
            lock (gate)
            {
                foreach (Account a in byName.Values)
                    if (a.Id == id && a.Token == token) return a;
            }
            return null;
        }

        // Coins of an account, or -1 if there is no such account.
        public long CoinOf(string account)
        {
            lock (gate) return byName.TryGetValue(account ?? "", out Account a) ? a.Coin : -1;
        }

        public void SetCoin(string account, long coin)
        {
            lock (gate) byName[account].Coin = coin;
        }
    }
}
