/*
 * Plays background music and sound effects with AudioSources taken from this object and its
 * parents, using clips loaded from the Resources "AudioClip" folder and keyed by clip name. Init
 * must run before any other method, because it builds the dictionaries and collects the sources.
 * Source 0 plays music, and sources 1 and 2 are effect slots. The generic overloads turn a value's
 * ToString into a clip name through mEffectSoundDictionary. Mute settings are read from
 * PlayerPrefs on each call, where any nonzero value means muted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class SoundManager : LMMonoSingleton<SoundManager>
{
	#region Fields

	/// <summary>
	/// Maps a key string from a value's ToString to a clip name; used by the generic overloads and
	/// RemoveSounds.
	/// </summary>
	private Dictionary<string, string> mEffectSoundDictionary;
	private Dictionary<string, AudioClip> mSoundDictionary;
    /// <summary>
    /// Index 0 is music, and indexes 1 and 2 are effect slots, so at least three sources must be
    /// found.
    /// </summary>
    private AudioSource[] mAPs;
	/// <summary>
	/// Static, so every instance shares it; looping PlaySE calls raise it and CutSceneStop lowers
	/// it.
	/// </summary>
	private static int SEPlayNum = 0;

	#endregion

	#region Functions

	// Init
	public void Init()
	{
		mEffectSoundDictionary = new Dictionary<string, string>();

		mSoundDictionary = new Dictionary<string, AudioClip>();
		AudioClip[] preloadClip = Resources.LoadAll<AudioClip>("AudioClip");
		for (int i = 0; i < preloadClip.Length; i++)
		{
			// Add throws on a duplicate name; the catch logs it, keeps the first clip and carries
			// on loading.
			try
			{
				mSoundDictionary.Add(preloadClip[i].name, preloadClip[i]);
			}catch (Exception e)
			{
				Debug.Log(e);
			}
		}

		// Includes this GameObject's own sources as well as those on its ancestors.
		mAPs = this.transform.GetComponentsInParent<AudioSource>();
    }

    public void UninitSounds()
    {
        // Stops the music and clears both effect slots; SEPlayNum is left as it is.
        BGMStop();
        StopAllSE();
        StopAllSE();
        StopAllSE();
        StopAllSE();
        StopAllSE();
        StopAllSE();
        StopAllSE();
    }

	// BGM
	internal void PlayBGM<T>(T val, bool isval = false)
	{
		// Keys with no mapping are ignored and nothing is logged.
		string sdf = val.ToString();
		if (mEffectSoundDictionary.ContainsKey(sdf))
			PlayBGM(mEffectSoundDictionary[sdf], isval);
	}
	public void PlayBGM(string name, bool isval = false)
	{
		AudioClip clip = null;
		if(_isSteam == -1)
		{
			_isSteam = 1;
			if (LoginManager.GetInstance().IsSteam())
			{
				_isSteam = 0;
			}
		}
		// On Steam or in the Windows editor, with isval false, LoginManager's gForNormalBgm is
		// played instead of the named clip; otherwise the clip is looked up by name.
		if (_isSteam == 0 || Application.platform == RuntimePlatform.WindowsEditor)
		{
			clip = isval ? null : LoginManager.GetInstance().gForNormalBgm;
		}

		// The music still starts when muted, so a later RefreshBGMMute makes it audible without
		// restarting it.
		int isMuteCheck = PlayerPrefs.GetInt(SoundDefine.BGM, 0);
		if (null != clip)
		{
			mAPs[0].clip = clip;
			mAPs[0].loop = true;
			mAPs[0].mute = isMuteCheck == 0 ? false : true;
			mAPs[0].Play();
		}
		else
		{
			if (mSoundDictionary == null) return;
			if (mSoundDictionary.ContainsKey(name))
			{
				mAPs[0].clip = mSoundDictionary[name];
				mAPs[0].loop = true;
				mAPs[0].mute = isMuteCheck == 0 ? false : true;
				mAPs[0].Play();
			}
			else
			{
				Debug.LogError(string.Format("bgName : " + name + " is not exist !!!"));
			}
		}
	}

	public void ChangeBGM<T>(T val)
	{
		string sdf = val.ToString();
		if (mEffectSoundDictionary.ContainsKey(sdf))
			ChangeBGM(mEffectSoundDictionary[sdf]);
	}
	public void ChangeBGM(string name)
	{
		if (string.IsNullOrEmpty(name)) return;
		if (!mSoundDictionary.ContainsKey(name)) return;

		// Asking for the clip that is already loaded does nothing, so the track is not restarted.
		if (mAPs[0].clip != mSoundDictionary[name])
		{
			bool wasPlaying = mAPs[0].isPlaying;
			int isMuteCheck = PlayerPrefs.GetInt(SoundDefine.BGM, 0);
			mAPs[0].clip = mSoundDictionary[name];
			mAPs[0].loop = true;
			mAPs[0].mute = isMuteCheck == 0 ? false : true;
			mAPs[0].Play();
			// Play followed by Pause leaves the new clip loaded and paused at its start when music
			// was not playing before; UnPauseBGM then starts it.
			if (wasPlaying)
				mAPs[0].UnPause();
			else
				mAPs[0].Pause();
		}
	}

	public void RefreshBGMMute()
	{
		int isMuteCheck = PlayerPrefs.GetInt(SoundDefine.BGM, 0);
		mAPs[0].mute = isMuteCheck == 0 ? false : true;
	}

	public void PauseBGM()
	{
		mAPs[0].Pause();
	}
	public void UnPauseBGM()
	{
		mAPs[0].UnPause();
    }
	public void BGMStop()
	{
		mAPs[0].Stop();
    }
    public bool IsBGMPlaying()
    {
        return mAPs[0].isPlaying;
    }

    public void SetSEValue<T>(T  val)
    {
        string sdf = val.ToString();
        if(mEffectSoundDictionary.ContainsKey(sdf))
            SetSEValue(mEffectSoundDictionary[sdf]);
    }
    public void PlaySE<T>(T val)
    {
        string sdf = val.ToString();
        if (mEffectSoundDictionary.ContainsKey(sdf))
            PlaySE(mEffectSoundDictionary[sdf]);
    }
    public void StopSE<T>(T val)
    {
        string sdf = val.ToString();
        if (mEffectSoundDictionary.ContainsKey(sdf))
            StopSE(mEffectSoundDictionary[sdf]);
    }

    /// <summary>
    /// A one-shot effect that does not loop and is not counted in SEPlayNum. A nonzero SE setting
    /// skips playback entirely, so the mute set below is always false.
    /// </summary>
    public void SetSEValue(string name)
    {
        int isMuteCheck = PlayerPrefs.GetInt(SoundDefine.SE, 0);
        if (isMuteCheck == 0)
        {
            if (mSoundDictionary.ContainsKey(name))
            {
                // Slot 1 is used if idle; otherwise slot 2 is overwritten even while it plays, so
                // a third overlapping effect cuts off the one in slot 2.
                if (mAPs[1].isPlaying == false)
                {
                    mAPs[1].clip = mSoundDictionary[name];
                    mAPs[1].loop = false;
                    mAPs[1].mute = isMuteCheck > 0 ? true : false;
                    mAPs[1].Play();
                }
                else
                {
                    mAPs[2].clip = mSoundDictionary[name];
                    mAPs[2].loop = false;
                    mAPs[2].mute = isMuteCheck > 0 ? true : false;
                    mAPs[2].Play();
                }
            }
            else
            {
                    Debug.LogError(string.Format("soundName : " + name + " is not exist !!!"));
            }
        }
    }
    /// <summary>
    /// A looping effect that counts toward SEPlayNum; it ends only through StopSE, StopAllSE or
    /// CutSceneStop.
    /// </summary>
    public void PlaySE(string name)
    {
        int isMuteCheck = PlayerPrefs.GetInt(SoundDefine.SE, 0);
        if (isMuteCheck == 0)
        {
            if (mSoundDictionary.ContainsKey(name))
            {
                if (mAPs[1].isPlaying == false)
                {
                    mAPs[1].clip = mSoundDictionary[name];
                    mAPs[1].loop = true;
                    mAPs[1].mute = isMuteCheck > 0 ? true : false;
                    mAPs[1].Play();
                    SEPlayNum++;
                }
                else
                {
                    mAPs[2].clip = mSoundDictionary[name];
                    mAPs[2].loop = true;
                    mAPs[2].mute = isMuteCheck > 0 ? true : false;
                    mAPs[2].Play();
                    SEPlayNum++;
                }
            }
            else
            {
                Debug.LogError(string.Format("soundName : " + name + " is not exist !!!"));
            }
        }
    }
    /// <summary>
    /// Plays on the caller's source without looping and without touching SEPlayNum.
    /// </summary>
    public void PlaySE(AudioSource audio, string name)
    {
        int isMuteCheck = PlayerPrefs.GetInt(SoundDefine.SE, 0);
        if (isMuteCheck == 0)
        {
            if (mSoundDictionary.ContainsKey(name))
            {
                audio.clip = mSoundDictionary[name];
                audio.loop = false;
                audio.mute = isMuteCheck > 0 ? true : false;
                audio.Play();
            }
            else
            {
                Debug.LogError(string.Format("soundName : " + name + " is not exist !!!"));
            }

        }
    }

    // SE 정지 임시
    public void StopSE(string name)
    {
        // Each slot stops only if it is playing this exact clip, so the same clip in both slots
        // stops both; SEPlayNum is not lowered.
        if (mSoundDictionary.ContainsKey(name))
        {
            if (mAPs[1].isPlaying && mAPs[1].clip == mSoundDictionary[name])
            {
                mAPs[1].Stop();
                mAPs[1].clip = null;
            }

            if (mAPs[2].isPlaying && mAPs[2].clip == mSoundDictionary[name])
            {
                mAPs[2].Stop();
                mAPs[2].clip = null;
            }
        }
    }

    public void StopAllSE()
    {
        mAPs[1].Stop();
        mAPs[1].clip = null;
        // Clearing loop keeps CutSceneStop from treating these slots as looping.
        mAPs[1].loop = false;
        mAPs[2].Stop();
        mAPs[2].clip = null;
        mAPs[2].loop = false;
    }
    public void CutSceneStop()  // 컷신 관련 사운드 멈추기
    {
        // Example: two PlaySE calls set the count to 2. The first call here lowers it to 1 and
        // stops nothing; the second reaches 0 and stops the looping slots. Extra calls are reset
        // back to 0.
        SEPlayNum--;
        if (SEPlayNum <= 0)
        {
            if (mAPs[1].loop)
            {
                mAPs[1].Stop();
                mAPs[1].clip = null;
                mAPs[1].loop = false;
            }
            if(mAPs[2].loop)
            {
                mAPs[2].Stop();
                mAPs[2].clip = null;
                mAPs[2].loop = false;
            }
            SEPlayNum = 0;
        }
    }

    internal void RemoveSounds(SoundDefine.SoundType soundType, Type enumType)
    {
        try
        {
            // Throws ArgumentException for a non-enum type; the catch logs it. Removing a clip
            // also affects any other keys that map to the same clip name.
            Array values = Enum.GetValues(enumType);
            for (int i = 0; i < values.Length; i++)
            {
                string key = values.GetValue(i).ToString();
                if (mEffectSoundDictionary.ContainsKey(key))
                {
                    string clipName = mEffectSoundDictionary[key];
                    if (mSoundDictionary.ContainsKey(clipName))
                        mSoundDictionary.Remove(clipName);
                    mEffectSoundDictionary.Remove(key);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    private void OnDestroy()
    {

    }
    #region 임시로 추가 한 부분
    /// <summary>
    /// Cached result: -1 means not yet checked, 0 means Steam, 1 means not Steam, so LoginManager
    /// is asked only once.
    /// </summary>
    private int _isSteam = -1;
	/// <summary>
	/// True only when str matches an entry in GameManager's GetOffSounds list through CompareTo; a
	/// null list gives false.
	/// </summary>
	bool isValid(string str)
	{
		string[] str2 = GameManager.GetInstance().GetOffSounds();
		bool isOn = false;
		if (str2 != null)
		{
			for (int i = 0; i < str2.Length; i++)

			{
				if (str2[i].CompareTo(str) == 0)
				{
					isOn = true;
					break;
				}
			}
		}
		return isOn;
	}
    #endregion
	#endregion
}
