// Stand-in for DOTween (DG.Tweening): tweens advanced by the engine stand-in's player loop, in scaled time or, after
// SetUpdate(true), unscaled time. Each tween sets exactly its end value at its end time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Unset = 0, Linear = 1, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart, InExpo, OutExpo, InOutExpo, OutBack, InBack, InOutBack, OutBounce, OutElastic, INTERNAL_Custom }
    public enum LoopType { Restart = 0, Yoyo = 1, Incremental = 2 }
    public enum PathType { Linear = 0, CatmullRom = 1, CubicBezier = 2 }
    public enum PathMode { Ignore = 0, Full3D = 1, TopDown2D = 2, Sidescroller2D = 3 }
    public enum ShakeRandomnessMode { Full = 0, Harmonic = 1 }
    public enum UpdateType { Normal = 0, Late = 1, Fixed = 2, Manual = 3 }
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T v);

    public abstract class Tween
    {
        internal object _target;
        internal float _duration, _delay, _elapsed, _delayDone;
        internal int _loops = 1, _loopsDone;
        internal LoopType _loopType;
        internal Ease _ease = Ease.OutQuad;
        internal AnimationCurve _curve;
        internal bool _unscaled, _relative, _killed, _playing = true, _started, _inSequence, _complete;
        internal TweenCallback _onComplete, _onUpdate, _onStart, _onKill;
        public object target => _target;
        public float Duration(bool includeLoops = true) => includeLoops && _loops > 0 ? _duration * _loops : _duration;
        /// <summary>
        /// This stub returns total elapsed time whatever includeLoops is; in DOTween, false gives
        /// the time within the current loop.
        /// </summary>
        public float Elapsed(bool includeLoops = true) => _elapsed;
        public bool active => !_killed;

        internal abstract void Begin();
        /// <summary>Sets the value for a 0..1 position within the current loop.</summary>
        internal abstract void Apply(float t);

        internal float Eased(float t)
        {
            if (_curve != null) return _curve.Evaluate(t);
            return EaseFn(_ease, t);
        }
        internal static float EaseFn(Ease e, float t)
        {
            const float PI = (float)Math.PI;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.Unset: case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - (float)Math.Pow(1 - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1 - (float)Math.Pow(1 - t, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 4) / 2;
                case Ease.InExpo: return t == 0 ? 0 : (float)Math.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo: return t == 0 ? 0 : t == 1 ? 1 : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
                case Ease.InBack: return 2.70158f * t * t * t - 1.70158f * t * t;
                case Ease.OutBack: return 1 + 2.70158f * (float)Math.Pow(t - 1, 3) + 1.70158f * (float)Math.Pow(t - 1, 2);
                case Ease.InOutBack: return t < 0.5f ? (float)(Math.Pow(2 * t, 2) * ((3.5949095f) * 2 * t - 2.5949095f)) / 2 : (float)(Math.Pow(2 * t - 2, 2) * ((3.5949095f) * (t * 2 - 2) + 2.5949095f) + 2) / 2;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                case Ease.OutElastic: return t == 0 ? 0 : t == 1 ? 1 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                default: return t;
            }
        }

        /// <summary>Moves the tween to time 'time' (seconds since it started, past its delay); true once it has ended.</summary>
        internal bool GoTo(float time)
        {
            if (!_started) { _started = true; Begin(); _onStart?.Invoke(); }
            _elapsed = time;
            bool infinite = _loops < 0;
            float total = _duration * _loops;
            if (!infinite && time >= total)
            {
                Apply(_loopType == LoopType.Yoyo && _loops % 2 == 0 ? 0 : 1);
                _onUpdate?.Invoke();
                return true;
            }
            if (_duration <= 0) { Apply(1); _onUpdate?.Invoke(); return !infinite; }
            int loop = (int)(time / _duration);
            float t = (time - loop * _duration) / _duration;
            // LoopType.Incremental runs like Restart in this stub; in DOTween each loop continues
            // from where the previous one ended.
            if (_loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            if (loop != _loopsDone) { _loopsDone = loop; OnLoop(loop); }
            Apply(t);
            _onUpdate?.Invoke();
            return false;
        }
        internal virtual void OnLoop(int loop) { }

        /// <summary>Advances by dt; runs OnComplete and ends the tween when it reaches its end.</summary>
        internal void Advance(float dt)
        {
            if (_killed || !_playing) return;
            if (_delayDone < _delay) { _delayDone += dt; if (_delayDone < _delay) return; dt = _delayDone - _delay; }
            if (GoTo(_elapsed + dt)) Finish();
        }
        internal void Finish()
        {
            _complete = true;
            _onComplete?.Invoke();
            if (!_inSequence) Kill();
        }

        public void Kill(bool complete = false)
        {
            if (_killed) return;
            if (complete && !_complete) { GoTo(_loops < 0 ? _duration : _duration * _loops); _complete = true; _onComplete?.Invoke(); }
            _killed = true;
            _onKill?.Invoke();
            DOTween.Remove(this);
        }
        public void Play() { _playing = true; }
        public void Pause() { _playing = false; }
        public void Restart() { _elapsed = 0; _delayDone = 0; _loopsDone = 0; _complete = false; _playing = true; if (_started) Apply(0); }
        public void Complete() => Kill(true);
        public bool IsActive() => !_killed;
        public bool IsPlaying() => !_killed && _playing;
        public bool IsComplete() => _complete;
    }

    public abstract class Tweener : Tween { }

    /// <summary>A tween of one value of type T from its value at start to an end value.</summary>
    public sealed class TweenerCore<T> : Tweener
    {
        readonly DOGetter<T> _get;
        readonly DOSetter<T> _set;
        readonly Func<T, T, float, T> _lerp;
        readonly Func<T, T, T> _add;
        internal T _start, _end, _endAbs;
        internal bool _fromSet;
        internal TweenerCore(DOGetter<T> get, DOSetter<T> set, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            _get = get; _set = set; _end = end; _duration = duration; _lerp = lerp; _add = add;
        }
        internal override void Begin()
        {
            if (!_fromSet) _start = _get();
            _endAbs = _relative && _add != null ? _add(_start, _end) : _end;
        }
        internal override void Apply(float t) => _set(t >= 1 && _curve == null ? _endAbs : _lerp(_start, _endAbs, Eased(t)));
    }

    /// <summary>Shakes around the start position; ends back at it.</summary>
    internal sealed class ShakeTween : Tweener
    {
        readonly DOGetter<Vector3> _get; readonly DOSetter<Vector3> _set;
        readonly float _strength; readonly bool _fade;
        /// <summary>
        /// The fixed seed makes every shake repeat the same offsets, unlike DOTween, where each
        /// shake is random.
        /// </summary>
        readonly System.Random _rng = new System.Random(1);
        Vector3 _origin;
        internal ShakeTween(DOGetter<Vector3> get, DOSetter<Vector3> set, float duration, float strength, bool fade)
        { _get = get; _set = set; _duration = duration; _strength = strength; _fade = fade; _ease = Ease.Linear; }
        internal override void Begin() { _origin = _get(); }
        internal override void Apply(float t)
        {
            if (t >= 1) { _set(_origin); return; }
            float s = _strength * (_fade ? 1 - t : 1);
            _set(_origin + new Vector3(((float)_rng.NextDouble() * 2 - 1) * s, ((float)_rng.NextDouble() * 2 - 1) * s, 0));
        }
    }

    /// <summary>Moves along a list of points (Catmull-Rom through them for PathType.CatmullRom).</summary>
    internal sealed class PathTween : Tweener
    {
        readonly Transform _t; readonly Vector3[] _pts; readonly PathType _type;
        Vector3[] _all;
        internal PathTween(Transform t, Vector3[] pts, float duration, PathType type) { _t = t; _pts = pts; _duration = duration; _type = type; }
        internal override void Begin()
        {
            _all = new Vector3[_pts.Length + 1];
            _all[0] = _t.position;
            Array.Copy(_pts, 0, _all, 1, _pts.Length);
        }
        internal override void Apply(float t)
        {
            t = Eased(t);
            int n = _all.Length - 1;
            if (n <= 0) return;
            if (t >= 1) { _t.position = _all[n]; return; }
            float f = t * n; int i = (int)f; float u = f - i;
            Vector3 p1 = _all[i], p2 = _all[i + 1];
            if (_type != PathType.CatmullRom) { _t.position = Vector3.LerpUnclamped(p1, p2, u); return; }
            Vector3 p0 = _all[Math.Max(i - 1, 0)], p3 = _all[Math.Min(i + 2, n)];
            float u2 = u * u, u3 = u2 * u;
            _t.position = 0.5f * (2 * p1 + (p3 * 0 + p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u2 + (-p0 + 3 * p1 - 3 * p2 + p3) * u3);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween t)> _items = new List<(float, Tween)>();
        readonly List<(float at, TweenCallback cb)> _callbacks = new List<(float, TweenCallback)>();
        float _lastStart;
        float _prevTime = -1;
        internal Sequence() { _ease = Ease.Linear; }
        public Sequence Append(Tween t) { Take(t); _lastStart = _duration; _items.Add((_duration, t)); _duration += t._delay + t.Duration(); return this; }
        public Sequence Join(Tween t) { Take(t); _items.Add((_lastStart, t)); _duration = Math.Max(_duration, _lastStart + t._delay + t.Duration()); return this; }
        public Sequence Insert(float at, Tween t) { Take(t); _items.Add((at, t)); _duration = Math.Max(_duration, at + t._delay + t.Duration()); return this; }
        public Sequence Prepend(Tween t)
        {
            Take(t);
            float d = t._delay + t.Duration();
            for (int i = 0; i < _items.Count; i++) _items[i] = (_items[i].at + d, _items[i].t);
            _items.Insert(0, (0, t)); _duration += d; return this;
        }
        public Sequence AppendInterval(float interval) { _lastStart = _duration; _duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback cb) { _callbacks.Add((_duration, cb)); return this; }
        public Sequence InsertCallback(float at, TweenCallback cb) { _callbacks.Add((at, cb)); return this; }
        void Take(Tween t) { t._inSequence = true; DOTween.Remove(t); }
        internal override void Begin() { }
        internal override void OnLoop(int loop) { _prevTime = -1; foreach (var (_, t) in _items) { t._started = false; t._complete = false; } }
        internal override void Apply(float p)
        {
            float time = p * _duration;
            foreach (var (at, t) in _items)
            {
                float local = time - at - t._delay;
                if (local < 0 && !t._started) continue;
                if (t._complete && local >= t.Duration()) continue;
                if (t.GoTo(Math.Max(0, local)) && !t._complete) { t._complete = true; t._onComplete?.Invoke(); }
            }
            foreach (var (at, cb) in _callbacks) if (at > _prevTime && at <= time) cb();
            _prevTime = time;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> _tweens = new List<Tween>();
        static bool _hooked;
        internal static void Add(Tween t)
        {
            if (!_hooked) { _hooked = true; PlayerLoop.AfterUpdate += Update; }
            _tweens.Add(t);
        }
        internal static void Remove(Tween t) => _tweens.Remove(t);
        static void Update()
        {
            foreach (var t in _tweens.ToArray())
            {
                if (t._killed || !_tweens.Contains(t)) continue;
                if (t._target is UnityEngine.Object o && !o) { t.Kill(); continue; }
                t.Advance(t._unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            }
        }
        public static int Kill(object target, bool complete = false)
        {
            int n = 0;
            foreach (var t in _tweens.ToArray()) if (Equals(t._target, target)) { t.Kill(complete); n++; }
            return n;
        }
        public static int KillAll(bool complete = false) { int n = _tweens.Count; foreach (var t in _tweens.ToArray()) t.Kill(complete); return n; }
        /// <summary>
        /// This stub counts every registered tween, paused ones included; in DOTween only tweens
        /// that are playing count.
        /// </summary>
        public static int TotalPlayingTweens() => _tweens.Count;
        public static Sequence Sequence() { var s = new Sequence(); Add(s); return s; }

        internal static TweenerCore<T> Make<T>(object target, DOGetter<T> get, DOSetter<T> set, T end, float d, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            var t = new TweenerCore<T>(get, set, end, d, lerp, add) { _target = target };
            Add(t);
            return t;
        }
        internal static readonly Func<float, float, float, float> LerpF = (a, b, t) => a + (b - a) * t;
        internal static readonly Func<Vector3, Vector3, float, Vector3> LerpV3 = (a, b, t) => a + (b - a) * t;
        internal static readonly Func<Vector2, Vector2, float, Vector2> LerpV2 = (a, b, t) => a + (b - a) * t;
        internal static readonly Func<Color, Color, float, Color> LerpC = (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);

        public static TweenerCore<float> To(DOGetter<float> get, DOSetter<float> set, float end, float duration) => Make(null, get, set, end, duration, LerpF, (a, b) => a + b);
        public static TweenerCore<Vector3> To(DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration) => Make(null, get, set, end, duration, LerpV3, (a, b) => a + b);
        public static TweenerCore<Vector2> To(DOGetter<Vector2> get, DOSetter<Vector2> set, Vector2 end, float duration) => Make(null, get, set, end, duration, LerpV2, (a, b) => a + b);
        public static TweenerCore<Color> To(DOGetter<Color> get, DOSetter<Color> set, Color end, float duration) => Make(null, get, set, end, duration, LerpC, (a, b) => a + b);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t._ease = ease; t._curve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t._curve = curve; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t._loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType type) where T : Tween { t._loops = loops == 0 ? 1 : loops; t._loopType = type; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t._delay = delay; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t._relative = true; return t; }
        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween { t._relative = isRelative; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t._unscaled = isIndependentUpdate; return t; }
        /// <summary>
        /// The UpdateType is ignored in this stub, so every tween advances after Update; DOTween
        /// also runs tweens in LateUpdate, FixedUpdate or manually.
        /// </summary>
        public static T SetUpdate<T>(this T t, UpdateType type, bool isIndependentUpdate = false) where T : Tween { t._unscaled = isIndependentUpdate; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t._target = target; return t; }
        /// <summary>
        /// The id is discarded in this stub, so nothing can find or kill a tween by id; in DOTween
        /// the id is stored for that purpose.
        /// </summary>
        public static T SetId<T>(this T t, object id) where T : Tween => t;
        /// <summary>
        /// Ignored in this stub, which always kills a finished tween outside a sequence; in
        /// DOTween, autoKill false keeps it alive for replay.
        /// </summary>
        public static T SetAutoKill<T>(this T t, bool autoKill = true) where T : Tween => t;
        public static T OnComplete<T>(this T t, TweenCallback cb) where T : Tween { t._onComplete = cb; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback cb) where T : Tween { t._onUpdate = cb; return t; }
        public static T OnStart<T>(this T t, TweenCallback cb) where T : Tween { t._onStart = cb; return t; }
        public static T OnKill<T>(this T t, TweenCallback cb) where T : Tween { t._onKill = cb; return t; }
        public static T Play<T>(this T t) where T : Tween { t._playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { t._playing = false; return t; }
        public static TweenerCore<T> From<T>(this TweenerCore<T> t)
        {
            // In this stub both start and end become the given value, so the target is held at it
            // for the whole duration; in DOTween, From tweens from that value back to the target's
            // current value.
            t._fromSet = true;
            T end = t._end;
            t._start = end;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        static TweenerCore<float> F(object target, DOGetter<float> g, DOSetter<float> s, float end, float d) => DOTween.Make(target, g, s, end, d, DOTween.LerpF, (a, b) => a + b);
        static TweenerCore<Vector3> V(object target, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 end, float d) => DOTween.Make(target, g, s, end, d, DOTween.LerpV3, (a, b) => a + b);
        static TweenerCore<Color> C(object target, DOGetter<Color> g, DOSetter<Color> s, Color end, float d) => DOTween.Make(target, g, s, end, d, DOTween.LerpC, (a, b) => a + b);
        static Color A(Color c, float a) { c.a = a; return c; }

        // Transform
        public static TweenerCore<Vector3> DOMove(this Transform t, Vector3 end, float d, bool snapping = false) => V(t, () => t.position, v => t.position = v, end, d);
        /// <summary>
        /// snapping is ignored in this stub and the other shortcuts; in DOTween, true rounds the
        /// values to whole numbers.
        /// </summary>
        public static TweenerCore<float> DOMoveX(this Transform t, float end, float d, bool snapping = false) => F(t, () => t.position.x, v => t.position = new Vector3(v, t.position.y, t.position.z), end, d);
        public static TweenerCore<float> DOMoveY(this Transform t, float end, float d, bool snapping = false) => F(t, () => t.position.y, v => t.position = new Vector3(t.position.x, v, t.position.z), end, d);
        public static TweenerCore<Vector3> DOLocalMove(this Transform t, Vector3 end, float d, bool snapping = false) => V(t, () => t.localPosition, v => t.localPosition = v, end, d);
        public static TweenerCore<float> DOLocalMoveX(this Transform t, float end, float d, bool snapping = false) => F(t, () => t.localPosition.x, v => t.localPosition = new Vector3(v, t.localPosition.y, t.localPosition.z), end, d);
        public static TweenerCore<float> DOLocalMoveY(this Transform t, float end, float d, bool snapping = false) => F(t, () => t.localPosition.y, v => t.localPosition = new Vector3(t.localPosition.x, v, t.localPosition.z), end, d);
        public static TweenerCore<Vector3> DOScale(this Transform t, Vector3 end, float d) => V(t, () => t.localScale, v => t.localScale = v, end, d);
        public static TweenerCore<Vector3> DOScale(this Transform t, float end, float d) => V(t, () => t.localScale, v => t.localScale = v, new Vector3(end, end, end), d);
        public static TweenerCore<float> DOScaleX(this Transform t, float end, float d) => F(t, () => t.localScale.x, v => t.localScale = new Vector3(v, t.localScale.y, t.localScale.z), end, d);
        public static TweenerCore<float> DOScaleY(this Transform t, float end, float d) => F(t, () => t.localScale.y, v => t.localScale = new Vector3(t.localScale.x, v, t.localScale.z), end, d);
        /// <summary>
        /// This stub lerps Euler angles directly, so going from 350 to 10 degrees turns 340 degrees
        /// backwards; DOTween's default rotate mode takes the shortest way.
        /// </summary>
        public static TweenerCore<Vector3> DORotate(this Transform t, Vector3 end, float d) => V(t, () => t.eulerAngles, v => t.eulerAngles = v, end, d);
        /// <summary>
        /// vibrato, randomness and snapping are ignored in this stub, which picks a new random
        /// offset every frame; in DOTween, vibrato sets how many shakes occur.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float d, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            var tw = new ShakeTween(() => t.localPosition, v => t.localPosition = v, d, strength, fadeOut) { _target = t };
            DOTween.Add(tw);
            return tw;
        }
        /// <summary>
        /// mode and resolution are ignored in this stub. Each point-to-point segment gets an equal
        /// share of time regardless of its length, and CubicBezier falls back to straight lines;
        /// DOTween moves at constant speed along the measured path.
        /// </summary>
        public static Tweener DOPath(this Transform t, Vector3[] path, float d, PathType type = PathType.Linear, PathMode mode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            var tw = new PathTween(t, path, d, type) { _target = t };
            DOTween.Add(tw);
            return tw;
        }
        public static TweenerCore<float> DOAnchorPosY(this RectTransform t, float end, float d, bool snapping = false) => F(t, () => t.anchoredPosition.y, v => t.anchoredPosition = new Vector2(t.anchoredPosition.x, v), end, d);
        public static TweenerCore<float> DOAnchorPosX(this RectTransform t, float end, float d, bool snapping = false) => F(t, () => t.anchoredPosition.x, v => t.anchoredPosition = new Vector2(v, t.anchoredPosition.y), end, d);

        // Camera
        public static TweenerCore<float> DOOrthoSize(this Camera c, float end, float d) => F(c, () => c.orthographicSize, v => c.orthographicSize = v, end, d);
        public static Tweener DOShakePosition(this Camera c, float d, float strength = 3, int vibrato = 10, float randomness = 90, bool fadeOut = true, ShakeRandomnessMode mode = ShakeRandomnessMode.Full)
        {
            var t = c.transform;
            var tw = new ShakeTween(() => t.localPosition, v => t.localPosition = v, d, strength, fadeOut) { _target = c };
            DOTween.Add(tw);
            return tw;
        }

        // Colours and fades
        public static TweenerCore<Color> DOFade(this SpriteRenderer r, float end, float d) => C(r, () => r.color, v => r.color = v, A(r.color, end), d);
        public static TweenerCore<Color> DOColor(this SpriteRenderer r, Color end, float d) => C(r, () => r.color, v => r.color = v, end, d);
        public static TweenerCore<Color> DOFade(this Graphic g, float end, float d) => C(g, () => g.color, v => g.color = v, A(g.color, end), d);
        public static TweenerCore<Color> DOColor(this Graphic g, Color end, float d) => C(g, () => g.color, v => g.color = v, end, d);
        public static TweenerCore<float> DOFillAmount(this Image i, float end, float d) => F(i, () => i.fillAmount, v => i.fillAmount = v, end, d);
        public static TweenerCore<float> DOFade(this CanvasGroup g, float end, float d) => F(g, () => g.alpha, v => g.alpha = v, end, d);
        public static TweenerCore<float> DOFade(this AudioSource s, float end, float d) => F(s, () => s.volume, v => s.volume = v, end, d);
        public static TweenerCore<Color> DOFade(this Material m, float end, float d) => C(m, () => m.color, v => m.color = v, A(m.color, end), d);
        public static TweenerCore<Color> DOColor(this Material m, Color end, float d) => C(m, () => m.color, v => m.color = v, end, d);
        public static TweenerCore<float> DOValue(this Slider s, float end, float d, bool snapping = false) => F(s, () => s.value, v => s.value = v, end, d);
        public static TweenerCore<float> DOIntensity(this UnityEngine.Rendering.Universal.Light2D l, float end, float d) => F(l, () => l.intensity, v => l.intensity = v, end, d);

        // Kill by target
        public static int DOKill(this Component c, bool complete = false) => DOTween.Kill(c, complete);
        public static int DOKill(this Material m, bool complete = false) => DOTween.Kill(m, complete);
    }
}
