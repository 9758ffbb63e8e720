/// <summary>Where the player goes back to from a table: the page (function) and the game of its room list.</summary>
public enum EFunctionType
{
    enFunc_None,
    enFunc_SevenPage,
}

public partial class GameManager
{
    EFunctionType mBackFunction = EFunctionType.enFunc_None;
    string mBackRoomGameID = string.Empty;

    public void SetBackFunction(EFunctionType function)
    {
        mBackFunction = function;
    }

    public EFunctionType GetBackFunction()
    {
        return mBackFunction;
    }

    public void SetBackRoomGameID(string gameId)
    {
        mBackRoomGameID = gameId ?? string.Empty;
    }

    public string GetBackRoomGameID()
    {
        return mBackRoomGameID;
    }
}
