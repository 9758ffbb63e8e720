using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The client's states (CStateLogin, CStateHome, CStateGame): a stack whose top is the state now running.
/// SwitchState(name, false) replaces the whole stack; SwitchState(name, true) pushes over the current one.
/// The login state is entered on the first update after Init, once the other managers are initialised.
/// </summary>
public static class __StateStack
{
    static readonly List<CState> mStack = new List<CState>();
    static bool mStarting;

    public static void Init()
    {
        mStack.Clear();
        mStarting = true;
    }

    public static void SwitchState(string name, bool push)
    {
        CState next = Create(name);
        if (next == null)
        {
            Debug.LogError("no state " + name);
            return;
        }
        if (!push)
        {
            for (int i = mStack.Count - 1; i >= 0; i--)
            {
                mStack[i].Exit();
            }
            mStack.Clear();
        }
        mStack.Add(next);
        next.Enter();
    }

    public static string _NowStateScriptName()
    {
        return mStack.Count > 0 ? mStack[mStack.Count - 1].GetType().Name : string.Empty;
    }

    public static void Update()
    {
        if (mStarting)
        {
            mStarting = false;
            SwitchState("CStateLogin", false);
        }
        if (mStack.Count > 0)
        {
            mStack[mStack.Count - 1].Update();
        }
    }

    static CState Create(string name)
    {
        switch (name)
        {
            case "CStateLogin": return new CStateLogin();
            case "CStateHome": return new CStateHome();
            case "CStateGame": return new CStateGame();
        }
        return null;
    }
}

public abstract class CState
{
    public virtual void Enter() { }
    public virtual void Update() { }
    public virtual void Exit() { }
}

/// <summary>The login page, its music, and the connection to the server the PROGRAM_SERVER setting names (HOST:PORT).</summary>
public class CStateLogin : CState
{
    public override void Enter()
    {
        UIManager.CloseAllUI();
        UIManager.OpenUI(UIManager.LoginUI, false);
        LMMonoSingleton<SoundManager>.GetInstance().PlayBGM(SoundDefine.BGM_LOGIN);
        if (__GameNetManager.State == myConnectStatus.enConnectStatus_DisConnected)
        {
            string server = System.Environment.GetEnvironmentVariable("PROGRAM_SERVER") ?? "127.0.0.1:7000";
            int colon = server.LastIndexOf(':');
            Boot.GetInstance().Connect(server.Substring(0, colon), int.Parse(server.Substring(colon + 1)));
        }
    }
}

/// <summary>The lobby; at the first login, the page that asks for a display name and an avatar comes first.</summary>
public class CStateHome : CState
{
    public override void Enter()
    {
        UIManager.CloseUI(UIManager.LoginUI);
        ClientProto.AccountBaseInfo account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (account != null && string.IsNullOrEmpty(account.name))
        {
            UIManager.OpenUI(UIManager.InputNameUI, false).GetComponent<UIInputNamePage>().InitUI();
        }
        else
        {
            UIManager.OpenUI(UIManager.LobbyUI, false);
        }
    }
}

/// <summary>A game table.</summary>
public class CStateGame : CState
{
}
