using System;

namespace Game17New
{
    /// <summary>A message of the table as the lobby hands it on (EventType.Dragon5GameMessage): its kind (optType,
    /// the sub-command), the logic sequence of the kinds that carry one, and the message read for its sub-command.</summary>
    internal class GameOptMessage
    {
        internal class OptObj
        {
            public int logicSeq;
        }

        public int optType;
        public OptObj startObj, moneyExchangeObj, backLobbyObj, jackpotPoolObj, startFreeGameObj, reachJackpotObj,
            joinInGameObj, turnOverDragonSceneObj, freeGameResultObj, turnOverDragonObj;
        public Variable_ForServerReconnect message;
    }

    /// <summary>A table message read for its sub-command (subCMD): the one field of its kind is set.</summary>
    internal class Variable_ForServerReconnect
    {
        public int subCMD;
        public Dragons5Proto.SC_SUBS_GAME_START BroadGameMessage;
        public Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START SmallGameMessage;
        public Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL UpgradeJackpotPool;
        public Dragons5Proto.SC_SUBS_GAME_START_JACKPOT JackpotInfoMessage;
        public Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON JackpotTrunoverDragon;
        public Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON SmallGameSelectMessage;
        public Dragons5Proto.SC_SUBS_LEAVE LevelMesage;
        public Dragons5Proto.SC_SUBS_BROAD_CHANGE_BET ChangeBetMessage;
        public Dragons5Proto.SC_SUBS_SET_AUTO_TIMES AutoGameMessage;
        public Dragons5Proto.SC_SUBS_GAMBLE_SELECT GambleMessage;
        public Dragons5Proto.SC_SUBS_REFRESH_BALANCE BalanceMessage;
    }
}

namespace ClientProto
{
    /// <summary>The kinds of table message (GameOptMessage.optType): their sub-commands.</summary>
    public enum GameOptType
    {
        GAME_OPT_START = 1,
        GAME_OPT_START_FREE_GAME = 2,
        GAME_OPT_GET_JACKPOT_POOL = 4,
        GAME_OPT_REACH_JACKPOT = 5,
        GAME_OPT_JACKPOT_TURNOVER_DRAGON = 7,
        GAME_OPT_JACKPOT_TURNOVER_DRAGON_SCENE = 30,
        GAME_OPT_FREE_GAME_RESULT = 31,
        GAME_OPT_JOIN_IN_GAME = 32,
        GAME_OPT_KNICK_OUT = 33,
        GAME_OPT_MONEY_EXCHANGE = 18,
        GAME_OPT_BACK_LOBBY = 19,
    }
}
