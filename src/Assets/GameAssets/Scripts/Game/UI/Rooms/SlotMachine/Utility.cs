/// <summary>The pages of the slot room's games: each game's room page, and the page of a game opened by its id.</summary>
internal static class Utility
{
    internal const string ROOM_5_DRAGON = "UI/UIRoomDragonPage";
    internal const string ROOM_CASH_COVE = "UI/UIRoomCashCovePage";
    internal const string ROOM_SUPER_DRAGON = "UI/UIRoomSuperDragonPage";
    internal const string ROOM_SUPER_DRAGON_DELUXE = "UI/UIRoomSuperDragonDeluxePage";
    internal const string ROOM_BIRD_PARTY = "UI/UIRoomBirdsPartyPage";
    internal const string ROOM_NOSTRUM_GEMS = UIManager.Room25UI;

    internal enum ThingName
    {
        RoomPage,
    }

    /// <summary>The page of a kind for a game id (1017: the new Five Dragon's room list); index is the page's number
    /// among the game's pages of that kind.</summary>
    internal static string GetUnitName(int gameId, ThingName thing, int index)
    {
        if (gameId == (int)UtilityDefine.EnGameListId.FiveDragonNew && thing == ThingName.RoomPage)
        {
            return UIManager.RoomDragonNewUI;
        }
        return "UI/UIRoom" + gameId + thing + (index > 0 ? index.ToString() : string.Empty);
    }
}
