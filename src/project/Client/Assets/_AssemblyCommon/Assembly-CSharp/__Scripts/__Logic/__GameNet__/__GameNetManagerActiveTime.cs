public static partial class __GameNetManager
{
    /// <summary>The client counts the server as heard from at that time (a table that has just sent a request, or
    /// that asks to reconnect a little later).</summary>
    public static void SetLastActiveTime(float time)
    {
        lastGetHeartBeatTime = time;
    }
}
