// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// The game tables: game messages (cmd 9 and the games' own commands) and the rounds the tables wait for.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class StandInServer
    {
        // Answers a game request; false for any other cmd.
        private bool HandleGame(Connection c, int cmd, JsonObject msg, List<JsonObject> replies)
        {
            return false;
        }
    }
}
