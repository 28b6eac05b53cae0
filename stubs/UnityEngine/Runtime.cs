// Stands in for the Unity engine: Time, Debug, Application, Screen, Input and the attributes scripts carry.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();
        public static float time { get; private set; }
        public static float deltaTime { get; private set; } = EngineLoop.FrameTime;
        /// <summary>
        /// This stub returns the scaled delta because Advance has already multiplied by timeScale;
        /// Unity's unscaled value ignores timeScale.
        /// </summary>
        public static float unscaledDeltaTime { get { return deltaTime; } }
        public static float unscaledTime { get { return time; } }
        public static float timeSinceLevelLoad { get { return time; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }

        internal static void Reset() { time = 0; frameCount = 0; timeScale = 1f; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }

        private static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine((type == LogType.Log ? "" : "[" + type + "] ") + text);
            Application.Raise(text, type == LogType.Log ? "" : Environment.StackTrace, type);
        }

        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
        public static void Break() { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised for each Debug message, as Unity does.</summary>
        public static event LogCallback logMessageReceived;

        /// <summary>The environment variable that moves the app folders; else they sit under the working directory.</summary>
        public const string DataDirVariable = "GAME_DATA_DIR";

        internal static void Raise(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        private static string Folder(string sub)
        {
            string root = Environment.GetEnvironmentVariable(DataDirVariable);
            if (string.IsNullOrEmpty(root)) root = Path.Combine(Directory.GetCurrentDirectory(), "AppData");
            string dir = Path.Combine(Path.GetFullPath(root), sub).Replace('\\', '/');
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string dataPath { get { return Folder("Data"); } }
        public static string persistentDataPath { get { return Folder("Persistent"); } }
        public static string streamingAssetsPath { get { return Folder("StreamingAssets"); } }
        public static string temporaryCachePath { get { return Folder("Cache"); } }
        /// <summary>
        /// Fixed at LinuxPlayer in this stub; Unity reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = 30;
        public static string version { get { return "1.0"; } }
        public static string productName { get { return "Game"; } }
        /// <summary>
        /// Fixed at ChineseSimplified in this stub; Unity reads the operating system's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }
        public static bool isQuitting { get; private set; }
        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; } = "";

        /// <summary>
        /// This stub only sets isQuitting and the process keeps running, whereas Unity shuts the
        /// player down.
        /// </summary>
        public static void Quit() { isQuitting = true; }
        /// <summary>
        /// This stub writes a log line and opens nothing, unlike Unity, which opens the address.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        public static AsyncOperation LoadLevelAsync(string name) { return Load(name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Load(name, true); }
        /// <summary>
        /// This stub runs the load at once and drops it from the pending list, whereas Unity
        /// finishes a non-async load in the next frame.
        /// </summary>
        public static void LoadLevel(string name) { Load(name, false).Complete(); EngineLoop.s_Loads.RemoveAt(EngineLoop.s_Loads.Count - 1); }

        /// <summary>Scenes are not written: a load drops the non-persistent roots (not for additive) and completes next frame.</summary>
        internal static AsyncOperation Load(string name, bool additive)
        {
            AsyncOperation op = new AsyncOperation(() =>
            {
                if (!additive) { EngineLoop.UnloadScene(); loadedLevelName = name; }
            });
            EngineLoop.s_Loads.Add(op);
            return op;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi { get { return 96f; } }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    /// <summary>Nothing is pressed unless the host says so (Press/Release).</summary>
    public static class Input
    {
        private static readonly System.Collections.Generic.HashSet<KeyCode> s_Held = new System.Collections.Generic.HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return 0; } }
        public static bool anyKey { get { return s_Held.Count > 0; } }
        /// <summary>
        /// This stub is true on every frame a key is held, not only on the frame it went down as in
        /// Unity.
        /// </summary>
        public static bool anyKeyDown { get { return s_Held.Count > 0; } }
        public static bool multiTouchEnabled { get; set; }

        public static void Press(KeyCode key) { s_Held.Add(key); }
        public static void Release(KeyCode key) { s_Held.Remove(key); }
        internal static void Reset() { s_Held.Clear(); }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        /// <summary>
        /// Stays true for as long as the key is held in this stub; Unity gives true only on the
        /// frame the key was pressed.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return s_Held.Contains(key); }
        /// <summary>
        /// Always false in this stub; Unity gives true on the frame a key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return s_Held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return s_Held.Contains(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return false; }
        /// <summary>
        /// Always 0 in this stub; Unity returns the configured axis value.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, End = 279,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift = 304, LeftControl = 306, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } public RequireComponent(Type type, Type type2) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Method)] public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
