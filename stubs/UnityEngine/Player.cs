// Stand-in for the Unity player's loop: the clock (Time), the boot scene object, frames, and the text screen
// and input (screen, click, type, toggle, key) that the Player program and the tests drive the game through.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float timeSinceLevelLoad => time;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; internal set; }
    }

    public static class UnityPlayer
    {
        /// <summary>Seconds of one frame when the clock is stepped.</summary>
        public static float FrameTime = 1f / 30f;
        public static bool QuitRequested { get; internal set; }

        /// <summary>Creates the boot scene object (a placeholder, as if read from the scene) holding the given script.</summary>
        public static GameObject Boot(Type script, string name = "Boot")
        {
            var go = new GameObject(name, false) { placeholder = true };
            Engine.roots.Add(go);
            go.AddComponent(script);
            return go;
        }

        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.unscaledTime += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Engine.Frame();
            Input.EndFrame();
        }

        /// <summary>Runs frames until that many seconds of player time have passed.</summary>
        public static void Step(float seconds)
        {
            do
            {
                var dt = Math.Min(FrameTime, Math.Max(seconds, 0.0001f));
                Frame(dt);
                seconds -= dt;
            } while (seconds > 1e-6f);
        }

        /// <summary>Destroys every object: a fresh start of the player. The clock runs on, as the game's static state
        /// (timers kept in static fields) lives on in the same process.</summary>
        public static void Reset()
        {
            Engine.Reset();
            Time.timeScale = 1;
            Screen.orientation = ScreenOrientation.LandscapeLeft; // a fresh player starts held as the app starts
            QuitRequested = false;
        }

        /// <summary>The active object at a path from its root ("Root/Child/Leaf"), or null.</summary>
        public static GameObject Find(string path) => GameObject.Find(path.StartsWith("/") ? path : "/" + path);

        static GameObject Need(string path) => Find(path) ?? throw new ArgumentException("no active object at " + path);

        /// <summary>A tap on the object: its Button, Toggle and pointer handlers, as a touch would reach them.</summary>
        public static void Click(string path)
        {
            var go = Need(path);
            var data = new PointerEventData(EventSystem.current) { pointerPress = go, pointerEnter = go, position = Vector2.zero };
            foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
            foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
            foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
        }

        /// <summary>A finger put down on the object and held (a long press: Release later).</summary>
        public static void Press(string path)
        {
            var go = Need(path);
            var data = new PointerEventData(EventSystem.current) { pointerPress = go, position = Vector2.zero };
            foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
        }

        /// <summary>The finger held on the object lifted: pointer up, then the click.</summary>
        public static void Release(string path)
        {
            var go = Need(path);
            var data = new PointerEventData(EventSystem.current) { pointerPress = go, pointerEnter = go, position = Vector2.zero };
            foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
            foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
        }

        public static void Type(string path, string text)
        {
            var input = Need(path).GetComponent<InputField>() ?? throw new ArgumentException(path + " has no InputField");
            input.text = text;
            input.onEndEdit.Invoke(text);
        }

        public static void Key(string name) => Input.Press(name);

        /// <summary>Each active object's path with what it shows.</summary>
        public static string ScreenText()
        {
            var sb = new StringBuilder();
            foreach (var root in Engine.roots.ToList()) Describe(root, root.name, sb);
            return sb.ToString();
        }

        static void Describe(GameObject go, string path, StringBuilder sb)
        {
            if (!go.activeInHierarchy || (go.hideFlags & HideFlags.HideInHierarchy) != 0) return;
            var shows = new List<string>();
            foreach (var c in go.components)
            {
                if (c is Behaviour b && !b.enabled) continue;
                if (c is InputField f) shows.Add("[" + f.text + "]");
                else if (c is Text t && !string.IsNullOrEmpty(t.text) && !(go.GetComponentInParent<InputField>() is InputField)) shows.Add("\"" + t.text + "\"");
                else if (c is Toggle tg) shows.Add(tg.isOn ? "(x)" : "( )");
                else if (c is TextMesh tm && !string.IsNullOrEmpty(tm.text)) shows.Add("\"" + tm.text + "\"");
                else if (c is Image im && im.sprite != null) shows.Add("<" + im.sprite.name + ">");
                else if (c is MeshFilter mf && mf.mesh != null) shows.Add("<" + mf.mesh.name + ">");
                else if (c is Button) shows.Add("[button]");
            }
            sb.Append(path);
            if (shows.Count > 0) sb.Append("  ").Append(string.Join(" ", shows));
            sb.Append('\n');
            foreach (var child in go.transform.children.ToList()) Describe(child.gameObject, path + "/" + child.gameObject.name, sb);
        }
    }
}
