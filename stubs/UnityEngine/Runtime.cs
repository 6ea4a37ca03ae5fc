// Stand-in for the Unity engine: Application, Time, Input, Screen and Debug. Input is a device
// stand-in: the host says what is held; the scripts read it.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>A folder the host sets.</summary>
        public static string persistentDataPath = Path.GetTempPath();

        public static int loadedLevel { get { return Host.loadedLevel; } }
        public static int levelCount { get { return Host.scenes.Count; } }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index) { Host.pendingLoad = index; }

        public static void LoadLevel(string name) { LoadLevel(Host.scenes.FindIndex(s => s.Key == name)); }

        public static void Quit()
        {
            Host.Print("quit");
            Host.HasQuit = true;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        internal static bool inFixedStep;

        public static float fixedDeltaTime { get { return 0.02f; } }
        /// <summary>
        /// Every frame here lasts fixedDeltaTime times timeScale, which is 0.02 s at scale 1,
        /// whereas Unity measures real frame time. fixedDeltaTime has no setter here, unlike
        /// Unity's.
        /// </summary>
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : fixedDeltaTime * timeScale; } }
    }

    public enum KeyCode { Return, Escape, A, C, E, M }

    /// <summary>Keys go by their KeyCode name and buttons by their own; any name is accepted.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static HashSet<string> heldBefore = new HashSet<string>();
        static HashSet<string> wentDown = new HashSet<string>();
        static HashSet<string> cameUp = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        internal static void Hold(string name, bool isHeld)
        {
            if (isHeld) held.Add(name); else held.Remove(name);
        }

        internal static void BeginFrame()
        {
            wentDown = new HashSet<string>(held.Except(heldBefore));
            cameUp = new HashSet<string>(heldBefore.Except(held));
        }

        internal static void EndFrame() { heldBefore = new HashSet<string>(held); }

        public static bool GetKeyDown(KeyCode key) { return wentDown.Contains(key.ToString()); }
        public static bool GetKeyUp(KeyCode key) { return cameUp.Contains(key.ToString()); }
        public static bool GetButton(string name) { return held.Contains(name); }
        public static bool GetButtonDown(string name) { return wentDown.Contains(name); }
        public static bool GetButtonUp(string name) { return cameUp.Contains(name); }

        public static float GetAxis(string name)
        {
            float value;
            return axes.TryGetValue(name, out value) ? value : 0;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is always 1280 by 720 here, while Unity reports the real window.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Log("error: " + message); }
        /// <summary>Draws nothing.</summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }
}
