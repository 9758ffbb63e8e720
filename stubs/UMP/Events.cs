// Plain stand-in for Universal Media Player (UMP); no video is decoded, nothing is shown.
// pq: a player's events. Handlers are added and removed per event; an event reaches them only when it is raised
// (by the player's own code through SetEvent/exec..., or by a test calling SetEvent), at once, on the caller's thread.
#pragma warning disable CS8981 // the obfuscated lower-case type names are the ones pu.cs uses
using System;
using System.Collections.Generic;
using UnityEngine;

public class pq
{
    readonly Dictionary<pp, Delegate> handlers = new Dictionary<pp, Delegate>();

    /// <summary>The events of <paramref name="player"/>. The MonoBehaviour is not needed here: events are raised
    /// at once, on the thread that raises them.</summary>
    public pq(MonoBehaviour mono, IPlayer player) { }

    void Add(pp evt, Delegate handler)
    {
        if (handler == null) return;
        handlers.TryGetValue(evt, out var d);
        handlers[evt] = Delegate.Combine(d, handler);
    }

    void Remove(pp evt, Delegate handler)
    {
        if (handler == null || !handlers.TryGetValue(evt, out var d)) return;
        d = Delegate.Remove(d, handler);
        if (d == null) handlers.Remove(evt); else handlers[evt] = d;
    }

    void Raise(pp evt, object arg)
    {
        if (!handlers.TryGetValue(evt, out var d)) return;
        switch (d)
        {
            case Action a: a(); break;
            case Action<float> f: f(arg is float p ? p : 0f); break;
            case Action<Texture2D> t: t(arg as Texture2D); break;
            case Action<Vector2> s: s(arg is Vector2 v ? v : Vector2.zero); break;
        }
    }

    public void OPENING(Action handler) => Add(pp.Opening, handler);
    /// <summary>Hears pp.Buffering, with the percentage buffered.</summary>
    public void BUFFERING(Action<float> handler) => Add(pp.Buffering, handler);
    /// <summary>Hears pp.ImageReady, with the texture the frames go to.</summary>
    public void IMAGE_READY(Action<Texture2D> handler) => Add(pp.ImageReady, handler);
    /// <summary>Hears pp.Prepared, with the video's size.</summary>
    public void SIZE_READY(Action<Vector2> handler) => Add(pp.Prepared, handler);
    public void PLAYING(Action handler) => Add(pp.Playing, handler);
    public void PAUSED(Action handler) => Add(pp.Paused, handler);
    public void STOPPED(Action handler) => Add(pp.Stopped, handler);
    public void END_REACHED(Action handler) => Add(pp.EndReached, handler);
    public void ENCOUNTERED_ERROR(Action handler) => Add(pp.EncounteredError, handler);

    public void RemoveOPENING(Action handler) => Remove(pp.Opening, handler);
    public void RemoveBUFFERING(Action<float> handler) => Remove(pp.Buffering, handler);
    public void RemoveIMAGE_READY(Action<Texture2D> handler) => Remove(pp.ImageReady, handler);
    public void RemoveSIZE_READY(Action<Vector2> handler) => Remove(pp.Prepared, handler);
    public void RemovePLAYING(Action handler) => Remove(pp.Playing, handler);
    public void RemovePAUSED(Action handler) => Remove(pp.Paused, handler);
    public void RemoveSTOPPED(Action handler) => Remove(pp.Stopped, handler);
    public void RemoveEND_REACHED(Action handler) => Remove(pp.EndReached, handler);
    public void RemoveENCOUNTERED_ERROR(Action handler) => Remove(pp.EncounteredError, handler);

    public void execOPENING() => Raise(pp.Opening, null);
    public void execSTOPPED() => Raise(pp.Stopped, null);

    /// <summary>Raises <paramref name="evt"/> to its handlers (a test may call this to play the media's part).</summary>
    public void SetEvent(pp evt) => Raise(evt, null);

    /// <summary>Raises <paramref name="evt"/> with a value: a float percentage for Buffering, the Texture2D for
    /// ImageReady, the Vector2 size for Prepared.</summary>
    public void SetEvent(pp evt, object arg) => Raise(evt, arg);

    /// <summary>Raises <paramref name="withArg"/> with <paramref name="arg"/>, then <paramref name="evt"/>
    /// (pu: Prepared with the size, then Paused, the state it rests in).</summary>
    public void SetEvent(pp evt, pp withArg, object arg)
    {
        Raise(withArg, arg);
        Raise(evt, null);
    }

    /// <summary>Forgets every handler.</summary>
    public void dispose() => handlers.Clear();
}
