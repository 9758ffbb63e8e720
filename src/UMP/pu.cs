/*
 * Wraps a native playback handle (PlayerAPI) for Unity. Track, time, speed, volume and path
 * queries are forwarded to it, and Play starts a per-frame coroutine that copies decoded frames
 * into a buffer and an external texture applied to the target objects. Play, Pause, Stop and the
 * coroutine share the flags play_started, play_intended, is_prepared, image_ready and
 * external_texture_set, and Stop resets them together. Events go out through the pq instance, and
 * the PLAYING and PAUSED handlers registered in the constructor keep IsPlaying current.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class pu : IPlayer, IPlayerMonoBehaviour, ITextPlayer
{
	private MonoBehaviour mono;

	private PlayerAPI playerAPI;

	private int lastFramesCounter;

	private float currentFps;

	private float lastFpsTime;

	private int lastFpsFrames;

	private int cachedVolume;

	private bool play_started;

	private bool is_playing;

	private bool play_intended;

	private bool is_prepared;

	private bool image_ready;

	private bool is_muted;

	private bool external_texture_set;

	private string source;

	private SaveBufferIO save_ott;

	private pq player_events;

	private pz settings;

	private Texture2D Tex;

	private GameObject[] TargetMaterial;

	private IEnumerator coroutine;

	public qn[] AudioTracks
	{
		get
		{
			return playerAPI.getAudioTracks(null);
		}
	}

	public qn SelectedAudioTrack
	{
		get
		{
			int id = playerAPI.getAudioTrack(null);
			// SingleOrDefault yields null when no track has the current id, and throws if several
			// tracks share it.
			return AudioTracks.SingleOrDefault((qn track) => track.getID() == id);
		}
		set
		{
			// value must not be null, since its id is read directly.
			playerAPI.setAudioTrack(value.getID(), null);
		}
	}

	public qn[] SubtitleTracks
	{
		get
		{
			return playerAPI.getSubtitleTracks(null);
		}
	}

	public qn SelectedSubtitleTrack
	{
		get
		{
			int id = playerAPI.getSubtitleTrack(null);
			return SubtitleTracks.SingleOrDefault((qn track) => track.getID() == id);
		}
		set
		{
			playerAPI.setSubtitleTrack(value.getID(), null);
		}
	}

	public pz Configuration
	{
		get
		{
			return settings;
		}
	}

	public py Info
	{
		get
		{
			// Info hands out the same settings object as Configuration, seen through the py type.
			return settings;
		}
	}

	public pq Events
	{
		get
		{
			return player_events;
		}
	}

	public GameObject[] RenderingObjects
	{
		get
		{
			return TargetMaterial;
		}
		set
		{
			TargetMaterial = value;
			// Tex is null until the coroutine sees the first frame, so targets assigned early
			// receive a null texture until then.
			Extensions.InitTextures(Tex, TargetMaterial);
		}
	}

	public pp State
	{
		get
		{
			return playerAPI.getState();
		}
	}

	public object SystemMediaPlayer
	{
		get
		{
			return playerAPI.getSystemMediaPlayer();
		}
	}

	public object UserData
	{
		get
		{
			return playerAPI.getUserData();
		}
	}

	public string SourcePath
	{
		get
		{
			return source;
		}
		set
		{
			source = value;
			// The field keeps the path as given, while the player receives the form produced by
			// Extensions.getPlayerSource.
			playerAPI.setPath(Extensions.getPlayerSource(source), null);
		}
	}

	public bool IsPlaying
	{
		get
		{
			return is_playing;
		}
	}

	public bool IsReady
	{
		get
		{
			return is_prepared;
		}
	}

	public bool HasSourcePath
	{
		get
		{
			if (source != null)
			{
				return !string.IsNullOrEmpty(source.ToString());
			}
			return false;
		}
	}

	public long Length
	{
		get
		{
			return playerAPI.getLength(null);
		}
	}

	public float Position
	{
		get
		{
			return playerAPI.getPosition(null);
		}
		set
		{
			playerAPI.setPosition(value, null);
		}
	}

	public long Time
	{
		get
		{
			return playerAPI.getTime(null);
		}
		set
		{
			playerAPI.setTime(value, null);
		}
	}

	public float SpeedRate
	{
		get
		{
			return playerAPI.getSpeedRate(null);
		}
		set
		{
			playerAPI.setSpeedRate(value, null);
		}
	}

	public int Volume
	{
		get
		{
			// While muted, the player stays at 0 and reads and writes go to cachedVolume, so a
			// volume set during mute is applied on unmute.
			if (is_muted)
			{
				return cachedVolume;
			}
			return playerAPI.getVolume(null);
		}
		set
		{
			if (is_muted)
			{
				cachedVolume = value;
			}
			else
			{
				playerAPI.setVolume(value, null);
			}
		}
	}

	public bool Mute
	{
		get
		{
			return is_muted;
		}
		set
		{
			if (value)
			{
				// is_muted is cleared first so the Volume getter reads the live player value and
				// the setter sends 0 to the player. Example: volume 70 is cached, the player gets
				// 0; setting 40 while muted caches 40; unmuting sets 40.
				is_muted = false;
				cachedVolume = Volume;
				Volume = 0;
				is_muted = true;
			}
			else
			{
				is_muted = false;
				// A negative cached value is skipped, leaving the player volume unchanged.
				if (cachedVolume >= 0)
				{
					Volume = cachedVolume;
				}
			}
		}
	}

	public float Fps
	{
		get
		{
			return currentFps;
		}
	}

	public int FramesCounter
	{
		get
		{
			return playerAPI.getFramesCounter(null);
		}
	}

	public byte[] FramePixels
	{
		get
		{
			// save_ott exists only between the coroutine's first frame and Stop, so reading pixels
			// outside that span fails.
			playerAPI.updateFrameBuffer();
			return save_ott.Buffer;
		}
	}

	public int VideoWidth
	{
		get
		{
			int num = playerAPI.getVideoWidth(null);
			// When a fixed ImageSize is configured, or the native width is not known yet (0 or
			// less), the allocated buffer's FullWidth is reported instead.
			if (save_ott != null && (num <= 0 || settings.ImageSize != Vector2.zero))
			{
				num = save_ott.FullWidth;
			}
			return num;
		}
	}

	public int VideoHeight
	{
		get
		{
			int num = playerAPI.getVideoHeight(null);
			if (save_ott != null && (num <= 0 || settings.ImageSize != Vector2.zero))
			{
				num = save_ott.FullHeight;
			}
			return num;
		}
	}

	public Vector2 VideoSize
	{
		get
		{
			return new Vector2(VideoWidth, VideoHeight);
		}
	}

	public pu(MonoBehaviour mono, GameObject[] targets, pz config)
	{
		this.mono = mono;
		TargetMaterial = targets;
		settings = config;
		playerAPI = new PlayerAPI(settings);
		// A negative native index means no native player could be created; the constructor logs
		// and throws, so no instance exists.
		if (playerAPI.getNativeIndex() < 0)
		{
			UnityEngine.Debug.LogError("Don't support video playback on current platform or you use incorrect UMP libraries!");
			throw new Exception();
		}
		player_events = new pq(this.mono, this);
		player_events.PLAYING(OnPlayerPlaying);
		player_events.PAUSED(OnPlayerPaused);
	}

	private void OnPlayerPlaying()
	{
		is_playing = true;
	}

	private void OnPlayerPaused()
	{
		is_playing = false;
	}

	public void ListenTo(oy evt)
	{
		if (player_events != null)
		{
			player_events.OPENING(evt.OnPlayerOpening);
			player_events.BUFFERING(evt.OnPlayerBuffering);
			player_events.IMAGE_READY(evt.VideoImageReady);
			player_events.SIZE_READY(evt.OnSizeReady);
			player_events.PLAYING(evt.OnPlayerPlaying);
			player_events.PAUSED(evt.OnPlayerPaused);
			player_events.STOPPED(evt.OnPlayerStopped);
			player_events.END_REACHED(evt.OnPlayerEndReached);
			player_events.ENCOUNTERED_ERROR(evt.OnPlayerEncounteredError);
		}
	}

	public void RemoveListener(oy evt)
	{
		if (player_events != null)
		{
			player_events.RemoveOPENING(evt.OnPlayerOpening);
			player_events.RemoveBUFFERING(evt.OnPlayerBuffering);
			player_events.RemoveIMAGE_READY(evt.VideoImageReady);
			player_events.RemoveSIZE_READY(evt.OnSizeReady);
			player_events.RemovePLAYING(evt.OnPlayerPlaying);
			player_events.RemovePAUSED(evt.OnPlayerPaused);
			player_events.RemoveSTOPPED(evt.OnPlayerStopped);
			player_events.RemoveEND_REACHED(evt.OnPlayerEndReached);
			player_events.RemoveENCOUNTERED_ERROR(evt.OnPlayerEncounteredError);
		}
	}

	public void PlayIntended()
	{
		play_intended = true;
		Play();
	}

	public bool Play()
	{
		// OPENING is raised only on the first Play after construction or Stop; a resume after
		// Pause skips it because play_started stays true.
		if (!play_started && player_events != null)
		{
			player_events.execOPENING();
		}
		// Only one frame loop runs at a time; Pause may have stopped it when there are no targets.
		if (coroutine == null)
		{
			coroutine = loopPlayer();
			mono.StartCoroutine(coroutine);
		}
		play_started = playerAPI.play(null);
		if (play_started)
		{
			// On a resume the coroutine does not raise Playing again, since it raises Playing only
			// once at preparation, so Play raises it here.
			if (is_prepared && !is_playing)
			{
				player_events.SetEvent(pp.Playing);
			}
		}
		else
		{
			if (coroutine != null)
			{
				mono.StopCoroutine(coroutine);
				coroutine = null;
			}
			Stop();
		}
		return play_started;
	}

	public void Pause()
	{
		// Without render targets the frame loop is stopped during pause; with targets it keeps
		// polling.
		if (TargetMaterial == null && coroutine != null)
		{
			mono.StopCoroutine(coroutine);
			coroutine = null;
		}
		playerAPI.pause(null);
	}

	public void Stop()
	{
		Stop(true);
	}

	public void Stop(bool resetTexture)
	{
		// Stop works only after a successful Play, so a second Stop does nothing.
		if (play_started)
		{
			playerAPI.stop(null);
			if (coroutine != null)
			{
				mono.StopCoroutine(coroutine);
				coroutine = null;
			}
			lastFramesCounter = 0;
			currentFps = 0f;
			lastFpsFrames = 0;
			lastFpsTime = 0f;
			play_started = false;
			is_playing = false;
			play_intended = false;
			is_prepared = false;
			image_ready = false;
			// With resetTexture false the flag stays true, so after the next Play the coroutine
			// keeps the existing Tex instead of creating one.
			external_texture_set = !resetTexture;
			if (resetTexture && Tex != null)
			{
				UnityEngine.Object.Destroy(Tex);
				Tex = null;
			}
			if (save_ott != null)
			{
				save_ott.Disposed();
				save_ott = null;
			}
			if (player_events != null)
			{
				player_events.execSTOPPED();
			}
		}
	}

	public void Release()
	{
		// Stop runs first so STOPPED can still be raised before the events object is disposed and
		// the native player released.
		Stop();
		if (player_events != null)
		{
			player_events.dispose();
			player_events = null;
		}
		playerAPI.release(null);
	}

	public string GetLengthAsString(bool ms)
	{
		// Length is in milliseconds and days are not printed. Example: 3725500 ms gives 01:02:05,
		// or 01:02:05:500 with ms.
		TimeSpan timeSpan = TimeSpan.FromMilliseconds(Length);
		string text = (ms ? "{0:D2}:{1:D2}:{2:D2}:{3:D3}" : "{0:D2}:{1:D2}:{2:D2}");
		return string.Format(text, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds);
	}

	public bool ChangePath(Uri uri)
	{
		// Unlike SourcePath, this leaves the source field untouched.
		return playerAPI.setPath(uri);
	}

	private void checkFps()
	{
		float num = UnityEngine.Time.time;
		// Elapsed time is clamped to zero if the clock reads earlier than the last sample.
		num = ((num > lastFpsTime) ? (num - lastFpsTime) : 0f);
		if (num >= 1f)
		{
			// Each time at least a second has passed, the FPS value is the raw frame difference,
			// not divided by elapsed time. Example: counter 300, then 330 after 1.2 s, gives 30.
			currentFps = FramesCounter - lastFpsFrames;
			lastFpsFrames = FramesCounter;
			lastFpsTime = UnityEngine.Time.time;
		}
	}

	private IEnumerator loopPlayer()
	{
		while (true)
		{
			// Frame work runs only when the native frame counter changed since the last poll.
			if (FramesCounter != lastFramesCounter)
			{
				lastFramesCounter = FramesCounter;
				checkFps();
				if (save_ott == null)
				{
					// The buffer takes ImageSize, or the native video size when ImageSize is zero;
					// it is created once per playback and disposed by Stop.
					int num = (int)settings.ImageSize.x;
					int num2 = (int)settings.ImageSize.y;
					if (settings.ImageSize == Vector2.zero)
					{
						num = VideoWidth;
						num2 = VideoHeight;
					}
					save_ott = new SaveBufferIO(num, num2);
					// The native player is pointed at the buffer's memory and its full dimensions.
					playerAPI.setupFrameBuffer(save_ott.BufferPtr, save_ott.FullWidth, save_ott.FullHeight);
				}
				if (!external_texture_set)
				{
					// The previous texture is destroyed before a new one replaces it.
					if (Tex != null)
					{
						UnityEngine.Object.Destroy(Tex);
						Tex = null;
					}
					Tex = Extensions.getExternalTexture(save_ott.FullWidth, save_ott.FullHeight);
					Extensions.InitTextures(Tex, TargetMaterial);
					playerAPI.setTexture(Tex.GetNativeTexturePtr());
					external_texture_set = true;
					image_ready = false;
				}
				playerAPI.updateTexture();
				// The native callback runs on Unity's render thread with the native index as its
				// event id.
				GL.IssuePluginEvent(playerAPI.getTextureUpdateCallback(), playerAPI.getNativeIndex());
				// ImageReady is raised once for each newly created texture.
				if (!image_ready)
				{
					player_events.SetEvent(pp.ImageReady, Tex);
					image_ready = true;
				}
			}
			// The ready check runs every frame, even without new frames, and is_prepared limits it
			// to once per playback.
			if (playerAPI.isReady(null) && !is_prepared)
			{
				is_prepared = true;
				// With play_intended set, preparation is reported as Paused plus Prepared and the
				// player is paused; otherwise Prepared is followed by Playing.
				if (play_intended)
				{
					player_events.SetEvent(pp.Paused, pp.Prepared, new Vector2(VideoWidth, VideoHeight));
					Pause();
				}
				else
				{
					player_events.SetEvent(pp.Prepared, new Vector2(VideoWidth, VideoHeight));
					player_events.SetEvent(pp.Playing);
				}
			}
			// Yielding null resumes on the next frame; the loop ends only when the coroutine is
			// stopped.
			yield return null;
		}
	}
}
