// Stand-in for Unity's 2D physics (Rigidbody2D, the 2D colliders, Physics2D queries, LayerMask).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }
    public enum RigidbodyInterpolation2D { None = 0, Interpolate = 1, Extrapolate = 2 }
    public enum CollisionDetectionMode2D { Discrete = 0, Continuous = 1 }
    public enum CapsuleDirection2D { Vertical = 0, Horizontal = 1 }

    /// <summary>A body moved by the fixed step (PhysicsWorld): Dynamic by gravity, forces, drag and contacts; Kinematic by its velocity only.</summary>
    public class Rigidbody2D : Component
    {
        RigidbodyType2D _bodyType;
        [NonSerialized] Vector2 _force;
        [NonSerialized] Vector2? _moveTo;
        public Rigidbody2D() { PhysicsWorld.Hook(); }
        /// <summary>
        /// A Static body keeps any velocity set later, though Integrate never moves it, whereas
        /// Unity ignores velocity set on a Static body.
        /// </summary>
        [field: NonSerialized] public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public float mass { get; set; } = 1f;
        public float gravityScale { get; set; } = 1f;
        /// <summary>Static bodies lose their velocity, as Unity's do.</summary>
        public RigidbodyType2D bodyType { get => _bodyType; set { _bodyType = value; if (value == RigidbodyType2D.Static) { velocity = Vector2.zero; _force = Vector2.zero; } } }
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public bool simulated { get; set; } = true;
        public bool freezeRotation { get; set; }
        public RigidbodyConstraints2D constraints { get; set; }
        public RigidbodyInterpolation2D interpolation { get; set; }
        public CollisionDetectionMode2D collisionDetectionMode { get; set; }
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public float rotation { get => transform.eulerAngles.z; set => transform.rotation = Quaternion.Euler(0, 0, value); }
        /// <summary>Force acts over the next fixed step; Impulse changes the velocity at once. Only Dynamic bodies respond.</summary>
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) velocity += force / Mass; else _force += force;
        }
        /// <summary>The body goes there in the next fixed step; its velocity is kept.</summary>
        public void MovePosition(Vector2 p) => _moveTo = p;
        /// <summary>
        /// The rotation is set at once here, whereas Unity's MoveRotation applies it during the
        /// next physics step.
        /// </summary>
        public void MoveRotation(float a) => rotation = a;
        /// <summary>
        /// Both are empty in this stub; in Unity, Sleep stops simulating the body until it is
        /// woken, and WakeUp wakes it.
        /// </summary>
        public void Sleep() { }
        public void WakeUp() { }

        internal float Mass => Math.Max(mass, 1e-4f);
        internal bool Dynamic => bodyType == RigidbodyType2D.Dynamic;
        /// <summary>One fixed step of motion (Box2D order: forces, drag, then position).</summary>
        internal void Integrate(float dt)
        {
            Vector2 f = _force;
            _force = Vector2.zero;
            if (bodyType == RigidbodyType2D.Static) { _moveTo = null; return; }
            if (_moveTo.HasValue) { position = _moveTo.Value; _moveTo = null; return; }
            if (Dynamic)
            {
                Vector2 v = velocity + (Physics2D.gravity * gravityScale + f / Mass) * dt;
                velocity = v * (1f / (1f + drag * dt));
            }
            position += velocity * dt;
        }
    }

    /// <summary>A collider is its axis-aligned box: offset and size (or radius, or points) scaled and, when turned, the box around the turned shape.</summary>
    public class Collider2D : Behaviour
    {
        public Collider2D() { PhysicsWorld.Hook(); }
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public bool usedByEffector { get; set; }
        public PhysicsMaterial2D sharedMaterial { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        /// <summary>Half size and centre (besides offset) of the collider's box before scale, in local units.</summary>
        internal virtual Vector2 LocalHalf => new Vector2(0.5f, 0.5f);
        internal virtual Vector2 LocalCenter => Vector2.zero;
        internal static (Vector2 center, Vector2 half) PointBox(Vector2[] points, float pad)
        {
            if (points == null || points.Length == 0) return (Vector2.zero, Vector2.zero);
            Vector2 lo = points[0], hi = points[0];
            foreach (var p in points) { lo = Vector2.Min(lo, p); hi = Vector2.Max(hi, p); }
            return ((lo + hi) * 0.5f, (hi - lo) * 0.5f + new Vector2(pad, pad));
        }
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 c = transform.TransformPoint(offset + LocalCenter);
                Vector2 h = LocalHalf;
                float hx = Math.Abs(h.x * s.x), hy = Math.Abs(h.y * s.y);
                double a = transform.eulerAngles.z * Math.PI / 180;
                float cos = (float)Math.Abs(Math.Cos(a)), sin = (float)Math.Abs(Math.Sin(a));
                return new Bounds(c, new Vector3((cos * hx + sin * hy) * 2, (sin * hx + cos * hy) * 2, 0));
            }
        }
        public bool IsTouching(Collider2D other) => Physics2D.IsTouching(this, other);
        /// <summary>
        /// Both test the collider's box, not its shape, unlike Unity, which uses the real shape:
        /// for a circle of radius 0.5 at the origin, the point (0.45, 0.45) lies 0.64 from the
        /// centre yet counts as inside here.
        /// </summary>
        public bool OverlapPoint(Vector2 p) => bounds.Contains(p);
        public Vector2 ClosestPoint(Vector2 p) => bounds.ClosestPoint(p);
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        /// <summary>
        /// edgeRadius is stored, but LocalHalf leaves it out, so the box does not grow as Unity's
        /// rounded box does.
        /// </summary>
        public float edgeRadius { get; set; }
        internal override Vector2 LocalHalf => size * 0.5f;
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// A turned circle's box grows here: at 45 degrees, radius 0.5 gives bounds 0.707 * 0.5 * 2
        /// * 2 ≈ 1.414 wide, while Unity's circle bounds stay 1 wide whatever the rotation.
        /// </summary>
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
        internal override Vector2 LocalCenter => PointBox(points, 0).center;
        internal override Vector2 LocalHalf => PointBox(points, 0).half;
    }
    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];
        public float edgeRadius { get; set; }
        internal override Vector2 LocalCenter => PointBox(points, edgeRadius).center;
        internal override Vector2 LocalHalf => PointBox(points, edgeRadius).half;
    }
    /// <summary>One way: a collider with usedByEffector stops a body met from its top side (up turned by rotationalOffset
    /// degrees) within surfaceArc; a body met from elsewhere, or already inside it, passes.</summary>
    public class PlatformEffector2D : Behaviour
    {
        public bool useOneWay { get; set; } = true;
        public float rotationalOffset { get; set; }
        public float surfaceArc { get; set; } = 180;
        /// <summary>Whether a body pushed out along n (from the collider toward the body) passes instead.</summary>
        internal static bool Lets(Collider2D c, Vector2 n, bool inside)
        {
            var e = c.usedByEffector ? c.GetComponent<PlatformEffector2D>() : null;
            if (e == null || !e.enabled || !e.useOneWay) return false;
            double a = (e.rotationalOffset + c.transform.eulerAngles.z) * Math.PI / 180;
            return inside || Vector2.Angle(n, new Vector2((float)-Math.Sin(a), (float)Math.Cos(a))) > e.surfaceArc / 2 + 0.01f;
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
        public Rigidbody2D rigidbody { get; internal set; }
        public Rigidbody2D otherRigidbody { get; internal set; }
        /// <summary>As in Unity: the other body's object when it has one, else the other collider's.</summary>
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider?.gameObject;
        public Transform transform => rigidbody != null ? rigidbody.transform : collider?.transform;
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
        /// <summary>
        /// The stub leaves useDepth and useNormalAngle as they are, while Unity's NoFilter turns
        /// every filter off.
        /// </summary>
        public ContactFilter2D NoFilter() { useTriggers = true; useLayerMask = false; return this; }
    }

    [Serializable]
    public struct LayerMask
    {
        public int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int v) => new LayerMask { m_Mask = v };
        /// <summary>
        /// Only names listed in Layers.json exist here, so without that file NameToLayer("Default")
        /// gives -1, whereas Unity always has its built-in layers, with Default at 0.
        /// </summary>
        public static int NameToLayer(string name) => ProjectSettings.Layer(name);
        public static string LayerToName(int layer) => ProjectSettings.LayerName(layer);
        public static int GetMask(params string[] names)
        {
            int m = 0;
            foreach (var n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    /// <summary>Settings, the layer collision matrix and the queries; the simulation itself is PhysicsWorld.</summary>
    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;
        public const int IgnoreRaycastLayer = 4;
        public static bool queriesHitTriggers { get; set; } = true;
        public static bool queriesStartInColliders { get; set; } = true;
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
        static readonly HashSet<(int, int)> _ignoredLayers = new HashSet<(int, int)>();
        static readonly HashSet<(int, int)> _ignoredPairs = new HashSet<(int, int)>();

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
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            if (ignore) { _ignoredPairs.Add((x, y)); _ignoredPairs.Add((y, x)); }
            else { _ignoredPairs.Remove((x, y)); _ignoredPairs.Remove((y, x)); }
        }
        public static bool GetIgnoreCollision(Collider2D a, Collider2D b) => _ignoredPairs.Contains((a.GetInstanceID(), b.GetInstanceID()));
        internal static void Reset()
        {
            _ignoredLayers.Clear(); _ignoredPairs.Clear();
            queriesHitTriggers = true; queriesStartInColliders = true; gravity = new Vector2(0, -9.81f);
            PhysicsWorld.Reset();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, DefaultRaycastLayers);
        /// <summary>The nearest collider along the ray; a ray starting inside a collider hits it at distance 0 while queriesStartInColliders.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var best = default(RaycastHit2D);
            if (direction == Vector2.zero) return best;
            Vector2 d = direction.normalized;
            float bestT = float.PositiveInfinity;
            foreach (var s in PhysicsWorld.Shapes())
            {
                if (!PhysicsWorld.Passes(s, layerMask, queriesHitTriggers)) continue;
                Vector2 n;
                float t;
                if (origin.x >= s.min.x && origin.x <= s.max.x && origin.y >= s.min.y && origin.y <= s.max.y)
                {
                    if (!queriesStartInColliders) continue;
                    t = 0; n = -d;
                }
                else if (!PhysicsWorld.RayEnters(origin, d, s, out t, out n)) continue;
                if (t > distance || t >= bestT) continue;
                bestT = t;
                best = new RaycastHit2D { collider = s.c, point = origin + d * t, normal = n, distance = t, fraction = float.IsInfinity(distance) || distance <= 0 ? 0 : t / distance };
            }
            return best;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius) => OverlapCircle(point, radius, DefaultRaycastLayers);
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => First(Circle(point, radius), layerMask, queriesHitTriggers);
        public static int OverlapCircle(Vector2 point, float radius, ContactFilter2D filter, Collider2D[] results) => Fill(Circle(point, radius), filter, results);
        public static int OverlapCircle(Vector2 point, float radius, ContactFilter2D filter, List<Collider2D> results) => Fill(Circle(point, radius), filter, results);
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) => All(Circle(point, radius), layerMask, queriesHitTriggers).ToArray();
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers) => First(Box(point, size, angle), layerMask, queriesHitTriggers);
        public static int OverlapBox(Vector2 point, Vector2 size, float angle, ContactFilter2D filter, Collider2D[] results) => Fill(Box(point, size, angle), filter, results);
        public static int OverlapBox(Vector2 point, Vector2 size, float angle, ContactFilter2D filter, List<Collider2D> results) => Fill(Box(point, size, angle), filter, results);
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers) => All(Box(point, size, angle), layerMask, queriesHitTriggers).ToArray();
        /// <summary>True while the two colliders are in contact (touching boxes, a pair the step would report).</summary>
        public static bool IsTouching(Collider2D a, Collider2D b) => PhysicsWorld.Touching(a, b);

        static Func<PhysicsWorld.Shape, bool> Circle(Vector2 p, float r) => s =>
        {
            // The circle is tested against each collider's box, so it can overlap the empty corner
            // of a circle collider's box, where Unity tests the real shape.
            float dx = Math.Max(s.min.x - p.x, Math.Max(0, p.x - s.max.x)), dy = Math.Max(s.min.y - p.y, Math.Max(0, p.y - s.max.y));
            return dx * dx + dy * dy <= r * r;
        };
        static Func<PhysicsWorld.Shape, bool> Box(Vector2 p, Vector2 size, float angle)
        {
            // The turned query box is widened to the axis-aligned box around it, unlike Unity,
            // which tests the turned box: size (2, 2) at 45 degrees gives hx = (0.707 * 2 + 0.707
            // * 2) / 2 ≈ 1.414 rather than 1.
            double a = angle * Math.PI / 180;
            float cos = (float)Math.Abs(Math.Cos(a)), sin = (float)Math.Abs(Math.Sin(a));
            float hx = (cos * size.x + sin * size.y) / 2, hy = (sin * size.x + cos * size.y) / 2;
            return s => s.min.x <= p.x + hx && s.max.x >= p.x - hx && s.min.y <= p.y + hy && s.max.y >= p.y - hy;
        }
        static IEnumerable<Collider2D> All(Func<PhysicsWorld.Shape, bool> hit, int mask, bool triggers)
        {
            foreach (var s in PhysicsWorld.Shapes()) if (PhysicsWorld.Passes(s, mask, triggers) && hit(s)) yield return s.c;
        }
        static Collider2D First(Func<PhysicsWorld.Shape, bool> hit, int mask, bool triggers) => All(hit, mask, triggers).FirstOrDefault();
        /// <summary>
        /// Only useLayerMask and useTriggers are read, so the filter's depth settings have no
        /// effect here, unlike in Unity.
        /// </summary>
        static IEnumerable<Collider2D> All(Func<PhysicsWorld.Shape, bool> hit, ContactFilter2D f) => All(hit, f.useLayerMask ? f.layerMask.value : AllLayers, f.useTriggers);
        static int Fill(Func<PhysicsWorld.Shape, bool> hit, ContactFilter2D f, Collider2D[] results)
        {
            int n = 0;
            foreach (var c in All(hit, f)) { if (n >= results.Length) break; results[n++] = c; }
            return n;
        }
        static int Fill(Func<PhysicsWorld.Shape, bool> hit, ContactFilter2D f, List<Collider2D> results)
        {
            results.Clear();
            results.AddRange(All(hit, f));
            return results.Count;
        }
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
