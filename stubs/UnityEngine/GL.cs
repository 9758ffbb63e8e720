// Stand-in for the Unity engine's GL: a native plugin's render-thread callback; nothing is rendered.
using System;

namespace UnityEngine
{
    public static class GL
    {
        public static void IssuePluginEvent(IntPtr callback, int eventID) { }
    }
}
