// Stand-in for DOTween (Demigiant), written from the project's calls: tween settings, control and shortcuts.
using System;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            // The delay is changed here even on a tween that has already started or sits in a
            // sequence, whereas DOTween ignores SetDelay once the tween has started.
            if (t != null) t.delay = Math.Max(0f, delay);
            return t;
        }

        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            // Loops are changed here even on a tween that is already playing, whereas DOTween
            // ignores SetLoops once the tween has started; here any negative count loops forever.
            if (t != null) t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null) t.loopType = loopType;
            return SetLoops(t, loops);
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            if (t != null) t.id = id;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null) t.target = target;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onKill = action;
            return t;
        }

        /// <summary>Adds a tween at the end of the sequence; the sequence's time drives it from then on.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            // Only the appended tween's state is checked, so this stub lets a tween be added to a
            // sequence that is already playing; DOTween refuses additions once the sequence has
            // started.
            if (s == null || t == null || t.parent != null || t.state != TweenState.Waiting) return s;
            s.Add(t, s.duration);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween; with complete it first jumps to the end and fires OnComplete. OnKill fires.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.state == TweenState.Killed || t.parent != null) return;
            // On a tween that loops forever, Kill(true) and Complete in this stub jump to the end
            // of the current loop, fire OnComplete and kill it; in DOTween, completing an
            // infinitely looping tween has no effect, so Kill(true) only kills it.
            if (complete) t.Finish(t.EndTime());
            else t.DoKill();
        }

        /// <summary>Jumps to the end value, fires OnComplete and kills the tween.</summary>
        public static void Complete(this Tween t)
        {
            Kill(t, true);
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Kills the tweens whose target is this component; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Shortcut(target, () => target.position, v => target.position = v, endValue, duration, Lerps.V3, snapping);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Shortcut(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Lerps.V3, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Shortcut(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(x, p.y, p.z);
            }, endValue, duration, Lerps.Float, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Shortcut(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, y, p.z);
            }, endValue, duration, Lerps.Float, snapping);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Shortcut(target, () => target.localPosition.z, z =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, p.y, z);
            }, endValue, duration, Lerps.Float, snapping);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Shortcut(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerps.V3, false);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Shortcut(target, () => target.localScale.y, y =>
            {
                Vector3 s = target.localScale;
                target.localScale = new Vector3(s.x, y, s.z);
            }, endValue, duration, Lerps.Float, false);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            ValueTweener<Vector3> t = Shortcut(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, Lerps.V3, false);
            t.fixEnd = EulerEnd(mode);
            return t;
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            ValueTweener<Vector3> t = Shortcut(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, Lerps.V3, false);
            t.fixEnd = EulerEnd(mode);
            return t;
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Shortcut(target, () => target.anchoredPosition.x, x =>
            {
                target.anchoredPosition = new Vector2(x, target.anchoredPosition.y);
            }, endValue, duration, Lerps.Float, snapping);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return Shortcut(target, () => target.anchoredPosition.y, y =>
            {
                target.anchoredPosition = new Vector2(target.anchoredPosition.x, y);
            }, endValue, duration, Lerps.Float, snapping);
        }

        /// <summary>Fades a uGUI graphic (Image, Text...) to the given alpha.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            ValueTweener<Color> t = Shortcut(target, () => target.color, c => target.color = c, new Color(0f, 0f, 0f, endValue), duration, Lerps.Col, false);
            t.fixEnd = DOTween.KeepRgb;
            return t;
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return Shortcut(target, () => target.color, c => target.color = c, endValue, duration, Lerps.Col, false);
        }

        private static ValueTweener<T> Shortcut<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, bool, T> lerp, bool snapping)
        {
            ValueTweener<T> t = DOTween.Make(getter, setter, endValue, duration, lerp);
            t.target = target;
            t.options.snapping = snapping;
            return t;
        }

        /// <summary>Fast turns each axis the short way; FastBeyond360 goes to the angles as given; the Add modes add them.</summary>
        private static Func<Vector3, Vector3, Vector3> EulerEnd(RotateMode mode)
        {
            if (mode == RotateMode.FastBeyond360) return null;
            // This stub treats WorldAxisAdd and LocalAxisAdd the same way: it adds the given Euler
            // angles to the start's and tweens each axis separately, so 90 on y from a start of 10
            // ends at 100. DOTween instead turns the object about the world axes or its local
            // axes.
            if (mode != RotateMode.Fast) return (s, e) => new Vector3(s.x + e.x, s.y + e.y, s.z + e.z);
            return (s, e) => new Vector3(s.x + ShortDelta(s.x, e.x), s.y + ShortDelta(s.y, e.y), s.z + ShortDelta(s.z, e.z));
        }

        private static float ShortDelta(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }
    }
}
