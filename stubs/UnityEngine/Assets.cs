// Stand-in for the Unity engine's assets and Resources: no files are read; Resources.Load of a prefab path gives
// a placeholder GameObject named after the path's last part (the same one for the same path), and of a
// Sprite/Texture/AudioClip/Material... a blank asset with that name; LoadAll lists a folder's names from a file.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; } = 64;
        public int height { get; set; } = 64;
        /// <summary>There is no GPU texture: no native handle.</summary>
        public IntPtr GetNativeTexturePtr() => IntPtr.Zero;
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Any non-empty data counts as loaded here, and the size stays as it was set; Unity
        /// decodes PNG or JPG data, takes the image's size, and returns false when it cannot.
        /// </summary>
        public bool LoadImage(byte[] data) => data != null && data.Length > 0;
        public void Apply() { }
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect => new Rect(0, 0, texture?.width ?? 64, texture?.height ?? 64);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture?.name ?? "" };
    }
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }
    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Material() { }
        public Material(Material source) { color = source.color; name = source.name; mainTexture = source.mainTexture; }
        public Texture mainTexture { get; set; }
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out var v) ? v : 0f;
    }
    public class Font : Object { }
    public class TextAsset : Object
    {
        public string text { get; set; } = "";
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        internal static Object Blank(Type type, string name)
        {
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            if (o is Sprite s) s.texture = new Texture2D { name = name };
            return o;
        }

        public static Object Load(string path) => Load(path, typeof(GameObject));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            // Asking for any Object gives the placeholder prefab here; Unity returns whatever
            // asset lies at the path.
            if (type == typeof(Object)) type = typeof(GameObject);
            if (cache.TryGetValue((path, type), out var found) && found != null) return found;
            var name = path.Substring(path.LastIndexOf('/') + 1);
            if (name.Length == 0) return null;
            Object asset;
            if (type == typeof(GameObject)) asset = Prefab(name);
            else if (typeof(Component).IsAssignableFrom(type)) asset = Engine.NewPlaceholder(name, null).GetComponent(type);
            else if (type == typeof(TextAsset)) asset = Text(path, name);
            else asset = Blank(type, name);
            return cache[(path, type)] = asset;
        }
        /// <summary>A placeholder prefab; it holds the script named like it, if the game has one (a page's prefab holds its page script):
        /// the script of that name, else of that name in a namespace, else that name with the "UI" prefix of page scripts.</summary>
        static GameObject Prefab(string name)
        {
            var go = Engine.NewPlaceholder(name, null);
            var game = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => !a.IsDynamic && a.GetName().Name == "Assembly-CSharp");
            Func<Type, bool> script = t => t != null && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsNested;
            var found = game?.GetType(name);
            if (game != null && !script(found))
                found = game.GetTypes().Where(script).FirstOrDefault(t => t.Name == name) ?? game.GetTypes().Where(script).FirstOrDefault(t => t.Name == "UI" + name);
            if (script(found)) go.AddComponent(found);
            return go;
        }

        /// <summary>A text asset is the file Resources/PATH.txt beside the game, as Unity reads it from the Resources folder; none if it is missing.</summary>
        static TextAsset Text(string path, string name)
        {
            var file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return System.IO.File.Exists(file) ? new TextAsset { name = name, text = System.IO.File.ReadAllText(file) } : null;
        }

        /// <summary>Blank assets named in the folder's list file (Resources/PATH/list.txt beside the game, a name a line).</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path, "list.txt");
            if (!System.IO.File.Exists(list)) return new T[0];
            return System.IO.File.ReadAllLines(list).Where(n => n.Trim().Length > 0)
                .Select(n => Load(path + "/" + n.Trim(), typeof(T))).OfType<T>().ToArray();
        }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest { asset = Load<T>(path) };
        public static void UnloadAsset(Object asset) { }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }
}
