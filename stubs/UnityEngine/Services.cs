// Stand-in for the Unity engine: Time, Input, Screen, Application, PlayerPrefs, Debug, Resources, TextAsset and scenes.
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
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get; internal set; }
        internal static float s_LevelLoadTime;
        public static float timeSinceLevelLoad => time - s_LevelLoadTime;
        internal static void ResetState()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = s_LevelLoadTime = 0;
            timeScale = 1f; fixedDeltaTime = 0.02f; frameCount = 0;
        }
    }

    // Keys, mouse and touches are set by the host (EngineHost.SetKey/SetMouseButton/SetTouches); Down/Up hold for one frame.
    public static partial class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_PendDown = new HashSet<KeyCode>(), s_PendUp = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        internal static Touch[] s_Touches = new Touch[0];
        internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool anyKey => s_Held.Count > 0;
        public static bool anyKeyDown => s_Down.Count > 0;
        public static bool GetKey(KeyCode key) => s_Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static int touchCount => s_Touches.Length;
        public static Touch[] touches => (Touch[])s_Touches.Clone();
        public static Touch GetTouch(int index) => s_Touches[index];
        public static float GetAxis(string axisName) => s_Axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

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
            s_Touches = new Touch[0]; s_Axes.Clear(); mousePosition = Vector3.zero;
        }
    }

    public static partial class Screen
    {
        public static int width { get; private set; } = 512;
        public static int height { get; private set; } = 909;
        public static bool fullScreen { get; set; }
        public static float dpi => 96f;
        public static int sleepTimeout { get; set; }
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080, refreshRate = 60 };
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; fullScreen = fullscreen; }
        internal static void ResetState() { width = 512; height = 909; fullScreen = false; }
    }

    public static partial class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => false;
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string version => "1.0";
        public static string persistentDataPath
        {
            get { var p = Path.Combine(Path.GetTempPath(), "archery-persistent"); Directory.CreateDirectory(p); return p; }
        }
        public static void Quit() => EngineHost.QuitRequested = true;
        public static void OpenURL(string url) => EngineHost.OpenedUrls.Add(url);
    }

    // In-memory key-value store.
    public static partial class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => s_Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => s_Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => s_Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => s_Values[key] = value;
        public static void SetFloat(string key, float value) => s_Values[key] = value;
        public static void SetString(string key, string value) => s_Values[key] = value ?? "";
        public static bool HasKey(string key) => s_Values.ContainsKey(key);
        public static void DeleteKey(string key) => s_Values.Remove(key);
        public static void DeleteAll() => s_Values.Clear();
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
        public static void Log(object message, Object context) => Write("Log", message);
        public static void LogFormat(string format, params object[] args) => Write("Log", string.Format(format, args));
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogWarning(object message, Object context) => Write("Warning", message);
        public static void LogWarningFormat(string format, params object[] args) => Write("Warning", string.Format(format, args));
        public static void LogError(object message) => Write("Error", message);
        public static void LogError(object message, Object context) => Write("Error", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("Error", string.Format(format, args));
        public static void LogException(Exception exception) => Write("Exception", exception);
        public static void LogException(Exception exception, Object context) => Write("Exception", exception);
        public static void Assert(bool condition, object message = null) { if (!condition) Write("Assert", message ?? "Assertion failed"); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0) { }
    }

    public partial class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        string m_Text;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Text = text ?? ""; m_Bytes = System.Text.Encoding.UTF8.GetBytes(m_Text); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text => m_Text ??= new StreamReader(new MemoryStream(m_Bytes), System.Text.Encoding.UTF8, true).ReadToEnd();
        public byte[] bytes => m_Bytes;
        public override string ToString() => text;
    }

    // Text from <build folder>/Resources/<path>.json|.txt|.bytes; art answers a blank placeholder; prefabs only when the host set one.
    public static partial class Resources
    {
        static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();
        static readonly string[] s_TextExt = { ".json", ".txt", ".bytes", ".csv", ".xml" };
        internal static void ClearCache() => s_Cache.Clear();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance;
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                if (EngineHost.s_Prefabs.TryGetValue(path, out var p) && p)
                    return type == typeof(Component) || typeof(Component).IsAssignableFrom(type) ? p.GetComponent(type) : (Object)p;
                if (type != typeof(Object)) return null;
                type = typeof(TextAsset);
            }
            if (s_Cache.TryGetValue((path, type), out var cached) && cached) return cached;
            Object result = null;
            if (type == typeof(TextAsset))
            {
                var baseName = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('/', Path.DirectorySeparatorChar));
                var file = s_TextExt.Select(e => baseName + e).FirstOrDefault(File.Exists);
                if (file != null) result = new TextAsset(File.ReadAllBytes(file));
            }
            else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(GameObject))
                result = (Object)Activator.CreateInstance(type, true);
            if (result == null) return null;
            result.name = path.Substring(path.LastIndexOf('/') + 1);
            return s_Cache[(path, type)] = result;
        }
        public static void UnloadUnusedAssets() { }
        public static void UnloadAsset(Object assetToUnload) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public partial struct Scene
    {
        readonly string m_Name;
        internal Scene(string name) { m_Name = name; }
        public string name => m_Name ?? "";
        public bool isLoaded => m_Name != null;
        public bool IsValid() => m_Name != null;
    }

    public static partial class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static void RaiseSceneLoaded(Scene s, LoadSceneMode m) => sceneLoaded?.Invoke(s, m);
        public static Scene GetActiveScene() => new Scene(EngineHost.ActiveSceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => EngineHost.LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => EngineHost.LoadSceneAsync(sceneName, mode);
        public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => EngineHost.LoadScene(sceneName, mode);
    }
}
