// Stand-in for the Unity engine's native side: the scene's objects, the script lifecycle called by reflection
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), deferred Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(float at, Action action)> timers = new List<(float, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        internal static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var g in Hierarchy(child.gameObject)) yield return g;
        }
        internal static IEnumerable<GameObject> AllObjects() => roots.ToArray().SelectMany(Hierarchy);

        internal static Transform TransformOf(Object o) => o as Transform ?? (o as GameObject)?.transform ?? ((Component)o).transform;

        internal static GameObject NewPlaceholder(string name, Transform parent)
        {
            var go = new GameObject(name, false) { placeholder = true, isAsset = parent == null };
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        internal static Component Add(GameObject go, Type type, bool fill, HashSet<Type> chain = null)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;
            Component.constructingFor = go;
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            finally { Component.constructingFor = null; }
            c.gameObject = go;
            go.components.Add(c);
            if (fill) Placeholders.Fill(c, chain ?? new HashSet<Type>());
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (go.activeInHierarchy) Wake(mb);
            }
            return c;
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.enableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy) Enable(mb);
        }
        internal static void Enable(MonoBehaviour mb)
        {
            if (!mb.awoken) { Wake(mb); return; }
            mb.enableCalled = true;
            Call(mb, "OnEnable");
        }
        internal static void Disable(MonoBehaviour mb, bool stopCoroutines = true)
        {
            if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Call(mb, "OnDisable");
            }
            if (stopCoroutines) mb.StopAllCoroutines();
        }

        internal static void Activated(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var g in Hierarchy(go).Where(x => x.activeInHierarchy).ToList())
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed && g.activeInHierarchy) Wake(mb);
        }
        internal static void Deactivated(GameObject g)
        {
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) Disable(mb);
        }
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (go.activeInHierarchy && !wasActive) Activated(go);
            else if (!go.activeInHierarchy && wasActive) foreach (var g in Hierarchy(go).ToList()) Deactivated(g);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod);
            return methods[(type, name)] = m;
        }
        /// <summary>Calls a script's message method by name, as Unity does; an exception is logged, not thrown.</summary>
        internal static object Call(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        internal static void Later(float seconds, Action action) => timers.Add((Time.time + seconds, action));

        internal static void QueueDestroy(Object obj)
        {
            if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }
        internal static void FlushDestroyed()
        {
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (var o in list) DestroyNow(o);
            }
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is Transform t) obj = t.gameObject;
            if (obj is GameObject go)
            {
                var all = Hierarchy(go).ToList();
                foreach (var g in all) if (g.activeInHierarchy) Deactivated(g);
                foreach (var g in all)
                    foreach (var c in g.components.ToList()) DestroyComponent(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                foreach (var g in all) g.destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) Disable(mb);
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }
        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                mb.CancelInvoke();
                if (mb.awoken) Call(mb, "OnDestroy");
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        /// <summary>One frame: Start, Update, coroutines, timers, LateUpdate, end-of-frame, destroys.</summary>
        internal static void Frame()
        {
            foreach (var mb in behaviours.ToList())
            {
                if (mb.destroyed || !mb.isActiveAndEnabled || !mb.awoken) continue;
                if (!mb.started) { mb.started = true; Call(mb, "Start"); if (mb.destroyed || !mb.isActiveAndEnabled) continue; }
                Call(mb, "Update");
            }
            foreach (var mb in behaviours.ToList()) mb.RunCoroutines(false);
            foreach (var (at, action) in timers.ToList())
                if (at <= Time.time) { timers.Remove((at, action)); action(); }
            foreach (var mb in behaviours.ToList())
                if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            foreach (var mb in behaviours.ToList()) mb.RunCoroutines(true);
            FlushDestroyed();
        }

        /// <summary>Everything destroyed and every clock reset: a new run of the player.</summary>
        internal static void Reset()
        {
            foreach (var go in roots.ToList()) DestroyNow(go);
            roots.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            timers.Clear();
            Resources.cache.Clear();
        }

        // ---- Instantiate: deep copy of a hierarchy, references inside it remapped ----

        internal static Object Clone(Object original, Transform parent)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return CloneAsset(original);
            var map = new Dictionary<object, object>();
            var copy = CopyTree(srcGo, map);
            copy.name = srcGo.name + "(Clone)";
            copy.active = false;
            if (parent != null) copy.transform.SetParent(parent, false);
            else roots.Add(copy);
            foreach (var pair in map.ToList())
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            foreach (var pair in map.ToList())
                if (pair.Key is MonoBehaviour) behaviours.Add((MonoBehaviour)pair.Value);
            copy.active = srcGo.active;
            if (copy.activeInHierarchy) Activated(copy);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false) { placeholder = src.placeholder, active = src.active, tag = src.tag, layer = src.layer };
            map[src] = go;
            map[src.transform] = go.transform;
            var st = (RectTransform)src.transform; var dt = (RectTransform)go.transform;
            dt.localPosition = st.localPosition; dt.localScale = st.localScale; dt.localRotation = st.localRotation;
            dt.sizeDelta = st.sizeDelta; dt.anchorMin = st.anchorMin; dt.anchorMax = st.anchorMax; dt.pivot = st.pivot;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                Component.constructingFor = go;
                try
                {
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.gameObject = go;
                    go.components.Add(n);
                    map[c] = n;
                }
                finally { Component.constructingFor = null; }
            }
            foreach (var child in src.transform.children.ToList())
            {
                var cc = CopyTree(child.gameObject, map);
                cc.transform.parentTransform = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                bool stub = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name.Contains("<gameObject>")) continue;
                    if (!stub && (f.IsInitOnly || f.IsNotSerialized || !Placeholders.IsSerialized(f) || !Serializable(f.FieldType))) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        /// <summary>Whether Unity's serializer keeps a field of this type (what Instantiate copies).</summary>
        internal static bool Serializable(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
            if (type.IsArray) return type.GetArrayRank() == 1 && Serializable(type.GetElementType());
            if (type.IsGenericType) return type.GetGenericTypeDefinition() == typeof(List<>) && Serializable(type.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface) return false;
            return type.Assembly == typeof(Engine).Assembly || type.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            var type = value.GetType();
            if (value is Object || value is string || type.IsValueType || value is Delegate) return value;
            // A UnityEvent is replaced by a new, empty one, so its listeners are not copied, while
            // Unity's Instantiate carries over the persistent listeners that were serialized with
            // the event.
            if (value is Events.UnityEventBase) return Activator.CreateInstance(type);
            if (value is Array arr)
            {
                var copy = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (Serializable(type) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                var copy = Activator.CreateInstance(type, true);
                // A plain object that is reached twice maps to one shared copy here. Unity's
                // serializer copies custom classes by value, so two fields that shared one object
                // get separate copies.
                map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        static Object CloneAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<object, object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}
