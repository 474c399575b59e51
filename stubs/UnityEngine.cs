// A stand-in for the Unity engine (namespace UnityEngine), which can't run here: just the members
// that WWFlyers calls. The host's part, a test or the example, sets what the engine would know:
// the desktop's size, the editor and batch flags, the cursor, and the file PlayerPrefs keeps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    // The player's preferences, in memory; where the host names a file, Save writes them there
    // and the first read loads them back, so they last between runs.
    public static class PlayerPrefs
    {
        public static string file;
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values()
        {
            if (values == null)
                values = file != null && File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            return values;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int i;
            return int.TryParse(GetString(key, ""), out i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values().TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values()[key] = value;
        }

        public static void DeleteKey(string key)
        {
            Values().Remove(key);
        }

        public static void Save()
        {
            if (file != null)
                File.WriteAllText(file, JsonSerializer.Serialize(Values()));
        }
    }

    public static class Application
    {
        public static bool isEditor;
        public static bool isBatchMode;
    }

    public static class Mathf
    {
        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }
    }

    public class Display
    {
        public static readonly Display main = new Display();
        // The desktop's size, set by the host.
        public int systemWidth;
        public int systemHeight;
    }

    public enum FullScreenMode { FullScreenWindow, Windowed }

    // Keeps the last resolution it was given, where the host can read it.
    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static FullScreenMode fullScreenMode { get; private set; }

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
        }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public enum RuntimeInitializeLoadType { BeforeSceneLoad }

    // Marks a static method that the host calls at launch.
    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType)
        {
        }
    }
}
