// Stand-in for the Unity engine's services (not Unity's code): Time, Debug, Application, scenes,
// Resources, PlayerPrefs (kept in a file), Screen, Input fed by the console, WWW (a real HTTP GET,
// sent to WWW_SERVER when set), IMGUI buttons and text areas, and the coroutine yield types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame counts as 0.02 seconds here, so deltaTime never varies and time is frame ×
        /// 0.02 (frame 50 gives 1 second), where Unity measures real frame times.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return (float)(Engine.frame * 0.02); } }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        static void Write(string kind, object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine("log: " + kind + text);
            // Listeners get an empty stack trace for these messages, where Unity passes the
            // captured one.
            Application.Raise(text, string.Empty, type);
        }
        public static void Log(object message) { Write(string.Empty, message, LogType.Log); }
        public static void LogError(object message) { Write("error: ", message, LogType.Error); }
        public static void LogException(Exception e) { Write("exception: ", e, LogType.Exception); }
        public static void Break() { }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Raise(string text, string stack, LogType type)
        {
            if (logMessageReceived != null) logMessageReceived(text, stack, type);
        }
        public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
        public static string loadedLevelName { get { return Engine.sceneName; } }
        public static void LoadLevel(string name) { Engine.LoadScene(name); }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return Engine.Load<T>(path); }
    }

    // Kept in the file named by the setting PLAYERPREFS_FILE, else ~/.brain-game/playerprefs.txt;
    // one "key<TAB>value" line each, written on Save.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        public static string FilePath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                if (!string.IsNullOrEmpty(p)) return p;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".brain-game", "playerprefs.txt");
            }
        }
        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) prefs[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
                    }
                return prefs;
            }
        }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void SetString(string key, string value) { Prefs[key] = value; }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string fallback)
        {
            string v;
            return Prefs.TryGetValue(key, out v) ? v : fallback;
        }
        public static void SetInt(string key, int value) { Prefs[key] = value.ToString(); }
        public static void DeleteAll() { Prefs.Clear(); }
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> e in Prefs) lines.Add(e.Key + "\t" + e.Value.Replace("\n", "\\n"));
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 720 by 1280 whatever display is used, where Unity reports the
        /// real size.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    public static class Input
    {
        static bool held, down, up;
        public static Vector3 mousePosition;
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static void SetMouse(Vector3 position, bool pressed)
        {
            mousePosition = position;
            if (pressed && !held) down = true;
            if (!pressed && held) up = true;
            held = pressed;
        }
        internal static void EndFrame() { down = false; up = false; }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { internal bool done; }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // The reply is fetched when the object is made; a coroutine that yields it goes on next frame.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public readonly string url;
        public string text = string.Empty;
        public string error;
        /// <summary>
        /// isDone is true as soon as the object exists, because the request runs to its end inside
        /// the constructor and blocks for up to ten seconds, whereas Unity's WWW downloads in the
        /// background.
        /// </summary>
        public bool isDone { get { return true; } }

        public WWW(string url)
        {
            this.url = url;
            string server = Environment.GetEnvironmentVariable("WWW_SERVER");
            // Without WWW_SERVER no request is made and error reads "Host not found"; the URL's
            // own host is never contacted, and only its path and query are sent to that server.
            if (string.IsNullOrEmpty(server)) { error = "Host not found"; return; }
            try
            {
                HttpResponseMessage reply = client.GetAsync(server.TrimEnd('/') + new Uri(url).PathAndQuery).Result;
                text = reply.Content.ReadAsStringAsync().Result;
                if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
            }
            catch (Exception)
            {
                error = "Cannot connect to destination host";
            }
        }
    }

    // IMGUI: what OnGUI drew in the last frame, for the console's screen; a button that the console
    // clicked returns true at the next OnGUI.
    public static class GUI
    {
        public static readonly List<string> drawn = new List<string>();
        static readonly List<string> clicked = new List<string>();
        static List<string> current = new List<string>();
        public static void Click(string label) { clicked.Add(label); }
        internal static void BeginFrame() { current = new List<string>(); }
        internal static void EndFrame()
        {
            drawn.Clear();
            drawn.AddRange(current);
            clicked.Clear();
        }
        public static bool Button(Rect position, string text)
        {
            current.Add("[gui button] \"" + text + "\"");
            return clicked.Remove(text);
        }
        public static string TextArea(Rect position, string text)
        {
            current.Add("[gui text area] \"" + text.Replace("\n", "\\n") + "\"");
            return text;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}
