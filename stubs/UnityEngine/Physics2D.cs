// Stand-in for the Unity engine: 2D colliders, overlap and ray queries, trigger messages, and LayerMask.
// Layer names come from Engine.AddLayer (built-in: Default 0, TransparentFX 1, Ignore Raycast 2, Water 4, UI 5).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }

        public static int NameToLayer(string layerName)
        {
            int index;
            return layerName != null && Engine.layers.TryGetValue(layerName, out index) ? index : -1;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal bool Live { get { return !destroyed && isEnabled && owner.activeInHierarchy; } }
        internal Vector2 Center { get { return transform.TransformPoint(offset); } }
        internal float Scale { get { var s = transform.lossyScale; return Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }

        /// <summary>Distance from p to the shape (0 inside).</summary>
        internal virtual float Distance(Vector2 p) { return Vector2.Distance(p, Center); }
        /// <summary>Distance along the ray to the shape, or -1 when missed.</summary>
        internal virtual float RayHit(Vector2 origin, Vector2 dir) { return Distance(origin) <= 0f ? 0f : -1f; }
        internal virtual float Radius { get { return 0f; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Radius { get { return radius * Scale; } }
        internal override float Distance(Vector2 p) { return Math.Max(0f, Vector2.Distance(p, Center) - Radius); }
        internal override float RayHit(Vector2 origin, Vector2 dir)
        {
            Vector2 m = origin - Center;
            float r = Radius, b = Vector2.Dot(m, dir), c = m.sqrMagnitude - r * r;
            if (c <= 0f) return 0f;
            float disc = b * b - c;
            if (b > 0f || disc < 0f) return -1f;
            return -b - (float)Math.Sqrt(disc);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        Vector2 Half { get { var s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f); } }
        Vector2 Local(Vector2 p) { return Quaternion.Inverse(transform.rotation) * (Vector3)(p - Center); }
        internal override float Radius { get { return Half.magnitude; } }
        internal Vector2[] Corners()
        {
            Vector2 h = Half, c = Center;
            var r = transform.rotation;
            return new[] { c + (Vector2)(r * new Vector3(-h.x, -h.y)), c + (Vector2)(r * new Vector3(h.x, -h.y)),
                c + (Vector2)(r * new Vector3(h.x, h.y)), c + (Vector2)(r * new Vector3(-h.x, h.y)) };
        }
        internal override float Distance(Vector2 p)
        {
            Vector2 d = Local(p), h = Half;
            return new Vector2(Math.Max(0f, Math.Abs(d.x) - h.x), Math.Max(0f, Math.Abs(d.y) - h.y)).magnitude;
        }
        internal override float RayHit(Vector2 origin, Vector2 dir)
        {
            Vector2 o = Local(origin), d = Quaternion.Inverse(transform.rotation) * (Vector3)dir, h = Half;
            float tMin = 0f, tMax = float.MaxValue;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, hi = i == 0 ? h.x : h.y;
                if (Math.Abs(di) < 1e-9f)
                {
                    if (Math.Abs(oi) > hi) return -1f;
                    continue;
                }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax) return -1f;
            }
            return tMin;
        }
    }

    /// <summary>
    /// Unlike Unity's RaycastHit2D, this one has no normal, fraction, transform or rigidbody, and
    /// no implicit conversion to bool. A miss is told only by a null collider.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = -1;
        static readonly Dictionary<long, KeyValuePair<Collider2D, Collider2D>> touching = new Dictionary<long, KeyValuePair<Collider2D, Collider2D>>();

        static List<Collider2D> Colliders(int layerMask)
        {
            var result = new List<Collider2D>();
            foreach (var c in Engine.components)
            {
                var col = c as Collider2D;
                if (col != null && col.Live && (layerMask & (1 << col.gameObject.layer)) != 0) result.Add(col);
            }
            return result;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            var result = new List<Collider2D>();
            foreach (var c in Colliders(layerMask))
                if (c.Distance(point) <= radius) result.Add(c);
            return result.ToArray();
        }

        /// <summary>The nearest collider along the ray (one containing the origin is hit at distance 0).</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hit = new RaycastHit2D();
            var dir = direction.normalized;
            float best = float.MaxValue;
            foreach (var c in Colliders(layerMask))
            {
                float t = dir == Vector2.zero ? (c.Distance(origin) <= 0f ? 0f : -1f) : c.RayHit(origin, dir);
                if (t >= 0f && t <= distance && t < best)
                {
                    best = t;
                    hit.collider = c;
                    hit.distance = t;
                    hit.point = origin + dir * t;
                }
            }
            return hit;
        }

        static bool Overlaps(Collider2D a, Collider2D b)
        {
            if (a is BoxCollider2D && b is BoxCollider2D) return BoxesOverlap((BoxCollider2D)a, (BoxCollider2D)b);
            if (a is BoxCollider2D) { var t = a; a = b; b = t; }
            return b.Distance(a.Center) <= a.Radius;
        }

        static bool BoxesOverlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2[] ca = a.Corners(), cb = b.Corners();
            foreach (var poly in new[] { ca, cb })
                for (int i = 0; i < 2; i++)
                {
                    var edge = poly[i + 1] - poly[i];
                    var axis = new Vector2(-edge.y, edge.x);
                    float minA = float.MaxValue, maxA = float.MinValue, minB = float.MaxValue, maxB = float.MinValue;
                    foreach (var p in ca) { float d = Vector2.Dot(p, axis); minA = Math.Min(minA, d); maxA = Math.Max(maxA, d); }
                    foreach (var p in cb) { float d = Vector2.Dot(p, axis); minB = Math.Min(minB, d); maxB = Math.Max(maxB, d); }
                    if (maxA < minB || maxB < minA) return false;
                }
            return true;
        }

        /// <summary>After Update: OnTriggerEnter2D/OnTriggerExit2D(Collider2D other) to both objects of a pair
        /// in which a trigger starts or stops overlapping another collider.</summary>
        internal static void StepTriggers()
        {
            var all = Colliders(AllLayers);
            var now = new Dictionary<long, KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // Pairs need no Rigidbody2D here, and every layer meets every other. Unity
                    // sends trigger messages only when one of the pair has a Rigidbody2D and the
                    // layer collision matrix lets both layers interact. This stub also never sends
                    // OnTriggerStay2D.
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !Overlaps(a, b)) continue;
                    int ia = a.GetInstanceID(), ib = b.GetInstanceID();
                    now[((long)Math.Min(ia, ib) << 32) | (uint)Math.Max(ia, ib)] = new KeyValuePair<Collider2D, Collider2D>(a, b);
                }
            foreach (var p in now)
                if (!touching.ContainsKey(p.Key)) Notify(p.Value, "OnTriggerEnter2D");
            foreach (var p in touching)
                if (!now.ContainsKey(p.Key) && p.Value.Key.Live && p.Value.Value.Live) Notify(p.Value, "OnTriggerExit2D");
            touching.Clear();
            foreach (var p in now) touching[p.Key] = p.Value;
        }

        static void Notify(KeyValuePair<Collider2D, Collider2D> pair, string message)
        {
            if (pair.Key.Live && pair.Value.Live)
                Engine.Send(pair.Key.gameObject, message, pair.Value, true, SendMessageOptions.DontRequireReceiver);
            if (pair.Key.Live && pair.Value.Live)
                Engine.Send(pair.Value.gameObject, message, pair.Key, true, SendMessageOptions.DontRequireReceiver);
        }

        internal static void Clear() { touching.Clear(); }
    }
}
