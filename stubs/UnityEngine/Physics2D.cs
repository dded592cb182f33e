// Stand-in for Unity's 2D physics, kept plain: axis-aligned boxes and circles (rotation ignored),
// raycasts, trigger messages, and Rigidbody2D velocity moving its object (no gravity, no contacts).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() { touching.Clear(); }

        /// <summary>Nearest hit along the ray among enabled colliders of active objects in the mask;
        /// a ray starting inside a collider hits it at distance 0, as in Unity.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var best = new RaycastHit2D();
            var dir = direction.normalized;
            if (dir == Vector2.zero) return best;
            float bestD = distance;
            foreach (var c in Engine.Colliders)
            {
                if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Ray(origin, dir, out float d, out Vector2 n) && d <= bestD && (best.collider == null || d < best.distance))
                {
                    best = new RaycastHit2D { collider = c, distance = d, point = origin + dir * d, normal = n };
                    bestD = d;
                }
            }
            return best;
        }

        /// <summary>Called by the engine each frame: bodies move, then trigger enter/stay/exit messages go out.</summary>
        internal static void Simulate(float dt)
        {
            foreach (var rb in Engine.Bodies.ToArray())
                if (rb.gameObject.activeInHierarchy)
                    rb.transform.position += (Vector3)(rb.velocity * dt);

            var now = new HashSet<(Collider2D, Collider2D)>();
            var cols = Engine.Colliders.FindAll(c => c.Live);
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if ((cols[i].isTrigger || cols[j].isTrigger) && cols[i].gameObject != cols[j].gameObject && cols[i].Overlaps(cols[j]))
                        now.Add(cols[i].GetInstanceID() < cols[j].GetInstanceID() ? (cols[i], cols[j]) : (cols[j], cols[i]));
            var before = touching;
            touching = now;
            foreach (var p in before)
                if (!now.Contains(p)) Notify(p, "OnTriggerExit2D");
            foreach (var p in now)
                Notify(p, before.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
        }

        static void Notify((Collider2D a, Collider2D b) p, string msg)
        {
            Deliver(p.a, p.b, msg);
            Deliver(p.b, p.a, msg);
        }
        // Trigger messages reach every behaviour of an active object, disabled ones too, as in Unity.
        static void Deliver(Collider2D to, Collider2D other, string msg)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy) return;
            foreach (var c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Engine.Send(mb, msg, other);
        }

        internal static bool IsTouching(Collider2D c, int mask)
        {
            // Overlap is tested against current positions at the moment of the call, and no
            // Rigidbody2D is needed. Unity reports the contacts found in the last physics step.
            if (!c.Live) return false;
            foreach (var o in Engine.Colliders)
                if (o != c && o.Live && (mask & (1 << o.gameObject.layer)) != 0 && c.Overlaps(o)) return true;
            return false;
        }
    }

    /// <summary>
    /// There is no implicit bool conversion here, while in Unity a hit converts to true when its
    /// collider is set.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public float distance { get; set; }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal bool Live => !destroyed && on && gameObject.activeInHierarchy;
        internal Vector2 Center
        {
            get { var s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); }
        }
        /// <summary>Half extents of the axis-aligned box around the shape.</summary>
        internal abstract Vector2 Half { get; }

        public bool OverlapPoint(Vector2 point) => Contains(point);
        public bool IsTouchingLayers(int layerMask) => Physics2D.IsTouching(this, layerMask);

        internal abstract bool Contains(Vector2 p);
        internal bool Overlaps(Collider2D o)
        {
            if (this is CircleCollider2D a && o is CircleCollider2D b)
            {
                float r = a.Radius + b.Radius;
                return (a.Center - b.Center).sqrMagnitude < r * r;
            }
            if (o is CircleCollider2D) return o.Overlaps(this);
            Vector2 d = o.Center - Center, h = o.Half;
            if (this is CircleCollider2D c)
            {
                // circle against box: nearest point of the box to the circle's centre
                var q = new Vector2(Mathf.Clamp(d.x, -h.x, h.x), Mathf.Clamp(d.y, -h.y, h.y));
                return (d - q).sqrMagnitude < c.Radius * c.Radius;
            }
            return Math.Abs(d.x) < Half.x + h.x && Math.Abs(d.y) < Half.y + h.y;
        }

        /// <summary>Distance along the normalized ray to the shape's edge, with the surface normal.</summary>
        internal bool Ray(Vector2 o, Vector2 dir, out float dist, out Vector2 normal)
        {
            dist = 0; normal = -dir;
            if (Contains(o)) return true;
            Vector2 c = Center;
            if (this is CircleCollider2D circle)
            {
                Vector2 m = o - c;
                float b = Vector2.Dot(m, dir), cc = m.sqrMagnitude - circle.Radius * circle.Radius, disc = b * b - cc;
                if (b > 0 || disc < 0) return false;
                dist = -b - Mathf.Sqrt(disc);
                normal = (o + dir * dist - c).normalized;
                return true;
            }
            Vector2 h = Half;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 2; i++)
            {
                float oi = o[i], di = dir[i], lo = c[i] - h[i], hi = c[i] + h[i];
                if (Math.Abs(di) < 1e-9f) { if (oi < lo || oi > hi) return false; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                var n = new Vector2();
                n[i] = -Math.Sign(di);
                if (Math.Min(t1, t2) > tmin) { tmin = Math.Min(t1, t2); normal = n; }
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (tmin > tmax || tmin < 0) return false;
            dist = tmin;
            return true;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Half
        {
            get { var s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2; }
        }
        internal override bool Contains(Vector2 p)
        {
            Vector2 d = p - Center, h = Half;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float Radius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal override Vector2 Half => new Vector2(Radius, Radius);
        internal override bool Contains(Vector2 p) => (p - Center).sqrMagnitude <= Radius * Radius;
    }

    /// <summary>Moves its object by velocity each frame; AddForce changes the velocity. No gravity is simulated.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        /// <summary>A force over one physics step (mass 1).</summary>
        public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime; }
    }
}
