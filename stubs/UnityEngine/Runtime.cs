// Stand-in for the Unity engine: Time, Input, Screen, Application, PlayerPrefs, Debug, Gizmos and Random.
// Host-facing: Application.persistentDataPath has a setter; Application.urlOpened is raised by OpenURL;
// Screen.SetResolution sets Screen.width/height (1024x768 by default). Input is set through Engine.PressKey/SetTouch.
// Debug.isDebugBuild has a setter: true, as in a development build, until a test sets it (Engine.Reset sets it back).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
        public static float deltaTime { get { return Engine.deltaTime; } }
        public static float realtimeSinceStartup { get { return (float)Engine.unscaledTime; } }
        public static float timeScale
        {
            get { return Engine.timeScale; }
            set { Engine.timeScale = Math.Max(0f, value); }
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool held, heldNow, pendingUp, buttonUp;
        static Vector3 position;

        internal static void Press(KeyCode key) { queued.Add(key); }
        internal static void SetTouch(bool isDown, Vector3 screenPosition)
        {
            position = screenPosition;
            if (!isDown && held) pendingUp = true;
            held = isDown;
        }
        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(queued);
            queued.Clear();
            buttonUp = pendingUp;
            heldNow = held;
            pendingUp = false;
        }
        internal static void EndFrame()
        {
            down.Clear();
            buttonUp = false;
        }
        internal static void Clear()
        {
            queued.Clear();
            down.Clear();
            held = heldNow = pendingUp = buttonUp = false;
            position = Vector3.zero;
        }

        /// <summary>
        /// Both calls are true only in the frame in which the key was queued. Unity's GetKey stays
        /// true for every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Only button 0 is tracked, so buttons 1 and 2 always give false. Unity reports those too.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && heldNow; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
        public static Vector3 mousePosition { get { return position; } }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        /// <summary>
        /// The fullscreen argument is ignored, unlike Unity, which applies it.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        static string persistentPath = Path.Combine(Path.GetTempPath(), "UnityStandIn");

        /// <summary>The save folder; the host sets it.</summary>
        public static string persistentDataPath
        {
            get { return persistentPath; }
            set { persistentPath = value; PlayerPrefs.ClearCache(); }
        }
        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data").Replace('\\', '/'); } }
        public static int loadedLevel { get { return Engine.loadedLevel; } }

        /// <summary>Raised by OpenURL with the address (nothing is opened).</summary>
        public static event Action<string> urlOpened;

        public static AsyncOperation LoadLevelAsync(int index) { return Engine.LoadLevel(index); }
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
            if (urlOpened != null) urlOpened(url);
        }
        public static void Quit() { Engine.quitRequested = true; }
    }

    /// <summary>Kept in PlayerPrefs.json under Application.persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        internal static void ClearCache() { values = null; }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    try
                    {
                        if (File.Exists(FilePath))
                            values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? values;
                    }
                    catch (Exception e) { Debug.LogWarning("PlayerPrefs could not be read: " + e.Message); }
                }
                return values;
            }
        }

        static void Set(string key, string value) { Values[key] = value; Save(); }
        static string Get(string key, char kind)
        {
            string v;
            return Values.TryGetValue(key, out v) && v.Length > 1 && v[0] == kind ? v.Substring(2) : null;
        }

        /// <summary>
        /// Only float and string values exist here. Unity's PlayerPrefs also has SetInt, GetInt,
        /// DeleteKey and DeleteAll.
        /// </summary>
        public static void SetFloat(string key, float value) { Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s:" + value); }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            var v = Get(key, 'f');
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void Save()
        {
            try
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
            }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs could not be written: " + e.Message); }
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get; set; } = true;
        static void Write(string prefix, object message)
        {
            if (Engine.log != null) Engine.log.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        /// <summary>
        /// This draws nothing. Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// This draws nothing. Unity draws the sphere in the Scene view.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Random
    {
        static System.Random rng = new System.Random(12345);

        /// <summary>Reseeds the generator (the engine starts and resets with seed 12345, so runs repeat).</summary>
        public static int seed { set { rng = new System.Random(value); } }
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? rng.Next(min, max) : max + 1 + rng.Next(0, min - max);
        }
        /// <summary>
        /// NextDouble never returns 1, so max itself is never returned. Unity's float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }
}
