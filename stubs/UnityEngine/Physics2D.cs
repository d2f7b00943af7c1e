// Stand-in for the Unity engine's 2D physics: not Unity's code, a plain replacement. Box and circle
// colliders, rigid bodies with gravity and forces, queries from the colliders' shapes, the push-out
// of dynamic bodies from solid colliders that have no Rigidbody2D, and the trigger and collision
// messages. A body resting on a solid collider slows sideways with friction 0.4; no bounce or rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string>(new string[32]);
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
        }
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        /// <summary>Layer number of a name; a name not met before gets the next free number from 8.</summary>
        public static int NameToLayer(string layerName)
        {
            // Unity gives -1 for a name not set in the project; this stub instead claims the first
            // empty slot from 8 up, so that name keeps that number for the rest of the run.
            int i = names.IndexOf(layerName);
            if (i >= 0) return i;
            for (i = 8; i < 32; i++) if (names[i] == null) { names[i] = layerName; return i; }
            return -1;
        }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        internal Vector2 force;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            // There is no mass: both modes act as for mass 1, Unity's default, where Unity divides
            // by the body's mass.
            if (mode == ForceMode2D.Impulse) velocity += f;
            else force += f;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        /// <summary>
        /// Only the collider's own object is searched, while Unity also takes a Rigidbody2D on a
        /// parent object.
        /// </summary>
        public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
        internal Vector2 Center => transform.TransformPoint(offset);
        internal abstract Vector2 Half { get; }          // half extents of the bounding box
        internal virtual float Radius => -1f;           // circles only
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Half
        {
            // The box stays aligned to the world axes whatever the transform's rotation, unlike
            // Unity, whose box turns with its object.
            get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) / 2f; }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        internal override Vector2 Half => new Vector2(Radius, Radius);
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        const float Touch = 0.01f, Friction = 0.4f;
        static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() { ignored.Clear(); contacts.Clear(); }

        static IEnumerable<Collider2D> Colliders(int mask)
            => Engine.LiveComponents<Collider2D>().Where(c => c.enabled && (mask & (1 << c.gameObject.layer)) != 0);

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        // ---------- queries ----------
        static Vector2 Closest(Collider2D c, Vector2 p)
        {
            Vector2 o = c.Center, h = c.Half;
            if (c.Radius >= 0)
            {
                Vector2 d = p - o;
                return d.magnitude <= c.Radius ? p : o + d.normalized * c.Radius;
            }
            return new Vector2(Mathf.Clamp(p.x, o.x - h.x, o.x + h.x), Mathf.Clamp(p.y, o.y - h.y, o.y + h.y));
        }
        static bool CircleHits(Collider2D c, Vector2 p, float r) => (Closest(c, p) - p).sqrMagnitude <= r * r;

        /// <summary>
        /// The default mask ~0 includes layer 2, "Ignore Raycast", which Unity's default mask for
        /// these queries leaves out.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = ~0)
            => Colliders(layerMask).FirstOrDefault(c => CircleHits(c, point, radius));
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = ~0)
            => Colliders(layerMask).Where(c => CircleHits(c, point, radius)).ToArray();

        /// <summary>
        /// The same default mask as above: layer 2 is hit here but skipped by Unity's default.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = ~0)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D best = default;
            float bestT = float.PositiveInfinity;
            foreach (Collider2D c in Colliders(layerMask))
            {
                float t = RayDistance(c, origin, d);
                if (t >= 0 && t <= distance && t < bestT) { bestT = t; best = new RaycastHit2D { collider = c, point = origin + d * t, distance = t }; }
            }
            return best;
        }

        static float RayDistance(Collider2D c, Vector2 o, Vector2 d)
        {
            Vector2 center = c.Center;
            if (c.Radius >= 0)
            {
                Vector2 m = o - center;
                float r = c.Radius, cc = Vector2.Dot(m, m) - r * r;
                if (cc <= 0) return 0;                       // starts inside
                float b = Vector2.Dot(m, d), disc = b * b - cc;
                if (b > 0 || disc < 0) return -1;
                return -b - Mathf.Sqrt(disc);
            }
            Vector2 h = c.Half, min = center - h, max = center + h;
            float tmin = 0, tmax = float.PositiveInfinity;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, lo = i == 0 ? min.x : min.y, hi = i == 0 ? max.x : max.y;
                if (Mathf.Abs(di) < 1e-8f) { if (oi < lo || oi > hi) return -1; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
                tmin = Mathf.Max(tmin, t1); tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return -1;
            }
            return tmin;
        }

        // ---------- overlap of two shapes: the push that takes a out of b (zero if apart) ----------
        static bool Overlap(Collider2D a, Collider2D b, float slack, out Vector2 push)
        {
            push = Vector2.zero;
            Vector2 ca = a.Center, cb = b.Center;
            if (a.Radius >= 0 && b.Radius >= 0)
            {
                Vector2 d = ca - cb; float r = a.Radius + b.Radius, m = d.magnitude;
                if (m > r + slack) return false;
                push = (m < 1e-6f ? Vector2.up : d / m) * (r - m);
                return true;
            }
            if (a.Radius >= 0 || b.Radius >= 0)
            {
                Collider2D circle = a.Radius >= 0 ? a : b, box = circle == a ? b : a;
                Vector2 cc = circle.Center, p = Closest(box, cc), d = cc - p; float m = d.magnitude;
                if (m > circle.Radius + slack) return false;
                Vector2 n;
                if (m > 1e-6f) n = d / m * (circle.Radius - m);
                else n = BoxPush(cc, new Vector2(circle.Radius, circle.Radius), box.Center, box.Half);
                push = circle == a ? n : -n;
                return true;
            }
            Vector2 ha = a.Half, hb = b.Half;
            if (Mathf.Abs(ca.x - cb.x) > ha.x + hb.x + slack || Mathf.Abs(ca.y - cb.y) > ha.y + hb.y + slack) return false;
            push = BoxPush(ca, ha, cb, hb);
            return true;
        }

        static Vector2 BoxPush(Vector2 ca, Vector2 ha, Vector2 cb, Vector2 hb)
        {
            float px = ha.x + hb.x - Mathf.Abs(ca.x - cb.x), py = ha.y + hb.y - Mathf.Abs(ca.y - cb.y);
            if (px <= 0 || py <= 0) return Vector2.zero;
            return px < py ? new Vector2(ca.x < cb.x ? -px : px, 0) : new Vector2(0, ca.y < cb.y ? -py : py);
        }

        // ---------- the fixed step ----------
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            var bodies = Engine.LiveComponents<Rigidbody2D>();
            foreach (Rigidbody2D rb in bodies)
            {
                if (rb.bodyType == RigidbodyType2D.Static) continue;
                if (rb.bodyType == RigidbodyType2D.Dynamic)
                    rb.velocity += (gravity * rb.gravityScale + rb.force) * dt;
                rb.force = Vector2.zero;
                rb.transform.position += (Vector3)(rb.velocity * dt);
            }
            var all = Engine.LiveComponents<Collider2D>().Where(c => c.enabled).ToList();
            // Dynamic bodies are pushed out only of these, so two objects with Rigidbody2D pass
            // through each other, unlike in Unity; they still get contact messages below.
            var solidStatic = all.Where(c => !c.isTrigger && c.attachedRigidbody == null).ToList();
            foreach (Rigidbody2D rb in bodies.Where(b => b.bodyType == RigidbodyType2D.Dynamic))
            {
                bool resting = false;
                foreach (Collider2D c in rb.GetComponentsOnObject())
                    foreach (Collider2D s in solidStatic)
                    {
                        if (c.isTrigger || !c.Live || ignored.Contains((c, s)) || !Overlap(c, s, 0, out Vector2 push)) continue;
                        rb.transform.position += (Vector3)push;
                        if (rb.velocity.x * push.x < 0) rb.velocity = new Vector2(0, rb.velocity.y);
                        if (rb.velocity.y * push.y < 0) rb.velocity = new Vector2(rb.velocity.x, 0);
                        resting |= push.y > 0;
                    }
                if (resting) // friction 0.4 (Unity's default 2D material) against the body's weight, never past zero
                {
                    float vx = rb.velocity.x, left = Mathf.Max(0, Mathf.Abs(vx) - Friction * -gravity.y * rb.gravityScale * dt);
                    rb.velocity = new Vector2(vx < 0 ? -left : left, rb.velocity.y);
                }
            }
            Contacts(all);
        }

        static IEnumerable<Collider2D> GetComponentsOnObject(this Rigidbody2D rb)
            => rb.gameObject.components.OfType<Collider2D>().Where(c => !c.destroyed && c.enabled).ToList();

        static void Contacts(List<Collider2D> all)
        {
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || ignored.Contains((a, b))) continue;
                    // A solid pair is messaged whenever either side has a Rigidbody2D, even a
                    // kinematic one against a collider with no body, for which Unity by default
                    // sends no collision message.
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (Overlap(a, b, Touch, out _)) now.Add((a, b));
                }
            var before = contacts;
            contacts = now;
            foreach (var p in now) Message(p, before.Contains(p) ? "Stay2D" : "Enter2D");
            foreach (var p in before) if (!now.Contains(p)) Message(p, "Exit2D");
        }

        static void Message((Collider2D a, Collider2D b) p, string phase)
        {
            bool trigger = p.a.isTrigger || p.b.isTrigger;
            if (trigger)
            {
                Engine.SendToObject(p.a.gameObject, "OnTrigger" + phase, p.b);
                Engine.SendToObject(p.b.gameObject, "OnTrigger" + phase, p.a);
            }
            else
            {
                Engine.SendToObject(p.a.gameObject, "OnCollision" + phase, new Collision2D { collider = p.b });
                Engine.SendToObject(p.b.gameObject, "OnCollision" + phase, new Collision2D { collider = p.a });
            }
        }
    }
}
