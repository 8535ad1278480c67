// Stand-in for the engine's 2D physics (UnityEngine: Rigidbody2D, Collider2D, BoxCollider2D, CircleCollider2D,
// Collision2D, Physics2D): gravity and velocity on bodies, overlap tests of circles and oriented boxes,
// OnTriggerEnter2D / OnCollisionEnter2D when a pair starts to touch, and push-out of dynamic bodies from solid shapes.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        internal Vector2 force;

        public Rigidbody2D()
        {
            Physics2D.bodies.Add(this);
        }

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>
        /// There is no mass in this stub: Force adds to velocity over the next Simulate step and
        /// Impulse adds f directly, while Unity divides both by Rigidbody2D.mass.
        /// </summary>
        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic)
            {
                return;
            }
            if (mode == ForceMode2D.Impulse)
            {
                velocity += f;
            }
            else
            {
                force += f;
            }
        }

        public void AddRelativeForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            float a = transform.eulerAngles.z * (float)(System.Math.PI / 180);
            float c = Mathf.Cos(a), s = Mathf.Sin(a);
            AddForce(new Vector2(c * f.x - s * f.y, s * f.x + c * f.y), mode);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Collider2D()
        {
            Physics2D.colliders.Add(this);
        }

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    /// <summary>
    /// This holds only the other collider and body, without Unity's contacts, relativeVelocity and
    /// related members.
    /// </summary>
    public class Collision2D
    {
        public Collider2D collider;
        public Rigidbody2D rigidbody;

        public GameObject gameObject
        {
            get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; }
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        static HashSet<Pair> contacts = new HashSet<Pair>();
        const float Skin = 0.01f;

        struct Shape
        {
            public bool box;
            public Vector2 c, ax, ay;
            public float r, hx, hy, bound;
        }

        struct Pair : System.IEquatable<Pair>
        {
            public Collider2D a, b;
            public bool Equals(Pair o) { return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b); }
            public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) * 31 + RuntimeHelpers.GetHashCode(b); }
        }

        static bool Live(Collider2D c)
        {
            return c != null && c.gameObject != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Nothing steps this world on its own, so bodies move and contacts fire only when Simulate
        /// is called, unlike Unity's automatic simulation each FixedUpdate.
        /// </summary>
        public static void Simulate(float step)
        {
            bodies.RemoveAll(b => b == null || b.gameObject == null);
            colliders.RemoveAll(c => c == null || c.gameObject == null);

            foreach (Rigidbody2D rb in bodies)
            {
                if (!rb.gameObject.activeInHierarchy || rb.bodyType == RigidbodyType2D.Static)
                {
                    rb.force = Vector2.zero;
                    continue;
                }
                if (rb.bodyType == RigidbodyType2D.Dynamic)
                {
                    rb.velocity += (gravity * rb.gravityScale + rb.force) * step;
                }
                rb.force = Vector2.zero;
                Transform t = rb.transform;
                Vector3 p = t.position;
                t.position = new Vector3(p.x + rb.velocity.x * step, p.y + rb.velocity.y * step, p.z);
                if (rb.angularVelocity != 0f)
                {
                    Vector3 e = t.eulerAngles;
                    t.eulerAngles = new Vector3(e.x, e.y, e.z + rb.angularVelocity * step);
                }
            }

            List<Collider2D> live = new List<Collider2D>();
            foreach (Collider2D c in colliders)
            {
                if (Live(c))
                {
                    live.Add(c);
                }
            }
            int n = live.Count;
            Rigidbody2D[] rbs = new Rigidbody2D[n];
            Shape[] shapes = new Shape[n];
            for (int i = 0; i < n; i++)
            {
                rbs[i] = live[i].attachedRigidbody;
                shapes[i] = ShapeOf(live[i]);
            }

            HashSet<Pair> now = new HashSet<Pair>();
            List<Pair> started = new List<Pair>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    Rigidbody2D ra = rbs[i], rb = rbs[j];
                    // Kinematic-versus-static and kinematic-versus-kinematic pairs without a
                    // trigger still get OnCollisionEnter2D here, while Unity reports those only
                    // with full kinematic contacts turned on.
                    if ((ra == null && rb == null) || ReferenceEquals(ra, rb))
                    {
                        continue;
                    }
                    if ((shapes[j].c - shapes[i].c).magnitude > shapes[i].bound + shapes[j].bound + Skin)
                    {
                        continue;
                    }
                    Vector2 normal;
                    float depth = Overlap(shapes[i], shapes[j], out normal);
                    if (depth <= -Skin)
                    {
                        continue;
                    }
                    Pair pair = new Pair { a = live[i], b = live[j] };
                    now.Add(pair);
                    if (!contacts.Contains(pair))
                    {
                        started.Add(pair);
                    }
                    if (depth > 0f && !live[i].isTrigger && !live[j].isTrigger)
                    {
                        bool da = Dynamic(ra), db = Dynamic(rb);
                        // The overlap is split in half between two dynamic bodies or given wholly
                        // to the one dynamic body, and only velocity into the surface is removed,
                        // with no mass ratio, friction or bounce as in Unity.
                        float share = da && db ? 0.5f : 1f;
                        if (da)
                        {
                            PushOut(ra, -normal, depth * share, live, rbs, shapes);
                        }
                        if (db)
                        {
                            PushOut(rb, normal, depth * share, live, rbs, shapes);
                        }
                    }
                }
            }
            contacts = now;

            // Only enter messages are sent, so OnTriggerStay2D, OnTriggerExit2D, OnCollisionStay2D
            // and OnCollisionExit2D never fire in this stub.
            foreach (Pair p in started)
            {
                if (!Live(p.a) || !Live(p.b))
                {
                    continue;
                }
                if (p.a.isTrigger || p.b.isTrigger)
                {
                    Send(p.a, "OnTriggerEnter2D", p.b);
                    Send(p.b, "OnTriggerEnter2D", p.a);
                }
                else
                {
                    Send(p.a, "OnCollisionEnter2D", Hit(p.b));
                    Send(p.b, "OnCollisionEnter2D", Hit(p.a));
                }
            }
        }

        static bool Dynamic(Rigidbody2D rb)
        {
            return rb != null && rb.bodyType == RigidbodyType2D.Dynamic;
        }

        static Collision2D Hit(Collider2D other)
        {
            return new Collision2D { collider = other, rigidbody = other.attachedRigidbody };
        }

        static void Send(Collider2D to, string method, object arg)
        {
            if (!Live(to))
            {
                return;
            }
            GameObject go = to.gameObject;
            go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody2D rb = to.attachedRigidbody;
            if (rb != null && rb.gameObject != go)
            {
                rb.gameObject.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
            }
        }

        // Moves the body by dist along dir (away from the surface), drops its velocity into the surface,
        // and refreshes the shapes of its colliders.
        static void PushOut(Rigidbody2D rb, Vector2 dir, float dist, List<Collider2D> live, Rigidbody2D[] rbs, Shape[] shapes)
        {
            Transform t = rb.transform;
            Vector3 p = t.position;
            t.position = new Vector3(p.x + dir.x * dist, p.y + dir.y * dist, p.z);
            float into = Vector2.Dot(rb.velocity, dir);
            if (into < 0f)
            {
                rb.velocity -= dir * into;
            }
            for (int k = 0; k < rbs.Length; k++)
            {
                if (ReferenceEquals(rbs[k], rb))
                {
                    shapes[k] = ShapeOf(live[k]);
                }
            }
        }

        static Shape ShapeOf(Collider2D col)
        {
            Transform t = col.transform;
            Vector3 s = t.lossyScale;
            Vector3 c = t.TransformPoint(new Vector3(col.offset.x, col.offset.y, 0f));
            Shape sh = new Shape { c = new Vector2(c.x, c.y) };
            BoxCollider2D box = col as BoxCollider2D;
            if (box != null)
            {
                Vector3 r = t.right, u = t.up;
                sh.box = true;
                sh.ax = new Vector2(r.x, r.y).normalized;
                sh.ay = new Vector2(u.x, u.y).normalized;
                sh.hx = Mathf.Abs(box.size.x * s.x) * 0.5f;
                sh.hy = Mathf.Abs(box.size.y * s.y) * 0.5f;
                sh.bound = (float)System.Math.Sqrt(sh.hx * sh.hx + sh.hy * sh.hy);
            }
            else
            {
                sh.r = ((CircleCollider2D)col).radius * System.Math.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
                sh.bound = sh.r;
            }
            return sh;
        }

        // Penetration depth of a and b (negative: their gap), with the normal pointing from a to b.
        static float Overlap(Shape a, Shape b, out Vector2 normal)
        {
            if (!a.box && !b.box)
            {
                Vector2 d = b.c - a.c;
                float dist = d.magnitude;
                normal = dist > 1e-6f ? d / dist : Vector2.up;
                return a.r + b.r - dist;
            }
            if (a.box && !b.box)
            {
                return BoxCircle(a, b, out normal);
            }
            if (!a.box)
            {
                float depth = BoxCircle(b, a, out normal);
                normal = -normal;
                return depth;
            }
            Vector2 dc = b.c - a.c;
            float best = float.MaxValue;
            normal = Vector2.up;
            foreach (Vector2 axis in new[] { a.ax, a.ay, b.ax, b.ay })
            {
                float along = Vector2.Dot(dc, axis);
                float o = Extent(a, axis) + Extent(b, axis) - Mathf.Abs(along);
                if (o < best)
                {
                    best = o;
                    normal = along < 0f ? -axis : axis;
                }
            }
            return best;
        }

        static float Extent(Shape box, Vector2 axis)
        {
            return box.hx * Mathf.Abs(Vector2.Dot(box.ax, axis)) + box.hy * Mathf.Abs(Vector2.Dot(box.ay, axis));
        }

        static float BoxCircle(Shape box, Shape circle, out Vector2 normal)
        {
            Vector2 d = circle.c - box.c;
            float lx = Vector2.Dot(d, box.ax), ly = Vector2.Dot(d, box.ay);
            if (Mathf.Abs(lx) <= box.hx && Mathf.Abs(ly) <= box.hy)
            {
                float ox = box.hx - Mathf.Abs(lx), oy = box.hy - Mathf.Abs(ly);
                if (ox < oy)
                {
                    normal = lx < 0f ? -box.ax : box.ax;
                    return ox + circle.r;
                }
                normal = ly < 0f ? -box.ay : box.ay;
                return oy + circle.r;
            }
            float gx = lx - Mathf.Clamp(lx, -box.hx, box.hx), gy = ly - Mathf.Clamp(ly, -box.hy, box.hy);
            float dist = (float)System.Math.Sqrt(gx * gx + gy * gy);
            normal = (box.ax * gx + box.ay * gy) / dist;
            return circle.r - dist;
        }
    }
}
