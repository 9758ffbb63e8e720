// Plain stand-in for Universal Media Player (UMP); no video is decoded, nothing is shown.
// PlayerAPI: the native player, here a player with no media. Opening a path records it (PlayerAPI.Opened);
// play/pause/stop only change its state; time, position and length stay 0; there are no tracks and no frames.
// Only a test makes the media "arrive" (RaisePrepared, RaiseFrame), and only a test raises events (pq.SetEvent).
// The trailing `player` argument of most calls names a native player instance: null (all pu.cs passes) is this one.
#pragma warning disable CS8981 // the obfuscated lower-case type names are the ones pu.cs uses
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;

public class PlayerAPI
{
    static readonly List<string> opened = new List<string>();
    static int nextIndex;

    readonly int nativeIndex;
    readonly pz settings;
    pp state = pp.Empty;
    string path;
    bool ready;
    bool released;
    int frames;
    int videoWidth;
    int videoHeight;
    int volume = 100;
    float speedRate = 1f;
    int audioTrack = -1;
    int subtitleTrack = -1;

    /// <summary>Every path any player was asked to open, in order (string paths as given, Uris as written).</summary>
    public static IReadOnlyList<string> Opened
    {
        get { lock (opened) return opened.ToArray(); }
    }

    /// <summary>Test hook: forgets the opened paths.</summary>
    public static void Reset()
    {
        lock (opened) opened.Clear();
    }

    public PlayerAPI(pz settings)
    {
        this.settings = settings;
        nativeIndex = Interlocked.Increment(ref nextIndex) - 1;
    }

    /// <summary>The path this player was last asked to open, or null.</summary>
    public string Path => path;

    /// <summary>The frame buffer and texture the player was handed (pu sets them up on the first frame).</summary>
    public IntPtr FrameBuffer { get; private set; }
    public int FrameBufferWidth { get; private set; }
    public int FrameBufferHeight { get; private set; }
    public IntPtr Texture { get; private set; }

    /// <summary>This player's index among the native players (0, 1, ...); never below 0, as the platform is supported.</summary>
    public int getNativeIndex() => nativeIndex;

    public pp getState() => state;

    /// <summary>The native player object behind a pu: this PlayerAPI (a test reaches the hooks through it).</summary>
    public object getSystemMediaPlayer() => this;

    public object getUserData() => null;

    public bool setPath(string path, object player) => Open(path);

    public bool setPath(Uri uri) => Open(uri?.OriginalString);

    bool Open(string newPath)
    {
        if (released) return false;
        ready = false;
        frames = 0;
        videoWidth = videoHeight = 0;
        path = string.IsNullOrEmpty(newPath) ? null : newPath;
        state = path == null ? pp.Empty : pp.Stopped;
        if (path == null) return false;
        lock (opened) opened.Add(path);
        return true;
    }

    /// <summary>Starts playing the opened path (state Playing); false when no path is open.</summary>
    public bool play(object player)
    {
        if (released || path == null) return false;
        state = pp.Playing;
        return true;
    }

    public void pause(object player)
    {
        if (state == pp.Playing) state = pp.Paused;
    }

    public void stop(object player)
    {
        if (path != null) state = pp.Stopped;
        ready = false;
        frames = 0;
    }

    public void release(object player)
    {
        stop(player);
        released = true;
        state = pp.Empty;
    }

    public bool isReady(object player) => ready;

    public long getLength(object player) => 0;
    public long getTime(object player) => 0;
    public void setTime(long time, object player) { }
    public float getPosition(object player) => 0f;
    public void setPosition(float position, object player) { }

    public float getSpeedRate(object player) => speedRate;
    public void setSpeedRate(float rate, object player) => speedRate = rate;
    public int getVolume(object player) => volume;
    public void setVolume(int value, object player) => volume = value;

    public qn[] getAudioTracks(object player) => new qn[0];
    public int getAudioTrack(object player) => audioTrack;
    public void setAudioTrack(int id, object player) => audioTrack = id;
    public qn[] getSubtitleTracks(object player) => new qn[0];
    public int getSubtitleTrack(object player) => subtitleTrack;
    public void setSubtitleTrack(int id, object player) => subtitleTrack = id;

    public int getFramesCounter(object player) => frames;
    public int getVideoWidth(object player) => videoWidth;
    public int getVideoHeight(object player) => videoHeight;

    public void setupFrameBuffer(IntPtr buffer, int width, int height)
    {
        FrameBuffer = buffer;
        FrameBufferWidth = width;
        FrameBufferHeight = height;
    }

    /// <summary>Would copy the current frame into the frame buffer: there is none, the buffer is left as it is.</summary>
    public void updateFrameBuffer() { }

    public void setTexture(IntPtr texture) => Texture = texture;

    /// <summary>Would upload the current frame to the texture: there is none.</summary>
    public void updateTexture() { }

    /// <summary>The render-thread callback for GL.IssuePluginEvent: none.</summary>
    public IntPtr getTextureUpdateCallback() => IntPtr.Zero;

    /// <summary>Test hook: the media has opened, with this video size (isReady turns true).</summary>
    public void RaisePrepared(int width, int height)
    {
        videoWidth = width;
        videoHeight = height;
        ready = true;
    }

    /// <summary>Test hook: one more frame has been decoded (a blank one).</summary>
    public void RaiseFrame() => frames++;
}

/// <summary>A pinned RGBA byte buffer that the native player writes frames into.</summary>
public class SaveBufferIO
{
    GCHandle handle;

    public SaveBufferIO(int width, int height)
    {
        FullWidth = Math.Max(0, width);
        FullHeight = Math.Max(0, height);
        Buffer = new byte[FullWidth * FullHeight * 4];
        handle = GCHandle.Alloc(Buffer, GCHandleType.Pinned);
    }

    public int FullWidth { get; }
    public int FullHeight { get; }
    public byte[] Buffer { get; }
    public IntPtr BufferPtr => handle.IsAllocated ? handle.AddrOfPinnedObject() : IntPtr.Zero;

    /// <summary>Unpins the buffer.</summary>
    public void Disposed()
    {
        if (handle.IsAllocated) handle.Free();
    }
}

/// <summary>UMP's helpers for sources and textures.</summary>
public static class Extensions
{
    /// <summary>The source as the native player takes it: the path or URL as given.</summary>
    public static string getPlayerSource(string path) => path;

    /// <summary>A blank texture of the frame size for the frames to go to.</summary>
    public static Texture2D getExternalTexture(int width, int height) => new Texture2D(width, height);

    /// <summary>Hands the texture to the targets: each one that has a RawImage gets it (nothing is drawn).</summary>
    public static void InitTextures(Texture2D texture, GameObject[] targets)
    {
        if (texture == null || targets == null) return;
        foreach (var target in targets)
            if (target != null && target.TryGetComponent(out UnityEngine.UI.RawImage raw)) raw.texture = texture;
    }
}
