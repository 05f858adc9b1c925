// Stand-in for Unity's physics, kept plain: rigidbodies integrate velocity and gravity, colliders'
// world bounds overlap to give trigger enter/exit and collision enter (one contact point, impulse
// from the relative velocity), dynamic bodies are pushed out of what they hit, and rays are cast
// against the colliders' bounds. No friction and no rotation dynamics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
        public bool detectCollisions = true;
        public float maxAngularVelocity = 7f;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            angularVelocity += mode == ForceMode.Force ? torque / mass * Time.fixedDeltaTime : torque;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * Mathf.Max(0f, maxAngularVelocity);
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public abstract Bounds bounds { get; }
        public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 half = Vector3.Scale(size, t.lossyScale) * 0.5f;
                half = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z));
                Quaternion r = t.rotation;
                Vector3 ext = Vector3.zero;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = r * new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
                    ext = new Vector3(Mathf.Max(ext.x, Mathf.Abs(corner.x)), Mathf.Max(ext.y, Mathf.Abs(corner.y)), Mathf.Max(ext.z, Mathf.Abs(corner.z)));
                }
                return new Bounds(t.TransformPoint(center), ext * 2f);
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
                return new Bounds(transform.TransformPoint(center), Vector3.one * r * 2f);
            }
        }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public ContactPoint[] contacts { get; internal set; }
        public Vector3 impulse { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static readonly HashSet<(Collider, Collider)> Touching = new HashSet<(Collider, Collider)>();

        internal static void Simulate(float dt)
        {
            Rigidbody[] bodies = Runtime.LiveObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Rigidbody>()).Where(b => !b.destroyed).ToArray();
            foreach (Rigidbody rb in bodies)
            {
                if (rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                if (rb.drag > 0f) rb.velocity *= 1f / (1f + rb.drag * dt);
                rb.transform.position += rb.velocity * dt;
                if (rb.angularVelocity.sqrMagnitude > 0f)
                    rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
            }

            Collider[] cols = Runtime.LiveObjects().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < cols.Length; i++)
            {
                for (int j = i + 1; j < cols.Length; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
                    if (ra == null && rbb == null || ra != null && ra == rbb) continue;
                    if (ra != null && !ra.detectCollisions || rbb != null && !rbb.detectCollisions) continue;
                    if (!a.bounds.Intersects(b.bounds)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && (ra == null || ra.isKinematic) && (rbb == null || rbb.isKinematic)) continue;
                    var key = (a, b);
                    now.Add(key);
                    if (trigger)
                    {
                        if (!Touching.Contains(key)) entered.Add(key);
                    }
                    else
                    {
                        Collide(a, b, ra, rbb, !Touching.Contains(key));
                    }
                }
            }
            foreach (var (a, b) in entered)
            {
                Message(a, "OnTriggerEnter", b);
                Message(b, "OnTriggerEnter", a);
            }
            foreach (var (a, b) in Touching.Where(k => !now.Contains(k)).ToArray())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    if (a.Live && b.Live)
                    {
                        Message(a, "OnTriggerExit", b);
                        Message(b, "OnTriggerExit", a);
                    }
                }
            }
            Touching.Clear();
            Touching.UnionWith(now);
        }

        /// <summary>Pushes dynamic bodies apart along the axis of least overlap; new contacts get the message.</summary>
        static void Collide(Collider a, Collider b, Rigidbody ra, Rigidbody rb, bool isNew)
        {
            Bounds ba = a.bounds, bb = b.bounds;
            Vector3 overlap = new Vector3(
                Mathf.Min(ba.max.x, bb.max.x) - Mathf.Max(ba.min.x, bb.min.x),
                Mathf.Min(ba.max.y, bb.max.y) - Mathf.Max(ba.min.y, bb.min.y),
                Mathf.Min(ba.max.z, bb.max.z) - Mathf.Max(ba.min.z, bb.min.z));
            int axis = overlap.x < overlap.y ? (overlap.x < overlap.z ? 0 : 2) : (overlap.y < overlap.z ? 1 : 2);
            Vector3 normal = Vector3.zero;
            normal[axis] = ba.center[axis] >= bb.center[axis] ? 1f : -1f;   // points from b to a
            Vector3 va = ra == null ? Vector3.zero : ra.velocity, vb = rb == null ? Vector3.zero : rb.velocity;
            Vector3 relative = va - vb;
            float closing = -Vector3.Dot(relative, normal);
            bool da = ra != null && !ra.isKinematic, db = rb != null && !rb.isKinematic;
            float depth = overlap[axis];
            if (da && db)
            {
                ra.transform.position += normal * depth * 0.5f;
                rb.transform.position -= normal * depth * 0.5f;
            }
            else if (da) ra.transform.position += normal * depth;
            else if (db) rb.transform.position -= normal * depth;
            if (closing > 0f)
            {
                if (da) ra.velocity += normal * Vector3.Dot(-va, normal) * (db ? 0.5f : 1f);
                if (db) rb.velocity += -normal * Vector3.Dot(vb, normal) * (da ? 0.5f : 1f);
            }
            if (!isNew) return;
            Vector3 min = new Vector3(Mathf.Max(ba.min.x, bb.min.x), Mathf.Max(ba.min.y, bb.min.y), Mathf.Max(ba.min.z, bb.min.z));
            Vector3 max = new Vector3(Mathf.Min(ba.max.x, bb.max.x), Mathf.Min(ba.max.y, bb.max.y), Mathf.Min(ba.max.z, bb.max.z));
            Vector3 point = (min + max) * 0.5f;
            float mass = da && db ? Mathf.Min(ra.mass, rb.mass) : da ? ra.mass : db ? rb.mass : 1f;
            Vector3 impulse = normal * Mathf.Max(0f, closing) * mass;
            var ca = new Collision { collider = b, contacts = new[] { new ContactPoint { point = point, normal = normal } }, impulse = impulse };
            var cb = new Collision { collider = a, contacts = new[] { new ContactPoint { point = point, normal = -normal } }, impulse = impulse };
            Message(a, "OnCollisionEnter", ca);
            Message(b, "OnCollisionEnter", cb);
        }

        static void Message(Collider self, string msg, object arg)
        {
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) targets.Add(rb.gameObject);
            foreach (GameObject go in targets)
            {
                if (!go.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                    if (mb.awoken && !mb.destroyed) Runtime.Send(mb, msg, arg);
            }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, ~0);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return Raycast(origin, direction, out RaycastHit _, maxDistance, layerMask);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Runtime.LiveObjects().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live))
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (!RayBox(origin, dir, c.bounds, out float dist, out Vector3 normal) || dist > maxDistance || dist >= best) continue;
                best = dist;
                hitInfo = new RaycastHit { point = origin + dir * dist, normal = normal, distance = dist, collider = c };
            }
            return best < float.MaxValue;
        }

        static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float dist, out Vector3 normal)
        {
            float tmin = 0f, tmax = float.MaxValue;
            normal = Vector3.zero;
            dist = 0f;
            Vector3 n = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1E-9f)
                {
                    if (o[i] < b.min[i] || o[i] > b.max[i]) return false;
                    continue;
                }
                float t1 = (b.min[i] - o[i]) / d[i], t2 = (b.max[i] - o[i]) / d[i];
                float sign = -1f;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; sign = 1f; }
                if (t1 > tmin) { tmin = t1; n = Vector3.zero; n[i] = sign; }
                tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            dist = tmin;
            normal = n == Vector3.zero ? -d : n;
            return true;
        }
    }
}
