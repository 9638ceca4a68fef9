// Stand-in for UnityEngine.SceneManagement: scenes hold root objects; a Single load destroys all but DontDestroyOnLoad ones.
// Scenes are not files here: the host registers a builder per scene key (RegisterBuilder), which Load runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal class SceneData
    {
        internal string name, path;
        internal int buildIndex = -1;
        internal bool loaded = true;
        internal readonly List<GameObject> roots = new List<GameObject>();
    }

    public struct Scene
    {
        internal readonly SceneData _d;
        internal Scene(SceneData d) { _d = d; }
        public string name => _d?.name;
        public string path => _d?.path;
        public int buildIndex => _d?.buildIndex ?? -1;
        public bool isLoaded => _d != null && _d.loaded;
        public bool IsValid() => _d != null;
        public int rootCount => _d?.roots.Count ?? 0;
        public GameObject[] GetRootGameObjects() => _d?.roots.ToArray() ?? new GameObject[0];
        public static bool operator ==(Scene a, Scene b) => a._d == b._d;
        public static bool operator !=(Scene a, Scene b) => a._d != b._d;
        public override bool Equals(object o) => o is Scene s && s._d == _d;
        public override int GetHashCode() => _d?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        static readonly List<SceneData> _scenes = new List<SceneData>();
        static SceneData _active, _ddol;
        static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        internal static SceneData ActiveSceneData
        {
            get
            {
                if (_active == null) { _active = new SceneData { name = "Untitled", path = "" }; _scenes.Add(_active); }
                return _active;
            }
        }
        internal static SceneData DontDestroyScene => _ddol ??= new SceneData { name = "DontDestroyOnLoad", path = "" };
        internal static IEnumerable<SceneData> LoadedScenes() => _ddol == null ? _scenes.ToArray() : _scenes.Append(_ddol).ToArray();
        internal static void Reset() { _scenes.Clear(); _active = null; _ddol = null; }

        public static Scene GetActiveScene() => new Scene(ActiveSceneData);
        public static bool SetActiveScene(Scene s) { if (s._d == null) return false; _active = s._d; return true; }
        public static int sceneCount => _scenes.Count;
        public static Scene GetSceneAt(int i) => new Scene(_scenes[i]);

        /// <summary>Stand-in only: what builds the root objects of the scene at this key.</summary>
        public static void RegisterBuilder(string key, Action build) => _builders[key] = build;

        /// <summary>Makes a new empty scene, active, for a host or test to fill.</summary>
        public static Scene CreateScene(string name)
        {
            var d = new SceneData { name = name, path = name };
            _scenes.Add(d);
            // A created scene becomes the active one here; Unity's CreateScene leaves the active
            // scene as it was.
            _active = d;
            return new Scene(d);
        }

        public static void LoadScene(string key) => LoadScene(key, LoadSceneMode.Single);
        public static void LoadScene(string key, LoadSceneMode mode)
        {
            if (!_builders.TryGetValue(key, out var build)) throw new ArgumentException($"Scene '{key}' couldn't be loaded: no builder is registered for it.");
            if (mode == LoadSceneMode.Single)
                foreach (var s in _scenes.ToArray())
                {
                    foreach (var r in s.roots.ToArray()) Object.DestroyImmediate(r);
                    s.loaded = false;
                    _scenes.Remove(s);
                    if (_active == s) _active = null;
                    sceneUnloaded?.Invoke(new Scene(s));
                }
            string name = System.IO.Path.GetFileNameWithoutExtension(key);
            var scene = CreateScene(name);
            scene._d.path = key;
            // The builder runs and sceneLoaded fires before LoadScene returns; Unity finishes the
            // load on the next frame.
            build();
            sceneLoaded?.Invoke(scene, mode);
        }
        public static AsyncOperation LoadSceneAsync(string key, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            // The load is done and the operation complete before it is returned, so nothing waits
            // on it.
            LoadScene(key, mode);
            op.Complete();
            return op;
        }
    }
}
