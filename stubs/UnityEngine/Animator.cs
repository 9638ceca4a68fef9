// Stand-in for Unity's Animator: a controller lists clips (name, length, loop); Play and the parameter calls keep their state.
using System;
using System.Collections.Generic;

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
        public bool IsName(string name) => _name == name || name.EndsWith("." + _name);
        public int shortNameHash => Animator.StringToHash(_name ?? "");
        public int fullPathHash => Animator.StringToHash("Base Layer." + (_name ?? ""));
        public float normalizedTime => _normalizedTime;
        public float length => _length;
        public bool loop => _loop;
        public float speed => 1f;
    }

    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, float> _floats = new Dictionary<int, float>();
        readonly Dictionary<int, int> _ints = new Dictionary<int, int>();
        readonly Dictionary<int, bool> _bools = new Dictionary<int, bool>();
        readonly HashSet<int> _triggers = new HashSet<int>();
        internal string _state;
        internal float _time;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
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
        internal string NameOf(int hash)
        {
            if (runtimeAnimatorController == null) return null;
            foreach (var c in runtimeAnimatorController.animationClips) if (StringToHash(c.name) == hash) return c.name;
            return null;
        }

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (Clip(stateName) == null) { Debug.LogWarning($"Animator.GotoState: State could not be found ({stateName})"); return; }
            if (float.IsNegativeInfinity(normalizedTime) && _state == stateName) return;
            _state = stateName;
            _time = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime * Clip(stateName).length;
        }
        public void Play(int hash) => Play(hash, -1, float.NegativeInfinity);
        public void Play(int hash, int layer) => Play(hash, layer, float.NegativeInfinity);
        public void Play(int hash, int layer, float normalizedTime)
        {
            string n = NameOf(hash);
            if (n == null) { Debug.LogWarning($"Animator.GotoState: State could not be found ({hash})"); return; }
            Play(n, layer, normalizedTime);
        }
        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = 0) => Play(stateName, layer, 0);
        public void CrossFade(string stateName, float t) => Play(stateName);
        public void CrossFade(string stateName, float t, int layer) => Play(stateName);
        public void CrossFade(int hash, float t) => Play(hash);
        public void CrossFadeInFixedTime(string stateName, float t) => Play(stateName);
        public bool HasState(int layer, int hash) => NameOf(hash) != null;

        public void SetTrigger(string n) => _triggers.Add(StringToHash(n));
        public void SetTrigger(int id) => _triggers.Add(id);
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
        public void Rebind() { _state = null; _time = 0; }
        public void Update(float dt) { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            var c = Clip(_state);
            float len = c?.length ?? 1f;
            return new AnimatorStateInfo { _name = _state, _length = len, _loop = c?.isLooping ?? false, _normalizedTime = len > 0 ? _time / len : 1 };
        }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) => default;
        public bool IsInTransition(int layer) => false;
    }
}
