// Stand-in for Unity's 2D physics (UnityEngine): axis-aligned boxes only, no rotation. Each frame
// Step moves the non-kinematic bodies, pushes their solid boxes out of other solid boxes, and sends
// the collision and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal Vector2 Min { get { return Center - Half; } }
        internal Vector2 Max { get { return Center + Half; } }
        Vector2 Center { get { return transform.position + Vector3.Scale(transform.lossyScale, offset); } }

        Vector2 Half
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, size);
                return new Vector2(Math.Abs(s.x), Math.Abs(s.y)) / 2;
            }
        }

        // The body that the box belongs to: its own object's or a parent's.
        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        // How far the two boxes overlap on x and on y (negative: apart).
        internal Vector2 Overlap(BoxCollider2D o)
        {
            return new Vector2(Math.Min(Max.x, o.Max.x) - Math.Max(Min.x, o.Min.x), Math.Min(Max.y, o.Max.y) - Math.Max(Min.y, o.Min.y));
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;
        public bool isKinematic;
        public bool freezeRotation = true;
        internal Vector2 force;

        // A force acts on the next step, over one fixed step of 0.02 s.
        public void AddForce(Vector2 f)
        {
            force += f;
        }

        /// <summary>
        /// The position is ignored, so this acts exactly as AddForce and, unlike in Unity, gives no
        /// torque.
        /// </summary>
        public void AddForceAtPosition(Vector2 f, Vector2 position)
        {
            force += f;
        }

        // Boxes don't turn.
        public void AddTorque(float torque)
        {
        }
    }

    public class Collision2D
    {
        public Collider2D collider;

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float fraction;

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> triggers = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static List<BoxCollider2D> Boxes()
        {
            return Engine.Live().SelectMany(g => g.components).OfType<BoxCollider2D>().Where(b => b.enabled).ToList();
        }

        // The nearest enabled box on those layers that the segment touches, triggers included.
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -5)
        {
            var hit = new RaycastHit2D { fraction = 2 };
            Vector2 d = end - start;
            foreach (BoxCollider2D b in Boxes().Where(b => (layerMask >> b.gameObject.layer & 1) != 0))
            {
                float t0 = 0, t1 = 1;
                if (Slab(start.x, d.x, b.Min.x, b.Max.x, ref t0, ref t1) && Slab(start.y, d.y, b.Min.y, b.Max.y, ref t0, ref t1) && t0 < hit.fraction)
                {
                    hit = new RaycastHit2D { collider = b, fraction = t0 };
                }
            }
            return hit;
        }

        static bool Slab(float p, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9f) return p >= min && p <= max;
            float a = (min - p) / d, b = (max - p) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }

        internal static void Step(float dt)
        {
            List<BoxCollider2D> boxes = Boxes();
            var solid = boxes.Where(b => !b.isTrigger).ToList();
            var bodies = Engine.Live().Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null && !r.isKinematic).ToList();
            foreach (Rigidbody2D body in bodies)
            {
                body.velocity += body.force / body.mass * 0.02f;
                body.force = Vector2.zero;
                // Gravity is fixed at 9.81 downward, and there is no Physics2D.gravity setting to
                // change it as in Unity.
                body.velocity.y -= 9.81f * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
                foreach (BoxCollider2D b in solid.Where(b => b.Body == body))
                {
                    foreach (BoxCollider2D o in solid.Where(o => o.Body != body))
                    {
                        Vector2 v = b.Overlap(o);
                        if (v.x < 0 || v.y < 0) continue;
                        bool alongX = v.x < v.y;
                        float side = alongX ? Math.Sign(b.Min.x - o.Min.x) : Math.Sign(b.Min.y - o.Min.y);
                        if (side == 0) side = 1;
                        if (alongX)
                        {
                            body.transform.position += new Vector3(side * v.x, 0);
                            if (body.velocity.x * side < 0) body.velocity.x = 0;
                        }
                        else
                        {
                            body.transform.position += new Vector3(0, side * v.y);
                            if (body.velocity.y * side < 0) body.velocity.y = 0;
                        }
                    }
                }
            }
            contacts = Pairs(solid, (a, b) => a.Body != b.Body && (Moving(a) || Moving(b)), v => v.x >= -0.001f && v.y >= -0.001f, contacts, "OnCollisionEnter2D", "OnCollisionExit2D");
            triggers = Pairs(boxes, (a, b) => (a.isTrigger || b.isTrigger) && (a.Body != null || b.Body != null) && a.Body != b.Body, v => v.x > 0 && v.y > 0, triggers, "OnTriggerEnter2D", "OnTriggerExit2D");
        }

        static bool Moving(BoxCollider2D b)
        {
            Rigidbody2D body = b.Body;
            return body != null && !body.isKinematic;
        }

        // Sends enter for each pair that meets now and didn't before, exit for each that met and no
        // longer does, to both objects.
        static HashSet<(BoxCollider2D, BoxCollider2D)> Pairs(List<BoxCollider2D> boxes, Func<BoxCollider2D, BoxCollider2D, bool> may, Func<Vector2, bool> meet,
            HashSet<(BoxCollider2D, BoxCollider2D)> before, string enter, string exit)
        {
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    var key = a.id < b.id ? (a, b) : (b, a);
                    if (may(a, b) && meet(a.Overlap(b))) now.Add(key);
                }
            }
            var live = new HashSet<BoxCollider2D>(boxes);
            foreach (var p in now.Where(p => !before.Contains(p)).ToList()) Send(p, enter);
            // A pair whose box is gone or disabled gets no exit message, whereas Unity's 2D
            // physics by default sends exit callbacks when a collider is disabled.
            foreach (var p in before.Where(p => !now.Contains(p) && live.Contains(p.Item1) && live.Contains(p.Item2)).ToList()) Send(p, exit);
            return now;
        }

        static void Send((BoxCollider2D, BoxCollider2D) p, string message)
        {
            bool trigger = message.StartsWith("OnTrigger");
            p.Item1.SendMessage(message, trigger ? (object)p.Item2 : new Collision2D { collider = p.Item2 });
            p.Item2.SendMessage(message, trigger ? (object)p.Item1 : new Collision2D { collider = p.Item1 });
        }

        internal static void Reset()
        {
            contacts.Clear();
            triggers.Clear();
        }
    }
}
