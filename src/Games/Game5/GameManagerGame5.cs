/// <summary>The pages of a game's functions that close when the player leaves it.</summary>
public enum EN_FUNC_TYPE
{
    enFunc_DominoPage,
}

/// <summary>Leaving the domino table: its pages close, and the server is asked to take the player back to the lobby.</summary>
public partial class GameManager
{
    public void CloseFuncPage(EN_FUNC_TYPE type)
    {
        if (type == EN_FUNC_TYPE.enFunc_DominoPage && IxlaRio.UGUIHelper.HasInstance())
        {
            IxlaRio.UGUIHelper helper = IxlaRio.UGUIHelper.GetInstance();
            IxlaRio.UGUIHelper.Close(helper.IxlaRioChatPagePrefab);
            IxlaRio.UGUIHelper.Close(helper.IxlaRioHistoryPagePrefab);
            IxlaRio.UGUIHelper.Close(helper.IxlaRioProfilePagePrefab);
        }
    }

    public void LeaveGame(string gameId)
    {
        JokerPokerHandle.Send(gameId, (int)DominoProto.CMDDomino.ROOM_BACKLOBBY, UnityEngine.JsonUtility.ToJson(new DominoProto.CS_SUBS_ROOM_BACKLOBBY()));
    }
}
