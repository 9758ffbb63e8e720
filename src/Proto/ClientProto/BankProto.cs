using System;

namespace ClientProto
{
    /// <summary>A bank account: the bank, the account's number and the name on it.</summary>
    [Serializable]
    public class bankInfo
    {
        public string bankName;
        public string accNumber;
        public string accName;
    }

    /// <summary>A bank the server takes, with the length of its account numbers.</summary>
    [Serializable]
    public class bankNameLengthInfo
    {
        public string bankName;
        public int accNumberLength;
    }

    /// <summary>A deposit or withdrawal of the bank's records.</summary>
    [Serializable]
    public class bankTransInfo
    {
        public string time;
        public string ket;
        public string nominal;
        public string status;
    }

    /// <summary>A deposit and the bonus it earned.</summary>
    [Serializable]
    public class bankBonusInfo
    {
        public string time;
        public long amount;
        public long bonus;
    }

    /// <summary>Every bank request: the page of the bank asked for (type: 1 deposit, 2 withdraw, 3 records, 4 bonus),
    /// the account to register, the amount and date of a deposit or withdrawal, the day and page of records.</summary>
    [Serializable]
    public class CS_CMD_BANK_body
    {
        public int type;
        public bool isLobby;
        public string tbcode;
        public bankInfo bank;
        public long amount;
        public string date;
        public int page;
    }

    [Serializable]
    public class CS_CMD_BANK
    {
        public int cmd;
        public CS_CMD_BANK_body body;
    }

    [Serializable]
    public class CS_CMD_BANK_RULE_body
    {
        public int ruleType;
    }

    [Serializable]
    public class CS_CMD_BANK_RULE
    {
        public int cmd;
        public CS_CMD_BANK_RULE_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_body
    {
        public bool result;
        public string errmsg;
        public bool isShowInsertBank;
    }

    /// <summary>The bank page asked for when there is no page to show: an error, or no account registered yet.</summary>
    [Serializable]
    public class SC_CMD_QUERY_BANK
    {
        public int cmd;
        public SC_CMD_QUERY_BANK_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_NAME_LENGTH_body
    {
        public bool result;
        public string errmsg;
        public bankNameLengthInfo[] bank;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_NAME_LENGTH
    {
        public int cmd;
        public SC_CMD_QUERY_BANK_NAME_LENGTH_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_DEPOSIT_body
    {
        public bankInfo yourBank;
        public bankInfo transToBan;
        public string date;
        public long depositAmount;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_DEPOSIT
    {
        public int cmd;
        public SC_CMD_QUERY_BANK_DEPOSIT_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_WITHDRAW_body
    {
        public bankInfo bank;
        public long balance;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_WITHDRAW
    {
        public int cmd;
        public SC_CMD_QUERY_BANK_WITHDRAW_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_STATUS_body
    {
        public string date;
        public bankTransInfo[] trans;
    }

    /// <summary>The bank's records (all of them, or those of one day).</summary>
    [Serializable]
    public class SC_CMD_QUERY_BANK_STATUS
    {
        public int cmd;
        public SC_CMD_QUERY_BANK_STATUS_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_BONUS_body
    {
        public bankBonusInfo[] bonus;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_BONUS
    {
        public int cmd;
        public SC_CMD_QUERY_BANK_BONUS_body body;
    }

    [Serializable]
    public class SC_CMD_BANK_RULE_body
    {
        public bool result;
        public string errmsg;
        public string content;
    }

    /// <summary>The bank's rules, shown before the bank opens (none: the bank opens at once).</summary>
    [Serializable]
    public class SC_CMD_BANK_RULE
    {
        public int cmd;
        public SC_CMD_BANK_RULE_body body;
    }
}
