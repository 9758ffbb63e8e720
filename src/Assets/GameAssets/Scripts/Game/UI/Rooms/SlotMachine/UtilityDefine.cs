/// <summary>The slot room's games: their ids, and which version of Five Dragon and Cash Cove this app opens (the new
/// Five Dragon, 1017, whose room list shows under game 17; the old Cash Cove).</summary>
internal static class UtilityDefine
{
    internal enum EnGameListId
    {
        SlotMachine = 17,
        CashCove = 18,
        SuperDragon = 19,
        SuperDragonDeluxe = 20,
        BirdsParty = 21,
        NostrumGems = 25,
        FiveDragonNew = 1017,
        CashCoveNew = 1018,
    }

    internal static readonly string FiveDragonGameStr = EnGameListId.SlotMachine.ToString();
    internal static readonly string NostrumGemsGameStr = EnGameListId.NostrumGems.ToString();

    internal static bool IsOpenFiveDragon = true;
    internal static bool IsOpenCashCove = false;
}
