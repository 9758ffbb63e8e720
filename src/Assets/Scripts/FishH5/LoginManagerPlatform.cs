using UnityEngine;

/// <summary>What the login flow asks of the app's build (a Steam (Windows) build, whether it may register players), and of the mail.</summary>
public sealed partial class LoginManager
{
	/// <summary>There is no mail page yet to read the mail on: the first login asks the server for it.</summary>
	public bool HasReadMail()
	{
		return false;
	}

	public bool IsSteam()
	{
		return Application.platform == RuntimePlatform.WindowsPlayer;
	}

	public bool IsRegisterDisabled()
	{
		return Application.identifier == NORMAL_APP_LIVE_ID;
	}
}
