// Stand-in for the Unity engine's JsonUtility, handed on to System.Text.Json with Unity's rules: public and
// [SerializeField] fields (no properties), [NonSerialized] left out, nested [Serializable] classes, arrays and lists;
// a null field is written as Unity writes it ("", [], or a default object).
using System;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = Make(false);
        static readonly JsonSerializerOptions pretty = Make(true);

        static JsonSerializerOptions Make(bool indented)
        {
            var resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(UnityFields);
            return new JsonSerializerOptions
            {
                TypeInfoResolver = resolver,
                WriteIndented = indented,
                NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals,
                AllowTrailingCommas = true,
            };
        }

        static void UnityFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            info.Properties.Clear();
            for (var t = info.Type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Fields are kept whatever their type, so a Dictionary or a class without
                    // [Serializable] is still written and read here, while Unity's JsonUtility
                    // leaves such fields out.
                    if (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (info.Properties.Any(p => p.Name == f.Name)) continue;
                    var prop = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                    var field = f;
                    prop.Get = o => field.GetValue(o) ?? Empty(field.FieldType);
                    prop.Set = (o, v) => field.SetValue(o, v);
                    info.Properties.Add(prop);
                }
        }

        /// <summary>What Unity writes for a null field: "" for a string, [] for an array or list, a default object for a class.</summary>
        static object Empty(Type type)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) return Activator.CreateInstance(type);
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(type);
            return null;
        }

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : options);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            return JsonSerializer.Deserialize(json, type, options);
        }
        public static void FromJsonOverwrite(string json, object target)
        {
            var fresh = FromJson(json, target.GetType());
            using var doc = JsonDocument.Parse(json);
            for (var t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (doc.RootElement.TryGetProperty(f.Name, out _)) f.SetValue(target, f.GetValue(fresh));
        }
    }
}
