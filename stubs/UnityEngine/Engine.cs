// Stand-in for Unity's small engine services: Debug, Application, PlayerPrefs, SystemInfo, QualitySettings, Screen,
// the Inspector attributes and ISerializationCallbackReceiver.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public interface ILogger { bool logEnabled { get; set; } }
    class Logger : ILogger { public bool logEnabled { get; set; } = true; }

    /// <summary>Writes to stdout while unityLogger.logEnabled is set.</summary>
    public static class Debug
    {
        public static ILogger unityLogger { get; } = new Logger();
        static void Write(string kind, object m) { if (unityLogger.logEnabled) Console.WriteLine(kind + m); }
        public static void Log(object m) => Write("", m);
        /// <summary>
        /// The context object is ignored in each overload that takes one; Unity uses it only to
        /// point at that object in the Editor.
        /// </summary>
        public static void Log(object m, Object context) => Write("", m);
        public static void LogWarning(object m) => Write("Warning: ", m);
        public static void LogWarning(object m, Object context) => Write("Warning: ", m);
        public static void LogError(object m) => Write("Error: ", m);
        public static void LogError(object m, Object context) => Write("Error: ", m);
        public static void LogException(Exception e) => Write("Exception: ", e);
        public static void LogFormat(string f, params object[] a) => Write("", string.Format(f, a));
        public static void LogErrorFormat(string f, params object[] a) => Write("Error: ", string.Format(f, a));
        /// <summary>
        /// Line and ray drawing do nothing in this stub; in Unity they show only in the Scene view,
        /// or the Game view with gizmos on.
        /// </summary>
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c, float t) { }
    }

    public enum RuntimePlatform { WindowsEditor = 7, WindowsPlayer = 2, Android = 11, IPhonePlayer = 8, LinuxPlayer = 13 }

    public static class Application
    {
        /// <summary>Folder for saves: $UNITY_PERSISTENT_DATA_PATH, else a folder under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-save");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        public static string dataPath => "Assets";
        /// <summary>
        /// These values are fixed in this stub, whereas Unity reports the version from the
        /// project's player settings and the platform and flags from the running build.
        /// </summary>
        public static string version => "1.0";
        public static bool isPlaying => true;
        public static bool isMobilePlatform => false;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>URLs asked for and whether Quit was asked, for the host to print.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        public static bool QuitRequested { get; private set; }
        public static event Action quitting;
        /// <summary>
        /// The URL is only stored; Unity opens it with the system's default handler.
        /// </summary>
        public static void OpenURL(string url) => OpenedURLs.Add(url);
        public static void Quit() { QuitRequested = true; RaiseQuitting(); }
        /// <summary>Sends OnApplicationQuit to every live behaviour, then the quitting event.</summary>
        internal static void RaiseQuitting()
        {
            foreach (var m in PlayerLoop.Live<MonoBehaviour>()) Lifecycle.Call(m, "OnApplicationQuit");
            quitting?.Invoke();
        }
        internal static void Reset() { OpenedURLs.Clear(); QuitRequested = false; }
    }

    /// <summary>Key-value store kept in PlayerPrefs.json under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> _data;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, JsonElement> Data
        {
            get
            {
                if (_data != null) return _data;
                _data = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
                return _data;
            }
        }
        /// <summary>
        /// Every Set and Delete writes the whole file at once in this stub; Unity keeps changes in
        /// memory until Save is called or the application quits.
        /// </summary>
        static void Set(string key, object v) { Data[key] = JsonSerializer.SerializeToElement(v); Save(); }
        public static void SetInt(string key, int v) => Set(key, v);
        public static void SetFloat(string key, float v) => Set(key, v);
        public static void SetString(string key, string v) => Set(key, v);
        public static int GetInt(string key, int d = 0) => Data.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : d;
        public static float GetFloat(string key, float d = 0) => Data.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.Number ? (float)e.GetDouble() : d;
        public static string GetString(string key, string d = "") => Data.TryGetValue(key, out var e) && e.ValueKind == JsonValueKind.String ? e.GetString() : d;
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteKey(string key) { Data.Remove(key); Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        /// <summary>Stand-in only: forget the cached values so the file is read again (a new run).</summary>
        public static void Reload() { _data = null; }
    }

    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }
    public static class SystemInfo
    {
        public static string deviceModel => "Stand-in";
        public static string deviceName => Environment.MachineName;
        public static DeviceType deviceType => DeviceType.Desktop;
    }
    public static class QualitySettings { public static int vSyncCount { get; set; } }
    public static class Screen
    {
        /// <summary>
        /// Screen size is a settable fixed 1920 by 1080 in this stub; in Unity width and height are
        /// read-only and report the real window, changed through Screen.SetResolution.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int a, int b) { } }
    public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float h) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
        public int order { get; set; }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t, Type t2) { m_Type0 = t; m_Type1 = t2; }
        public RequireComponent(Type t, Type t2, Type t3) { m_Type0 = t; m_Type1 = t2; m_Type2 = t3; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
namespace UnityEngine.Scripting.APIUpdating
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Delegate)]
    public sealed class MovedFromAttribute : Attribute { public MovedFromAttribute(string ns) { } public MovedFromAttribute(bool a, string b = null, string c = null, string d = null) { } }
}
