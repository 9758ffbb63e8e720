using ClientProto;
using UnityEngine;

/// <summary>The game messages of Joker poker (cmd 9, gameid "30"): their sub-commands, and sending one.</summary>
public static class JokerPokerHandle
{
    public const string GameId = "30";

    public enum MessageType
    {
        CS_SubGameStart = 1,
        CS_SubHoldCard = 2,
        CS_SubGambleStart = 12,
        CS_SubGambleSelect = 13,
        CS_SubDouble = 14,
        CS_SubSaveWin = 17,
        CS_SubQueryRoomList = 20,
        CS_SubQueryRoomHistroyDetail = 21,
        CS_SubQueryJackpot = 16,
        CS_SubGmMessage = 18,
        SC_SubRoomBackLobby = 19,
    }

    /// <summary>Sends a game message of the game (a room list's game: "30" or "25"): its sub-command and its body as JSON.</summary>
    public static void Send(string gameId, int subCmd, string data)
    {
        CS_CMD_GAME_MESSAGE msg = new CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = gameId, subcmd = subCmd, data = data };
        __GameNetManager.SendMsg(JsonUtility.ToJson(msg));
    }
}
