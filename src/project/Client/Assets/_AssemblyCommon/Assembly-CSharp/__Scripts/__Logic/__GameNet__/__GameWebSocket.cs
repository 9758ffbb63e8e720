/*
 * A single client WebSocket is kept, with its socket-thread events marshalled to the main thread.
 * ConnectToService starts a background task that connects with a 5-second timeout and then reads
 * messages until the socket closes or fails. Every event from that task is queued through Post,
 * tagged with the connection's generation, and runs only when NowDetectSocketMsg drains the queue.
 * DisconnectService and each new connect bump the generation, so queued events from an older
 * socket are dropped instead of reaching the callbacks. Sends block the caller until SendAsync
 * completes.
 */
using System;
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// The client's WebSocket (System.Net.WebSockets). Socket events arrive on other threads and are handed to the
/// callbacks on the main thread by NowDetectSocketMsg, called each frame. Open: OnOpenCallBack("") on success,
/// or the error text; a close the client did not ask for: OnCloseCallBack(reason).
/// </summary>
public static class __GameWebSocket
{
    public static Action<string> OnOpenCallBack;
    public static Action<string> OnCloseCallBack;
    public static Action<byte[]> OnSendErrorCallBack;
    public static Action<string> OnWebMessageCallBack;

    static readonly ConcurrentQueue<Action> mEvents = new ConcurrentQueue<Action>();
    static ClientWebSocket mSocket;
    static CancellationTokenSource mCancel;
    /// <summary>
    /// Counts connections. Example: connect gives 1, disconnect gives 2, and a close event posted
    /// with 1 is then discarded.
    /// </summary>
    static int mGeneration;

    /// <summary>True once the client itself closed the socket, until it connects again.</summary>
    public static bool ClosedByClient { get; private set; }

    public static void ConnectToService(string url, bool binary)
    {
        DisconnectService();
        ClosedByClient = false;
        // Read after DisconnectService has already bumped the counter, so this connection's number
        // is newer than the old socket's.
        int generation = ++mGeneration;
        ClientWebSocket socket = new ClientWebSocket();
        CancellationTokenSource cancel = new CancellationTokenSource();
        mSocket = socket;
        mCancel = cancel;
        Task.Run(async () =>
        {
            try
            {
                // Linked to cancel, so either the 5-second limit or DisconnectService aborts
                // ConnectAsync. Either way the catch posts an open failure, though a failure after
                // a disconnect is dropped as stale.
                using (CancellationTokenSource timeout = CancellationTokenSource.CreateLinkedTokenSource(cancel.Token))
                {
                    timeout.CancelAfter(TimeSpan.FromSeconds(5));
                    await socket.ConnectAsync(new Uri(url), timeout.Token);
                }
            }
            catch (Exception e)
            {
                // An empty message text is replaced, because an empty string signals a successful
                // open to OnOpenCallBack.
                Post(generation, () => OnOpenCallBack?.Invoke(e.Message.Length > 0 ? e.Message : "connect failed"));
                return;
            }
            Post(generation, () => OnOpenCallBack?.Invoke(string.Empty));
            await ReceiveLoop(socket, cancel.Token, generation);
        });
    }

    static async Task ReceiveLoop(ClientWebSocket socket, CancellationToken token, int generation)
    {
        // A message longer than 64 KB arrives over several reads. The text is accumulated until
        // EndOfMessage.
        byte[] buffer = new byte[64 * 1024];
        StringBuilder text = new StringBuilder();
        // The decoder keeps a UTF-8 sequence split across two reads and finishes it on the next
        // read. Passing EndOfMessage as flush clears it at each message boundary.
        Decoder decoder = Encoding.UTF8.GetDecoder();
        char[] chars = new char[Encoding.UTF8.GetMaxCharCount(buffer.Length)];
        string reason = "closed by server";
        try
        {
            while (socket.State == WebSocketState.Open)
            {
                WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), token);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    break;
                }
                int charCount = decoder.GetChars(buffer, 0, result.Count, chars, 0, result.EndOfMessage);
                text.Append(chars, 0, charCount);
                if (result.EndOfMessage)
                {
                    string message = text.ToString();
                    text.Clear();
                    Post(generation, () => OnWebMessageCallBack?.Invoke(message));
                }
            }
        }
        catch (Exception e)
        {
            // Exceptions include the cancellation caused by DisconnectService. That close is
            // posted but dropped, because the generation has already moved on.
            reason = e.Message;
        }
        Post(generation, () => OnCloseCallBack?.Invoke(reason));
    }

    static void Post(int generation, Action action)
    {
        mEvents.Enqueue(() =>
        {
            // Compares against the generation when the event runs, not when it was queued.
            // Anything from an older or disconnected socket is therefore discarded.
            if (generation == mGeneration)
            {
                action();
            }
        });
    }

    /// <summary>
    /// Must be called on the main thread, since it runs every queued callback there.
    /// </summary>
    public static void NowDetectSocketMsg()
    {
        Action action;
        while (mEvents.TryDequeue(out action))
        {
            action();
        }
    }

    public static void DisconnectService()
    {
        if (mSocket == null)
        {
            return;
        }
        // Bumped before closing, so the receive loop's resulting close event is treated as stale
        // and never reaches OnCloseCallBack.
        ++mGeneration;
        ClosedByClient = true;
        ClientWebSocket socket = mSocket;
        mSocket = null;
        mCancel.Cancel();
        socket.Abort();
        socket.Dispose();
    }

    public static void WS_SendString(string msg)
    {
        Send(Encoding.UTF8.GetBytes(msg), WebSocketMessageType.Text);
    }

    public static void WS_SendData(byte[] datas)
    {
        Send(datas, WebSocketMessageType.Binary);
    }

    static void Send(byte[] data, WebSocketMessageType type)
    {
        // Copied to a local so a disconnect that nulls mSocket meanwhile does not change which
        // socket this send uses.
        ClientWebSocket socket = mSocket;
        if (socket == null || socket.State != WebSocketState.Open)
        {
            // This failure is reported synchronously on the caller's thread. A failure during the
            // send itself is queued instead.
            OnSendErrorCallBack?.Invoke(data);
            return;
        }
        int generation = mGeneration;
        // The lock allows one SendAsync at a time per socket, as ClientWebSocket permits only one
        // outstanding send. Wait blocks this thread until the frame is sent or fails.
        lock (socket)
        {
            try
            {
                socket.SendAsync(new ArraySegment<byte>(data), type, true, CancellationToken.None).Wait();
            }
            catch (Exception e)
            {
                Debug.LogError("WS send failed: " + e.Message);
                Post(generation, () => OnSendErrorCallBack?.Invoke(data));
            }
        }
    }
}
