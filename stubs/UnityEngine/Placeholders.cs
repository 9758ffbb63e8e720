// Stand-in for what Unity reads from scenes and prefabs, which are not written here: blank placeholders.
// A component added to a placeholder object gets each null serialized field (or array field the code starts with blank
// items, when placeholder-counts.txt names it) filled with a placeholder child
// named after the field (with that component), a blank asset, a new UnityEvent or a new [Serializable] object.
// Arrays and lists (a list left empty by its field's initializer too) get DefaultCount items (children "0", "1"... of a child named after the field), or the count in
// placeholder-counts.txt ("Type.field count" a line).
// placeholder-state.txt gives a filled field the state its prefab had: "Type.field inactive", "Type.field on" (a
// Toggle), "Type.field child:NAME:Full.Type.Name" (a child holding that component); a field may have several lines.
// "component:Full.Type.Name" (the object itself holds that component). The state of an array field is that of each
// of its items; "Type.field[2] ..." is the state of its item 2 alone (after the field's own); "name:A,B,..." names
// the items in turn and "field:NAME=A,B,..." sets a plain serialized field (string, number, bool) of each item's
// component in turn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        internal const int DefaultCount = 4;
        static Dictionary<string, string> counts, states;

        static Dictionary<string, string> Read(string name)
        {
            var map = new Dictionary<string, string>();
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", name);
            if (File.Exists(file))
                foreach (var line in File.ReadAllLines(file))
                {
                    var parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 2 && !line.StartsWith("#"))
                        map[parts[0]] = map.TryGetValue(parts[0], out var before) ? before + " " + parts[1] : parts[1];
                }
            return map;
        }

        static string Lookup(Dictionary<string, string> map, Type owner, string field)
        {
            for (var t = owner; t != null; t = t.BaseType)
                if (map.TryGetValue(t.Name + "." + field, out var value)) return value;
            return null;
        }

        static int CountFor(Type owner, string field) =>
            int.TryParse(Lookup(counts ??= Read("placeholder-counts.txt"), owner, field), out var n) ? n : DefaultCount;

        static void SetState(object value, Type owner, string field, int index = 0)
        {
            var go = value as GameObject ?? (value as Component)?.gameObject;
            foreach (var state in (Lookup(states ??= Read("placeholder-state.txt"), owner, field) ?? "").Split(' '))
            {
                if (state == "on" && value is UI.Toggle toggle) toggle.SetIsOnWithoutNotify(true);
                if (state.StartsWith("child:") && go != null)
                {
                    var parts = state.Split(':');
                    var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(parts[2])).First(t => t != null);
                    go.transform.Find(parts[1]).gameObject.GetComponent(type);
                }
                if (state == "inactive" && go != null) go.SetActive(false);
                if (state.StartsWith("component:") && go != null)
                {
                    var name = state.Substring("component:".Length);
                    go.GetComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null));
                }
                if (state.StartsWith("name:") && go != null && index < state.Split(',').Length) go.name = state.Substring(5).Split(',')[index];
                if (state.StartsWith("field:") && value != null)
                {
                    var parts = state.Substring(6).Split('=');
                    var values = parts[1].Split(',');
                    var f = value.GetType().GetField(parts[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    f.SetValue(value, Convert.ChangeType(values[Math.Min(index, values.Length - 1)], f.FieldType));
                }
            }
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsLiteral && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

        internal static void Fill(object target, HashSet<Type> chain, GameObject owner = null)
        {
            var type = target.GetType();
            if (type.Assembly == typeof(Placeholders).Assembly || !chain.Add(type)) return;
            var host = (target as Component)?.gameObject ?? owner;
            try
            {
                for (var t = type; t != null && t.Assembly != typeof(Placeholders).Assembly; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // A field the code starts as an array of blank items, or as an empty list, is filled too (the
                        // prefab's items replace the initializer's, as Unity's serialized values do).
                        var current = f.GetValue(target);
                        bool blankArray = current is Array items && items.Cast<object>().All(x => x == null)
                            && Lookup(counts ??= Read("placeholder-counts.txt"), type, f.Name) != null;
                        bool emptyList = current is IList { Count: 0 } && f.FieldType.IsGenericType;
                        if (!IsSerialized(f) || f.IsInitOnly || (current != null && !blankArray && !emptyList)) continue;
                        var ft = f.FieldType;
                        if (ft.IsArray && ft.GetArrayRank() == 1 && Fillable(ft.GetElementType()))
                        {
                            int n = CountFor(type, f.Name);
                            var arr = Array.CreateInstance(ft.GetElementType(), n);
                            var holder = Holder(ft.GetElementType(), host, f.Name);
                            for (int i = 0; i < n; i++) arr.SetValue(Make(ft.GetElementType(), holder != host ? i.ToString() : f.Name + "[" + i + "]", holder, chain), i);
                            f.SetValue(target, arr);
                            for (int i = 0; i < n; i++) SetState(arr.GetValue(i), type, f.Name, i);
                            for (int i = 0; i < n; i++) SetState(arr.GetValue(i), type, f.Name + "[" + i + "]");
                        }
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Fillable(ft.GetGenericArguments()[0]))
                        {
                            int n = CountFor(type, f.Name);
                            var list = (IList)Activator.CreateInstance(ft);
                            var holder = Holder(ft.GetGenericArguments()[0], host, f.Name);
                            for (int i = 0; i < n; i++) list.Add(Make(ft.GetGenericArguments()[0], holder != host ? i.ToString() : f.Name + "[" + i + "]", holder, chain));
                            f.SetValue(target, list);
                        }
                        else if (Fillable(ft))
                        {
                            var value = Make(ft, f.Name, host, chain);
                            f.SetValue(target, value);
                            SetState(value, type, f.Name);
                        }
                    }
            }
            finally { chain.Remove(type); }
        }

        static bool Fillable(Type t)
        {
            if (t.IsAbstract && !typeof(Component).IsAssignableFrom(t) || t.IsInterface || t.IsGenericTypeDefinition) return false;
            if (typeof(Object).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t)) return !t.IsAbstract || typeof(Component).IsAssignableFrom(t);
            return t.IsClass && t != typeof(string) && !typeof(IEnumerable).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
                && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null;
        }

        static object Make(Type t, string name, GameObject host, HashSet<Type> chain)
        {
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t)) return Activator.CreateInstance(t);
            if (t == typeof(GameObject)) return Child(host, name);
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (t.IsAbstract) return null;
                var go = Child(host, name);
                if (go == null) return null;
                return go.GetComponents(t).FirstOrDefault() ?? Engine.Add(go, t, !chain.Contains(t), chain);
            }
            if (typeof(Object).IsAssignableFrom(t)) return Resources.Blank(t, name);
            var obj = Activator.CreateInstance(t);
            Fill(obj, chain, Child(host, name));
            return obj;
        }

        /// <summary>The objects of an array or list field are the children "0", "1"... of a child named after the field;
        /// assets of one are named "field[0]"...</summary>
        static GameObject Holder(Type element, GameObject host, string field) =>
            typeof(Component).IsAssignableFrom(element) || element == typeof(GameObject) ? Child(host, field) : host;

        static GameObject Child(GameObject host, string name) =>
            host == null ? null : host.transform.FindExisting(name)?.gameObject ?? Engine.NewPlaceholder(name, host.transform);
    }
}
