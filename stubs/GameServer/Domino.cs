// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// Domino (IxlaRio "Point", game 5): the hall's room list (cmd 9 gameid "5" sub-command 20: rooms of 5 and 7 seats,
// each with its blind and buy-in range) and entering a room (cmd 41) as a watcher.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public partial class StandInServer
    {
        private const string DominoId = "5";

        // A domino room: its seats (5 or 7), blind, buy-in range and whether it is fast.
        private class DominoRoom
        {
            public string Id;
            public int Type, Seats;
            public long Blind, MinGold, MaxGold;
            public bool Fast;
        }

        private static readonly DominoRoom[] DominoRooms =
        {
            new DominoRoom { Id = "1", Type = 1, Seats = 5, Blind = 100, MinGold = 2000, MaxGold = 20000 },
            new DominoRoom { Id = "2", Type = 1, Seats = 7, Blind = 100, MinGold = 2000, MaxGold = 20000 },
            new DominoRoom { Id = "3", Type = 2, Seats = 5, Blind = 500, MinGold = 10000, MaxGold = 100000, Fast = true },
            new DominoRoom { Id = "4", Type = 2, Seats = 7, Blind = 1000, MinGold = 20000, MaxGold = 200000 },
        };

        private readonly object dominoGate = new object();
        private readonly Dictionary<string, DominoTable> dominoTables = new Dictionary<string, DominoTable>();

        private class DominoSeat
        {
            public Connection Connection;
            public Account Account;
            public long Jetton;
        }

        private class DominoTable
        {
            public DominoRoom Room;
            public DominoSeat[] Seats;
            public List<Connection> Watchers = new List<Connection>();
        }

        // Game 5 requests (cmd 9, gameid "5") and entering a domino room (cmd 41); false for any other.
        private bool HandleDomino(Connection c, int cmd, JsonObject msg, List<JsonObject> replies)
        {
            if (cmd == 41 && Str(msg["body"] as JsonObject ?? new JsonObject(), "gameid") == DominoId)
            {
                lock (dominoGate) DominoEnter(c, msg["body"] as JsonObject, replies);
                return true;
            }
            if (cmd != 9 || Str(msg, "gameid") != DominoId) return false;
            int sub = Int(msg, "subcmd");
            lock (dominoGate)
            {
                if (sub == 20) replies.Add(GameMessage(DominoId, 20, DominoRoomList()));
            }
            return true;
        }

        private JsonObject DominoRoomList()
        {
            JsonArray rooms = new JsonArray();
            foreach (DominoRoom r in DominoRooms)
            {
                dominoTables.TryGetValue(r.Id, out DominoTable t);
                rooms.Add(new JsonObject
                {
                    ["roomId"] = r.Id, ["RoomType"] = r.Type, ["CurNum"] = t == null ? 0 : t.Seats.Count(s => s != null),
                    ["ConfigNum"] = r.Seats, ["BlindAmount"] = r.Blind, ["minCoin"] = r.MinGold, ["MaxCoin"] = r.MaxGold,
                    ["FastBetMode"] = r.Fast,
                });
            }
            return new JsonObject { ["gameId"] = DominoId, ["roomList"] = rooms };
        }

        private void DominoEnter(Connection c, JsonObject body, List<JsonObject> replies)
        {
            string roomId = Str(body, "roomid");
            DominoRoom room = DominoRooms.FirstOrDefault(r => r.Id == roomId);
            Account a = c.Account;
            string err = a == null ? "not logged in" : room == null ? "no such room" : "";
            JsonObject reply = new JsonObject { ["result"] = err.Length == 0, ["errmsg"] = err, ["gameid"] = DominoId, ["roomid"] = roomId, ["isReconnect"] = false };
            if (err.Length == 0)
            {
                if (!dominoTables.TryGetValue(room.Id, out DominoTable t))
                    dominoTables[room.Id] = t = new DominoTable { Room = room, Seats = new DominoSeat[room.Seats] };
                reply["isReconnect"] = t.Watchers.Contains(c);
                if (!t.Watchers.Contains(c)) t.Watchers.Add(c);
                lock (a) { a.InGameId = DominoId; a.InRoomId = roomId; }
                reply["roomInfo"] = new JsonObject { ["roomid"] = roomId, ["roomtype"] = room.Type, ["fixRoomPrivate"] = DominoRoomInfo(t).ToJsonString() };
            }
            replies.Add(Message(41, reply));
        }

        // The room's own part of the enter answer (FixRoomTexasInfo).
        private static JsonObject DominoRoomInfo(DominoTable t) => new JsonObject
        {
            ["minGold"] = t.Room.MinGold, ["maxGold"] = t.Room.MaxGold, ["blind"] = t.Room.Blind, ["maxPlayer"] = t.Room.Seats,
            ["fastBetMode"] = t.Room.Fast,
        };
    }
}
