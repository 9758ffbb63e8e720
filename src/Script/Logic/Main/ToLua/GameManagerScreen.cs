using UnityEngine;

/// <summary>Which way the player holds the device at the tables: landscape, or portrait.</summary>
public partial class GameManager
{
    bool mIsLandscape = Screen.orientation != ScreenOrientation.Portrait && Screen.orientation != ScreenOrientation.PortraitUpsideDown;

    public bool IsLandscape()
    {
        return mIsLandscape;
    }

    public void SetLandscape(bool landscape)
    {
        mIsLandscape = landscape;
    }
}
