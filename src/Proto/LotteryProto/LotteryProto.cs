using System;

/// <summary>The game messages of the 4D lottery (cmd 9, gameid "40"): the rooms of a draw with their odds and
/// discounts (the room's fixRoomPrivate on entering), the bets, the balance, leaving and the draw.</summary>
namespace LotteryProto
{
    /// <summary>A room's discounts in ten-thousandths of the stake: on 4D, 3D and 2D bets, and on the others.</summary>
    [Serializable]
    public class roomDisc
    {
        public int disc_normal;
        public int disc_4d;
        public int disc_3d;
        public int disc_2d;
    }

    /// <summary>The odds of a kind of bet (betType) in ten-thousandths; odds_1 and odds_2 the second and third prizes.</summary>
    [Serializable]
    public class roomOdds
    {
        public int betType;
        public int odds;
        public int odds_1;
        public int odds_2;
    }

    /// <summary>The odds of one number of a kind of bet that pays otherwise than the kind's odds.</summary>
    [Serializable]
    public class specailOddsDetail
    {
        public string specalNum;
        public int odds;
    }

    [Serializable]
    public class roomSpecailOdds
    {
        public int betType;
        public specailOddsDetail[] detail = new specailOddsDetail[0];
    }

    /// <summary>A lottery game of the draw (roomType 1/2: 4D/3D/2D in mode A/B; 3-13 colok, shio, 50-50...): the stake
    /// unit (multiple), the least and most a bet may stake, discounts and odds.</summary>
    [Serializable]
    public class oneRoom
    {
        public int roomType;
        public int multiple = 1;
        public int minBet;
        public int maxBet;
        public roomDisc disc = new roomDisc();
        public roomOdds[] odds = new roomOdds[0];
        public roomSpecailOdds[] specailOdds = new roomSpecailOdds[0];
    }

    /// <summary>One bet: the country (draw), the game, the kind of bet and its number, the stake with the room's
    /// multiple (betJetton) and after the discount (betActualJetton); odds and win filled in the receipt.</summary>
    [Serializable]
    public class oneBet
    {
        public int countryType;
        public int roomType;
        public int betType;
        public int betType_2;
        public string betNumber;
        public long betJetton;
        public long betActualJetton;
        public int disc;
        public int odds;
        public int odds_1;
        public int odds_2;
        public long winJetton;
    }

    /// <summary>The draw's state on entering (the room's fixRoomPrivate): the country, the mode, the draw's id and
    /// date, and its games.</summary>
    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int logicSeq;
        public int countryType;
        public bool isPlayModeA;
        public string gameUniqueId;
        public string dateStr;
        public oneRoom[] roomLists = new oneRoom[0];
    }

    /// <summary>Sub-command 1: the bets sent together.</summary>
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public oneBet[] betLists = new oneBet[0];
    }

    /// <summary>The answer to sub-command 1: accepted (the receipt: the bets with their odds and discount, the money
    /// left) or the error.</summary>
    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int logicSeq;
        public string playerid;
        public bool isOk;
        public string error;
        public long totalJetton;
        public string gameUniqueId;
        public string dateStr;
        public oneBet[] betLists = new oneBet[0];
    }

    /// <summary>Sub-command 14: the money in the wallet.</summary>
    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public int logicSeq;
        public long allPacketJetton;
    }

    /// <summary>Sub-command 12: leaving for the lobby, with the money and why.</summary>
    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public bool result;
        public string levelPlayerId;
        public long jetton;
        public string reason;
    }

    /// <summary>Sub-command 2: the draw: the number drawn (four digits), the player's bets it settled with what each
    /// won, and the money after.</summary>
    [Serializable]
    public class SC_SUBS_GAME_RESULT
    {
        public int logicSeq;
        public string playerid;
        public int lastNumber;
        public int drawNumber;
        public long winJetton;
        public long totalJetton;
        public oneBet[] betLists = new oneBet[0];
    }
}

/// <summary>A lottery game message as the table reads it: its sub-command and, filled for that sub-command, the message.</summary>
public class LotteryGamePacket
{
    public int cmd;
    public LotteryProto.SC_SUBS_SEND_BET sendBet;
    public LotteryProto.SC_SUBS_REFRESH_BALANCE refreshBalance;
    public LotteryProto.SC_SUBS_ROOM_BACKLOBBY backLobby;
    public LotteryProto.SC_SUBS_GAME_RESULT gameResult;
}
