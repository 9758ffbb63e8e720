using UnityEngine;

// The sound channels of SoundManager: mAPs[0] plays the background music, mAPs[1] and mAPs[2] the effects.
public partial class SoundManager
{
	/// <summary>
	/// Init indexes channels 0 to 2, so at least this many sources must exist.
	/// </summary>
	private const int CHANNEL_COUNT = 3;

	// The channels Init reads: the AudioSources on this object and above it, added here when missing
	private void Awake()
	{
		// Counts the sources Init will find and adds only the shortfall. One source on a parent
		// means two are added here.
		int count = this.transform.GetComponentsInParent<AudioSource>().Length;
		for (int i = count; i < CHANNEL_COUNT; i++)
		{
			this.gameObject.AddComponent<AudioSource>();
		}
	}

	// Button
	public void PlayButton(ACTION_TYPE type)
	{
		switch (type)
		{
			case ACTION_TYPE.ACTION_ClickButton:
				SetSEValue(SoundDefine.SE_BTN_CLICK);
				break;
		}
	}
}

public class SoundDefine
{
	// PlayerPrefs keys of the mute flags: 0 = sound on, 1 = muted
	public const string BGM = "BGM";
	public const string SE = "SE";

	// Clip names under Resources/AudioClip
	public const string BGM_LOGIN = "bgm_login";
	public const string SE_BTN_CLICK = "btn_click";
	public const string SE_ENTER_GAME = "enter_game";

	public enum SoundType
	{
		BG,
		Charater,
		Default,
		Btn,
		Collection,
		Gacha,
		Event,
		Voice,
	}
}

public enum ACTION_TYPE
{
	ACTION_ClickButton,
}
