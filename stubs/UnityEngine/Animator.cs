// Stand-in for Unity's Animator: a controller (JSON) lists clips (name, length, loop, events, child windows), trigger
// transitions and a default state; the animator plays them each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Motion : Object { }
    public class AnimationClip : Motion
    {
        public float length { get; set; } = 1f;
        public bool isLooping { get; set; }
        public float frameRate { get; set; } = 60f;
    }

    /// <summary>One event of a clip: at 'time' seconds the named method is sent to the object's MonoBehaviours.</summary>
    [Serializable] public class ClipEvent { public float time; public string function; public string parameter; }
    /// <summary>A child (path from the Animator's object) switched on from start to end seconds of a clip, off outside.</summary>
    [Serializable] public class ClipWindow { public string path; public float start; public float end; }
    [Serializable] public class ClipData { public string name; public float length = 1f; public bool loop; public List<ClipEvent> events = new List<ClipEvent>(); public List<ClipWindow> windows = new List<ClipWindow>(); }
    /// <summary>SetTrigger(trigger) while in 'from' (any state when empty) plays 'to'.</summary>
    [Serializable] public class TransitionData { public string trigger; public string from; public string to; }
    [Serializable] public class ControllerData { public List<ClipData> clips = new List<ClipData>(); public List<TransitionData> transitions = new List<TransitionData>(); public string defaultState; }

    /// <summary>A controller asset: a JSON file of ControllerData (stand-in only format).</summary>
    public class RuntimeAnimatorController : Object
    {
        internal ControllerData _data = new ControllerData();
        AnimationClip[] _clips;
        public AnimationClip[] animationClips
        {
            get => _clips ??= _data.clips.ConvertAll(c => new AnimationClip { name = c.name, length = c.length, isLooping = c.loop }).ToArray();
            set { _clips = value; }
        }
        internal ClipData ClipData(string name) => _data.clips.Find(c => c.name == name);
        /// <summary>Reads a controller JSON file.</summary>
        public static RuntimeAnimatorController Load(string path)
        {
            var c = new RuntimeAnimatorController { name = System.IO.Path.GetFileNameWithoutExtension(path) };
            JsonUtility.FromJsonOverwrite(System.IO.File.ReadAllText(path), c._data);
            return c;
        }
    }
    public class AnimatorOverrideController : RuntimeAnimatorController { }

    public struct AnimatorStateInfo
    {
        internal string _name;
        internal float _length, _normalizedTime;
        internal bool _loop;
        public bool IsName(string name) => _name != null && (_name == name || name.EndsWith("." + _name));
        public int shortNameHash => Animator.StringToHash(_name ?? "");
        public int fullPathHash => Animator.StringToHash("Base Layer." + (_name ?? ""));
        public float normalizedTime => _normalizedTime;
        public float length => _length;
        public bool loop => _loop;
        public float speed => 1f;
    }

    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    /// <summary>Plays one state (a clip) at a time. Each frame (AnimatorPlayer) the state's time moves by dt*speed, clip events
    /// are sent as playback passes them, window children are switched and trigger transitions are taken.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, float> _floats = new Dictionary<int, float>();
        readonly Dictionary<int, int> _ints = new Dictionary<int, int>();
        readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        readonly HashSet<int> _triggers = new HashSet<int>();
        RuntimeAnimatorController _controller;
        [NonSerialized] internal string _state;
        [NonSerialized] internal float _time;
        /// <summary>_fresh: the state just started, so events at its start time are still due. _gen counts state starts.</summary>
        [NonSerialized] bool _fresh, _live;
        [NonSerialized] int _gen;
        /// <summary>Window children of states left since the last update; switched off unless the current state owns them.</summary>
        [NonSerialized] List<string> _leftWindows = new List<string>();

        public Animator() { AnimatorPlayer.Hook(); }
        /// <summary>A new controller keeps the current state when it has a state of that name, else starts its default state.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => _controller;
            set
            {
                if (ReferenceEquals(value, _controller)) return;
                var old = Data(_state);
                _controller = value;
                if (_state != null && Clip(_state) != null) return;
                if (old != null) foreach (var w in old.windows) _leftWindows.Add(w.path);
                _state = null;
                string d = value?._data.defaultState;
                if (_live && !string.IsNullOrEmpty(d) && Clip(d) != null) Enter(d, 0);
            }
        }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        internal AnimationClip Clip(string name)
        {
            if (runtimeAnimatorController == null || name == null) return null;
            foreach (var c in runtimeAnimatorController.animationClips) if (c.name == name) return c;
            return null;
        }
        ClipData Data(string name) => name == null ? null : _controller?.ClipData(name);
        internal string NameOf(int hash)
        {
            if (runtimeAnimatorController == null) return null;
            foreach (var c in runtimeAnimatorController.animationClips) if (StringToHash(c.name) == hash) return c.name;
            return null;
        }

        /// <summary>Play without a time does not restart the state already playing; with a time it starts there.</summary>
        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            Sync();
            var clip = Clip(stateName);
            if (clip == null) { Debug.LogWarning($"Animator.GotoState: State could not be found ({stateName})"); return; }
            if (float.IsNegativeInfinity(normalizedTime) && _state == stateName) return;
            Enter(stateName, float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime * clip.length);
        }
        public void Play(int hash) => Play(hash, -1, float.NegativeInfinity);
        public void Play(int hash, int layer) => Play(hash, layer, float.NegativeInfinity);
        public void Play(int hash, int layer, float normalizedTime)
        {
            string n = NameOf(hash);
            if (n == null) { Debug.LogWarning($"Animator.GotoState: State could not be found ({hash})"); return; }
            Play(n, layer, normalizedTime);
        }
        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = 0)
        {
            Sync();
            if (Clip(stateName) == null) { Debug.LogWarning($"Animator.GotoState: State could not be found ({stateName})"); return; }
            Enter(stateName, fixedTime);
        }
        public void CrossFade(string stateName, float t) => Play(stateName);
        public void CrossFade(string stateName, float t, int layer) => Play(stateName);
        public void CrossFade(int hash, float t) => Play(hash);
        public void CrossFadeInFixedTime(string stateName, float t) => Play(stateName);
        public bool HasState(int layer, int hash) => NameOf(hash) != null;

        /// <summary>A trigger stays set until a transition of the current state (or of any state) takes it at an update.</summary>
        public void SetTrigger(string n) => SetTrigger(StringToHash(n));
        public void SetTrigger(int id) { Sync(); _triggers.Add(id); }
        public void ResetTrigger(string n) => _triggers.Remove(StringToHash(n));
        public void ResetTrigger(int id) => _triggers.Remove(id);
        internal bool TakeTrigger(string n) => _triggers.Remove(StringToHash(n));
        public void SetBool(string n, bool v) => _bools[StringToHash(n)] = v;
        public void SetBool(int id, bool v) => _bools[id] = v;
        public bool GetBool(string n) => _bools.TryGetValue(StringToHash(n), out var v) && v;
        public bool GetBool(int id) => _bools.TryGetValue(id, out var v) && v;
        public void SetFloat(string n, float v) => _floats[StringToHash(n)] = v;
        public void SetFloat(int id, float v) => _floats[id] = v;
        public void SetFloat(string n, float v, float damp, float dt) => SetFloat(n, v);
        public float GetFloat(string n) => _floats.TryGetValue(StringToHash(n), out var v) ? v : 0;
        public float GetFloat(int id) => _floats.TryGetValue(id, out var v) ? v : 0;
        public void SetInteger(string n, int v) => _ints[StringToHash(n)] = v;
        public void SetInteger(int id, int v) => _ints[id] = v;
        public int GetInteger(string n) => _ints.TryGetValue(StringToHash(n), out var v) ? v : 0;
        /// <summary>Forgets the state; the default state starts again at the next update.</summary>
        public void Rebind() { _state = null; _time = 0; _live = false; }
        /// <summary>Advances the animator by dt seconds now, as Unity's manual update does.</summary>
        public void Update(float dt) => Advance(dt);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            Sync();
            var c = Clip(_state);
            float len = c?.length ?? 1f;
            return new AnimatorStateInfo { _name = _state, _length = len, _loop = c?.isLooping ?? false, _normalizedTime = len > 0 ? _time / len : 1 };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => default;
        public bool IsInTransition(int layer) => false;

        void Enter(string state, float time)
        {
            var old = Data(_state);
            if (old != null) foreach (var w in old.windows) _leftWindows.Add(w.path);
            _state = state;
            _time = time;
            _fresh = true;
            _gen++;
        }

        /// <summary>Notices the animator becoming active (Unity's OnEnable of an Animator): the default state starts and
        /// triggers are cleared. Inactive or disabled animators, and those outside a loaded scene, stay put.</summary>
        void Sync()
        {
            bool on = isActiveAndEnabled && transform.root.gameObject._scene != null;
            if (on == _live) return;
            _live = on;
            if (!on) return;
            _triggers.Clear();
            string d = _controller?._data.defaultState;
            if (!string.IsNullOrEmpty(d) && Clip(d) != null) Enter(d, 0);
        }

        /// <summary>One animator update: trigger transition, time, events passed, windows.</summary>
        internal void Advance(float dt)
        {
            Sync();
            if (!_live) return;
            TakeTransition();
            var clip = Clip(_state);
            if (clip != null)
            {
                float from = _time, to = _time + Math.Max(0, dt * speed);
                bool fresh = _fresh;
                _time = to;
                _fresh = false;
                SendEvents(clip, Data(_state), from, to, fresh);
            }
            if (_live && !_destroyed) ApplyWindows();
        }

        void TakeTransition()
        {
            if (_triggers.Count == 0 || _controller == null) return;
            for (int pass = 0; pass < 2; pass++)
                foreach (var t in _controller._data.transitions)
                {
                    bool any = string.IsNullOrEmpty(t.from);
                    if (pass == 0 ? !any : t.from != _state) continue;
                    int h = StringToHash(t.trigger ?? "");
                    if (!_triggers.Contains(h) || Clip(t.to) == null) continue;
                    _triggers.Remove(h);
                    Enter(t.to, 0);
                    return;
                }
        }

        /// <summary>Sends the events whose time lies in (from, to] ([from, to] for a state just started); a looping clip
        /// repeats them each loop, a non-looping one stops at its end. A handler that starts another state ends the round.</summary>
        void SendEvents(AnimationClip clip, ClipData data, float from, float to, bool fresh)
        {
            if (data == null || data.events.Count == 0) return;
            float len = clip.length;
            var due = new List<(float at, ClipEvent e)>();
            bool Due(float at) => (at > from || fresh && at >= from) && at <= to;
            if (clip.isLooping && len > 0)
            {
                for (int k = (int)Math.Floor(from / len); k * len <= to; k++)
                    foreach (var e in data.events) if (Due(k * len + e.time)) due.Add((k * len + e.time, e));
            }
            else
                foreach (var e in data.events) if (e.time <= len && Due(e.time)) due.Add((e.time, e));
            int gen = _gen;
            foreach (var (_, e) in due.OrderBy(d => d.at).ToArray())
            {
                if (gen != _gen || !isActiveAndEnabled) break;
                SendEvent(e);
            }
        }

        /// <summary>Calls the event's method on each MonoBehaviour of this object, the parameter converted to the method's
        /// parameter type (string, int, float, bool, enum by name or number); no parameter gives the method's default.</summary>
        void SendEvent(ClipEvent e)
        {
            bool received = false;
            foreach (var mb in gameObject._components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb._destroyed) continue;
                var m = Lifecycle.Find(mb.GetType(), e.function, 1) ?? Lifecycle.Find(mb.GetType(), e.function, 0);
                if (m == null) continue;
                received = true;
                var ps = m.GetParameters();
                try
                {
                    var r = m.Invoke(mb, ps.Length == 0 ? null : new[] { EventArg(e.parameter, ps[0]) });
                    if (r is IEnumerator co && mb.isActiveAndEnabled) mb.StartCoroutine(co);
                }
                catch (TargetInvocationException ex) { PlayerLoop.Record(ex.InnerException ?? ex); }
                catch (Exception ex) when (ex is FormatException || ex is ArgumentException) { PlayerLoop.Record(ex); }
            }
            if (!received) Debug.LogError($"AnimationEvent '{e.function}' on animation '{_state}' has no receiver! ({name})");
        }
        static object EventArg(string s, ParameterInfo p)
        {
            Type t = p.ParameterType;
            if (string.IsNullOrEmpty(s))
            {
                if (p.HasDefaultValue && p.DefaultValue != null) return t.IsEnum ? Enum.ToObject(t, p.DefaultValue) : p.DefaultValue;
                return t == typeof(string) ? "" : t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            var inv = CultureInfo.InvariantCulture;
            if (t == typeof(string)) return s;
            if (t == typeof(int)) return int.Parse(s, inv);
            if (t == typeof(float)) return float.Parse(s, inv);
            if (t == typeof(bool)) return s == "1" || bool.Parse(s);
            if (t.IsEnum) return int.TryParse(s, out int i) ? Enum.ToObject(t, i) : Enum.Parse(t, s);
            return null;
        }

        /// <summary>Window children of the current state are active from start (inclusive) to end (exclusive) of the clip time;
        /// those of states left since the last update go off unless the current state has a window for them.</summary>
        void ApplyWindows()
        {
            var want = new Dictionary<string, bool>();
            var data = Data(_state);
            var clip = Clip(_state);
            if (data != null && clip != null)
            {
                float len = clip.length;
                float t = len <= 0 ? 0 : clip.isLooping ? _time % len : Math.Min(_time, len);
                foreach (var w in data.windows)
                    want[w.path] = (want.TryGetValue(w.path, out bool on) && on) || (t >= w.start && t < w.end);
            }
            foreach (var p in _leftWindows) want.TryAdd(p, false);
            _leftWindows.Clear();
            foreach (var kv in want)
            {
                var child = transform.Find(kv.Key);
                if (child != null && child.gameObject.activeSelf != kv.Value) child.gameObject.SetActive(kv.Value);
            }
        }
    }

    /// <summary>Drives the animators: by scaled frame time after Update (Normal), unscaled frame time (UnscaledTime) or
    /// the fixed step (AnimatePhysics).</summary>
    internal static class AnimatorPlayer
    {
        static bool _hooked;
        /// <summary>Joins the player loop once; the hook stays across PlayerLoop.Reset.</summary>
        internal static void Hook()
        {
            if (_hooked) return;
            _hooked = true;
            PlayerLoop.AfterUpdate += () => Run(false, 0);
            PlayerLoop.FixedStep += dt => Run(true, dt);
        }
        static void Run(bool fixedStep, float fixedDt)
        {
            foreach (var a in PlayerLoop.Live<Animator>())
            {
                if (a._destroyed || (a.updateMode == AnimatorUpdateMode.AnimatePhysics) != fixedStep) continue;
                float dt = fixedStep ? fixedDt : a.updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
                try { a.Advance(dt); }
                catch (Exception e) { PlayerLoop.Record(e); }
            }
        }
    }
}
