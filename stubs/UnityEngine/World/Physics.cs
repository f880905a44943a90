// Stand-in for the Unity engine (UnityEngine.Collider, SphereCollider, BoxCollider, Collision, RaycastHit, Physics):
// sphere and oriented-box shapes in world space, ray casts and contact enter/exit messages; no rigid bodies or forces.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A collider shape placed by its transform's position, rotation and scale.</summary>
    public abstract class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        internal abstract Shape GetShape();
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center = Vector3.zero;

        internal override Shape GetShape()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            return new Shape { center = transform.TransformPoint(center), radius = r, bound = r };
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;

        internal override Shape GetShape()
        {
            Quaternion q = transform.rotation;
            Vector3 s = transform.lossyScale;
            var shape = new Shape { center = transform.TransformPoint(center), box = true };
            shape.axes = new[] { q * Vector3.right, q * Vector3.up, q * Vector3.forward };
            shape.halfExtents = new[] { Mathf.Abs(s.x * size.x) / 2, Mathf.Abs(s.y * size.y) / 2, Mathf.Abs(s.z * size.z) / 2 };
            shape.bound = new Vector3(shape.halfExtents[0], shape.halfExtents[1], shape.halfExtents[2]).magnitude;
            return shape;
        }
    }

    /// <summary>World-space shape: a sphere (center, radius) or a box (center, unit axes, half extents).</summary>
    internal class Shape
    {
        public Vector3 center;
        public float radius;
        public bool box;
        public Vector3[] axes;
        public float[] halfExtents;
        public float bound;

        public bool Overlaps(Shape o)
        {
            if ((center - o.center).magnitude >= bound + o.bound)
            {
                return false;
            }
            if (!box && !o.box)
            {
                return true;
            }
            if (!box || !o.box)
            {
                Shape b = box ? this : o, s = box ? o : this;
                Vector3 p = b.center, d = s.center - b.center;
                for (int i = 0; i < 3; i++)
                {
                    p += b.axes[i] * Mathf.Clamp(Vector3.Dot(d, b.axes[i]), -b.halfExtents[i], b.halfExtents[i]);
                }
                return (s.center - p).sqrMagnitude < s.radius * s.radius;
            }
            // Separating axis test of two oriented boxes: the 3 + 3 face axes and the 9 edge cross products.
            var R = new float[3, 3];
            var AR = new float[3, 3];
            var t = new float[3];
            for (int i = 0; i < 3; i++)
            {
                t[i] = Vector3.Dot(o.center - center, axes[i]);
                for (int j = 0; j < 3; j++)
                {
                    R[i, j] = Vector3.Dot(axes[i], o.axes[j]);
                    AR[i, j] = Mathf.Abs(R[i, j]) + 1e-6f;
                }
            }
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(t[i]) > halfExtents[i] + o.halfExtents[0] * AR[i, 0] + o.halfExtents[1] * AR[i, 1] + o.halfExtents[2] * AR[i, 2])
                {
                    return false;
                }
                if (Mathf.Abs(t[0] * R[0, i] + t[1] * R[1, i] + t[2] * R[2, i]) > halfExtents[0] * AR[0, i] + halfExtents[1] * AR[1, i] + halfExtents[2] * AR[2, i] + o.halfExtents[i])
                {
                    return false;
                }
            }
            for (int i = 0; i < 3; i++)
            {
                int i1 = (i + 1) % 3, i2 = (i + 2) % 3;
                for (int j = 0; j < 3; j++)
                {
                    int j1 = (j + 1) % 3, j2 = (j + 2) % 3;
                    float ra = halfExtents[i1] * AR[i2, j] + halfExtents[i2] * AR[i1, j];
                    float rb = o.halfExtents[j1] * AR[i, j2] + o.halfExtents[j2] * AR[i, j1];
                    if (Mathf.Abs(t[i2] * R[i1, j] - t[i1] * R[i2, j]) > ra + rb)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>Ray (unit dir) entry point; as in Unity a ray starting inside the shape does not hit it.</summary>
        public bool Cast(Vector3 origin, Vector3 dir, out float distance)
        {
            distance = 0f;
            Vector3 oc = origin - center;
            if (!box)
            {
                float b = Vector3.Dot(oc, dir), cc = oc.sqrMagnitude - radius * radius, disc = b * b - cc;
                if (cc < 0f || disc < 0f || -b - Mathf.Sqrt(disc) < 0f)
                {
                    return false;
                }
                distance = -b - Mathf.Sqrt(disc);
                return true;
            }
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = Vector3.Dot(oc, axes[i]), d = Vector3.Dot(dir, axes[i]);
                if (Mathf.Abs(d) < 1e-9f)
                {
                    if (Mathf.Abs(o) > halfExtents[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-halfExtents[i] - o) / d, t2 = (halfExtents[i] - o) / d;
                if (t1 > t2)
                {
                    float k = t1; t1 = t2; t2 = k;
                }
                tmin = Mathf.Max(tmin, t1);
                tmax = Mathf.Min(tmax, t2);
            }
            distance = tmin;
            return tmin <= tmax && tmin >= 0f;
        }
    }

    /// <summary>What a contact message carries: the other collider.</summary>
    public class Collision
    {
        public Collider collider { get; }

        internal Collision(Collider other)
        {
            collider = other;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider != null ? collider.transform : null;
    }

    /// <summary>Ray casts (triggers included) and the per-frame contact bookkeeping.</summary>
    public static class Physics
    {
        // Pairs in contact after the last Simulate, keyed by both instance ids (lower id first).
        static Dictionary<long, Collider[]> contacts = new Dictionary<long, Collider[]>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance);
            hitInfo = default(RaycastHit);
            foreach (RaycastHit hit in hits)
            {
                if (hitInfo.collider == null || hit.distance < hitInfo.distance)
                {
                    hitInfo = hit;
                }
            }
            return hits.Length > 0;
        }

        /// <summary>Every hit within maxDistance, in no set order as in Unity; the Ignore Raycast layer (2) is skipped.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = ray.direction.normalized;
            foreach (Collider col in Live())
            {
                if (col.gameObject.layer != 2 && col.GetShape().Cast(ray.origin, dir, out float d) && d <= maxDistance)
                {
                    hits.Add(new RaycastHit { point = ray.origin + dir * d, distance = d, collider = col });
                }
            }
            return hits.ToArray();
        }

        static List<Collider> Live()
        {
            var list = new List<Collider>();
            foreach (Collider col in Object.FindObjectsOfType<Collider>())
            {
                if (col.enabled && !Doomed(col))
                {
                    list.Add(col);
                }
            }
            return list;
        }

        /// <summary>
        /// Destroyed this frame: Unity steps physics before Update, so such a collider takes no part in it.
        /// </summary>
        static bool Doomed(Collider col)
        {
            for (Transform t = col.transform; t != null; t = t.parent)
            {
                if (EngineLoop.pendingDestroy.Contains(t.gameObject))
                {
                    return true;
                }
            }
            return EngineLoop.pendingDestroy.Contains(col);
        }

        /// <summary>
        /// Called by EngineLoop once a frame: pairs of live colliders under different roots that began to overlap get
        /// Enter, pairs that stopped get Exit (Trigger if either is a trigger, else Collision). A pair whose collider
        /// is no longer live (destroyed, inactive, disabled) is dropped without a message, as in Unity.
        /// </summary>
        internal static void Simulate()
        {
            List<Collider> live = Live();
            List<Shape> shapes = live.ConvertAll(col => col.GetShape());
            var now = new Dictionary<long, Collider[]>();
            var messages = new List<(Collider[] pair, string what)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider x = live[i], y = live[j];
                    if (x.transform.root == y.transform.root || !shapes[i].Overlaps(shapes[j]))
                    {
                        continue;
                    }
                    if (x.GetInstanceID() > y.GetInstanceID())
                    {
                        (x, y) = (y, x);
                    }
                    long key = ((long)x.GetInstanceID() << 32) | (uint)y.GetInstanceID();
                    now[key] = new[] { x, y };
                    if (!contacts.ContainsKey(key))
                    {
                        messages.Add((now[key], "Enter"));
                    }
                }
            }
            var liveSet = new HashSet<Collider>(live, ReferenceEqualityComparer.Instance);
            foreach (KeyValuePair<long, Collider[]> old in contacts)
            {
                if (!now.ContainsKey(old.Key) && liveSet.Contains(old.Value[0]) && liveSet.Contains(old.Value[1]))
                {
                    messages.Add((old.Value, "Exit"));
                }
            }
            contacts = now;
            foreach ((Collider[] pair, string what) in messages)
            {
                Collider x = pair[0], y = pair[1];
                if (x.isTrigger || y.isTrigger)
                {
                    Messages.Send(x, "OnTrigger" + what, y);
                    Messages.Send(y, "OnTrigger" + what, x);
                }
                else
                {
                    Messages.Send(x, "OnCollision" + what, new Collision(y));
                    Messages.Send(y, "OnCollision" + what, new Collision(x));
                }
            }
        }
    }
}
