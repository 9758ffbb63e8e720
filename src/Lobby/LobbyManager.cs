using UnityEngine;

/// <summary>The lobby's side of the session: the game the player is in.</summary>
public class LobbyManager : LMMonoSingleton<LobbyManager>
{
    string mCurrentGame;
    string mCurrentRoom;

    public void Init()
    {
        mCurrentGame = null;
        mCurrentRoom = null;
    }

    public string getCurrentGame()
    {
        return mCurrentGame;
    }

    public void setCurrentGame(string gameId)
    {
        mCurrentGame = gameId;
    }

    /// <summary>Back into the room the server says the player is still in.</summary>
    public void EnterGame(string gameId, string roomId, long buyIn)
    {
        Debug.Log("enter game " + gameId + " room " + roomId);
        mCurrentGame = gameId;
        mCurrentRoom = roomId;
        __StateStack.SwitchState("CStateGame", false);
    }
}
