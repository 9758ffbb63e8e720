/// <summary>What runs next after login, and the sounds switched off for this app.</summary>
public enum enFunc
{
    enFunc_Default,
    /// <summary>Back to the room list of the number game the player leaves.</summary>
    enFunc_NumbergamePage,
    /// <summary>The 4D lottery table.</summary>
    enFunc_Lottery,
    /// <summary>The slot room and the slot games it opens, to go back to (Birds Party: its place in the slot room).</summary>
    enFunc_SlotMachine,
    enFunc_FiveDragon,
    enFunc_CashCove,
    enFunc_SDDeluxe,
    enFunc_SuperDragon,
    enFunc_BirdParty,
    enFunc_NostrumGems,
}

public partial class GameManager
{
    private bool mIsChaoGuo;
    private enFunc mNextFunc = enFunc.enFunc_Default;
    private readonly string[] mOffSounds = new string[0];

    public void setIsChaoGuo(bool value)
    {
        mIsChaoGuo = value;
    }

    public void SetNextFunc(enFunc func)
    {
        mNextFunc = func;
    }

    public string[] GetOffSounds()
    {
        return mOffSounds;
    }
}
