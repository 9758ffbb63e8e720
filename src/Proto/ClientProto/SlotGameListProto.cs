using System;

namespace ClientProto
{
    /// <summary>The slot room's games as the server lists them (game message of game 17, sub-command 21).</summary>
    [Serializable]
    public class MC2S_SoltGameList
    {
        public SoltUnitInfo[] Games;
    }

    /// <summary>A slot game: its id, the players in it, and its own data as JSON (Five Dragon: Dragon5SoltInfo).</summary>
    [Serializable]
    public class SoltUnitInfo
    {
        public string gameId;
        public int playerCnt;
        public string privateData;
    }

    /// <summary>Five Dragon's jackpots shown on its slot room item.</summary>
    [Serializable]
    public class Dragon5SoltInfo
    {
        public long grandJackpot;
        public long majorJackPot;
    }
}
