// Stand-in for Unity's Addressables and Resources: a key is a path under the repo root. Data assets (.asset) are JSON read
// into a new ScriptableObject; views (.prefab) come from the prefab reader; a scene key runs the builder the host registered.
// Handles finish on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None = 0, Succeeded = 1, Failed = 2 }

    internal class AsyncOp
    {
        internal object result;
        internal bool done;
        internal AsyncOperationStatus status;
        internal Exception error;
        internal Func<object> work;
        internal event Action completed;
        internal void Run()
        {
            try { result = work(); status = result != null ? AsyncOperationStatus.Succeeded : AsyncOperationStatus.Failed; }
            catch (Exception e) { error = e; status = AsyncOperationStatus.Failed; Debug.LogException(e); }
            done = true;
            completed?.Invoke();
        }
    }

    public struct AsyncOperationHandle<T> : IEnumerator
    {
        internal AsyncOp _op;
        internal AsyncOperationHandle(AsyncOp op) { _op = op; }
        public bool IsDone => _op != null && _op.done;
        public T Result => _op != null && _op.result is T t ? t : default;
        public AsyncOperationStatus Status => _op?.status ?? AsyncOperationStatus.None;
        public Exception OperationException => _op?.error;
        public float PercentComplete => IsDone ? 1f : 0f;
        public bool IsValid() => _op != null;
        public event Action<AsyncOperationHandle<T>> Completed
        {
            add { var self = this; if (IsDone) value(self); else _op.completed += () => value(self); }
            remove { }
        }
        public object Current => null;
        public bool MoveNext() => !IsDone;
        public void Reset() { }
    }
}

namespace UnityEngine.ResourceManagement.ResourceProviders
{
    public struct SceneInstance
    {
        internal string _key;
        internal LoadSceneMode _mode;
        public Scene Scene { get; internal set; }
        /// <summary>Builds the scene (its registered builder), unloading the others in Single mode.</summary>
        public AsyncOperation ActivateAsync()
        {
            var op = new AsyncOperation();
            SceneManager.LoadScene(_key, _mode);
            op.Complete();
            return op;
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        static readonly List<AsyncOp> _pending = new List<AsyncOp>();
        static bool _hooked;

        static AsyncOperationHandle<T> Start<T>(Func<object> work)
        {
            if (!_hooked) { _hooked = true; PlayerLoop.AfterUpdate += Tick; }
            var op = new AsyncOp { work = work };
            _pending.Add(op);
            return new AsyncOperationHandle<T>(op);
        }
        static void Tick()
        {
            var now = _pending.ToArray();
            _pending.Clear();
            foreach (var op in now) op.Run();
        }

        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key) => Start<T>(() => AssetLoader.Load(key.ToString(), typeof(T)));

        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Transform parent = null, bool instantiateInWorldSpace = false, bool trackHandle = true)
            => Start<GameObject>(() =>
            {
                var prefab = AssetLoader.Load(key.ToString(), typeof(GameObject)) as GameObject;
                return prefab == null ? null : Object.Instantiate(prefab, parent, instantiateInWorldSpace);
            });

        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(object key, LoadSceneMode mode = LoadSceneMode.Single, bool activateOnLoad = true, int priority = 100)
            => Start<SceneInstance>(() =>
            {
                var si = new SceneInstance { _key = key.ToString(), _mode = mode };
                if (activateOnLoad) si.ActivateAsync();
                return si;
            });

        public static void Release<T>(T obj) { }
        public static void Release<T>(AsyncOperationHandle<T> handle) { }
        public static bool ReleaseInstance(GameObject go) { Object.Destroy(go); return true; }
    }
}

namespace UnityEngine
{
    /// <summary>Reads asset files under the repo root (stand-in only). Data assets are JSON; prefabs go to PrefabReader.</summary>
    public static class AssetLoader
    {
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();
        /// <summary>Turns a .prefab file into a GameObject template (set by the prefab reader).</summary>
        public static Func<string, GameObject> PrefabReader;

        public static Object Load(string key, Type type)
        {
            if (_cache.TryGetValue(key, out var hit) && Object.Alive(hit)) return hit;
            string path = AssetFiles.Find(key);
            if (path == null) return null;
            Object o;
            if (key.EndsWith(".prefab")) o = PrefabReader?.Invoke(path);
            else
            {
                var so = (ScriptableObject)JsonUtility.FromJson(System.IO.File.ReadAllText(path), type);
                so.name = System.IO.Path.GetFileNameWithoutExtension(key);
                o = so;
            }
            if (o != null) _cache[key] = o;
            return o;
        }
        public static void ClearCache() => _cache.Clear();
    }

    public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        /// <summary>Reads Assets/Resources/&lt;path&gt;.prefab; a component type gives that component of the root.</summary>
        public static Object Load(string path, Type type)
        {
            var go = AssetLoader.Load("Assets/Resources/" + path + ".prefab", typeof(GameObject)) as GameObject;
            if (go == null) return null;
            if (type == typeof(GameObject) || type == typeof(Object)) return go;
            return go.GetComponent(type);
        }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            var r = new ResourceRequest { asset = Load<T>(path) };
            r.Complete();
            return r;
        }
        public static void UnloadUnusedAssets() { }
    }
}
