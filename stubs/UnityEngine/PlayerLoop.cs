// Stand-in for Unity's player loop: message calls (Awake … OnDestroy), coroutines, Invoke, destroy at end of frame, Time.
// PlayerLoop is the stand-in's own class: the host and the tests call Frame/Run to advance the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Finds and calls Unity's message methods by name, recording what they throw.</summary>
    internal static class Lifecycle
    {
        static readonly Dictionary<(Type, string), MethodInfo> _cache = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static MethodInfo Find(Type t, string name, int argc = -1)
        {
            if (_cache.TryGetValue((t, name + argc), out var m)) return m;
            for (Type x = t; x != null && x != typeof(MonoBehaviour) && x != typeof(ScriptableObject) && x != typeof(object); x = x.BaseType)
            {
                m = x.GetMethods(F).FirstOrDefault(mi => mi.Name == name && (argc < 0 || mi.GetParameters().Length == argc));
                if (m != null) break;
            }
            _cache[(t, name + argc)] = m;
            return m;
        }
        internal static bool Has(Object o, string name) => Find(o.GetType(), name, 0) != null;

        internal static object Call(Object o, string name, params object[] args)
        {
            var m = Find(o.GetType(), name, args.Length);
            if (m == null) return null;
            try
            {
                var r = m.Invoke(o, args);
                if (r is IEnumerator e && o is MonoBehaviour mb && name != "OnDestroy" && name != "OnDisable") mb.StartCoroutine(e);
                return r;
            }
            catch (TargetInvocationException ex) { PlayerLoop.Record(ex.InnerException ?? ex); return null; }
        }
        internal static object CallByName(MonoBehaviour o, string name, object value)
        {
            var m = Find(o.GetType(), name, value == null ? 0 : 1) ?? Find(o.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(o, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException ex) { PlayerLoop.Record(ex.InnerException ?? ex); return null; }
        }

        internal static void Activate(GameObject root)
        {
            foreach (var go in root.Walk(false).ToArray())
                foreach (var c in go._components.ToArray()) if (go.activeInHierarchy) Activate(c);
        }
        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour m) || m._destroyed) { PlayerLoop.Track(c); return; }
            PlayerLoop.Track(m);
            if (!m._awoken) { m._awoken = true; Call(m, "Awake"); }
            if (m.enabled && !m._enabledCalled && !m._destroyed && m.gameObject.activeInHierarchy) { m._enabledCalled = true; Call(m, "OnEnable"); }
        }
        internal static void Deactivate(GameObject root)
        {
            foreach (var go in root.Walk(true).ToArray())
                foreach (var c in go._components.ToArray())
                    if (c is MonoBehaviour m && m._enabledCalled) { m._enabledCalled = false; Call(m, "OnDisable"); }
            PlayerLoop.StopCoroutinesUnder(root);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour _owner;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal object _wait;
        internal float _until;
        internal bool _done;
        internal int _frame;
        internal IEnumerator _root;
    }

    public static class PlayerLoop
    {
        static readonly List<Component> _tracked = new List<Component>();
        static readonly HashSet<Component> _trackedSet = new HashSet<Component>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<Object> _destroyQueue = new List<Object>();
        static readonly List<(Object o, float at)> _destroyLater = new List<(Object, float)>();
        class InvokeEntry { public MonoBehaviour owner; public string name; public float at, rate; }
        static readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();
        static float _fixedAcc;

        /// <summary>Exceptions thrown in callbacks and coroutines; the loop goes on, as Unity does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Engine parts run each fixed step (physics) and after Update (animation, tweens).</summary>
        internal static event Action<float> FixedStep;
        internal static event Action AfterUpdate;

        internal static void Record(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }
        internal static void Track(Component c) { if (_trackedSet.Add(c)) _tracked.Add(c); }
        internal static void Forget(Component c)
        {
            if (_trackedSet.Remove(c)) _tracked.Remove(c);
            if (c is MonoBehaviour m) { StopAllCoroutines(m); CancelInvoke(m, null); }
        }
        internal static IEnumerable<T> Live<T>() where T : Component => _tracked.OfType<T>().Where(c => !c._destroyed).ToArray();

        /// <summary>Advances the game by one frame of dt real seconds.</summary>
        public static void Frame(float dt)
        {
            Time.BeginFrame(dt);
            foreach (var m in Live<MonoBehaviour>()) TryStart(m);

            _fixedAcc += Time.deltaTime;
            while (_fixedAcc >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                _fixedAcc -= Time.fixedDeltaTime;
                Time._inFixed = true;
                Time.fixedTime += Time.fixedDeltaTime;
                foreach (var m in Live<MonoBehaviour>()) if (m._started && m.isActiveAndEnabled) Lifecycle.Call(m, "FixedUpdate");
                Guard(() => FixedStep?.Invoke(Time.fixedDeltaTime));
                Resume(w => w is WaitForFixedUpdate);
                Time._inFixed = false;
            }

            foreach (var m in Live<MonoBehaviour>()) if (m._started && m.isActiveAndEnabled) Lifecycle.Call(m, "Update");
            RunInvokes();
            Resume(w => !(w is WaitForEndOfFrame) && !(w is WaitForFixedUpdate), true);
            Guard(() => AfterUpdate?.Invoke());
            foreach (var m in Live<MonoBehaviour>()) if (m._started && m.isActiveAndEnabled) Lifecycle.Call(m, "LateUpdate");
            Resume(w => w is WaitForEndOfFrame);
            EndOfFrame();
        }
        /// <summary>Runs frames of dt until seconds of real time have passed.</summary>
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-6f; t += dt) Frame(dt);
        }
        /// <summary>Destroys every object and clears the loop, for a fresh start.</summary>
        public static void Reset()
        {
            Application.RaiseQuitting();
            foreach (var s in SceneManagement.SceneManager.LoadedScenes().ToArray())
                foreach (var r in s.roots.ToArray()) r.DestroyNow();
            SceneManagement.SceneManager.Reset();
            _tracked.Clear(); _trackedSet.Clear(); _coroutines.Clear(); _destroyQueue.Clear(); _destroyLater.Clear(); _invokes.Clear();
            Exceptions.Clear();
            _fixedAcc = 0;
            Time.Reset();
            Physics2D.Reset();
            Application.Reset();
            PlayerPrefs.Reload();
            AssetLoader.ClearCache();
            DG.Tweening.DOTween.KillAll();
        }

        static void Guard(Action a) { try { a(); } catch (Exception e) { Record(e); } }

        static void TryStart(MonoBehaviour m)
        {
            if (m._started || !m._awoken || m._destroyed || !m.isActiveAndEnabled) return;
            m._started = true;
            Lifecycle.Call(m, "Start");
        }

        internal static void QueueDestroy(Object o) { if (!_destroyQueue.Contains(o)) _destroyQueue.Add(o); }
        internal static void QueueDestroyLater(Object o, float t) => _destroyLater.Add((o, Time.time + t));
        static void EndOfFrame()
        {
            foreach (var d in _destroyLater.ToArray()) if (Time.time >= d.at) { _destroyLater.Remove(d); QueueDestroy(d.o); }
            while (_destroyQueue.Count > 0)
            {
                var all = _destroyQueue.ToArray();
                _destroyQueue.Clear();
                foreach (var o in all) if (Object.Alive(o)) Guard(o.DestroyNow);
            }
        }

        // Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { _owner = owner, _root = routine };
            c._stack.Push(routine);
            _coroutines.Add(c);
            Step(c);
            return c;
        }
        internal static void StopCoroutine(MonoBehaviour owner, Coroutine c) { c._done = true; _coroutines.Remove(c); }
        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            foreach (var c in _coroutines.ToArray()) if (c._owner == owner && c._root == e) StopCoroutine(owner, c);
        }
        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var c in _coroutines.ToArray()) if (ReferenceEquals(c._owner, owner)) StopCoroutine(owner, c);
        }
        internal static void StopCoroutinesUnder(GameObject root)
        {
            foreach (var c in _coroutines.ToArray())
                if (c._owner.gameObject == null || c._owner.transform.IsChildOf(root.transform)) StopCoroutine(c._owner, c);
        }

        static bool Ready(Coroutine c)
        {
            switch (c._wait)
            {
                case null: return true;
                case WaitForSeconds w: return Time.time >= c._until;
                case WaitForSecondsRealtime w: return Time.realtimeSinceStartup >= c._until;
                case Coroutine other: return other._done;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void Resume(Func<object, bool> phase, bool nextFrame = false)
        {
            foreach (var c in _coroutines.ToArray())
            {
                if (c._done || !_coroutines.Contains(c)) continue;
                if (!phase(c._wait) || !Ready(c) || nextFrame && c._frame == Time.frameCount) continue;
                if (c._wait is Coroutine || c._wait is CustomYieldInstruction || c._wait is AsyncOperation || c._wait is WaitForSeconds || c._wait is WaitForSecondsRealtime) c._wait = null;
                Step(c);
            }
        }

        /// <summary>Runs the coroutine until its next wait.</summary>
        static void Step(Coroutine c)
        {
            c._wait = null;
            c._frame = Time.frameCount;
            while (c._stack.Count > 0 && !c._done)
            {
                IEnumerator top = c._stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Record(e); Finish(c); return; }
                if (c._done) return;
                if (!more) { c._stack.Pop(); continue; }
                object y = top.Current;
                switch (y)
                {
                    case null: return;
                    case WaitForSeconds w: c._wait = w; c._until = Time.time + w.m_Seconds; return;
                    case WaitForSecondsRealtime w: c._wait = w; c._until = Time.realtimeSinceStartup + w.waitTime; return;
                    case CustomYieldInstruction cy: if (cy.keepWaiting) { c._wait = cy; return; } continue;
                    case Coroutine other: if (!other._done) { c._wait = other; return; } continue;
                    case AsyncOperation op: if (!op.isDone) { c._wait = op; return; } continue;
                    case IEnumerator nested: c._stack.Push(nested); continue;
                    case WaitForEndOfFrame _:
                    case WaitForFixedUpdate _: c._wait = y; return;
                    default: return;
                }
            }
            Finish(c);
        }
        static void Finish(Coroutine c) { c._done = true; _coroutines.Remove(c); }

        // Invoke
        internal static void AddInvoke(MonoBehaviour o, string name, float t, float rate) => _invokes.Add(new InvokeEntry { owner = o, name = name, at = Time.time + t, rate = rate });
        internal static void CancelInvoke(MonoBehaviour o, string name) => _invokes.RemoveAll(i => ReferenceEquals(i.owner, o) && (name == null || i.name == name));
        internal static bool IsInvoking(MonoBehaviour o, string name) => _invokes.Any(i => ReferenceEquals(i.owner, o) && (name == null || i.name == name));
        static void RunInvokes()
        {
            foreach (var i in _invokes.ToArray())
            {
                if (!_invokes.Contains(i) || Time.time < i.at) continue;
                if (i.rate > 0) i.at += i.rate; else _invokes.Remove(i);
                if (Object.Alive(i.owner)) Lifecycle.CallByName(i.owner, i.name, null);
            }
        }
    }

    public static class Time
    {
        internal static bool _inFixed;
        static float _deltaTime, _unscaledDeltaTime;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime => _inFixed ? fixedDeltaTime : _deltaTime;
        public static float unscaledDeltaTime => _unscaledDeltaTime;
        /// <summary>
        /// Here smoothDeltaTime is the same as deltaTime, with no smoothing across frames, unlike
        /// Unity, which gives a smoothed value.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        /// <summary>
        /// In this stub, time stays at the frame's time while FixedUpdate runs, because Frame only
        /// moves fixedTime during fixed steps. Unity instead returns fixedTime when time is read
        /// from FixedUpdate.
        /// </summary>
        public static float time { get; private set; }
        public static float fixedTime { get; internal set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// realtimeSinceStartup only grows by the dt passed to each frame, after the
        /// maximumDeltaTime cap in BeginFrame, and never by the wall clock. Unity reads the real
        /// clock. For example, Frame(1f) adds about 0.333 here, while Unity would show the full
        /// second that passed.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>
        /// timeSinceLevelLoad here is always equal to time and is reset only by Reset. In Unity it
        /// restarts from zero each time a scene is loaded.
        /// </summary>
        public static float timeSinceLevelLoad => time;
        public static int frameCount { get; private set; }
        internal static void BeginFrame(float dt)
        {
            dt = Math.Min(dt, maximumDeltaTime);
            _unscaledDeltaTime = dt;
            _deltaTime = dt * timeScale;
            time += _deltaTime;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
            frameCount++;
        }
        internal static void Reset()
        {
            timeScale = 1; _deltaTime = _unscaledDeltaTime = 0; time = fixedTime = unscaledTime = realtimeSinceStartup = 0; frameCount = 0;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float m_Seconds; public WaitForSeconds(float seconds) { m_Seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        float _end = -1;
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (_end < 0) _end = Time.realtimeSinceStartup + waitTime;
                bool w = Time.realtimeSinceStartup < _end;
                if (!w) _end = -1;
                return w;
            }
        }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> _p;
        public WaitUntil(Func<bool> predicate) { _p = predicate; }
        public override bool keepWaiting => !_p();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> _p;
        public WaitWhile(Func<bool> predicate) { _p = predicate; }
        public override bool keepWaiting => _p();
    }
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
        /// <summary>
        /// progress in this stub is only ever 0 or 1, depending on isDone. Unity reports values in
        /// between while a load is running, for example 0.9 for a scene that is held back by
        /// allowSceneActivation. The allowSceneActivation property below is stored but nothing in
        /// this file reads it.
        /// </summary>
        public virtual float progress => isDone ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void Complete() { isDone = true; completed?.Invoke(this); }
    }
}
