using System;

namespace ClientProto
{
    /// <summary>A game message from the server as a table keeps it (the last one, to play it again on coming back):
    /// the game, its sub-command and the message itself as JSON (body.privatedata).</summary>
    [Serializable]
    public class SC_CMD_GAME_MESSAGE
    {
        public string gameid;
        public int subcmd;
        public SC_CMD_GAME_MESSAGE_body body;
    }

    [Serializable]
    public class SC_CMD_GAME_MESSAGE_body
    {
        public string privatedata;
    }
}
