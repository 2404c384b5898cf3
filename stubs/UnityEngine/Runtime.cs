// Stand-in for part of Unity: time, mouse input, the save (PlayerPrefs), log, application and
// attributes. The host sets time and input between frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>
        /// The scaled time of this frame, frames being 1/60 s.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// Down and Up are true for the one frame after the host presses or releases the button.
    /// </summary>
    public static class Input
    {
        internal static bool held;
        internal static bool down;
        internal static bool up;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    /// <summary>
    /// Values are typed: a key read as another type, or a missing key, reads 0 or "".
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out object value) && value is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object value) && value is float f ? f : 0;
        public static string GetString(string key) => values.TryGetValue(key, out object value) && value is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>
        /// Prints the address and opens nothing.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine(url);
        }
    }

    /// <summary>
    /// Waits in scaled time.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
