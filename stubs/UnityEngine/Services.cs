// Stand-in for Unity's PlayerPrefs (kept in playerprefs.json in Application.persistentDataPath),
// Input (set by the host), the immediate-mode GUI (records what it was asked to draw) and WWW
// (sends nothing off this machine).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;
        private static string _file;

        private static Dictionary<string, string> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (_values == null || file != _file)
                {
                    _file = file;
                    _values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        private static string Get(string key, char type)
        {
            return Values.TryGetValue(key, out string v) && v[0] == type ? v.Substring(2) : null;
        }

        public static int GetInt(string key) { return int.Parse(Get(key, 'i') ?? "0"); }
        public static float GetFloat(string key) { return float.Parse(Get(key, 'f') ?? "0", CultureInfo.InvariantCulture); }
        public static string GetString(string key) { return Get(key, 's') ?? ""; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Values[key] = "i:" + value; }
        public static void SetFloat(string key, float value) { Values[key] = "f:" + value.ToString(CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = "s:" + value; }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json"), JsonSerializer.Serialize(Values));
        }
    }

    public enum KeyCode { None, Escape }

    /// <summary>What the player pressed this frame; the host sets it, and it clears after the frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static bool MouseDown, MouseUp;

        public static bool GetKeyDown(KeyCode key) { return KeysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && MouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && MouseUp; }

        internal static void EndFrame()
        {
            KeysDown.Clear();
            MouseDown = MouseUp = false;
        }
    }

    public class GUIStyle { }

    public static class GUI
    {
        public static readonly List<string> Drawn = new List<string>();

        public static void DrawTexture(Rect position, Texture image)
        {
            Drawn.Add("texture " + image.name + " " + position.width + "x" + position.height + " at " + position.x + "," + position.y);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Drawn.Add("label " + text + " at " + position.x + "," + position.y);
        }
    }

    /// <summary>
    /// A request that never leaves the machine: the device's network is a setting, up unless the
    /// environment variable BIGTWO_OFFLINE is set (or a test sets Offline), and nothing is fetched.
    /// </summary>
    public class WWW
    {
        public static bool Offline = Environment.GetEnvironmentVariable("BIGTWO_OFFLINE") != null;
        public readonly string error;

        public WWW(string url)
        {
            error = Offline ? "offline: " + url : null;
        }
    }
}
