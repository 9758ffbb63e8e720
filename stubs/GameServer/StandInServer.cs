// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// WebSocket (path "/") with JSON text frames as /tmp/spec/protocol.md says, plus GET /server.dat and /ad.html.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public partial class StandInServer
    {
        // Game ids on the game list, with the names shown for them.
        private static readonly (int id, string name)[] Games =
        {
            (4, "Texas Hold'em"), (5, "Domino"), (6, "Seven Poker"), (7, "Roulette"), (13, "Sic Bo"),
            (14, "Big Two"), (17, "Five Dragon"), (21, "Birds Party"), (30, "Joker Poker"), (40, "4D Lottery"),
        };

        private readonly object gate = new object();
        private readonly List<Connection> connections = new List<Connection>();
        private HttpListener listener;
        private string announcement;
        private int nextConnectionId = 1;

        public int Port { get; private set; }
        public int MinVersion { get; set; }
        public AccountStore Accounts { get; } = new AccountStore();
        public List<string> Received { get; } = new List<string>(); // lock Received, or use ReceivedSnapshot()
        public Action<string> Log { get; set; } // gets one line per request; null = quiet

        // The text served at GET /server.dat; by default a welcome line with the current UTC time.
        public string Announcement
        {
            get { return announcement ?? "Welcome to the casino! Server time: " + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss") + " UTC"; }
            set { announcement = value; }
        }

        public StandInServer(int port = 0)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
        }

        public string BaseUrl => "http://127.0.0.1:" + Port + "/";

        public void AddAccount(string account, string password, long coin) => Accounts.AddAccount(account, password, coin);
        public long CoinOf(string account) => Accounts.CoinOf(account);

        public string[] ReceivedSnapshot()
        {
            lock (Received) return Received.ToArray();
        }

        public void Start()
        {
            lock (gate)
            {
                if (listener != null) return;
                listener = new HttpListener();
                listener.Prefixes.Add(BaseUrl);
                listener.Start();
                HttpListener current = listener;
                Task.Run(() => AcceptLoop(current));
            }
        }

        // Stops listening first (a client's reconnect is refused), then closes every connection (close frame, then the socket).
        public void Stop()
        {
            HttpListener old;
            Connection[] open;
            lock (gate)
            {
                old = listener;
                listener = null;
                open = connections.ToArray();
                connections.Clear();
            }
            if (old == null) return;
            try { old.Close(); } catch (Exception) { }
            StopGames();
            Task.WaitAll(Array.ConvertAll(open, c => Task.Run(c.Close)));
        }

        private async Task AcceptLoop(HttpListener l)
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = await l.GetContextAsync(); }
                catch (Exception) { return; } // listener closed
                _ = Task.Run(() => Serve(ctx));
            }
        }

        private async Task Serve(HttpListenerContext ctx)
        {
            try
            {
                if (ctx.Request.IsWebSocketRequest)
                {
                    HttpListenerWebSocketContext wsc = await ctx.AcceptWebSocketAsync(null);
                    Connection c;
                    bool stopped;
                    lock (gate)
                    {
                        c = new Connection(this, wsc.WebSocket, nextConnectionId++);
                        stopped = listener == null;
                        if (!stopped) connections.Add(c);
                    }
                    if (stopped) { c.Close(); return; }
                    Log?.Invoke("connection " + c.Number + " opened");
                    c.Loop = c.ReceiveLoop();
                    await c.Loop;
                    lock (gate) connections.Remove(c);
                    Log?.Invoke("connection " + c.Number + " closed");
                    return;
                }
                string path = ctx.Request.Url.AbsolutePath;
                Log?.Invoke(ctx.Request.HttpMethod + " " + path);
                if (ctx.Request.HttpMethod == "GET" && path == "/server.dat")
                    Reply(ctx, 200, "text/plain; charset=utf-8", Announcement);
                else if (ctx.Request.HttpMethod == "GET" && path == "/ad.html")
                    Reply(ctx, 200, "text/html; charset=utf-8",
                        "<!DOCTYPE html>\n<html><head><title>Casino</title></head>\n" +
                        "<body><h1>Casino</h1><p>Play every day for more coins.</p></body></html>\n");
                else
                    Reply(ctx, 404, "text/plain; charset=utf-8", "not found\n");
            }
            catch (Exception e)
            {
                Log?.Invoke("error: " + e.Message);
            }
        }

        private static void Reply(HttpListenerContext ctx, int status, string type, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        // Answers one request of a connection; returns the replies, in order.
        private List<JsonObject> Handle(Connection c, JsonObject msg)
        {
            List<JsonObject> replies = new List<JsonObject>();
            int cmd = Int(msg, "cmd");
            JsonObject body = msg["body"] as JsonObject ?? new JsonObject();
            switch (cmd)
            {
                case 1: // login
                {
                    JsonObject data = new JsonObject { ["id"] = "", ["token"] = "", ["name"] = "", ["coin"] = 0L, ["icon"] = "0" };
                    JsonObject reply = new JsonObject
                    {
                        ["result"] = false, ["errmsg"] = "", ["data"] = data, ["gameDownloadUrlBase"] = BaseUrl + "games/",
                        ["isShowCashier"] = false, ["isShowChat"] = true, ["isShowChat_game5"] = true, ["gameId"] = new JsonArray(),
                        ["isChips"] = false, ["newIconGameId"] = new JsonArray(), ["centerGameId"] = 0, ["logoUrl"] = "", ["updateUrl"] = "",
                    };
                    Account a = Accounts.Find(Str(body, "account"));
                    bool ok = false;
                    if (Int(body, "version") < MinVersion)
                    {
                        reply["errmsg"] = "329";
                        reply["updateUrl"] = BaseUrl + "update.html";
                    }
                    else if (a == null || a.Password != Str(body, "password"))
                        reply["errmsg"] = "account or password is wrong";
                    else
                    {
                        a.Token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
                        a.Language = Int(body, "language");
                        c.Account = a;
                        ok = true;
                        reply["result"] = true;
                        data["id"] = a.Id; data["token"] = a.Token; data["name"] = a.Nick; data["coin"] = a.Coin; data["icon"] = a.Icon;
                        reply["isShowCashier"] = a.ShowCashier;
                    }
                    replies.Add(Message(1, reply));
                    if (ok)
                    {
                        replies.Add(Message(4, new JsonObject { ["ip_data"] = new JsonArray(new JsonObject
                            { ["id"] = 1, ["name"] = "Stand-in server", ["ip"] = "127.0.0.1", ["port"] = Port }) }));
                        JsonArray games = new JsonArray();
                        foreach ((int id, string name) in Games)
                            games.Add(new JsonObject { ["gameId"] = id, ["name"] = name, ["roomCount"] = 1 });
                        replies.Add(Message(3, new JsonObject { ["games"] = games }));
                    }
                    break;
                }
                case 2: // register
                {
                    string name = Str(body, "account");
                    bool ok = Accounts.TryAdd(name, Str(body, "password"), 100000, out Account a);
                    if (ok) { a.Email = Str(body, "email"); a.Phone = Str(body, "phone"); a.Language = Int(body, "language"); a.ShowCashier = true; }
                    string err = ok ? "" : string.IsNullOrEmpty(name) || string.IsNullOrEmpty(Str(body, "password"))
                        ? "account and password must not be empty" : "account already exists";
                    replies.Add(Message(2, new JsonObject { ["result"] = ok, ["errmsg"] = err }));
                    break;
                }
                case 6: // heartbeat
                    replies.Add(new JsonObject { ["cmd"] = 6, ["logicSeq"] = Int(msg, "logicSeq") });
                    break;
                case 7: // reconnect login
                {
                    Account a = Accounts.FindByToken(Str(body, "playerId"), Str(body, "token"));
                    if (a != null) c.Account = a;
                    replies.Add(Message(7, new JsonObject { ["result"] = a != null }));
                    break;
                }
                case 8: // revert game
                    BirdsPartyRevert(c, replies);
                    replies.Add(Message(8, new JsonObject { ["result"] = true }));
                    break;
                case 10: // change display name: 3 to 12 characters
                case 11: // change avatar
                {
                    Account a = c.Account;
                    string name = Str(body, "name");
                    string err = a == null ? "not logged in" : cmd == 10 && (name.Length < 3 || name.Length > 12) ? "the name must have 3 to 12 characters" : "";
                    if (err.Length == 0 && cmd == 10) a.Nick = name;
                    if (err.Length == 0 && cmd == 11) a.Icon = Str(body, "icon");
                    replies.Add(Message(cmd, new JsonObject
                    {
                        ["result"] = err.Length == 0, ["errmsg"] = err,
                        ["data"] = a == null ? null : new JsonObject { ["id"] = a.Id, ["token"] = a.Token, ["name"] = a.Nick, ["coin"] = a.Coin, ["icon"] = a.Icon },
                    }));
                    break;
                }
                case 13: // change password: the old one must match
                {
                    Account a = c.Account;
                    string err = a == null ? "not logged in" : a.Password != Str(body, "oldPassword") ? "the old password is wrong"
                        : Str(body, "newPassword").Length == 0 ? "the new password is empty" : "";
                    if (err.Length == 0) a.Password = Str(body, "newPassword");
                    replies.Add(Message(13, new JsonObject { ["result"] = err.Length == 0, ["errmsg"] = err }));
                    break;
                }
                case 14: // send mail: kept with the account
                {
                    Account a = c.Account;
                    string err = a == null ? "not logged in" : Str(body, "title").Length == 0 ? "the mail has no title" : "";
                    if (err.Length == 0) lock (a.Mail) a.Mail.Add(Str(body, "title") + "\n" + Str(body, "content"));
                    replies.Add(Message(14, new JsonObject { ["result"] = err.Length == 0, ["errmsg"] = err }));
                    break;
                }
                case 15: // jackpot winners of a game: the wins recorded so far, newest last
                {
                    JsonArray groups = new JsonArray();
                    lock (JackpotWins)
                        foreach (var g in JackpotWins.Where(w => w.GameId == Str(body, "gameid")).GroupBy(w => w.Type))
                        {
                            JsonArray items = new JsonArray();
                            foreach (var w in g) items.Add(new JsonObject { ["date"] = w.Date, ["name"] = w.Name, ["win"] = w.Win, ["roomId"] = w.RoomId });
                            groups.Add(new JsonObject { ["jackPotType"] = g.Key, ["nextSaveIndex"] = items.Count, ["itemList"] = items });
                        }
                    replies.Add(Message(15, new JsonObject { ["gameid"] = Str(body, "gameid"), ["jackpotGroupList"] = groups }));
                    break;
                }
                case 16: // quick seat: the kinds of Texas table open
                {
                    JsonArray rooms = new JsonArray();
                    foreach (GameRoom r in GameRooms.Where(r => r.GameId == TexasId)) rooms.Add(new JsonObject { ["roomType"] = r.Type, ["maxPlayer"] = TexasMax(r), ["isFast"] = r.Type == 4 });
                    replies.Add(Message(16, new JsonObject { ["gameid"] = Str(body, "gameid"), ["openThings"] = rooms }));
                    break;
                }
                case 17: // quick seat: the first Texas table that fits the level, size and speed asked for
                {
                    bool fast = body["isFast"] is JsonValue v && v.TryGetValue(out bool b) && b;
                    GameRoom room = GameRooms.FirstOrDefault(r => r.GameId == TexasId && r.Type == Int(body, "roomType") && TexasMax(r) == Int(body, "maxPlayer") && (r.Type == 4) == fast);
                    replies.Add(Message(17, new JsonObject
                    {
                        ["result"] = room != null, ["errmsg"] = room == null ? "no room fits" : "",
                        ["gameid"] = Str(body, "gameid"), ["roomid"] = room == null ? "" : room.Id,
                    }));
                    break;
                }
                case 18: // store: a paid purchase's receipt credits the chips of its pack
                {
                    Account a = c.Account;
                    long chips = StorePacks.TryGetValue(Str(msg, "productId").Substring(Str(msg, "productId").LastIndexOf('.') + 1), out long n) ? n : 0;
                    string err = a == null ? "not logged in" : Str(msg, "receipt").Length == 0 ? "the purchase has no receipt" : chips == 0 ? "unknown product" : "";
                    if (err.Length == 0) a.Coin += chips;
                    replies.Add(new JsonObject
                    {
                        ["cmd"] = 18, ["result"] = err.Length == 0, ["errmsg"] = err,
                        ["chargeCoin"] = err.Length == 0 ? chips : 0, ["exCoinNum"] = a == null ? 0 : a.Coin,
                    });
                    break;
                }
                case 87: // the buy-in dialog opened at a seat: nothing moves yet
                    replies.Add(new JsonObject { ["cmd"] = 87, ["gameid"] = Str(msg, "gameid"), ["sitNum"] = Int(msg, "sitNum") });
                    break;
                case 29: // sit down with coins taken to the table
                case 88: // enter a room with coins taken to the table
                case 89: // add chips at the table
                {
                    if (cmd == 29 && TexasSit(c, body, replies)) break;
                    Account a = c.Account;
                    long take = Long(body, "takeInJetton");
                    string err = a == null ? "not logged in" : take <= 0 ? "nothing to take in" : take > a.Coin ? "not enough coins" : "";
                    if (err.Length == 0) a.Coin -= take;
                    replies.Add(Message(cmd, new JsonObject
                    {
                        ["result"] = err.Length == 0, ["errmsg"] = err, ["gameid"] = Str(body, "gameid"),
                        ["roomid"] = Str(body, "roomid"), ["coin"] = a == null ? 0 : a.Coin + (cmd == 29 && err.Length == 0 && dominoTables.Values.Any(t => t.Watchers.Contains(c)) ? take : 0), // at a domino table: the wallet and the table's chips
                    }));
                    if (cmd == 29 && err.Length == 0) DominoSat(c, body, take, replies);
                    break;
                }
                case 12: // has the player read the mail: no mail is kept yet
                    replies.Add(Message(12, new JsonObject { ["isRead"] = true }));
                    break;
                case 46: // query current fixed room: the room the account is still in, if any
                {
                    Account a = c.Account;
                    replies.Add(Message(46, new JsonObject { ["isInRoom"] = a != null && a.InRoomId.Length > 0, ["gameid"] = a?.InGameId ?? "", ["roomid"] = a?.InRoomId ?? "" }));
                    break;
                }
                case 83: // ad url
                    replies.Add(new JsonObject { ["cmd"] = 83, ["isShow"] = true, ["url"] = BaseUrl + "ad.html" });
                    break;
                case 102: // language
                {
                    int language = Int(msg, "language");
                    if (c.Account != null) c.Account.Language = language;
                    replies.Add(new JsonObject { ["cmd"] = 102, ["language"] = language });
                    break;
                }
                default: // the bank's messages; game messages (cmd 9) and anything else: logged, not answered yet
                    if (!HandleBank(c, cmd, body, replies) && !HandleRooms(c, cmd, body, replies) && !HandleGame(c, cmd, msg, replies))
                        Log?.Invoke("connection " + c.Number + ": cmd " + cmd + " ignored");
                    break;
            }
            return replies;
        }

        // The chips each store pack gives, by the last part of its product id.
        private static readonly Dictionary<string, long> StorePacks = new Dictionary<string, long>
        {
            ["10000gold"] = 100000, ["25000gold"] = 275000, ["50000gold"] = 650000,
            ["100000gold"] = 1400000, ["200000gold"] = 3000000, ["500000gold"] = 8000000,
        };

        // A jackpot win, recorded by the games (domino's six gods): game, kind of win (1-4), when, who, how much, where.
        public class JackpotWin
        {
            public string GameId;
            public int Type;
            public string Date;
            public string Name;
            public long Win;
            public int RoomId;
        }

        public List<JackpotWin> JackpotWins { get; } = new List<JackpotWin>();

        private static JsonObject Message(int cmd, JsonObject body) => new JsonObject { ["cmd"] = cmd, ["body"] = body };

        private static string Str(JsonObject o, string key)
        {
            JsonNode n = o[key];
            return n == null ? "" : n is JsonValue v && v.TryGetValue(out string s) ? s : n.ToJsonString();
        }

        private static long Long(JsonObject o, string key)
        {
            if (o[key] is JsonValue v)
            {
                if (v.TryGetValue(out long l)) return l;
                if (v.TryGetValue(out string s) && long.TryParse(s, out l)) return l;
            }
            return 0;
        }

        private static int Int(JsonObject o, string key)
        {
            if (o[key] is JsonValue v)
            {
                if (v.TryGetValue(out int i)) return i;
                if (v.TryGetValue(out string s) && int.TryParse(s, out i)) return i;
            }
            return 0;
        }

        private partial class Connection
        {
            private readonly StandInServer server;
            private readonly WebSocket socket;
            private readonly SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);
            public readonly int Number;
            public Account Account; // the logged-in account, or null
            public Task Loop; // the receive loop, once started

            public Connection(StandInServer server, WebSocket socket, int number)
            {
                this.server = server;
                this.socket = socket;
                Number = number;
            }

            public async Task ReceiveLoop()
            {
                byte[] buffer = new byte[8192];
                List<byte> message = new List<byte>();
                try
                {
                    while (socket.State == WebSocketState.Open)
                    {
                        WebSocketReceiveResult r = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                        if (r.MessageType == WebSocketMessageType.Close)
                        {
                            if (socket.State == WebSocketState.CloseReceived) await Send(null);
                            break;
                        }
                        message.AddRange(new ArraySegment<byte>(buffer, 0, r.Count));
                        if (!r.EndOfMessage) continue;
                        string text = Encoding.UTF8.GetString(message.ToArray());
                        message.Clear();
                        lock (server.Received) server.Received.Add(text);
                        server.Log?.Invoke("connection " + Number + " <- " + text);
                        List<JsonObject> replies;
                        try { replies = server.Handle(this, JsonNode.Parse(text) as JsonObject ?? new JsonObject()); }
                        catch (Exception e) { server.Log?.Invoke("connection " + Number + ": bad request: " + e.Message); continue; }
                        foreach (JsonObject reply in replies) await Send(reply.ToJsonString());
                    }
                }
                catch (Exception) { } // the socket was closed under us
                socket.Abort();
            }

            // A message the server sends without a request (a game's round), in order with the replies.
            public Task Push(JsonObject message) => Send(message.ToJsonString());

            // Sends one text frame, or the close frame when text is null; one send at a time.
            private async Task Send(string text)
            {
                await sendLock.WaitAsync();
                try
                {
                    using CancellationTokenSource timeout = new CancellationTokenSource(2000);
                    if (text == null)
                        await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", timeout.Token);
                    else
                        await socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, timeout.Token);
                }
                finally { sendLock.Release(); }
            }

            public void Close()
            {
                try { Send(null).Wait(1000); } catch (Exception) { }
                try { Loop?.Wait(500); } catch (Exception) { } // give the client a moment to answer the close
                socket.Abort();
            }
        }
    }
}
