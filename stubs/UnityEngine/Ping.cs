// Stand-in for the Unity engine's Ping: an ICMP echo to the address (System.Net.NetworkInformation), its
// round trip in milliseconds once done (-1 when it got no answer).
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class Ping
    {
        readonly Task<System.Net.NetworkInformation.PingReply> reply;

        public Ping(string address)
        {
            ip = address;
            reply = new System.Net.NetworkInformation.Ping().SendPingAsync(address, 2000);
        }

        public string ip { get; }
        public bool isDone => reply.IsCompleted;
        public int time => reply.IsCompletedSuccessfully && reply.Result.Status == System.Net.NetworkInformation.IPStatus.Success
            ? (int)reply.Result.RoundtripTime : -1;

        public void DestroyPing()
        {
        }
    }
}
