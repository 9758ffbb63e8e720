// Plain stand-in for Universal Media Player (UMP); no video is decoded, nothing is shown.
// The player interfaces and the small types that pu.cs (src/UMP/pu.cs) implements and
// calls, under the names pu.cs uses for them (global namespace, as pu.cs has no using for them).
#pragma warning disable CS8981 // the obfuscated lower-case type names are the ones pu.cs uses
using System;
using UnityEngine;

/// <summary>A media player: what opens, plays, pauses and stops a source and tells its listeners.</summary>
public interface IPlayer
{
    pz Configuration { get; }
    py Info { get; }
    pq Events { get; }
    pp State { get; }
    object SystemMediaPlayer { get; }
    object UserData { get; }
    string SourcePath { get; set; }
    bool HasSourcePath { get; }
    bool IsPlaying { get; }
    bool IsReady { get; }
    long Length { get; }
    float Position { get; set; }
    long Time { get; set; }
    float SpeedRate { get; set; }
    int Volume { get; set; }
    bool Mute { get; set; }
    int VideoWidth { get; }
    int VideoHeight { get; }
    Vector2 VideoSize { get; }
    qn[] AudioTracks { get; }
    qn SelectedAudioTrack { get; set; }
    void ListenTo(oy listener);
    void RemoveListener(oy listener);
    void PlayIntended();
    bool Play();
    void Pause();
    void Stop();
    void Release();
    string GetLengthAsString(bool ms);
    bool ChangePath(Uri uri);
}

/// <summary>A player that draws its frames into a texture on scene objects, driven by a MonoBehaviour.</summary>
public interface IPlayerMonoBehaviour
{
    GameObject[] RenderingObjects { get; set; }
    float Fps { get; }
    int FramesCounter { get; }
    byte[] FramePixels { get; }
    void Stop(bool resetTexture);
}

/// <summary>A player with subtitle (text) tracks.</summary>
public interface ITextPlayer
{
    qn[] SubtitleTracks { get; }
    qn SelectedSubtitleTrack { get; set; }
}

/// <summary>A player's state, and the event that moves it there.</summary>
public enum pp
{
    Empty,
    Opening,
    Buffering,
    ImageReady,
    Prepared,
    Playing,
    Paused,
    Stopped,
    EndReached,
    EncounteredError,
}

/// <summary>What a player tells about itself (the read side of its configuration).</summary>
public interface py
{
    /// <summary>The size of the frame texture; zero means the video's own size.</summary>
    Vector2 ImageSize { get; }
}

/// <summary>A player's configuration, handed to its constructor.</summary>
public class pz : py
{
    /// <summary>The size of the frame texture; zero (the default) means the video's own size.</summary>
    public Vector2 ImageSize { get; set; } = Vector2.zero;
}

/// <summary>An audio or subtitle track of the media.</summary>
public class qn
{
    readonly int id;
    public qn(int id) { this.id = id; }
    public int getID() => id;
}

/// <summary>A listener for a player's events (IPlayer.ListenTo / RemoveListener).</summary>
public interface oy
{
    void OnPlayerOpening();
    void OnPlayerBuffering(float percentage);
    void VideoImageReady(Texture2D image);
    void OnSizeReady(Vector2 size);
    void OnPlayerPlaying();
    void OnPlayerPaused();
    void OnPlayerStopped();
    void OnPlayerEndReached();
    void OnPlayerEncounteredError();
}
