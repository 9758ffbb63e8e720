using UnityEngine;

/// <summary>Domino (game 5): the hall's room list (game message sub-command 20) goes to the hall page as an event.</summary>
public partial class LobbyManager
{
    void InitGame5()
    {
        __GameNetManager.AddNetCmdCallBackByString(DominoProto.DominoGame.GameId, (int)DominoProto.CMDDomino.QUERY_ROOMLIST,
            msg => LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.DominoRoomList, msg.Parse<DominoProto.SC_SUBS_QUERY_ROOMLIST>()));
    }
}
