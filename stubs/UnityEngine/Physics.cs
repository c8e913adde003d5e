// Stand-in for the Unity engine (UnityEngine): rigidbodies, colliders and physics queries.
// Nothing is simulated: the host sets velocities, sleep and sends the collision and trigger messages.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool useGravity = true;
        Vector3 _velocity;
        bool _sleeping;

        public Vector3 velocity
        {
            get { return _velocity; }
            set { _velocity = value; if (value != Vector3.zero) _sleeping = false; }
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            float step = mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? 1f : EngineHost.fixedStep;
            float massScale = mode == ForceMode.Impulse || mode == ForceMode.Force ? 1f / mass : 1f;
            _velocity += force * (step * massScale);
            _sleeping = false;
        }
        public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
        // The spin from the offset is not modelled.
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { AddForce(force, mode); }

        public void Sleep() { _velocity = Vector3.zero; _sleeping = true; }
        public void WakeUp() { _sleeping = false; }
        public bool IsSleeping() { return _sleeping; }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // Distance along the ray at which a sphere of the radius first touches the shape, and the contact point.
        internal abstract bool cast(Ray ray, float radius, out float distance, out Vector3 point);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override bool cast(Ray ray, float r, out float distance, out Vector3 point)
        {
            distance = 0f;
            point = Vector3.zero;
            Vector3 c = transform.TransformPoint(center);
            Vector3 s = transform.lossyScale;
            float worldRadius = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            float reach = worldRadius + r;
            Vector3 oc = ray.origin - c;
            float cc = Vector3.Dot(oc, oc) - reach * reach;
            if (cc < 0f) return false; // starts inside
            float b = Vector3.Dot(oc, ray.direction);
            float disc = b * b - cc;
            if (b > 0f || disc < 0f) return false;
            distance = -b - (float)Math.Sqrt(disc);
            point = c + (ray.GetPoint(distance) - c) * (worldRadius / reach);
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override bool cast(Ray ray, float r, out float distance, out Vector3 point)
        {
            distance = 0f;
            point = Vector3.zero;
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 s = transform.lossyScale;
            float[] lo = new float[3], hi = new float[3], oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z };
            float[] cen = { center.x, center.y, center.z }, half = { size.x / 2f, size.y / 2f, size.z / 2f }, sc = { s.x, s.y, s.z };
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                // Each slab is widened by the radius, put into local units by that axis's scale,
                // so the sphere is swept against a box with square edges and corners; Unity's
                // sweep has rounded ones, so near an edge or corner this cast can report a hit
                // earlier, or where Unity finds none.
                float grow = r / Math.Abs(sc[i]);
                lo[i] = cen[i] - half[i];
                hi[i] = cen[i] + half[i];
                float a = lo[i] - grow, b = hi[i] + grow;
                if (oo[i] <= a || oo[i] >= b) inside = false;
                if (Math.Abs(dd[i]) < 1e-9f)
                {
                    if (oo[i] < a || oo[i] > b) return false;
                    continue;
                }
                float t1 = (a - oo[i]) / dd[i], t2 = (b - oo[i]) / dd[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            if (inside || tMin > tMax || tMin < 0f) return false;
            distance = tMin;
            Vector3 hit = o + d * tMin;
            point = transform.TransformPoint(new Vector3(
                Math.Max(lo[0], Math.Min(hi[0], hit.x)),
                Math.Max(lo[1], Math.Min(hi[1], hit.y)),
                Math.Max(lo[2], Math.Min(hi[2], hit.z))));
            return true;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        /// <summary>
        /// Gives the first Collider on the other object, whereas Unity's Collision.collider is the
        /// very collider touched, which differs when the object carries several.
        /// </summary>
        public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
    }

    // Queries over the active colliders; a cast ignores a collider it starts inside. Triggers are not
    // hit, as the project's physics settings have it (queries hit triggers: off).
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return SphereCast(ray, 0f, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo)
        {
            return SphereCast(ray, radius, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in EngineHost.liveComponents<Collider>().ToList())
            {
                if (!c.enabled || c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (!c.cast(ray, radius, out float distance, out Vector3 point) || distance > maxDistance) continue;
                if (found && distance >= hitInfo.distance) continue;
                hitInfo = new RaycastHit { collider = c, point = point, distance = distance };
                found = true;
            }
            return found;
        }
    }
}
