// Stand-ins for Unity's static services: Time, Debug, Application, PlayerPrefs, Resources, Input,
// Screen, and the coroutine yields WaitForSeconds, WaitForEndOfFrame, AsyncOperation, WWW, WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static float time;
    }

    public static class Debug
    {
        /// <summary>Where log lines go; the host prints them, tests may collect them.</summary>
        public static Action<string> Sink = Console.WriteLine;
        public static void Log(object message) { Sink(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Sink("Warning: " + message); }
        public static void LogError(object message) { Sink("Error: " + message); }
        public static void LogException(Exception e) { Sink("Exception: " + e); }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        public static void LoadLevel(string name) { Engine.RequestLoad(name, null); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestLoad(name, op);
            return op;
        }
        /// <summary>
        /// Only logs the address; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>Kept in one file: the path in the environment variable PLAYERPREFS_FILE, else
    /// PlayerPrefs.txt in the working folder. Loaded on first use, written by Save and at exit.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string path;

        static PlayerPrefs() { AppDomain.CurrentDomain.ProcessExit += (s, e) => Save(); }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Open(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt");
                return values;
            }
        }

        /// <summary>Reads the prefs from a file (not a Unity API; the host and tests choose the file).</summary>
        public static void Open(string file)
        {
            path = file;
            values = new Dictionary<string, object>();
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[1]), v = Unescape(p[2]);
                values[key] = p[0] == "i" ? int.Parse(v) : (object)v;
            }
        }

        public static void Save()
        {
            if (values == null || path == null) return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in values)
            {
                sb.Append(kv.Value is int ? "i" : "s").Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.ToString())).Append('\n');
            }
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; }
    }

    /// <summary>Prefabs and assets the host registered by path, then text files under the build's
    /// Resources/ folder; missing art is a blank placeholder, a missing prefab is null.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, TextAsset> texts = new Dictionary<string, TextAsset>();
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Registers an asset under a path (not a Unity API; the host's editor work).</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go) Engine.MakeAsset(go);
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            registered[path] = asset;
        }
        internal static void Clear() { registered.Clear(); }

        public static Object Load(string path) { return Load(path, path.StartsWith("Sound/") ? typeof(AudioClip) : typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            if (registered.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset)) return asset;
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                TextAsset text = LoadText(path);
                if (text != null || type == typeof(TextAsset)) return text;
            }
            if (type == typeof(GameObject) || type == typeof(Object) || type.IsAbstract) return null;
            // Unity's Resources.Load returns null for a path it cannot find; this stub returns a
            // new blank instance for any concrete type other than GameObject.
            Object blank = (Object)Activator.CreateInstance(type, true);
            blank.name = path.Substring(path.LastIndexOf('/') + 1);
            return blank;
        }

        static TextAsset LoadText(string path)
        {
            if (texts.TryGetValue(path, out TextAsset cached)) return cached;
            string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            TextAsset t = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            texts[path] = t;
            return t;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The host holds a finger (or the mouse) at a screen point and lifts it.</summary>
    public static class Input
    {
        static bool held, wasHeld;
        static Vector3 point;

        /// <summary>Puts the finger down at a screen point, or moves it there (not a Unity API).</summary>
        public static void Press(float x, float y) { point = new Vector3(x, y, 0); held = true; }
        /// <summary>Lifts the finger (not a Unity API).</summary>
        public static void Release() { held = false; }
        internal static void EndFrame() { wasHeld = held; }

        public static Vector3 mousePosition { get { return point; } }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
        /// <summary>
        /// The held mouse also counts as one touch here; in Unity, the mouse gives no touches.
        /// </summary>
        public static int touchCount { get { return held || wasHeld ? 1 : 0; } }
        public static Touch[] touches
        {
            get
            {
                if (touchCount == 0) return new Touch[0];
                // A held finger reports Moved even when the point did not change, whereas Unity
                // reports Stationary then.
                TouchPhase phase = !held ? TouchPhase.Ended : !wasHeld ? TouchPhase.Began : TouchPhase.Moved;
                return new[] { new Touch { position = point, phase = phase } };
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values here; Unity reports the current window or screen size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value ?? "")); }
        public void AddField(string name, int value) { AddField(name, value.ToString()); }
    }

    /// <summary>A real HTTP request: POST with a form, GET otherwise. A coroutine waits on it.</summary>
    public class WWW : YieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly System.Threading.Tasks.Task<string> request;
        string failure;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            request = Send(url, form);
        }
        async System.Threading.Tasks.Task<string> Send(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage reply = form == null ? await client.GetAsync(url)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                string body = await reply.Content.ReadAsStringAsync();
                if (!reply.IsSuccessStatusCode) failure = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                return body;
            }
            catch (Exception e) { failure = e.GetBaseException().Message; return ""; }
        }

        internal void Wait() { try { request.Wait(); } catch (AggregateException) { } }
        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return isDone ? request.Result : ""; } }
        public string error { get { return isDone ? failure : null; } }
    }
}
