// Stand-in for DOTween (Demigiant), written from the project's calls: creating, updating and killing tweens.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent updater;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, Lerps.Float);
        }

        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, Lerps.Long);
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, Lerps.V2);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, Lerps.V3);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Make(getter, setter, endValue, duration, Lerps.Col);
        }

        /// <summary>A tween of a number that lives only in the setter's calls.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            ValueTweener<float> t = Make(null, setter, endValue, duration, Lerps.Float);
            t.startValue = startValue;
            return t;
        }

        /// <summary>Tweens only the alpha of a color.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            ValueTweener<Color> t = Make(getter, setter, new Color(0f, 0f, 0f, endValue), duration, Lerps.Col);
            t.fixEnd = KeepRgb;
            return t;
        }

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Register(s);
            return s;
        }

        /// <summary>Kills the running tweens whose id or target is <paramref name="targetOrId"/>; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.state == TweenState.Killed || t.parent != null) continue;
                if (object.Equals(targetOrId, t.id) || object.Equals(targetOrId, t.target))
                {
                    t.Kill(complete);
                    n++;
                }
            }
            return n;
        }

        internal static Color KeepRgb(Color start, Color end)
        {
            return new Color(start.r, start.g, start.b, end.a);
        }

        internal static ValueTweener<T> Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, bool, T> lerp)
        {
            ValueTweener<T> t = new ValueTweener<T>();
            t.getter = getter;
            t.setter = setter;
            t.endValue = endValue;
            t.duration = Math.Max(0f, duration);
            t.lerp = lerp;
            Register(t);
            return t;
        }

        internal static void Register(Tween t)
        {
            if (updater == null)
            {
                if (!object.ReferenceEquals(updater, null)) tweens.Clear(); // the player was reset: old tweens are gone
                GameObject go = new GameObject("[DOTween]");
                // The updater object is hidden from the hierarchy in this stub, unlike DOTween,
                // whose [DOTween] object shows up among the objects kept across scene loads.
                go.hideFlags = HideFlags.HideInHierarchy;
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        internal static void Unregister(Tween t)
        {
            tweens.Remove(t);
        }

        /// <summary>Advances every live top-level tween; tweens made during this step start at the next one.</summary>
        internal static void Step(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.state == TweenState.Killed || t.parent != null) continue;
                UnityEngine.Object o = t.target as UnityEngine.Object;
                if (!object.ReferenceEquals(o, null) && o == null)
                {
                    t.state = TweenState.Killed; // its target was destroyed
                    continue;
                }
                try
                {
                    t.Advance(deltaTime);
                }
                catch (Exception e)
                {
                    t.state = TweenState.Killed;
                    Debug.LogException(e);
                }
            }
            tweens.RemoveAll(IsGone);
        }

        private static bool IsGone(Tween t)
        {
            return t.state == TweenState.Killed || t.parent != null;
        }
    }
}
