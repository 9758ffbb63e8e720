using UnityEngine;

/// <summary>The domino table while it is open, and the logic sequence the heartbeat reports.</summary>
public partial class RootForIxlaRio : MonoBehaviour
{
    static RootForIxlaRio mInstance;

    public int mHeartBeatLogicSeq;

    public static RootForIxlaRio GetInstance()
    {
        return mInstance;
    }
}
