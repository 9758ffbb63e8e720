/// <summary>Lobby helpers.</summary>
public static class Tools
{
    /// <summary>A game's name from the game list the server sent at login; the id itself when it is not listed.</summary>
    public static string GetLobbyNameByID(string gameId)
    {
        ClientProto.SC_CMD_GAMELIST_body list = LMMonoSingleton<LoginManager>.GetInstance().getGameList();
        if (list != null && list.games != null)
        {
            foreach (ClientProto.GameListItem game in list.games)
            {
                if (game.gameId.ToString() == gameId)
                {
                    return game.name;
                }
            }
        }
        return gameId;
    }
}
