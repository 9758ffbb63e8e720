// Stand-in for the Unity engine's Input: keys pressed through the player's "key NAME" command are down for one
// frame; no touches or mouse buttons. The device's tilt (acceleration) and orientation are level and unknown
// unless a test sets them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Q = 113, W = 119, Home = 278, Menu = 319 }

    public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }

    public struct Touch
    {
        public Vector2 position;
        public int fingerId;
    }

    public static class Input
    {
        static readonly HashSet<string> down = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        internal static void Press(string key) => down.Add(key);
        internal static void EndFrame() => down.Clear();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetKey(KeyCode key) => down.Contains(key.ToString());
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static bool GetMouseButton(int button) => false;
        public static Vector3 mousePosition => Vector3.zero;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index));
        public static bool multiTouchEnabled { get; set; }
        public static Vector3 acceleration { get; set; }
        public static DeviceOrientation deviceOrientation { get; set; }
    }
}
