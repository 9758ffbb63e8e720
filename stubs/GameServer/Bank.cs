// The plain stand-in game server for Program (not the real one), listening on 127.0.0.1 only.
// The bank of each account.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class StandInServer
    {
        // Answers a bank request; false for any other cmd.
        private bool HandleBank(Connection c, int cmd, JsonObject body, List<JsonObject> replies)
        {
            return false;
        }
    }
}
