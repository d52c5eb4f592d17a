// Stand-in for the Unity engine: plain physics. Spheres and axis-aligned boxes, rays against them,
// gravity on bodies, and the collision and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Behaviour
    {
        public bool isTrigger;
        /// <summary>
        /// Each collider sits at its transform's position with no offset, and radius and size are
        /// used as set, whereas Unity adds the collider's center offset and scales both by the
        /// transform.
        /// </summary>
        internal Vector3 center => transform.position;
        internal abstract Vector3 ClosestPoint(Vector3 p);
        // Distance along the ray to where it enters the collider; a ray that starts inside misses.
        internal abstract bool Cast(Ray ray, out float distance);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            var d = p - center;
            return d.magnitude <= radius ? p : center + d / d.magnitude * radius;
        }

        internal override bool Cast(Ray ray, out float distance)
        {
            var oc = ray.origin - center;
            float b = oc.x * ray.direction.x + oc.y * ray.direction.y + oc.z * ray.direction.z;
            float c = oc.magnitude * oc.magnitude - radius * radius;
            distance = -b - MathF.Sqrt(Math.Max(b * b - c, 0));
            return c > 0 && b * b - c >= 0 && distance >= 0;
        }
    }

    /// <summary>
    /// The box stays aligned with the world axes whatever the transform's rotation, whereas a Unity
    /// box collider turns with its transform.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal Vector3 min => center - size / 2;
        internal Vector3 max => center + size / 2;

        internal override Vector3 ClosestPoint(Vector3 p) =>
            new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));

        internal override bool Cast(Ray ray, out float distance)
        {
            float near = float.MinValue, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far && near >= 0;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        internal Vector3 velocity;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // The nearest enabled collider that the ray meets.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (var c in Colliders())
                if (c.Cast(ray, out var t) && t < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * t, distance = t };
            return hitInfo.collider != null;
        }

        static List<Collider> Colliders() =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        static bool Falls(Collider c) => c.GetComponent<Rigidbody>() is Rigidbody r && !r.isKinematic;

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider s) return Vector3.Distance(s.center, b.ClosestPoint(s.center)) <= s.radius;
            if (b is SphereCollider) return Overlap(b, a);
            var p = (BoxCollider)a;
            var q = (BoxCollider)b;
            return p.min.x <= q.max.x && q.min.x <= p.max.x && p.min.y <= q.max.y && q.min.y <= p.max.y && p.min.z <= q.max.z && q.min.z <= p.max.z;
        }

        /// <summary>
        /// Unlike Unity, contacts are never resolved, so a falling body passes through whatever it
        /// hits. Only OnCollisionEnter is sent, with no OnCollisionStay or OnCollisionExit.
        /// Triggers get OnTriggerStay on each step but never OnTriggerEnter or OnTriggerExit, and
        /// they get it even when neither side has a Rigidbody, which Unity requires.
        /// </summary>
        internal static void Step()
        {
            foreach (var r in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()))
                if (r != null && !r.isKinematic && r.useGravity)
                {
                    r.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
                    r.transform.position += r.velocity * Time.deltaTime;
                }
            var colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    if (a.isTrigger) Engine.Send(a.gameObject, "OnTriggerStay", b);
                    if (b.isTrigger) Engine.Send(b.gameObject, "OnTriggerStay", a);
                    if (a.isTrigger || b.isTrigger || !(Falls(a) || Falls(b))) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                    Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                }
            touching = now;
        }
    }
}
