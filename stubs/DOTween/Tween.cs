// Stand-in for DOTween (Demigiant), written from the project's calls: tweens, sequences, eases and loops.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset, Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    /// <summary>A tween's own time runs from 0 (delay first) to delay + duration * loops.</summary>
    public abstract class Tween
    {
        public float timeScale = 1f;
        public object id;
        public object target;

        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease;
        internal TweenCallback onComplete;
        internal TweenCallback onKill;
        internal TweenState state = TweenState.Waiting;
        internal bool completeFired;
        internal float elapsed;
        internal Sequence parent;
        internal float seqStart;

        internal Tween() { }

        /// <summary>Captures start values; called once, when the tween first runs after its delay.</summary>
        internal abstract void Startup();

        /// <summary>Shows the tween at time <paramref name="local"/> (0..duration) of loop <paramref name="loop"/>.</summary>
        internal abstract void Render(int loop, float local);

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; }
        }

        /// <summary>Length inside a sequence, where an infinite loop counts once.</summary>
        internal float SpanInSequence
        {
            get { return delay + duration * Math.Max(1, loops); }
        }

        internal bool IsBackward(int loop)
        {
            return loopType == LoopType.Yoyo && (loop & 1) == 1;
        }

        internal void RenderAt(float t)
        {
            t -= delay;
            if (t < 0f)
            {
                if (state != TweenState.Playing) return;
                t = 0f;
            }
            if (state == TweenState.Waiting)
            {
                state = TweenState.Playing;
                Startup();
            }
            if (state != TweenState.Playing) return;
            int loop = 0;
            float local = duration;
            if (duration > 0f)
            {
                loop = t > 0f ? (int)Math.Ceiling(t / duration) - 1 : 0;
                if (loops > 0 || parent != null) loop = Math.Min(loop, Math.Max(1, loops) - 1);
                loop = Math.Max(0, loop);
                local = Math.Max(0f, Math.Min(duration, t - loop * duration));
            }
            Render(loop, local);
        }

        /// <summary>One frame of a top-level tween.</summary>
        internal void Advance(float dt)
        {
            elapsed += dt * timeScale;
            if (loops > 0 && elapsed >= FullDuration)
            {
                Finish(FullDuration);
                return;
            }
            RenderAt(elapsed);
        }

        /// <summary>End time used by Complete and Kill(true): the last loop's end, or the current loop's if infinite.</summary>
        internal float EndTime()
        {
            // Infinite loops end at the end of the current loop. For example, with delay 1,
            // duration 2 and elapsed 4.5, loop is (int)(3.5 / 2) = 1 and the end time is 1 + 2 * 2
            // = 5. DOTween does not complete an infinitely looping tween at all.
            if (loops > 0) return FullDuration;
            int loop = duration > 0f && elapsed > delay ? (int)((elapsed - delay) / duration) : 0;
            return delay + duration * (loop + 1);
        }

        internal void Finish(float at)
        {
            elapsed = at;
            RenderAt(at);
            if (state == TweenState.Killed) return;
            if (!completeFired)
            {
                completeFired = true;
                if (onComplete != null) onComplete();
            }
            DoKill();
        }

        internal virtual void DoKill()
        {
            if (state == TweenState.Killed) return;
            state = TweenState.Killed;
            if (onKill != null) onKill();
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
            ease = Ease.OutQuad;
        }

        internal override void Render(int loop, float local)
        {
            bool back = IsBackward(loop);
            float f = duration > 0f ? EaseCurve.Evaluate(ease, (back ? duration - local : local) / duration) : (back ? 0f : 1f);
            Apply(loopType == LoopType.Incremental ? loop + f : f);
        }

        /// <summary>Sets the value at fraction <paramref name="f"/> from start to end (beyond 1 for incremental loops).</summary>
        internal abstract void Apply(float f);
    }

    /// <summary>A tween of one value of type T through a getter and a setter.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        internal DOGetter<T> getter;
        internal DOSetter<T> setter;
        internal T startValue;
        internal T endValue;
        internal Func<T, T, float, bool, T> lerp;
        internal Func<T, T, T> fixEnd;
        internal VectorOptions options;

        internal override void Startup()
        {
            if (getter != null) startValue = getter();
            if (fixEnd != null) endValue = fixEnd(startValue, endValue);
        }

        internal override void Apply(float f)
        {
            setter(lerp(startValue, endValue, f, options.snapping));
        }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> children = new List<Tween>();
        private int lastLoop = -1;
        private float lastTime;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal override void Startup() { }

        internal void Add(Tween t, float at)
        {
            DOTween.Unregister(t);
            t.parent = this;
            t.seqStart = at;
            children.Add(t);
            duration = Math.Max(duration, at + t.SpanInSequence);
        }

        internal override void Render(int loop, float local)
        {
            if (lastLoop >= 0 && loop != lastLoop)
            {
                RenderChildren(IsBackward(lastLoop) ? 0f : duration);
                foreach (Tween c in children) c.completeFired = false;
            }
            lastLoop = loop;
            float t = IsBackward(loop) ? duration - local : local;
            if (duration > 0f) t = EaseCurve.Evaluate(ease, t / duration) * duration;
            RenderChildren(t);
        }

        /// <summary>Moves the children to sequence time t: in order going forward, in reverse going back.</summary>
        private void RenderChildren(float t)
        {
            float from = lastTime;
            lastTime = t;
            if (t >= from)
            {
                for (int i = 0; i < children.Count; i++)
                {
                    Tween c = children[i];
                    float ct = t - c.seqStart;
                    if (ct < 0f || c.completeFired || c.state == TweenState.Killed) continue;
                    float span = c.SpanInSequence;
                    c.RenderAt(Math.Min(ct, span));
                    if (ct >= span)
                    {
                        c.completeFired = true;
                        if (c.onComplete != null) c.onComplete();
                    }
                }
            }
            else
            {
                for (int i = children.Count - 1; i >= 0; i--)
                {
                    Tween c = children[i];
                    float span = c.SpanInSequence;
                    if (c.state != TweenState.Playing || c.seqStart > from || c.seqStart + span < t) continue;
                    c.RenderAt(Math.Max(0f, Math.Min(span, t - c.seqStart)));
                }
            }
        }

        internal override void DoKill()
        {
            if (state == TweenState.Killed) return;
            foreach (Tween c in children) c.state = TweenState.Killed;
            base.DoKill();
        }
    }

    internal static class EaseCurve
    {
        internal static float Evaluate(Ease ease, float x)
        {
            if (x <= 0f) return 0f;
            if (x >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InSine: return 1f - (float)Math.Cos(x * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(x * Math.PI / 2);
                case Ease.InOutSine: return (float)(1 - Math.Cos(x * Math.PI)) / 2f;
                case Ease.InQuad: return In(x, 2);
                case Ease.InOutQuad: return InOut(x, 2);
                case Ease.InCubic: return In(x, 3);
                case Ease.OutCubic: return Out(x, 3);
                case Ease.InOutCubic: return InOut(x, 3);
                case Ease.InQuart: return In(x, 4);
                case Ease.OutQuart: return Out(x, 4);
                case Ease.InOutQuart: return InOut(x, 4);
                case Ease.InQuint: return In(x, 5);
                case Ease.OutQuint: return Out(x, 5);
                case Ease.InOutQuint: return InOut(x, 5);
                default: return Out(x, 2); // OutQuad, also the default for Unset
            }
        }

        private static float In(float x, int p) { return (float)Math.Pow(x, p); }
        private static float Out(float x, int p) { return 1f - (float)Math.Pow(1f - x, p); }

        private static float InOut(float x, int p)
        {
            return x < 0.5f ? (float)(Math.Pow(2, p - 1) * Math.Pow(x, p)) : 1f - (float)Math.Pow(2 - 2 * x, p) / 2f;
        }
    }

    /// <summary>Unclamped interpolation per value type.</summary>
    internal static class Lerps
    {
        internal static float Float(float a, float b, float f, bool snap)
        {
            float v = a + (b - a) * f;
            return snap ? (float)Math.Round(v) : v;
        }

        internal static long Long(long a, long b, float f, bool snap)
        {
            return (long)Math.Round(a + (b - a) * (double)f);
        }

        internal static Vector2 V2(Vector2 a, Vector2 b, float f, bool snap)
        {
            return new Vector2(Float(a.x, b.x, f, snap), Float(a.y, b.y, f, snap));
        }

        internal static Vector3 V3(Vector3 a, Vector3 b, float f, bool snap)
        {
            return new Vector3(Float(a.x, b.x, f, snap), Float(a.y, b.y, f, snap), Float(a.z, b.z, f, snap));
        }

        internal static Color Col(Color a, Color b, float f, bool snap)
        {
            return new Color(Float(a.r, b.r, f, false), Float(a.g, b.g, f, false), Float(a.b, b.b, f, false), Float(a.a, b.a, f, false));
        }
    }
}
