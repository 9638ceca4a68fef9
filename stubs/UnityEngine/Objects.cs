// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideAndDontSave = 61, DontSave = 52 }
    public enum Space { World = 0, Self = 1 }
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class Object
    {
        static int _nextId;
        internal bool _destroyed;
        readonly int _id = ++_nextId;
        string _name;
        /// <summary>
        /// Reading the name of a destroyed object returns the stored string here, whereas Unity
        /// throws a MissingReferenceException.
        /// </summary>
        public virtual string name { get => _name; set => _name = value; }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() => _id;
        public override string ToString() => $"{name} ({GetType().Name})";

        /// <summary>True for a live object: not a C# null and not destroyed.</summary>
        internal static bool Alive(Object o) => !(o is null) && !o._destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b)
        {
            bool la = Alive(a), lb = Alive(b);
            if (!la && !lb) return true;
            return la == lb && ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && !Alive(this);
        public override int GetHashCode() => _id;

        // Instantiate
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, false, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, false, (position, rotation));
        public static Object Instantiate(Object original) => Clone(original, null, false, null);
        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null);

        static Object Clone(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? at)
        {
            if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so) return Cloner.CloneScriptable(so);
            GameObject src = original is GameObject g ? g : ((Component)original).gameObject;
            GameObject copy = Cloner.CloneTree(src, out var map);
            copy.name = src.name + "(Clone)";
            Transform t = copy.transform;
            if (at.HasValue)
            {
                t.SetParentRaw(parent);
                t.position = at.Value.pos;
                t.rotation = at.Value.rot;
            }
            else if (parent != null)
            {
                if (worldStays)
                {
                    Vector3 p = src.transform.position; Quaternion r = src.transform.rotation;
                    t.SetParentRaw(parent);
                    t.position = p; t.rotation = r;
                }
                else t.SetParentRaw(parent);
            }
            else t.SetParentRaw(null);
            copy.AfterCreate();
            return original is GameObject ? copy : (Object)map[original];
        }

        // Destroy
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (!Alive(obj)) return;
            if (t <= 0) PlayerLoop.QueueDestroy(obj);
            else PlayerLoop.QueueDestroyLater(obj, t);
        }
        public static void DestroyImmediate(Object obj) { if (Alive(obj)) obj.DestroyNow(); }
        internal virtual void DestroyNow() { _destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is GameObject g ? g : (target as Component)?.gameObject;
            if (go == null) return;
            go.transform.root.gameObject.MoveToScene(SceneManagement.SceneManager.DontDestroyScene);
        }

        // Find
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => FindObjectsOfType<T>(includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            var r = new List<T>();
            foreach (var go in GameObject.AllLoaded())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (go is T tg) r.Add(tg);
                foreach (var c in go._components) if (c is T tc && !c._destroyed) r.Add(tc);
            }
            return r.ToArray();
        }
        public static T FindFirstObjectByType<T>() where T : Object => FindObjectOfType<T>();
        public static T FindAnyObjectByType<T>() where T : Object => FindObjectOfType<T>();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal Transform _transform;
        internal SceneManagement.SceneData _scene;
        bool _activeSelf = true;
        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws a UnityException when a
        /// tag not defined in the project is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool root, bool rect = false)
        {
            this.name = name;
            _transform = rect ? new RectTransform() : new Transform();
            _transform.AttachTo(this);
            _components.Add(_transform);
            if (root) MoveToScene(SceneManagement.SceneManager.ActiveSceneData);
        }

        public GameObject gameObject => this;
        public Transform transform => _transform;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => !_destroyed && _activeSelf && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy);
        public SceneManagement.Scene scene => new SceneManagement.Scene(_transform.root.gameObject._scene);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (_activeSelf == value || _destroyed) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (!was && now) Lifecycle.Activate(this);
            else if (was && !now) Lifecycle.Deactivate(this);
        }

        internal void SetActiveRaw(bool v) { _activeSelf = v; }

        /// <summary>Runs the creation callbacks once a new object has its place.</summary>
        internal void AfterCreate() { if (activeInHierarchy) Lifecycle.Activate(this); }

        internal void MoveToScene(SceneManagement.SceneData s)
        {
            _scene?.roots.Remove(this);
            _scene = s;
            if (s != null && !s.roots.Contains(this)) s.roots.Add(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            if (t == typeof(Transform)) return _transform;
            if (t == typeof(RectTransform))
            {
                if (_transform is RectTransform rt0) return rt0;
                var rt = new RectTransform();
                rt.TakeOver(_transform);
                _components[_components.IndexOf(_transform)] = rt;
                _transform = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(t, true);
            c.AttachTo(this);
            _components.Add(c);
            foreach (RequireComponent rq in t.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var need in new[] { rq.m_Type0, rq.m_Type1, rq.m_Type2 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            if (activeInHierarchy) Lifecycle.Activate(c);
            return c;
        }
        internal void AddComponentRaw(Component c) { c.AttachTo(this); _components.Add(c); }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type t)
        {
            foreach (var c in _components) if (!c._destroyed && t.IsInstanceOfType(c)) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T c) { c = GetComponent<T>(); return c != null; }
        public T[] GetComponents<T>() => _components.Where(c => !c._destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (var go in Walk(includeInactive)) { var c = go.GetComponent<T>(); if (c != null) return c; }
            return default;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Walk(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (Transform t = _transform; t != null; t = t._parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            for (Transform t = _transform; t != null; t = t._parent)
                if (includeInactive || t.gameObject.activeInHierarchy) r.AddRange(t.gameObject.GetComponents<T>());
            return r.ToArray();
        }

        /// <summary>This object and its descendants, depth first.</summary>
        internal IEnumerable<GameObject> Walk(bool includeInactive)
        {
            if (_destroyed || (!includeInactive && !activeInHierarchy)) yield break;
            yield return this;
            foreach (var ch in _transform._children.ToArray())
                foreach (var g in ch.gameObject.Walk(includeInactive)) yield return g;
        }

        /// <summary>
        /// The options argument is never read, so a message no component answers passes silently,
        /// unlike Unity, where RequireReceiver logs an error when no receiver is found.
        /// </summary>
        public void SendMessage(string method, object value = null, SendMessageOptions o = SendMessageOptions.RequireReceiver)
        {
            foreach (var c in _components.OfType<MonoBehaviour>().ToArray()) Lifecycle.CallByName(c, method, value);
        }
        public void SendMessage(string method, SendMessageOptions o) => SendMessage(method, null, o);
        public void BroadcastMessage(string method, object value = null, SendMessageOptions o = SendMessageOptions.RequireReceiver)
        {
            foreach (var g in Walk(false).ToArray()) g.SendMessage(method, value, o);
        }

        internal static IEnumerable<GameObject> AllLoaded()
        {
            foreach (var s in SceneManagement.SceneManager.LoadedScenes())
                foreach (var r in s.roots.ToArray())
                    foreach (var g in r.Walk(true)) yield return g;
        }
        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string first = name.Split('/')[0];
                foreach (var s in SceneManagement.SceneManager.LoadedScenes())
                    foreach (var r in s.roots)
                        if (r.name == first && r.activeInHierarchy)
                        {
                            var t = name.Length > first.Length ? r.transform.Find(name.Substring(first.Length + 1)) : r.transform;
                            if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                        }
                return null;
            }
            return AllLoaded().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        /// <summary>
        /// A tag that is not defined gives null (or an empty array below) in this stub, unlike
        /// Unity, which throws a UnityException.
        /// </summary>
        public static GameObject FindWithTag(string tag) => AllLoaded().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => AllLoaded().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        internal override void DestroyNow()
        {
            if (_destroyed) return;
            if (activeInHierarchy) Lifecycle.Deactivate(this);
            var all = Walk(true).Reverse().ToArray();
            foreach (var g in all)
                foreach (var c in g._components.ToArray())
                    if (c is MonoBehaviour mb && mb._awoken) Lifecycle.Call(mb, "OnDestroy");
            foreach (var g in all)
            {
                foreach (var c in g._components.ToArray())
                {
                    c._destroyed = true;
                    PlayerLoop.Forget(c);
                }
                g._destroyed = true;
            }
            _transform._parent?._children.Remove(_transform);
            _scene?.roots.Remove(this);
            _scene = null;
        }
    }

    public class Component : Object
    {
        GameObject _go;
        internal virtual void AttachTo(GameObject go) { _go = go; }
        public GameObject gameObject => _go;
        public Transform transform => _go?._transform;
        public override string name { get => _go?.name; set { if (_go != null) _go.name = value; } }
        public string tag { get => _go.tag; set => _go.tag = value; }
        public bool CompareTag(string t) => _go.CompareTag(t);
        public T GetComponent<T>() => _go.GetComponent<T>();
        public Component GetComponent(Type t) => _go.GetComponent(t);
        public bool TryGetComponent<T>(out T c) => _go.TryGetComponent(out c);
        public T[] GetComponents<T>() => _go.GetComponents<T>();
        public T GetComponentInChildren<T>() => _go.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => _go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => _go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => _go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => _go.GetComponentInParent<T>();
        public T GetComponentInParent<T>(bool includeInactive) => _go.GetComponentInParent<T>(includeInactive);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => _go.GetComponentsInParent<T>(includeInactive);
        public void SendMessage(string method, object value = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => _go.SendMessage(method, value, o);
        public void BroadcastMessage(string method, object value = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => _go.BroadcastMessage(method, value, o);

        internal override void DestroyNow()
        {
            if (_destroyed) return;
            if (this is Transform) { _go.DestroyNow(); return; }
            if (this is Behaviour b && b.enabled && _go.activeInHierarchy && b is MonoBehaviour m && m._enabledCalled) { m._enabledCalled = false; Lifecycle.Call(m, "OnDisable"); }
            if (this is MonoBehaviour mb && mb._awoken) Lifecycle.Call(mb, "OnDestroy");
            _destroyed = true;
            _go._components.Remove(this);
            PlayerLoop.Forget(this);
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour m && gameObject != null && gameObject.activeInHierarchy && m._awoken)
                {
                    if (value && !m._enabledCalled) { m._enabledCalled = true; Lifecycle.Call(m, "OnEnable"); }
                    else if (!value && m._enabledCalled) { m._enabledCalled = false; Lifecycle.Call(m, "OnDisable"); }
                }
            }
        }
        public bool isActiveAndEnabled => _enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _started, _enabledCalled;
        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            return PlayerLoop.StartCoroutine(this, routine);
        }
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Lifecycle.CallByName(this, methodName, null));
        public void StopCoroutine(Coroutine c) { if (c != null) PlayerLoop.StopCoroutine(this, c); }
        public void StopCoroutine(IEnumerator routine) { if (routine != null) PlayerLoop.StopCoroutine(this, routine); }
        public void StopAllCoroutines() => PlayerLoop.StopAllCoroutines(this);

        public void Invoke(string methodName, float time) => PlayerLoop.AddInvoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => PlayerLoop.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => PlayerLoop.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => PlayerLoop.CancelInvoke(this, methodName);
        public bool IsInvoking(string methodName) => PlayerLoop.IsInvoking(this, methodName);
        public bool IsInvoking() => PlayerLoop.IsInvoking(this, null);

        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type t)
        {
            var so = (ScriptableObject)Activator.CreateInstance(t, true);
            so.name = "";
            Lifecycle.Call(so, "Awake");
            Lifecycle.Call(so, "OnEnable");
            return so;
        }
    }
}
