// Stand-in for Unity's Addressables and Resources: a key is a path under the repo root. Data assets (.asset) are JSON read
// into a new ScriptableObject; views (.prefab) come from the prefab reader (PrefabReader.cs); art and sound are blank
// placeholders; a scene key runs the builder the host registered.
// Handles finish on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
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
        /// <summary>Builds the scene (its registered builder) later in the frame, unloading the others in Single mode.</summary>
        public AsyncOperation ActivateAsync()
        {
            var op = new AsyncOperation();
            var self = this;
            UnityEngine.AddressableAssets.Addressables.Later(() => { SceneManager.LoadScene(self._key, self._mode); op.Complete(); return op; });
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

        internal static void Later(Func<object> work) => Start<object>(work);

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
                if (activateOnLoad) SceneManager.LoadScene(si._key, mode);
                return si;
            });

        public static void Release<T>(T obj) { }
        public static void Release<T>(AsyncOperationHandle<T> handle) { }
        public static bool ReleaseInstance(GameObject go) { Object.Destroy(go); return true; }
    }
}

namespace UnityEngine
{
    /// <summary>Reads asset files under the repo root (stand-in only): a .prefab through PrefabReader into a template, a
    /// .controller as an animator controller, any other file as a data asset (the JSON of a ScriptableObject). Art and
    /// sound are not read: a Sprite, Texture, Material or AudioClip (or an image or sound file asked for as any Object)
    /// is a blank placeholder named after the file, also when the file is missing.</summary>
    public static class AssetLoader
    {
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();
        static readonly string[] _sounds = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };

        public static Object Load(string key, Type type) => Load(key, type, null);
        /// <param name="name">A placeholder's name when it is not the file's (one sprite of a sheet).</param>
        internal static Object Load(string key, Type type, string name)
        {
            string ext = Path.GetExtension(key).ToLowerInvariant();
            Type art = ArtType(ext, type);
            string ck = art == null ? key : key + "|" + art.Name + "|" + name;
            if (_cache.TryGetValue(ck, out var hit) && Object.Alive(hit)) return hit;
            Object o;
            if (art != null) o = Placeholder(art, name ?? Path.GetFileNameWithoutExtension(key));
            else
            {
                string path = AssetFiles.Find(key);
                if (path == null) { Debug.LogError($"No asset at {key}"); return null; }
                if (ext == ".prefab") o = PrefabReader.Read(key, path);
                else if (ext == ".controller") o = RuntimeAnimatorController.Load(path);
                else if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) o = ReadData(key, path, type);
                else { Debug.LogError($"{key} cannot be read as {type.Name}"); return null; }
            }
            if (o != null) _cache[ck] = o;
            return o;
        }

        static Type ArtType(string ext, Type t)
        {
            if (t == typeof(Sprite) || t == typeof(Texture2D) || t == typeof(AudioClip) || t == typeof(Material)) return t;
            if (t == typeof(Texture)) return typeof(Texture2D);
            if (t != typeof(Object) || ext is ".prefab" or ".asset" or ".controller") return null;
            return Array.IndexOf(_sounds, ext) >= 0 ? typeof(AudioClip) : ext == ".mat" ? typeof(Material) : typeof(Sprite);
        }
        static Object Placeholder(Type t, string name)
        {
            if (t == typeof(AudioClip)) return AudioClip.Blank(name);
            if (t == typeof(Texture2D)) return new Texture2D(100, 100) { name = name };
            if (t == typeof(Material)) return new Material((Shader)null) { name = name };
            return Sprite.Blank(name);
        }

        /// <summary>A data asset: unset fields get Unity's defaults, the file's fields are read, then Awake and OnEnable.</summary>
        static ScriptableObject ReadData(string key, string path, Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            PrefabReader.FillDefaults(so, 0);
            JsonUtility.FromJsonOverwrite(File.ReadAllText(path), so);
            so.name = Path.GetFileNameWithoutExtension(key);
            Lifecycle.Call(so, "Awake");
            Lifecycle.Call(so, "OnEnable");
            return so;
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
            string key = "Assets/Resources/" + path + ".prefab";
            if (AssetFiles.Find(key) == null) return null;
            var go = AssetLoader.Load(key, typeof(GameObject)) as GameObject;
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
