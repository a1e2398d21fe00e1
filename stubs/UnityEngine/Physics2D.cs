// Stand-in for Unity's 2D physics: bodies fall and move by their velocity each fixed step, every
// collider is an axis-aligned box, a dynamic body stops against a solid collider that is not on
// another dynamic body, and the trigger and collision messages reach the scripts on both sides.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's, this body has no mass, drag, rotation or sleep: it moves as a mass of 1, and
    /// contacts never turn it or change its velocity beyond zeroing it along a blocked axis.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
        [NonSerialized] internal Vector2 force;
        /// <summary>A force on a body of mass 1, applied over the next fixed step.</summary>
        public void AddForce(Vector2 f) => force += f;
        internal bool dynamic => !isKinematic;
    }

    public class Collider2D : Behaviour
    {
        static long ids;
        [NonSerialized] internal readonly long id = ++ids;
        public bool isTrigger;
        internal virtual Vector2 Size => new Vector2(1, 1);
        internal virtual Vector2 Offset => Vector2.zero;
        internal Rigidbody2D body => GetComponentInParent<Rigidbody2D>();
        internal Vector2 min, max;
        internal void Measure()
        {
            Vector3 c = transform.ToWorld(Offset), s = transform.lossyScale;
            Vector2 h = new Vector2(Math.Abs(s.x * Size.x) / 2, Math.Abs(s.y * Size.y) / 2);
            min = (Vector2)c - h;
            max = (Vector2)c + h;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        internal override Vector2 Size => size;
        internal override Vector2 Offset => offset;
    }

    /// <summary>Measured as the box around a blank sprite, one unit square at the object's scale.</summary>
    public class CircleCollider2D : Collider2D { }

    /// <summary>Measured as the box around a blank sprite, one unit square at the object's scale.</summary>
    public class PolygonCollider2D : Collider2D { }

    /// <summary>
    /// Holds only the other object; Unity's Collision2D also gives the contact points, the relative
    /// velocity and both colliders.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f, Skin = 0.02f, Slop = 1e-4f;
        static Dictionary<(long, long), (Collider2D a, Collider2D b, bool trigger)> contacts = new Dictionary<(long, long), (Collider2D, Collider2D, bool)>();
        internal static void Reset() => contacts.Clear();

        static List<Collider2D> Colliders(int mask = ~0) =>
            Host.Scene().SelectMany(g => g.components).OfType<Collider2D>()
                .Where(c => c.enabled && !c.destroyed && (mask & (1 << c.gameObject.layer)) != 0).ToList();

        static bool Overlap(Vector2 amin, Vector2 amax, Collider2D b, float margin) =>
            amin.x < b.max.x + margin && b.min.x < amax.x + margin && amin.y < b.max.y + margin && b.min.y < amax.y + margin;

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Colliders(layerMask))
            {
                c.Measure();
                float dx = point.x - Math.Clamp(point.x, c.min.x, c.max.x), dy = point.y - Math.Clamp(point.y, c.min.y, c.max.y);
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }

        /// <summary>A zero-length ray tests its origin point; a ray that starts inside a collider hits it.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector3 d = ((Vector3)direction).normalized;
            Collider2D best = null;
            float bestT = float.MaxValue;
            foreach (Collider2D c in Colliders(layerMask))
            {
                c.Measure();
                float t0 = 0, t1 = distance > 0 && d.magnitude > 0 ? distance : 0;
                if (!Slab(origin.x, d.x, c.min.x, c.max.x, ref t0, ref t1) || !Slab(origin.y, d.y, c.min.y, c.max.y, ref t0, ref t1)) continue;
                if (t0 < bestT) { bestT = t0; best = c; }
            }
            return new RaycastHit2D { collider = best };
        }

        static bool Slab(float o, float d, float lo, float hi, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
            float a = (lo - o) / d, b = (hi - o) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }

        /// <summary>One fixed step: gravity, movement, blocking, then the contact messages.</summary>
        internal static void Step(float dt)
        {
            List<Collider2D> cols = Colliders();
            foreach (Rigidbody2D b in Host.Scene().SelectMany(g => g.components).OfType<Rigidbody2D>().Where(b => !b.destroyed).ToList())
            {
                if (b.dynamic) b.velocity += new Vector2(b.force.x, b.force.y + Gravity * b.gravityScale) * dt;
                b.force = Vector2.zero;
                var mine = cols.Where(c => !c.isTrigger && c.body == b).ToList();
                var solids = b.dynamic ? cols.Where(c => !c.isTrigger && (c.body == null || !c.body.dynamic)).ToList() : new List<Collider2D>();
                Move(b, 0, b.velocity.x * dt, mine, solids);
                Move(b, 1, b.velocity.y * dt, mine, solids);
            }
            cols.ForEach(c => c.Measure());
            var now = new Dictionary<(long, long), (Collider2D a, Collider2D b, bool trigger)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = a.body, rb = b.body;
                    if (ra != null && ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Two bodies that are both dynamic never pair here, so they neither get
                    // collision messages nor block each other, while Unity collides them; a solid
                    // pair counts only where exactly one side is on a dynamic body.
                    bool pair = trigger ? (ra != null || rb != null) && Overlap(a.min, a.max, b, -Slop)
                        : ((ra != null && ra.dynamic) != (rb != null && rb.dynamic)) && Overlap(a.min, a.max, b, Skin);
                    if (pair) now[(Math.Min(a.id, b.id), Math.Max(a.id, b.id))] = (a, b, trigger);
                }
            var sends = new List<(Collider2D, Collider2D, bool, string)>();
            foreach (var kv in now) sends.Add((kv.Value.a, kv.Value.b, kv.Value.trigger, contacts.ContainsKey(kv.Key) ? "Stay2D" : "Enter2D"));
            foreach (var kv in contacts.Where(kv => !now.ContainsKey(kv.Key))) sends.Add((kv.Value.a, kv.Value.b, kv.Value.trigger, "Exit2D"));
            contacts = now;
            foreach (var (a, b, trigger, what) in sends)
            {
                Notify(a, b, trigger, what);
                Notify(b, a, trigger, what);
            }
        }

        /// <summary>The message goes to the collider's object, and to its body's object where that differs.</summary>
        static void Notify(Collider2D self, Collider2D other, bool trigger, string what)
        {
            if (self.destroyed || other.destroyed) return;
            object arg = trigger ? (object)other : new Collision2D { gameObject = other.gameObject };
            string method = (trigger ? "OnTrigger" : "OnCollision") + what;
            Host.Send(self.gameObject, method, arg);
            Rigidbody2D body = self.body;
            if (body != null && body.gameObject != self.gameObject) Host.Send(body.gameObject, method, arg);
        }

        /// <summary>Moves along one axis; a solid that its centre was outside of stops it at the contact.</summary>
        static void Move(Rigidbody2D b, int axis, float delta, List<Collider2D> mine, List<Collider2D> solids)
        {
            if (delta == 0) return;
            Vector3 step = axis == 0 ? new Vector3(delta, 0, 0) : new Vector3(0, delta, 0);
            var before = mine.Select(m => { m.Measure(); return (m.min, m.max); }).ToList();
            b.transform.position += step;
            solids.ForEach(s => s.Measure());
            float shift = 0;
            for (int i = 0; i < mine.Count; i++)
            {
                mine[i].Measure();
                float centre = axis == 0 ? (before[i].min.x + before[i].max.x) / 2 : (before[i].min.y + before[i].max.y) / 2;
                foreach (Collider2D s in solids)
                {
                    bool outside = axis == 0 ? (delta > 0 ? centre <= s.min.x : centre >= s.max.x) : (delta > 0 ? centre <= s.min.y : centre >= s.max.y);
                    if (!outside || !Overlap(mine[i].min, mine[i].max, s, -Slop)) continue;
                    float sh = axis == 0 ? (delta > 0 ? s.min.x - mine[i].max.x : s.max.x - mine[i].min.x)
                        : (delta > 0 ? s.min.y - mine[i].max.y : s.max.y - mine[i].min.y);
                    if (Math.Abs(sh) > Math.Abs(shift)) shift = sh;
                }
            }
            if (shift == 0) return;
            b.transform.position += axis == 0 ? new Vector3(shift, 0, 0) : new Vector3(0, shift, 0);
            b.velocity = axis == 0 ? new Vector2(0, b.velocity.y) : new Vector2(b.velocity.x, 0);
        }
    }
}
