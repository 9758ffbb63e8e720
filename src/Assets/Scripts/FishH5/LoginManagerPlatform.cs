using UnityEngine;

/// <summary>What the login flow asks of the app's build (a Steam (Windows) build, whether it may register players), and of the mail.</summary>
public sealed partial class LoginManager
{
	/// <summary>The store's look: skin 2, amounts shown in hundreds where several currencies are supported, and the
	/// prefix of the app's own product ids (empty: the common ones).</summary>
	public static bool IsSkin2 = false;

	public bool IsSupportMulti = false;

	public string mAssetBundleDesc = string.Empty;

	/// <summary>There is no mail page yet to read the mail on: the first login asks the server for it.</summary>
	public bool HasReadMail()
	{
		return false;
	}

	public bool IsSteam()
	{
		return Application.platform == RuntimePlatform.WindowsPlayer;
	}

	/// <summary>A visitor plays without an account of their own.</summary>
	public bool IsVisitorAccount()
	{
		return mAccountBaseInfo == null;
	}

	public bool IsRegisterDisabled()
	{
		return Application.identifier == NORMAL_APP_LIVE_ID;
	}
}
