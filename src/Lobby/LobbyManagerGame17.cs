using ClientProto;
using UnityEngine;

/// <summary>The slot room and Five Dragon (game 17): the slot room's game list (game message of game 17, sub-command
/// 21) goes to the slot room as an event, Five Dragon's room list (20) to its room page.</summary>
public partial class LobbyManager
{
    internal const string Game17Id = "17";
    internal const int SubSlotGameList = 21;

    void InitGame17()
    {
        __GameNetManager.AddNetCmdCallBackByString(Game17Id, SubSlotGameList,
            msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.SlotMachineGameListRet, msg.Parse<MC2S_SoltGameList>()));
        __GameNetManager.AddNetCmdCallBackByString(Game17Id, (int)Dragons5Proto.RoomListCmd.QUERY_ROOMLIST,
            msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.DragonRoomList, msg.Parse<Dragons5Proto.SC_SUBS_QUERY_ROOMLIST>()));
    }

    /// <summary>Asks for the slot room's games, their players and jackpots.</summary>
    public void RequestSlotMachineGameList()
    {
        JokerPokerHandle.Send(Game17Id, SubSlotGameList, "{}");
    }
}
