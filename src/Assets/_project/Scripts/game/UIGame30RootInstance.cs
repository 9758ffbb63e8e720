using UnityEngine;

/// <summary>The Joker poker table while it is open, and the logic sequence the heartbeat reports.</summary>
public partial class UIGame30Root : MonoBehaviour
{
    static UIGame30Root mInstance;

    public int mHeartBeatLogicSeq;

    public static UIGame30Root GetInstance()
    {
        return mInstance;
    }
}
