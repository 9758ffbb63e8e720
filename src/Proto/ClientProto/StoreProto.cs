/*
 * Chip purchase: the request sends the product id, receipt and transaction id; the flat answer
 * returns success, error text and two coin amounts.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_SUBS_ADD_CHIPS
    {
        public int cmd;
        public string productId;
        public string receipt;
        public string transactionID;
    }

    [Serializable]
    public class SC_SUBS_ADD_CHIPS
    {
        public int cmd;
        public bool result;
        public string errmsg;
        public long chargeCoin;
        public long exCoinNum;
    }
}
