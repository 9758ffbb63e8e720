using UnityEngine;

/// <summary>
/// A game table's root script while its table is open: the one running (GetInstance, null when no such table
/// is open) and the logic sequence of the last game message it handled, which the heartbeat reports.
/// </summary>
public class UIGameRoot<T> : MonoBehaviour where T : UIGameRoot<T>
{
    static T mInstance;

    public int mHeartBeatLogicSeq;

    /// <summary>The chairs of the table that players hold, as the table's messages tell.</summary>
    protected readonly System.Collections.Generic.HashSet<int> mTakenSeats = new System.Collections.Generic.HashSet<int>();

    public bool IsSeatTaken(int chair)
    {
        return mTakenSeats.Contains(chair);
    }

    public void ShowTips(string text)
    {
        UIManager.OpenUI(UIManager.GetTipsUI(), false).GetComponent<UITipsPage>().OpenTipsPage(text, 2f);
    }

    public static T GetInstance()
    {
        return mInstance;
    }

    protected virtual void Awake()
    {
        mInstance = (T)this;
    }

    protected virtual void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }
}

/// <summary>The same, for the roots that callers reach as Instance and LogicSeq.</summary>
public class UIGameLogicRoot<T> : UIGameRoot<T> where T : UIGameRoot<T>
{
    public static T Instance
    {
        get { return GetInstance(); }
    }

    public int LogicSeq
    {
        get { return mHeartBeatLogicSeq; }
    }
}

/// <summary>Bandar Dadu rooms (games 8 to 11).</summary>
public class UIGame8Root : UIGameRoot<UIGame8Root> { }
public class UIGame9Root : UIGameRoot<UIGame9Root> { }
public class UIGame10Root : UIGameRoot<UIGame10Root> { }
public class UIGame11Root : UIGameRoot<UIGame11Root> { }

/// <summary>Slot room 25.</summary>
public class UIGame25Root : UIGameRoot<UIGame25Root> { }

namespace Game12
{
    public class UIGame12Root : UIGameLogicRoot<UIGame12Root> { }
}

namespace Game18
{
    public class UIGame18Root : UIGameLogicRoot<UIGame18Root> { }
}

namespace Game19
{
    public class UIGame19Root : UIGameLogicRoot<UIGame19Root> { }
}

namespace Game20
{
    public class UIGame20Root : UIGameLogicRoot<UIGame20Root> { }
}
