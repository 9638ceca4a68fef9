// Stand-in for Unity's rendering and audio parts (Renderer, SpriteRenderer, Sprite, Texture, Material, Camera, LineRenderer,
// TrailRenderer, ParticleSystem, AudioSource, AudioClip, AudioListener). They hold their values; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { public int width { get; set; } public int height { get; set; } }
    public class Texture2D : Texture { public Texture2D(int w, int h) { width = w; height = h; } }

    /// <summary>A placeholder picture: only its name and size are kept.</summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public float pixelsPerUnit { get; set; } = 100;
        public Vector2 pivot { get; set; } = new Vector2(50, 50);
        /// <summary>
        /// Create stores the pivot it is given as is, while pivot otherwise holds pixels (50, 50
        /// for a 100-pixel rect); Unity takes a normalized pivot here and reports it in pixels.
        /// </summary>
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot) => new Sprite { texture = t, rect = r, pivot = pivot };
        /// <summary>A blank sprite named after the art it stands in for.</summary>
        public static Sprite Blank(string name) => new Sprite { name = name };
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
        /// <summary>
        /// A string hash rather than an id registered per name as in Unity, so two names can share
        /// an id.
        /// </summary>
        public static int PropertyToID(string name) => name.GetHashCode();
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> _props = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Material(Shader s) { shader = s; }
        public Material(Material m) { shader = m.shader; color = m.color; foreach (var kv in m._props) _props[kv.Key] = kv.Value; }
        public void SetFloat(string n, float v) => _props[n] = v;
        /// <summary>
        /// A value set by id is stored under the id's digits, so GetFloat or GetColor by name never
        /// sees it; in Unity both reach the same property.
        /// </summary>
        public void SetFloat(int id, float v) => _props[id.ToString()] = v;
        public float GetFloat(string n) => _props.TryGetValue(n, out var v) && v is float f ? f : 0;
        public void SetColor(string n, Color v) => _props[n] = v;
        public void SetColor(int id, Color v) => _props[id.ToString()] = v;
        public Color GetColor(string n) => _props.TryGetValue(n, out var v) && v is Color c ? c : Color.white;
        public void SetInt(string n, int v) => _props[n] = v;
        public void SetVector(string n, Vector4 v) => _props[n] = v;
        public void SetTexture(string n, Texture t) => _props[n] = t;
        /// <summary>
        /// Every name reports true here; Unity returns false for a property the shader lacks.
        /// </summary>
        public bool HasProperty(string n) => true;
        public void EnableKeyword(string k) { }
        public void DisableKeyword(string k) { }
    }

    public class Renderer : Component
    {
        Material _material;
        public bool enabled { get; set; } = true;
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public uint renderingLayerMask { get; set; } = 1;
        public Material sharedMaterial { get; set; }
        public Material material
        {
            get { if (_material == null) _material = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null); return _material; }
            set => _material = value;
        }
        /// <summary>
        /// Only one material, the instanced one, is read or written; Unity returns and sets every
        /// slot.
        /// </summary>
        public Material[] materials { get => new[] { material }; set { if (value.Length > 0) material = value[0]; } }
        public Bounds bounds => new Bounds(transform.position, Vector3.one);
    }

    public enum SpriteDrawMode { Simple = 0, Sliced = 1, Tiled = 2 }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
        public SpriteDrawMode drawMode { get; set; }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.AllLoaded())
                    if (go.activeInHierarchy && go.tag == "MainCamera") { var c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
                return null;
            }
        }
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float aspect { get; set; } = 16f / 9f;
        public Color backgroundColor { get; set; } = Color.black;
        public CameraClearFlags clearFlags { get; set; }
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        /// <summary>Orthographic projection onto a Screen.width × Screen.height screen.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            // Ignores orthographic, fieldOfView and the camera's rotation, so a perspective camera
            // also gets this flat mapping, unlike Unity; with orthographicSize 5 and aspect 16/9,
            // a point 8.89 units right of the camera lands on the screen's right edge.
            Vector3 c = transform.position;
            float h = orthographicSize, w = h * aspect;
            return new Vector3((p.x - c.x + w) / (2 * w) * Screen.width, (p.y - c.y + h) / (2 * h) * Screen.height, p.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            float h = orthographicSize, w = h * aspect;
            return new Vector3(s.x / Screen.width * 2 * w - w + c.x, s.y / Screen.height * 2 * h - h + c.y, s.z + c.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p) { var s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
    }

    public class Gradient { }
    public class LineRenderer : Renderer
    {
        [SerializeField] Vector3[] _positions = new Vector3[0];   // serialized, as Unity keeps a line's points
        public int positionCount { get => _positions.Length; set => Array.Resize(ref _positions, value); }
        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; set; } = 1;
        public float endWidth { get; set; } = 1;
        public float widthMultiplier { get; set; } = 1;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public void SetPosition(int i, Vector3 p) => _positions[i] = p;
        public Vector3 GetPosition(int i) => _positions[i];
        public void SetPositions(Vector3[] p) { _positions = (Vector3[])p.Clone(); }
        public int GetPositions(Vector3[] p) { int n = Math.Min(p.Length, _positions.Length); Array.Copy(_positions, p, n); return n; }
    }
    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5;
        public bool emitting { get; set; } = true;
        public float startWidth { get; set; } = 1;
        public float endWidth { get; set; } = 1;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public void Clear() { }
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public int particleCount => isPlaying ? 1 : 0;
        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        internal float _duration = 1f, _simSpeed = 1f;
        internal bool _loop, _emit = true;
        internal Color _startColor = Color.white;
        public void Play() => Play(true);
        public void Play(bool withChildren) { isPlaying = true; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.isPlaying = true; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) => Stop(withChildren);
        public void Stop(bool withChildren) { isPlaying = false; if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void Clear() { }
        public void Emit(int count) { }
        /// <summary>
        /// True only while playing; Unity also counts particles still alive after Stop.
        /// </summary>
        public bool IsAlive() => isPlaying;
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float c) { constant = c; }
            public static implicit operator MinMaxCurve(float c) => new MinMaxCurve(c);
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color c) { color = c; }
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
        }
        public struct MainModule
        {
            readonly ParticleSystem _p;
            internal MainModule(ParticleSystem p) { _p = p; }
            public float duration { get => _p._duration; set => _p._duration = value; }
            public bool loop { get => _p._loop; set => _p._loop = value; }
            public float simulationSpeed { get => _p._simSpeed; set => _p._simSpeed = value; }
            public MinMaxGradient startColor { get => _p._startColor; set => _p._startColor = value.color; }
            /// <summary>
            /// Each read of main gives a new struct, so a value put in these three stays on that
            /// copy; Unity writes them through to the system.
            /// </summary>
            public MinMaxCurve startSize { get; set; }
            public MinMaxCurve startLifetime { get; set; }
            public MinMaxCurve startSpeed { get; set; }
        }
        public struct EmissionModule
        {
            readonly ParticleSystem _p;
            internal EmissionModule(ParticleSystem p) { _p = p; }
            public bool enabled { get => _p._emit; set => _p._emit = value; }
            public MinMaxCurve rateOverTime { get; set; }
        }
    }

    /// <summary>A placeholder sound: a name and a length.</summary>
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
        public int samples => (int)(length * frequency);
        public int frequency => 44100;
        public int channels => 2;
        public static AudioClip Blank(string name, float length = 1f) => new AudioClip { name = name, length = length };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool ignoreListenerPause { get; set; }
        public float spatialBlend { get; set; }
        public float time { get; set; }
        public bool isPlaying { get; internal set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        /// <summary>Clips started with PlayOneShot, newest last (for the host and tests to read).</summary>
        public readonly List<AudioClip> OneShots = new List<AudioClip>();
        public void Play() { isPlaying = clip != null; time = 0; }
        public void Play(ulong delay) => Play();
        public void PlayDelayed(float d) => Play();
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip c) => OneShots.Add(c);
        public void PlayOneShot(AudioClip c, float volumeScale) => OneShots.Add(c);
        /// <summary>
        /// Does nothing; Unity plays the clip from a temporary object at that point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip c, Vector3 p) { }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1f;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> _v = new Dictionary<string, float>();
        /// <summary>
        /// Accepts any name and reports success; Unity returns false for a name the mixer does not
        /// expose.
        /// </summary>
        public bool SetFloat(string n, float v) { _v[n] = v; return true; }
        public bool GetFloat(string n, out float v) => _v.TryGetValue(n, out v);
    }
    public class AudioMixerGroup : Object { public AudioMixer audioMixer { get; set; } }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1 }
    public class SortingGroup : Behaviour { public int sortingOrder { get; set; } public string sortingLayerName { get; set; } = "Default"; }
    public class Volume : Behaviour { public float weight { get; set; } = 1; }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        public float pointLightOuterRadius { get; set; } = 1f;
        public float pointLightInnerRadius { get; set; }
    }
}
namespace UnityEngine.Experimental.Rendering.Universal { internal static class ExperimentalUniversalNamespace { } }

namespace UnityEngine.Tilemaps { public class Tilemap : Component { } }

namespace UnityEngine.Pool { internal static class PoolNamespace { } }
namespace UnityEngine.Experimental.Rendering { internal static class ExperimentalNamespace { } }
