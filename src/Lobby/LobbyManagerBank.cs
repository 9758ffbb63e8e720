using ClientProto;
using UnityEngine;

/// <summary>The bank (cashier): the page of each tab, registering the player's bank account, deposits, withdrawals,
/// the records and the bonus list, the rules; the server's answers go to the open bank page as events.</summary>
public partial class LobbyManager
{
    /// <summary>Asks for the bank page of a tab (1 deposit, 2 withdraw, 3 records, 4 bonus list); from a game, not the
    /// lobby, with the table's code.</summary>
    public void RequestBankPage(int type, bool isLobby, string tbcode)
    {
        SendBank(CmdType.CMD_QUERY_BANK, new CS_CMD_BANK_body { type = type, isLobby = isLobby, tbcode = tbcode });
    }

    /// <summary>Asks for the banks an account may be registered at, with the length of their account numbers.</summary>
    public void RequestBankNameLength()
    {
        SendBank(CmdType.CMD_QUERY_BANK_NAME_LENGTH, new CS_CMD_BANK_body());
    }

    public void RequestInsertBank(bankInfo bank)
    {
        SendBank(CmdType.CMD_BANK_INSERT, new CS_CMD_BANK_body { bank = bank });
    }

    /// <summary>Reports a deposit of that amount made on that date (yyyy-MM-dd).</summary>
    public void RequestDeposit(long amount, string date)
    {
        SendBank(CmdType.CMD_BANK_DEPOSIT, new CS_CMD_BANK_body { amount = amount, date = date });
    }

    public void RequestWithdraw(long amount)
    {
        SendBank(CmdType.CMD_BANK_WITHDRAW, new CS_CMD_BANK_body { amount = amount });
    }

    /// <summary>Asks for the bank's records of a day (yyyy-MM-dd; empty: every day), of the lobby or of a number game.</summary>
    public void RequestBankRecords(int recordType, string day, int page)
    {
        SendBank(CmdType.CMD_QUERY_BANK_RECORD, new CS_CMD_BANK_body { type = recordType, date = day, page = page });
    }

    /// <summary>The bank page is closed: the pages showing the player's coins show what the bank left.</summary>
    public void CloseBankPage()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.UpdateCoin, null);
    }

    void SendBank(CmdType cmd, CS_CMD_BANK_body body)
    {
        __GameNetManager.SendMsg(JsonUtility.ToJson(new CS_CMD_BANK { cmd = (int)cmd, body = body }));
    }

    void OnQueryBank(JsonWrapper msg)
    {
        NotifyQueryBank(new QueryBankEventParam { queryBank = msg.Parse<SC_CMD_QUERY_BANK>() });
    }

    void OnQueryBankNameLength(JsonWrapper msg)
    {
        NotifyQueryBank(new QueryBankEventParam { queryNameLength = msg.Parse<SC_CMD_QUERY_BANK_NAME_LENGTH>() });
    }

    void OnQueryBankDeposit(JsonWrapper msg)
    {
        NotifyQueryBank(new QueryBankEventParam { queryDeposit = msg.Parse<SC_CMD_QUERY_BANK_DEPOSIT>() });
    }

    void OnQueryBankWithdraw(JsonWrapper msg)
    {
        NotifyQueryBank(new QueryBankEventParam { queryWithdraw = msg.Parse<SC_CMD_QUERY_BANK_WITHDRAW>() });
    }

    void OnQueryBankStatus(JsonWrapper msg)
    {
        NotifyQueryBank(new QueryBankEventParam { queryStatus = msg.Parse<SC_CMD_QUERY_BANK_STATUS>() });
    }

    /// <summary>The bonus list: each deposit with the bonus it earned.</summary>
    void OnQueryBankBonus(JsonWrapper msg)
    {
        NotifyQueryBank(new QueryBankEventParam { queryBonus = msg.Parse<SC_CMD_QUERY_BANK_BONUS>() });
    }

    void NotifyQueryBank(QueryBankEventParam param)
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.QueryBank, param);
    }

    void OnBankInsert(JsonWrapper msg)
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.InsertBank, new BankResultEventParam { insertBank = msg.Parse<SC_CMD_RESULT>() });
    }

    /// <summary>A deposit or withdrawal taken: the wallet holds the coins the server says.</summary>
    void OnBankDeposit(JsonWrapper msg)
    {
        SC_CMD_RESULT reply = msg.Parse<SC_CMD_RESULT>();
        SetBankCoin(reply);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.InsertBank, new BankResultEventParam { deposit = reply });
    }

    void OnBankWithdraw(JsonWrapper msg)
    {
        SC_CMD_RESULT reply = msg.Parse<SC_CMD_RESULT>();
        SetBankCoin(reply);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.InsertBank, new BankResultEventParam { withdraw = reply });
    }

    void SetBankCoin(SC_CMD_RESULT reply)
    {
        if (reply.body.result && LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo() != null)
        {
            LMMonoSingleton<LoginManager>.GetInstance().setAllCoin(reply.body.coin);
        }
    }

    void OnQueryBankRecord(JsonWrapper msg)
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.QueryBankRecord, msg.Parse<SC_CMD_QUERY_BANK_STATUS>());
    }

    /// <summary>The bank's rules, shown before the bank opens.</summary>
    void OnBankRule(JsonWrapper msg)
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.QueryDepositRule, new BankRuleEventParam { bankRule = msg.Parse<SC_CMD_BANK_RULE>() });
    }
}

/// <summary>What the server answered a bank page request with (one of them is set).</summary>
public class QueryBankEventParam
{
    public SC_CMD_QUERY_BANK_BONUS queryBonus;
    public SC_CMD_QUERY_BANK_DEPOSIT queryDeposit;
    public SC_CMD_QUERY_BANK_WITHDRAW queryWithdraw;
    public SC_CMD_QUERY_BANK_STATUS queryStatus;
    public SC_CMD_QUERY_BANK queryBank;
    public SC_CMD_QUERY_BANK_NAME_LENGTH queryNameLength;
}

/// <summary>The result of registering a bank account, a deposit or a withdrawal (one of them is set).</summary>
public class BankResultEventParam
{
    public SC_CMD_RESULT insertBank;
    public SC_CMD_RESULT deposit;
    public SC_CMD_RESULT withdraw;
}

public class BankRuleEventParam
{
    public SC_CMD_BANK_RULE bankRule;
}
