// Stand-in for the Unity engine's MonoBehaviour: coroutines (yield null, WaitForSeconds, WaitForEndOfFrame,
// nested IEnumerator/Coroutine, custom yield instructions, WWW) and Invoke/InvokeRepeating over the player's clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
        /// <summary>
        /// Progress is only ever 0 or 1 and allowSceneActivation changes nothing, while Unity
        /// reports fractional progress and holds a scene load at 0.9 while activation is off.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal bool done;
        internal float waitUntil;
        internal int waitFrame;
        internal bool waitEndOfFrame;
        internal object waitFor;

        internal Coroutine(IEnumerator routine, string methodName)
        {
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        bool Ready(bool endOfFrame)
        {
            if (waitEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (waitFor is Coroutine c) return c.done;
            if (waitFor is AsyncOperation op) return op.isDone;
            return Time.frameCount >= waitFrame && Time.time >= waitUntil;
        }

        /// <summary>Runs the routine until its next wait; false once it has ended.</summary>
        internal bool Resume(MonoBehaviour owner, bool endOfFrame)
        {
            if (done || !Ready(endOfFrame)) return !done;
            waitEndOfFrame = false; waitFor = null; waitUntil = 0;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return false; }
                if (done) return false;
                if (!more) { stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                // WaitForFixedUpdate gets no case of its own and, like any other plain value,
                // waits one frame here, while Unity resumes it after the next fixed physics step.
                waitFrame = Time.frameCount + 1;
                if (y is WaitForSeconds w) waitUntil = Time.time + w.seconds;
                else if (y is WaitForEndOfFrame) waitEndOfFrame = true;
                else if (y is Coroutine || y is AsyncOperation) { waitFor = y; waitFrame = 0; }
                return true;
            }
            done = true;
            return false;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableCalled;
        readonly List<Coroutine> coroutines = new List<Coroutine>();
        readonly List<Invocation> invokes = new List<Invocation>();

        class Invocation
        {
            public string method;
            public float at;
            public float repeat;
        }

        public bool useGUILayout { get; set; } = true;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value) =>
            StartCoroutine((IEnumerator)Engine.Call(this, methodName, value), methodName);

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                // On an inactive object this returns an already finished Coroutine, while Unity
                // logs the same error and returns null.
                return new Coroutine(routine, methodName) { done = true };
            }
            var c = new Coroutine(routine, methodName);
            coroutines.Add(c);
            if (!c.Resume(this, false)) coroutines.Remove(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine) => Stop(c => c.routine == routine);
        public void StopCoroutine(Coroutine routine) => Stop(c => c == routine);
        public void StopCoroutine(string methodName) => Stop(c => c.methodName == methodName);
        public void StopAllCoroutines() => Stop(c => true);
        void Stop(Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(which).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        internal void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
            {
                if (destroyed || !gameObject.activeInHierarchy) return;
                if (!c.Resume(this, endOfFrame)) coroutines.Remove(c);
            }
            foreach (var inv in invokes.ToList())
            {
                if (endOfFrame || destroyed || inv.at > Time.time || !invokes.Contains(inv)) continue;
                if (inv.repeat > 0) inv.at += inv.repeat; else invokes.Remove(inv);
                Engine.Call(this, inv.method);
            }
        }

        public void Invoke(string methodName, float time) => invokes.Add(new Invocation { method = methodName, at = Time.time + time });
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add(new Invocation { method = methodName, at = Time.time + time, repeat = Math.Max(repeatRate, 0.0001f) });
        public void CancelInvoke() => invokes.Clear();
        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);
        public bool IsInvoking() => invokes.Count > 0;
        public bool IsInvoking(string methodName) => invokes.Any(i => i.method == methodName);
    }
}
