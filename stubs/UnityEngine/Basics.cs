// Stand-in for the Unity engine's Time, Input, PlayerPrefs, Debug and Screen: not Unity's code, a
// plain replacement written from the game's calls. Input is fed by the host; PlayerPrefs is kept in
// memory for the process and Save writes nothing anywhere.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        static float delta;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float deltaTime { get => Engine.inFixed ? fixedDeltaTime : delta; internal set => delta = value; }
        internal static void Reset() { delta = 0; time = 0; frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
    }

    public enum KeyCode { None = 0, Space = 32, A = 97, D = 100, S = 115, W = 119 }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>The host's call: sets an axis (e.g. "Horizontal") until changed.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        /// <summary>The host's call: presses or releases a key; GetKeyDown/Up see it for one frame.</summary>
        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown && held.Add(key)) down.Add(key);
            if (!isDown && held.Remove(key)) up.Add(key);
        }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { axes.Clear(); held.Clear(); EndFrame(); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> store = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => store[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => store.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetFloat(string key, float value) => store[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => store.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static bool HasKey(string key) => store.ContainsKey(key);
        public static void DeleteAll() => store.Clear();
        public static void Save() { }
    }

    public static class Debug
    {
        /// <summary>The host's switch: Log writes to the console only when this is set.</summary>
        public static bool toConsole;
        public static void Log(object message) { if (toConsole) Console.WriteLine(message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }
}
