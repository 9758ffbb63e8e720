using ClientProto;

/// <summary>The store: the server's answer to a paid purchase's receipt, handed to the store page.</summary>
public partial class LobbyManager
{
    void OnStoreReceipt(JsonWrapper msg)
    {
        SC_SUBS_ADD_CHIPS reply = msg.Parse<SC_SUBS_ADD_CHIPS>();
        if (reply.result)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.PurchaseSuccess, reply);
        }
        else
        {
            GameManager.tran(reply.errmsg, GameManager.MsgType.enType_Box);
        }
    }
}
