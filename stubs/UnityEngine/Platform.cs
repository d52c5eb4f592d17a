// Stand-in for the Unity engine: the device and the player. Time, screen, input set by the host,
// scene loading, saved preferences and the activity indicator.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32 }

    public struct Touch
    {
        public Vector2 position;
    }

    // The host presses and releases; a press counts as touch 0 and as mouse button 0, as on a phone.
    public static class Input
    {
        static bool pressed, wasPressed;
        static Vector2 point;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool released;
        internal static Vector2 pressPoint;

        public static Vector3 mousePosition => point;
        public static int touchCount => pressed ? 1 : 0;
        public static bool GetMouseButton(int button) => button == 0 && pressed;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// GetKey is true only on the frame after PressKey, the same as GetKeyDown, whereas Unity's
        /// GetKey stays true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static Touch GetTouch(int index) => new Touch { position = point };

        // A point in pixels from the bottom left.
        public static void Press(float x, float y)
        {
            pressed = true;
            point = new Vector2(x, y);
        }

        public static void Release() => pressed = false;

        // Down for the next frame only.
        public static void PressKey(KeyCode key) => keys.Add(key);

        internal static void BeginFrame()
        {
            if (pressed && !wasPressed) pressPoint = point;
            released = wasPressed && !pressed;
        }

        internal static void EndFrame()
        {
            wasPressed = pressed;
            keys.Clear();
        }

        internal static void Reset()
        {
            pressed = wasPressed = released = false;
            keys.Clear();
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static bool isLoadingLevel => Engine.pendingLoad != null;
        public static bool isEditor => false;
        public static void LoadLevel(int index) => Engine.pendingLoad = index;
        public static void LoadLevel(string name) => Engine.pendingLoad = name;
        /// <summary>
        /// Only logs the address, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Engine.Log("url: " + url);

        public static void Quit()
        {
            Engine.quit = true;
            Engine.Log("quit");
        }
    }

    // Kept in the file that the host opens; without one they last for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (var line in File.ReadAllLines(path).Select(l => l.Split('\t')))
                    values[line[0]] = int.Parse(line[1]);
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();

        /// <summary>
        /// Writes only when Open has given a file, and nothing is written on quit, whereas Unity
        /// also saves preferences to disk when the application quits.
        /// </summary>
        public static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    public static class Handheld
    {
        static AndroidActivityIndicatorStyle style;
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Handheld.style = style;
        public static void StartActivityIndicator() => Engine.Log("activity indicator: " + style);
    }
}
