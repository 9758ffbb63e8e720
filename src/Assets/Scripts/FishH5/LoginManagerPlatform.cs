using UnityEngine;

/// <summary>What the login flow asks of the app's build: a Steam (Windows) build, and whether it may register players.</summary>
public sealed partial class LoginManager
{
	public bool IsSteam()
	{
		return Application.platform == RuntimePlatform.WindowsPlayer;
	}

	public bool IsRegisterDisabled()
	{
		return Application.identifier == NORMAL_APP_LIVE_ID;
	}
}
