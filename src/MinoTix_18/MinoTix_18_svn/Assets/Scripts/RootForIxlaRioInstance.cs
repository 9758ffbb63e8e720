using UnityEngine;

/// <summary>The domino table while it is open, the logic sequence the heartbeat reports, its held chairs, its tips,
/// and the wait for the server's answer to a sit-down.</summary>
public partial class RootForIxlaRio : MonoBehaviour
{
    static RootForIxlaRio mInstance;

    public int mHeartBeatLogicSeq;

    readonly System.Collections.Generic.HashSet<int> mTakenSeats = new System.Collections.Generic.HashSet<int>();

    public static RootForIxlaRio GetInstance()
    {
        return mInstance;
    }

    public bool IsSeatTaken(int chair)
    {
        return mTakenSeats.Contains(chair);
    }

    public void ShowTips(string text)
    {
        UIManager.OpenUI(UIManager.GetTipsUI(), false).GetComponent<UITipsPage>().OpenTipsPage(text, 2f);
    }

    /// <summary>Shows (or ends) the wait for the server's answer; the wait page closes itself when it times out.</summary>
    public void CreatTimeOut(bool waiting)
    {
        if (waiting)
        {
            UIManager.OpenUI(UIManager.WaitingUI, false);
        }
        else
        {
            UIManager.CloseUI(UIManager.WaitingUI);
        }
    }
}
