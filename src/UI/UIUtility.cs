using System.Linq;
using UnityEngine;

/// <summary>The avatars a player can choose, by number (Resources/HeadIcon).</summary>
public static class UIUtility
{
    public static Sprite[] GetHeadSprites()
    {
        return Resources.LoadAll<Sprite>("HeadIcon");
    }

    public static Sprite GetHeadSprite(int index)
    {
        return GetHeadSprites().ElementAtOrDefault(index);
    }
}

public enum ClientModeType
{
    CLIENT_MODE_NONE,
}

/// <summary>Where the player goes once the first-login pages are done: the lobby.</summary>
public static class UIExternalEntity
{
    public static void GoToNextPage(ClientModeType mode)
    {
        UIManager.CloseUI(UIManager.InputNameUI);
        UIManager.OpenUI(UIManager.LobbyUI, false);
    }
}
