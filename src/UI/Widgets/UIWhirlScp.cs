using UnityEngine;

/// <summary>On a page made for both screens: enabled, the page turns with the screen (its portrait layout shows on a
/// portrait screen). The page enables it in portrait mode; the turning itself is the engine's.</summary>
public partial class UIWhirlScp : MonoBehaviour
{
    public enum WhirlDirection
    {
        Horizontal,
        Vertical,
    }

    System.Action<WhirlDirection> mWhirlListeners;
    WhirlDirection mDirection;

    /// <summary>Tells the listener the screen's direction now and each time it turns.</summary>
    public void WhirlMove(System.Action<WhirlDirection> listener)
    {
        mDirection = ScreenDirection();
        mWhirlListeners += listener;
        listener(mDirection);
    }

    public void RemoveWhirlMove(System.Action<WhirlDirection> listener)
    {
        mWhirlListeners -= listener;
    }

    void Update()
    {
        UpdateDispState();
        if (mWhirlListeners != null && ScreenDirection() != mDirection)
        {
            mDirection = ScreenDirection();
            mWhirlListeners(mDirection);
        }
    }

    static WhirlDirection ScreenDirection()
    {
        return Screen.width >= Screen.height ? WhirlDirection.Horizontal : WhirlDirection.Vertical;
    }
}
