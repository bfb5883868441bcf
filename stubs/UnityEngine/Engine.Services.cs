// Stand-in for the Unity engine's services: Application, Time, Input, Debug, PlayerPrefs, Resources, Screen, WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "GameData");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        // The editor's Assets folder: GAME_ASSETS_DIR (e.g. src, to remake the dictionaries), else the build output.
        public static string dataPath
        {
            get { string dir = Environment.GetEnvironmentVariable("GAME_ASSETS_DIR"); return string.IsNullOrEmpty(dir) ? AppContext.BaseDirectory : dir; }
        }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; }
        public static string loadedLevelName { get { return Engine.LoadedLevelName; } }
        public static int loadedLevel { get { return Engine.LoadedLevel; } }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float timeSinceLevelLoad { get { return Engine.TimeScaled - Engine.LevelLoadTime; } }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.KeysDown.Contains(key); }
        public static bool GetKey(KeyCode key) { return Engine.KeysDown.Contains(key); }
        public static bool GetButton(string buttonName) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.Error.WriteLine("[Log] " + message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("[Warning] " + message); }
        public static void LogError(object message) { Engine.Errors.Add(message + ""); Console.Error.WriteLine("[Error] " + message); }
    }

    // Kept in a JSON file in the data folder.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;
        static string s_File;
        static Dictionary<string, string> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
                if (s_Values == null || s_File != file)
                {
                    s_File = file;
                    s_Values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return s_Values;
            }
        }
        internal static void Unload() { s_Values = null; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { File.WriteAllText(s_File ?? Path.Combine(Application.persistentDataPath, "playerprefs.json"), JsonSerializer.Serialize(Values)); }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; private set; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public TextAsset(string name, byte[] bytes) { this.name = name; this.bytes = bytes; }
    }

    public sealed class Resources
    {
        public static Object Load(string path) { return Load(path, null); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject prefab = Engine.GetPrefab(path);
            if (prefab != null) return prefab;
            string name = Path.GetFileName(path);
            if (systemTypeInstance == typeof(AudioClip) || path.StartsWith("Sounds/")) return new AudioClip { name = name };
            if (systemTypeInstance == typeof(Texture) || systemTypeInstance == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
            foreach (string ext in new[] { ".json", ".txt", ".bytes" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(name, File.ReadAllBytes(file));
            }
            return null;
        }
    }

    public static class Screen
    {
        public static int width { get { return 768; } }
        public static int height { get { return 1024; } }
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName) { return layerName == "NGUI" ? 8 : layerName == "Default" ? 0 : -1; }
    }

    // A request is handed to a local handler registered for its URL; anything else is a network error.
    public sealed class WWW
    {
        static readonly Dictionary<string, Func<string, byte[], Dictionary<string, string>, string>> s_Handlers =
            new Dictionary<string, Func<string, byte[], Dictionary<string, string>, string>>();
        public static void RegisterHandler(string url, Func<string, byte[], Dictionary<string, string>, string> handler) { s_Handlers[url] = handler; }

        public string text { get; private set; }
        public string error { get; private set; }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            foreach (KeyValuePair<string, Func<string, byte[], Dictionary<string, string>, string>> h in s_Handlers)
                if (url.StartsWith(h.Key))
                {
                    try { text = h.Value(url, postData, headers); }
                    catch (Exception e) { error = e.Message; text = ""; }
                    return;
                }
            error = "Could not resolve host: " + new Uri(url).Host;
            text = "";
        }
    }
}
