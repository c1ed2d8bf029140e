// Stands in for the Unity engine: input, time, application, log and saved preferences. The host
// sets the keyboard's state; preferences are kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        S
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> pressed = new HashSet<string>();
        internal static readonly HashSet<string> released = new HashSet<string>();

        // Host side: an axis holds its value until set again.
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        // Host side: a button or key (by KeyCode name) goes down, or up, in the next frame only.
        public static void Press(string name)
        {
            pressed.Add(name);
        }

        public static void Release(string name)
        {
            released.Add(name);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return pressed.Contains(buttonName);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key.ToString());
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return released.Contains(key.ToString());
        }

        internal static void Clear()
        {
            axes.Clear();
            pressed.Clear();
            released.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public static class Debug
    {
        // To the console's error stream, so that the host's own output stays readable.
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out object value) ? value as string ?? "" : "";
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out object value) && value is int i ? i : 0;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }
}
