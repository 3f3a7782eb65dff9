// Stand-in for the Unity engine (not a rebuild): time, input, logging, the application,
// PlayerPrefs (kept in memory), Resources and layers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount;

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode { Space, Escape }

    public struct Touch
    {
        public int fingerId;
    }

    /// <summary>Buttons, keys and touches that the host sets for one frame.</summary>
    public static class Input
    {
        internal static List<string> s_Buttons = new List<string>();
        internal static List<KeyCode> s_Keys = new List<KeyCode>();
        internal static List<Touch> s_Touches = new List<Touch>();

        public static bool GetButtonDown(string buttonName) { return s_Buttons.Contains(buttonName); }
        public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key); }
        public static int touchCount { get { return s_Touches.Count; } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum SystemLanguage { English, ChineseSimplified, ChineseTraditional }

    public static class Screen
    {
        public static int width = 640, height = 1136;
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "hotpot-data")).FullName; }
        }

        /// <summary>From the LANG environment variable, English otherwise.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                if (lang.StartsWith("zh_CN") || lang.StartsWith("zh_SG")) return SystemLanguage.ChineseSimplified;
                if (lang.StartsWith("zh")) return SystemLanguage.ChineseTraditional;
                return SystemLanguage.English;
            }
        }

        /// <summary>Writes a blank PNG of the screen's size under persistentDataPath.</summary>
        public static void CaptureScreenshot(string filename)
        {
            Texture2D shot = new Texture2D(Screen.width, Screen.height);
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), shot.EncodeToPNG());
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> s_Values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? (int)s_Values[key] : defaultValue; }
        public static void SetInt(string key, int value) { s_Values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? (string)s_Values[key] : defaultValue; }
        public static void SetString(string key, string value) { s_Values[key] = value; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Assets that the host registers under a path, and text assets shipped under src/Resources.</summary>
    public static class Resources
    {
        internal static Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            if (s_Assets.TryGetValue(path, out asset)) return asset;
            foreach (string ext in new[] { ".txt", ".csv" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        /// <summary>Every registered asset at or below the folder.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> found = new List<T>();
            foreach (KeyValuePair<string, Object> pair in s_Assets)
                if ((pair.Key == path || pair.Key.StartsWith(path + "/")) && pair.Value is T) found.Add((T)pair.Value);
            return found.ToArray();
        }
    }

    public static class LayerMask
    {
        /// <summary>The built-in layers; the project's own are set by the host.</summary>
        internal static Dictionary<string, int> s_Layers = new Dictionary<string, int> { { "Default", 0 }, { "UI", 5 } };

        public static int NameToLayer(string layerName)
        {
            int layer;
            return s_Layers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }
}
