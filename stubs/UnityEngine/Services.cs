// Stand-in for the Unity engine: Time, Input, Screen, Application, PlayerPrefs, Debug, Resources, TextAsset, WWW and scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static partial class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
        internal static void ResetState()
        {
            time = deltaTime = unscaledDeltaTime = 0;
            timeScale = 1f; fixedDeltaTime = 0.02f; frameCount = 0;
        }
    }

    // Keys, mouse and touches are set by the host (EngineHost.SetKey/SetMouseButton/SetTouches); Down/Up hold for one frame.
    public static partial class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_PendDown = new HashSet<KeyCode>(), s_PendUp = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        internal static Touch[] s_Touches = new Touch[0];
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKey(KeyCode key) => s_Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static int touchCount => s_Touches.Length;
        public static Touch GetTouch(int index) => s_Touches[index];

        internal static void SetButton(int button, bool down) => SetKey(KeyCode.Mouse0 + button, down);
        internal static void SetKey(KeyCode key, bool down)
        {
            if (down && s_Held.Add(key)) s_PendDown.Add(key);
            else if (!down && s_Held.Remove(key)) s_PendUp.Add(key);
        }
        internal static void BeginFrame()
        {
            s_Down.Clear(); s_Down.UnionWith(s_PendDown); s_PendDown.Clear();
            s_Up.Clear(); s_Up.UnionWith(s_PendUp); s_PendUp.Clear();
        }
        internal static void ResetState()
        {
            s_Held.Clear(); s_PendDown.Clear(); s_PendUp.Clear(); s_Down.Clear(); s_Up.Clear();
            mousePosition = Vector3.zero;
            s_Touches = new Touch[0];
        }
    }

    public static partial class Screen
    {
        public static int width { get; private set; } = 512;
        public static int height { get; private set; } = 909;
        /// <summary>
        /// The resolution is fixed here at 1920×1080, unlike Unity, which reports the display's
        /// actual current resolution.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
        internal static void ResetState() { width = 512; height = 909; }
    }

    public static partial class Application
    {
        /// <summary>
        /// The platform is always WindowsPlayer here, unlike Unity, which reports the platform the
        /// player runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    // In-memory key-value store.
    public static partial class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => s_Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => s_Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => s_Values[key] = value;
        public static void SetString(string key, string value) => s_Values[key] = value ?? "";
        public static bool HasKey(string key) => s_Values.ContainsKey(key);
        public static void DeleteAll() => s_Values.Clear();
        /// <summary>
        /// Save does nothing here, and values last only for the process, unlike Unity, which writes
        /// the preferences to disk.
        /// </summary>
        public static void Save() { }
    }

    public partial class Logger
    {
        public bool logEnabled = true;
    }

    public static partial class Debug
    {
        public static Logger unityLogger { get; } = new Logger();
        static void Write(string level, object message)
        {
            if (unityLogger.logEnabled) Console.Error.WriteLine("[" + level + "] " + (message ?? "Null"));
        }
        public static void Log(object message) => Write("Log", message);
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogException(Exception exception) => Write("Exception", exception);
    }

    public partial class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        string m_Text;
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text => m_Text ??= new StreamReader(new MemoryStream(m_Bytes), System.Text.Encoding.UTF8, true).ReadToEnd();
    }

    // Text from <build folder>/Resources/<path>.json|.txt; art answers a blank placeholder; prefabs only when the host set one.
    public static partial class Resources
    {
        static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();
        static readonly string[] s_TextExt = { ".json", ".txt" };
        internal static void ClearCache() => s_Cache.Clear();

        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance;
            if (type == typeof(GameObject)) return EngineHost.s_Prefabs.TryGetValue(path, out var p) && p ? p : null;
            if (s_Cache.TryGetValue((path, type), out var cached) && cached) return cached;
            Object result = null;
            if (type == typeof(TextAsset))
            {
                var baseName = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('/', Path.DirectorySeparatorChar));
                var file = s_TextExt.Select(e => baseName + e).FirstOrDefault(File.Exists);
                if (file != null) result = new TextAsset(File.ReadAllBytes(file));
            }
            else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
                result = (Object)Activator.CreateInstance(type, true);
            // Any other concrete Object type reaches here as a new blank instance for any path.
            // Null comes only from a missing text file or an abstract or non-Object type, unlike
            // Unity, which gives null for any path with no asset.
            if (result == null) return null;
            result.name = path.Substring(path.LastIndexOf('/') + 1);
            return s_Cache[(path, type)] = result;
        }
    }

    // This machine has no network: an http(s) address answers with an error. A file:// address is read from disk at
    // once, its picture's size taken from the PNG header (no image is decoded).
    public partial class WWW
    {
        public string error { get; }
        public Texture2D texture { get; }

        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                if (!uri.IsFile) { error = "Cannot resolve destination host"; return; }
                byte[] png = File.ReadAllBytes(uri.LocalPath);
                if (png.Length < 24 || png[1] != 'P' || png[2] != 'N' || png[3] != 'G') { error = "not a PNG picture"; return; }
                texture = new Texture2D { width = BigEndian(png, 16), height = BigEndian(png, 20) };
            }
            catch (Exception e)	// a bad address or an unreadable file
            {
                error = e.Message;
            }
        }

        static int BigEndian(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
    }
}

namespace UnityEngine.SceneManagement
{
    public partial struct Scene
    {
        readonly string m_Name;
        internal Scene(string name) { m_Name = name; }
        public string name => m_Name ?? "";
    }

    public static partial class SceneManager
    {
        public static Scene GetActiveScene() => new Scene(EngineHost.ActiveSceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => EngineHost.LoadSceneAsync(sceneName);
        public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName);
    }
}
