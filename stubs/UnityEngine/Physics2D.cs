// Stand-in for Unity's 2D physics (Rigidbody2D, the 2D colliders, Physics2D queries, LayerMask).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }
    public enum RigidbodyInterpolation2D { None = 0, Interpolate = 1, Extrapolate = 2 }
    public enum CollisionDetectionMode2D { Discrete = 0, Continuous = 1 }
    public enum CapsuleDirection2D { Vertical = 0, Horizontal = 1 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public float mass { get; set; } = 1f;
        public float gravityScale { get; set; } = 1f;
        public RigidbodyType2D bodyType { get; set; }
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public bool simulated { get; set; } = true;
        public bool freezeRotation { get; set; }
        public RigidbodyConstraints2D constraints { get; set; }
        public RigidbodyInterpolation2D interpolation { get; set; }
        public CollisionDetectionMode2D collisionDetectionMode { get; set; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public float rotation { get => transform.eulerAngles.z; set => transform.rotation = Quaternion.Euler(0, 0, value); }
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
        public void MovePosition(Vector2 p) => position = p;
        public void MoveRotation(float a) => rotation = a;
        public void Sleep() { }
        public void WakeUp() { }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public bool usedByEffector { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        /// <summary>Half size of the collider's box before scale, in local units.</summary>
        internal virtual Vector2 LocalHalf => new Vector2(0.5f, 0.5f);
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 c = transform.TransformPoint(offset);
                Vector2 h = LocalHalf;
                return new Bounds(c, new Vector3(Math.Abs(h.x * s.x) * 2, Math.Abs(h.y * s.y) * 2, 0));
            }
        }
        public bool IsTouching(Collider2D other) => Physics2D.IsTouching(this, other);
        public bool OverlapPoint(Vector2 p) => bounds.Contains(p);
        public Vector2 ClosestPoint(Vector2 p) => bounds.ClosestPoint(p);
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public float edgeRadius { get; set; }
        internal override Vector2 LocalHalf => size * 0.5f;
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override Vector2 LocalHalf => new Vector2(radius, radius);
    }
    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(0.5f, 1f);
        public CapsuleDirection2D direction { get; set; }
        internal override Vector2 LocalHalf => size * 0.5f;
    }
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];
        public int pathCount { get; set; } = 1;
        internal override Vector2 LocalHalf
        {
            get
            {
                if (points.Length == 0) return Vector2.zero;
                float x = 0, y = 0;
                foreach (var p in points) { x = Math.Max(x, Math.Abs(p.x)); y = Math.Max(y, Math.Abs(p.y)); }
                return new Vector2(x, y);
            }
        }
    }
    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];
        public float edgeRadius { get; set; }
        internal override Vector2 LocalHalf
        {
            get
            {
                if (points.Length == 0) return Vector2.zero;
                float x = 0, y = 0;
                foreach (var p in points) { x = Math.Max(x, Math.Abs(p.x)); y = Math.Max(y, Math.Abs(p.y)); }
                return new Vector2(x + edgeRadius, y + edgeRadius);
            }
        }
    }
    public class PhysicsMaterial2D : Object
    {
        public float friction { get; set; } = 0.4f;
        public float bounciness { get; set; }
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody => collider?.attachedRigidbody;
        public Rigidbody2D otherRigidbody => otherCollider?.attachedRigidbody;
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
        public Vector2 relativeVelocity { get; internal set; }
        internal ContactPoint2D[] _contacts = new ContactPoint2D[0];
        public ContactPoint2D[] contacts => _contacts;
        public int contactCount => _contacts.Length;
        public ContactPoint2D GetContact(int i) => _contacts[i];
    }

    public struct RaycastHit2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Transform transform => collider?.transform;
        public Rigidbody2D rigidbody => collider?.attachedRigidbody;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public struct ContactFilter2D
    {
        public bool useTriggers, useLayerMask, useDepth, useNormalAngle;
        public LayerMask layerMask;
        public float minDepth, maxDepth;
        public void SetLayerMask(LayerMask m) { layerMask = m; useLayerMask = true; }
        public ContactFilter2D NoFilter() { useTriggers = true; useLayerMask = false; return this; }
    }

    [Serializable]
    public struct LayerMask
    {
        public int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int v) => new LayerMask { m_Mask = v };
        public static int NameToLayer(string name) => ProjectSettings.Layer(name);
        public static string LayerToName(int layer) => ProjectSettings.LayerName(layer);
        public static int GetMask(params string[] names)
        {
            int m = 0;
            foreach (var n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public const int IgnoreRaycastLayer = 4;
        public static bool queriesHitTriggers { get; set; } = true;
        public static bool queriesStartInColliders { get; set; } = true;
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
        static readonly HashSet<(int, int)> _ignoredLayers = new HashSet<(int, int)>();
        static readonly HashSet<(Collider2D, Collider2D)> _ignoredPairs = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int a, int b) => IgnoreLayerCollision(a, b, true);
        public static void IgnoreLayerCollision(int a, int b, bool ignore)
        {
            if (ignore) { _ignoredLayers.Add((a, b)); _ignoredLayers.Add((b, a)); }
            else { _ignoredLayers.Remove((a, b)); _ignoredLayers.Remove((b, a)); }
        }
        public static bool GetIgnoreLayerCollision(int a, int b) => _ignoredLayers.Contains((a, b));
        public static void IgnoreCollision(Collider2D a, Collider2D b) => IgnoreCollision(a, b, true);
        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore)
        {
            if (ignore) { _ignoredPairs.Add((a, b)); _ignoredPairs.Add((b, a)); }
            else { _ignoredPairs.Remove((a, b)); _ignoredPairs.Remove((b, a)); }
        }
        public static bool GetIgnoreCollision(Collider2D a, Collider2D b) => _ignoredPairs.Contains((a, b));
        internal static void Reset() { _ignoredLayers.Clear(); _ignoredPairs.Clear(); queriesHitTriggers = true; }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => default;
        public static Collider2D OverlapCircle(Vector2 point, float radius) => OverlapCircle(point, radius, DefaultRaycastLayers);
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => null;
        public static int OverlapCircle(Vector2 point, float radius, ContactFilter2D filter, Collider2D[] results) => 0;
        public static int OverlapCircle(Vector2 point, float radius, ContactFilter2D filter, List<Collider2D> results) => 0;
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) => new Collider2D[0];
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers) => null;
        public static int OverlapBox(Vector2 point, Vector2 size, float angle, ContactFilter2D filter, Collider2D[] results) => 0;
        public static int OverlapBox(Vector2 point, Vector2 size, float angle, ContactFilter2D filter, List<Collider2D> results) => 0;
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers) => new Collider2D[0];
        public static bool IsTouching(Collider2D a, Collider2D b) => false;
    }

    /// <summary>Layer and tag names, read from ProjectSettings/Layers.json in the repo (stand-in only).</summary>
    public static class ProjectSettings
    {
        static string[] _layers;
        static string[] Layers
        {
            get
            {
                if (_layers != null) return _layers;
                _layers = new string[32];
                string path = AssetFiles.Find("ProjectSettings/Layers.json");
                if (path != null)
                {
                    using var doc = System.Text.Json.JsonDocument.Parse(System.IO.File.ReadAllText(path));
                    if (doc.RootElement.TryGetProperty("layers", out var l))
                        foreach (var p in l.EnumerateObject()) _layers[int.Parse(p.Name)] = p.Value.GetString();
                }
                return _layers;
            }
        }
        public static int Layer(string name) => Array.IndexOf(Layers, name);
        public static string LayerName(int i) => i >= 0 && i < 32 ? Layers[i] ?? "" : "";
    }

    /// <summary>Finds the repo's asset files: $GAME_ROOT, else the first folder upward that holds Assets/ (stand-in only).</summary>
    public static class AssetFiles
    {
        static string _root;
        public static string Root
        {
            get
            {
                if (_root != null) return _root;
                string env = Environment.GetEnvironmentVariable("GAME_ROOT");
                if (!string.IsNullOrEmpty(env)) return _root = env;
                foreach (var start in new[] { Environment.CurrentDirectory, AppContext.BaseDirectory })
                    for (var d = new System.IO.DirectoryInfo(start); d != null; d = d.Parent)
                        if (System.IO.Directory.Exists(System.IO.Path.Combine(d.FullName, "Assets")) || System.IO.Directory.Exists(System.IO.Path.Combine(d.FullName, "ProjectSettings")))
                            return _root = d.FullName;
                return _root = Environment.CurrentDirectory;
            }
        }
        public static string Find(string relative)
        {
            string p = System.IO.Path.Combine(Root, relative);
            return System.IO.File.Exists(p) ? p : null;
        }
    }
}
