// Stand-in for Unity's 2D physics simulation (the Box2D step): each fixed step moves the bodies, keeps dynamic bodies
// out of the solid colliders they would enter and sends OnTrigger*2D / OnCollision*2D. Every collider is a box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class PhysicsWorld
    {
        /// <summary>A gap this small still counts as touching (Unity's default contact offset).</summary>
        const float Skin = 0.01f;
        static bool _hooked;
        static Dictionary<(int, int), Contact> _contacts = new Dictionary<(int, int), Contact>();

        /// <summary>A live collider with its box for this step.</summary>
        internal sealed class Shape
        {
            public Collider2D c;
            public Rigidbody2D rb;
            public Vector2 min, max;
            /// <summary>How far its body moved in this step's integration.</summary>
            public Vector2 moved;
            public Vector2 center => (min + max) * 0.5f;
        }
        /// <summary>A touching pair; the body objects are kept so Exit reaches them after a deactivation.</summary>
        sealed class Contact
        {
            public Collider2D a, b;
            public Rigidbody2D ra, rb;
            public bool trigger;
            public Vector2 normal, point;   // normal points from b to a
        }

        /// <summary>Joins the player loop once; the hook stays across PlayerLoop.Reset.</summary>
        internal static void Hook()
        {
            if (_hooked) return;
            _hooked = true;
            PlayerLoop.FixedStep += Step;
        }
        internal static void Reset() => _contacts = new Dictionary<(int, int), Contact>();

        static bool InScene(Component c) => c.transform.root.gameObject._scene != null;

        /// <summary>The colliders that take part now: enabled, active, in a loaded scene, and on a simulated body if any.</summary>
        internal static List<Shape> Shapes()
        {
            var r = new List<Shape>();
            foreach (var c in PlayerLoop.Live<Collider2D>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy || !InScene(c)) continue;
                var rb = c.attachedRigidbody;
                if (rb != null && !rb.simulated) continue;
                var b = c.bounds;
                r.Add(new Shape { c = c, rb = rb, min = b.min, max = b.max });
            }
            return r;
        }

        internal static bool Passes(Shape s, int mask, bool triggers) => (mask & (1 << s.c.gameObject.layer)) != 0 && (triggers || !s.c.isTrigger);

        /// <summary>Whether the two may touch at all: not one body, the layer matrix and IgnoreCollision allow it,
        /// a trigger pair has a moving body (Dynamic or Kinematic), a solid pair a Dynamic one.</summary>
        static bool Pair(Shape a, Shape b, out bool trigger)
        {
            trigger = a.c.isTrigger || b.c.isTrigger;
            if (a.c == b.c || (a.rb != null && a.rb == b.rb)) return false;
            if (Physics2D.GetIgnoreLayerCollision(a.c.gameObject.layer, b.c.gameObject.layer) || Physics2D.GetIgnoreCollision(a.c, b.c)) return false;
            if (trigger) return Moves(a.rb) || Moves(b.rb);
            return (a.rb != null && a.rb.Dynamic) || (b.rb != null && b.rb.Dynamic);
        }
        static bool Moves(Rigidbody2D rb) => rb != null && rb.bodyType != RigidbodyType2D.Static;

        static void Overlap(Shape a, Shape b, out float ox, out float oy)
        {
            ox = Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x);
            oy = Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y);
        }
        /// <summary>The axis of least overlap, as a unit normal pointing from b to a.</summary>
        static Vector2 Normal(Shape a, Shape b, float ox, float oy)
        {
            Vector2 d = a.center - b.center;
            return ox < oy ? new Vector2(d.x >= 0 ? 1 : -1, 0) : new Vector2(0, d.y >= 0 ? 1 : -1);
        }

        internal static bool Touching(Collider2D a, Collider2D b)
        {
            var shapes = Shapes();
            var sa = shapes.Find(s => s.c == a);
            var sb = shapes.Find(s => s.c == b);
            if (sa == null || sb == null || !Pair(sa, sb, out _)) return false;
            Overlap(sa, sb, out float ox, out float oy);
            return ox >= -Skin && oy >= -Skin;
        }

        /// <summary>Slab test of a ray from outside the box: entry distance and the face normal.</summary>
        internal static bool RayEnters(Vector2 o, Vector2 d, Shape s, out float t, out Vector2 n)
        {
            t = float.NegativeInfinity; n = Vector2.zero;
            float tmax = float.PositiveInfinity;
            for (int axis = 0; axis < 2; axis++)
            {
                float oo = axis == 0 ? o.x : o.y, dd = axis == 0 ? d.x : d.y;
                float lo = axis == 0 ? s.min.x : s.min.y, hi = axis == 0 ? s.max.x : s.max.y;
                if (Math.Abs(dd) < 1e-9f) { if (oo < lo || oo > hi) return false; continue; }
                float t1 = (lo - oo) / dd, t2 = (hi - oo) / dd;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > t) { t = t1; n = axis == 0 ? new Vector2(dd > 0 ? -1 : 1, 0) : new Vector2(0, dd > 0 ? -1 : 1); }
                tmax = Math.Min(tmax, t2);
            }
            return t >= 0 && t <= tmax;
        }

        static void Step(float dt)
        {
            var moved = new Dictionary<Rigidbody2D, Vector2>();
            foreach (var rb in PlayerLoop.Live<Rigidbody2D>())
                if (rb.simulated && rb.gameObject.activeInHierarchy && InScene(rb))
                {
                    Vector2 before = rb.position;
                    rb.Integrate(dt);
                    moved[rb] = rb.position - before;
                }
            var shapes = Shapes();
            foreach (var s in shapes) if (s.rb != null && moved.TryGetValue(s.rb, out var m)) s.moved = m;
            Separate(shapes);
            Report(shapes);
        }

        /// <summary>Pushes each Dynamic body out of the solid colliders it overlaps and stops its motion into them: back
        /// along the axis it came in by when this step's motion crossed just one axis (so a fast body is not pushed
        /// through a thin wall), else along the axis with the shortest way out. Two Dynamic bodies share the push by inverse mass,
        /// but neither is pushed into a static solid: one against it leaves the push to the other. A one-way collider
        /// (PlatformEffector2D) lets through what its effector lets.</summary>
        static void Separate(List<Shape> shapes)
        {
            for (int pass = 0; pass < 4; pass++)
            {
                bool moved = false;
                for (int i = 0; i < shapes.Count; i++)
                {
                    var a = shapes[i];
                    if (a.c.isTrigger || a.rb == null || !a.rb.Dynamic) continue;
                    for (int j = 0; j < shapes.Count; j++)
                    {
                        var b = shapes[j];
                        if (i == j || b.c.isTrigger) continue;
                        bool bDyn = b.rb != null && b.rb.Dynamic;
                        if (bDyn && j < i) continue;
                        Overlap(a, b, out float ox, out float oy);
                        if (ox <= 1e-5f || oy <= 1e-5f || !Pair(a, b, out _)) continue;
                        // the way out along each axis, not the overlap: a short body deep in a tall wall leaves by the near face
                        float left = a.max.x - b.min.x, right = b.max.x - a.min.x, down = a.max.y - b.min.y, up = b.max.y - a.min.y;
                        float mx = Math.Min(left, right), my = Math.Min(down, up);
                        Vector2 n = mx < my ? new Vector2(right <= left ? 1 : -1, 0) : new Vector2(0, up <= down ? 1 : -1);
                        float depth = Math.Min(mx, my);
                        Vector2 rel = a.moved - b.moved;   // overlap before this step's motion:
                        float px = Math.Min(a.max.x - rel.x, b.max.x) - Math.Max(a.min.x - rel.x, b.min.x);
                        float py = Math.Min(a.max.y - rel.y, b.max.y) - Math.Max(a.min.y - rel.y, b.min.y);
                        if (px <= 1e-5f && py > 1e-5f && rel.x != 0)
                        { n = new Vector2(rel.x > 0 ? -1 : 1, 0); depth = rel.x > 0 ? a.max.x - b.min.x : b.max.x - a.min.x; }
                        else if (py <= 1e-5f && px > 1e-5f && rel.y != 0)
                        { n = new Vector2(0, rel.y > 0 ? -1 : 1); depth = rel.y > 0 ? a.max.y - b.min.y : b.max.y - a.min.y; }
                        if (PlatformEffector2D.Lets(b.c, n, px > 1e-5f && py > 1e-5f)) continue;
                        float ia = 1 / a.rb.Mass, ib = bDyn ? 1 / b.rb.Mass : 0, da = depth * ia / (ia + ib), db = depth - da;
                        if (bDyn)
                        {
                            float roomA = Room(shapes, a.rb, n), roomB = Room(shapes, b.rb, -n);
                            if (da > roomA) { da = roomA; db = Math.Min(depth - da, roomB); }
                            else if (db > roomB) { db = roomB; da = Math.Min(depth - db, roomA); }
                        }
                        Move(shapes, a.rb, n * da);
                        Stop(a.rb, n);
                        if (bDyn) { Move(shapes, b.rb, -n * db); Stop(b.rb, -n); }
                        moved = true;
                    }
                }
                if (!moved) break;
            }
        }
        /// <summary>How far the body's solid colliders can go along the axis n before they meet a solid one that no
        /// Dynamic body carries (one ahead of their centre, across the axis overlapping them).</summary>
        static float Room(List<Shape> shapes, Rigidbody2D rb, Vector2 n)
        {
            float room = float.PositiveInfinity;
            foreach (var s in shapes)
            {
                if (s.rb != rb || s.c.isTrigger) continue;
                float front = Math.Max(Vector2.Dot(s.min, n), Vector2.Dot(s.max, n));
                foreach (var t in shapes)
                {
                    if (t.c.isTrigger || (t.rb != null && t.rb.Dynamic) || !Pair(s, t, out _)) continue;
                    Overlap(s, t, out float ox, out float oy);
                    float near = Math.Min(Vector2.Dot(t.min, n), Vector2.Dot(t.max, n));
                    if ((n.x != 0 ? oy : ox) <= 1e-5f || near < Vector2.Dot(s.center, n)) continue;
                    room = Math.Min(room, Math.Max(0, near - front));
                }
            }
            return room;
        }
        static void Move(List<Shape> shapes, Rigidbody2D rb, Vector2 d)
        {
            rb.position += d;
            foreach (var s in shapes) if (s.rb == rb) { s.min += d; s.max += d; }
        }
        /// <summary>Zeroes the velocity part that goes against the normal n.</summary>
        static void Stop(Rigidbody2D rb, Vector2 n)
        {
            Vector2 v = rb.velocity;
            if (n.x != 0 && v.x * n.x < 0) v.x = 0;
            if (n.y != 0 && v.y * n.y < 0) v.y = 0;
            rb.velocity = v;
        }

        /// <summary>Finds the touching pairs and sends Exit for pairs gone, Enter for new ones, Stay for the rest.</summary>
        static void Report(List<Shape> shapes)
        {
            var now = new Dictionary<(int, int), Contact>();
            for (int i = 0; i < shapes.Count; i++)
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    Shape a = shapes[i], b = shapes[j];
                    if (a.rb == null && b.rb == null) continue;
                    Overlap(a, b, out float ox, out float oy);
                    if (ox < -Skin || oy < -Skin || !Pair(a, b, out bool trigger)) continue;
                    int ida = a.c.GetInstanceID(), idb = b.c.GetInstanceID();
                    if (ida > idb) { (a, b) = (b, a); (ida, idb) = (idb, ida); }
                    var p = new Vector2((Math.Max(a.min.x, b.min.x) + Math.Min(a.max.x, b.max.x)) / 2, (Math.Max(a.min.y, b.min.y) + Math.Min(a.max.y, b.max.y)) / 2);
                    now[(ida, idb)] = new Contact { a = a.c, b = b.c, ra = a.rb, rb = b.rb, trigger = trigger, normal = Normal(a, b, ox, oy), point = p };
                }
            var events = new List<(Contact, string)>();
            foreach (var kv in _contacts)
                if (!now.TryGetValue(kv.Key, out var n) || n.trigger != kv.Value.trigger) events.Add((kv.Value, "Exit"));
            foreach (var kv in now)
                events.Add((kv.Value, _contacts.TryGetValue(kv.Key, out var o) && o.trigger == kv.Value.trigger ? "Stay" : "Enter"));
            _contacts = now;
            foreach (var (c, kind) in events.OrderBy(e => Order(e.Item2)).ToArray())
            {
                string msg = (c.trigger ? "OnTrigger" : "OnCollision") + kind + "2D";
                Send(c.a, c.ra, msg, c.trigger ? c.b : (object)Hit(c.a, c.ra, c.b, c.rb, c.normal, c.point));
                Send(c.b, c.rb, msg, c.trigger ? c.a : (object)Hit(c.b, c.rb, c.a, c.ra, -c.normal, c.point));
            }
        }
        static int Order(string kind) => kind == "Exit" ? 0 : kind == "Enter" ? 1 : 2;

        /// <summary>The Collision2D that self's side receives: the other collider and body, a contact with a normal toward self.</summary>
        static Collision2D Hit(Collider2D self, Rigidbody2D selfRb, Collider2D other, Rigidbody2D otherRb, Vector2 normal, Vector2 point)
        {
            Vector2 vs = selfRb != null ? selfRb.velocity : Vector2.zero, vo = otherRb != null ? otherRb.velocity : Vector2.zero;
            return new Collision2D
            {
                collider = other, otherCollider = self, rigidbody = otherRb, otherRigidbody = selfRb, relativeVelocity = vo - vs,
                _contacts = new[] { new ContactPoint2D { point = point, normal = normal, collider = other, otherCollider = self } },
            };
        }

        /// <summary>Sends the message to every MonoBehaviour (disabled ones too, as Unity does) of the collider's object
        /// and of its body's object, while they are alive and active.</summary>
        static void Send(Collider2D c, Rigidbody2D rb, string msg, object arg)
        {
            var targets = new List<GameObject>();
            if (Object.Alive(c)) targets.Add(c.gameObject);
            if (Object.Alive(rb) && !targets.Contains(rb.gameObject)) targets.Add(rb.gameObject);
            foreach (var go in targets)
            {
                if (!go.activeInHierarchy) continue;
                foreach (var mb in go._components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb._destroyed) continue;
                    if (Lifecycle.Find(mb.GetType(), msg, 1) != null) Lifecycle.Call(mb, msg, arg);
                    else if (Lifecycle.Find(mb.GetType(), msg, 0) != null) Lifecycle.Call(mb, msg);
                }
            }
        }
    }
}
