/// <summary>What the slot room opens again when the player comes back to it: the function set last (SetNextFunc)
/// and the id of a game page opened by its id.</summary>
public partial class GameManager
{
    private string mPrvFuncNum = string.Empty;

    internal enFunc GetNextFunc()
    {
        return mNextFunc;
    }

    internal string GetPrvFuncNum()
    {
        return mPrvFuncNum;
    }

    internal void SavePrvFuncEnum_Num(string gameId)
    {
        mPrvFuncNum = gameId;
    }
}
