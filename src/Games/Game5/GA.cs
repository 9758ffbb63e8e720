using UnityEngine;

/// <summary>What the game keeps of where the player is: the last game state message (kept for the next start) and
/// the domino result images, loaded when the history is first opened.</summary>
public static class GA
{
    public static string CurrentGameState { get; private set; } = string.Empty;

    public static void SetCurrentGameState(string info, bool inGame)
    {
        CurrentGameState = info;
        PlayerPrefs.SetString("GA.CurrentGameState", inGame ? info : string.Empty);
    }

    public static void Domino5ResultImageStartLoad()
    {
        Resources.LoadAll<Sprite>("Domino/Result");
    }
}
