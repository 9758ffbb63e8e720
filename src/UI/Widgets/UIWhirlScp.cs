using UnityEngine;

/// <summary>On a page made for both screens: enabled, the page turns with the screen (its portrait layout shows on a
/// portrait screen). The page enables it in portrait mode; the turning itself is the engine's.</summary>
public partial class UIWhirlScp : MonoBehaviour
{
}
