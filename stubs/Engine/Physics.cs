// Stands in for the Unity engine's physics: colliders, raycasts, overlap tests, rigidbodies and contact messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal abstract Vector3 WorldCenter { get; }
        // The point of the shape nearest to p (p itself when inside).
        internal abstract Vector3 ClosestPoint(Vector3 p);
        // Distance along the unit direction d to the surface; false when missed or when o is inside.
        internal abstract bool RaycastShape(Vector3 o, Vector3 d, out float distance);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal Quaternion Rotation { get { return transform.rotation; } }
        internal Vector3 HalfExtents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            }
        }

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            Quaternion rot = Rotation;
            Vector3 c = WorldCenter, h = HalfExtents;
            Vector3 l = Quaternion.Inverse(rot) * (p - c);
            l = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
            return c + rot * l;
        }

        internal override bool RaycastShape(Vector3 o, Vector3 d, out float distance)
        {
            distance = 0;
            Quaternion rot = Rotation, inv = Quaternion.Inverse(rot);
            Vector3 h = HalfExtents, lo = inv * (o - WorldCenter), ld = inv * d;
            float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ld[i]) < 1e-12f)
                {
                    if (lo[i] < -h[i] || lo[i] > h[i]) return false;
                    continue;
                }
                float t1 = (-h[i] - lo[i]) / ld[i], t2 = (h[i] - lo[i]) / ld[i];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                if (t1 > tNear) tNear = t1;
                if (t2 < tFar) tFar = t2;
                if (tNear > tFar) return false;
            }
            if (float.IsNegativeInfinity(tNear) || tNear < 0) return false; // behind, or the origin is inside
            distance = tNear;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }

        internal override Vector3 ClosestPoint(Vector3 p)
        {
            Vector3 c = WorldCenter, v = p - c;
            float r = WorldRadius;
            return v.sqrMagnitude <= r * r ? p : c + v.normalized * r;
        }

        internal override bool RaycastShape(Vector3 o, Vector3 d, out float distance)
        {
            distance = 0;
            Vector3 c = WorldCenter, m = o - c;
            float r = WorldRadius, cc = Vector3.Dot(m, m) - r * r;
            if (cc <= 0) return false; // the origin is inside
            float b = Vector3.Dot(m, d), disc = b * b - cc;
            if (b > 0 || disc < 0) return false;
            distance = -b - Mathf.Sqrt(disc);
            return true;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        internal Vector3 force, torque;

        public void AddForce(Vector3 f) { force += f; }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        public void AddRelativeForce(Vector3 f) { force += transform.rotation * f; }
        public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }
        public void AddTorque(Vector3 t) { torque += t; }
        public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }
        public void AddRelativeTorque(Vector3 t) { torque += transform.rotation * t; }
        public void AddRelativeTorque(float x, float y, float z) { AddRelativeTorque(new Vector3(x, y, z)); }
    }

    public static class Physics
    {
        const float MaxAngularVelocity = 7f, AngularDrag = 0.05f;

        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        static readonly HashSet<(int, int)> s_ignoredLayers = new HashSet<(int, int)>();
        static HashSet<(int, int)> s_touching = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) s_ignoredLayers.Add(key); else s_ignoredLayers.Remove(key);
        }

        static bool Ignored(int layer1, int layer2)
        {
            return s_ignoredLayers.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (Collider c in LiveColliders())
            {
                if (c.gameObject.layer == 2) continue; // "Ignore Raycast"
                if (!c.RaycastShape(ray.origin, ray.direction, out float d)) continue;
                if (d > maxDistance || (found && d >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
                found = true;
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var result = new List<Collider>();
            foreach (Collider c in LiveColliders())
                if ((c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius) result.Add(c);
            return result.ToArray();
        }

        internal static void ResetState()
        {
            s_ignoredLayers.Clear();
            s_touching.Clear();
        }

        static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
            {
                var c = (Collider)o;
                if (c.enabled) list.Add(c);
            }
            return list;
        }

        // One fixed step: move the bodies, then send the contact messages of pairs that started to touch.
        internal static void Simulate(float dt)
        {
            var bodies = new List<Rigidbody>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
            {
                var rb = (Rigidbody)o;
                bodies.Add(rb);
                if (!rb.isKinematic) Integrate(rb, dt);
                rb.force = Vector3.zero;
                rb.torque = Vector3.zero;
            }

            List<Collider> colliders = LiveColliders();
            var touching = new HashSet<(int, int)>();
            var events = new List<(Collider, Collider)>();
            foreach (Rigidbody rb in bodies)
            {
                foreach (Collider a in colliders)
                {
                    // Only colliders on the body's own object count for it, so colliders on its
                    // children raise no contacts, unlike Unity's compound colliders.
                    if (a.gameObject != rb.gameObject) continue;
                    foreach (Collider b in colliders)
                    {
                        if (b.transform.IsChildOf(rb.transform)) continue;
                        if (Ignored(a.gameObject.layer, b.gameObject.layer)) continue;
                        int ia = a.GetInstanceID(), ib = b.GetInstanceID();
                        var key = (Math.Min(ia, ib), Math.Max(ia, ib));
                        if (touching.Contains(key) || !Overlap(a, b)) continue;
                        if (!a.isTrigger && !b.isTrigger && rb.isKinematic && !HasMovingBody(b)) continue;
                        touching.Add(key);
                        if (!s_touching.Contains(key)) events.Add((a, b));
                    }
                }
            }
            s_touching = touching;

            foreach (var (a, b) in events)
            {
                if (a == null || b == null) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        static void Integrate(Rigidbody rb, float dt)
        {
            Vector3 v = rb.velocity + rb.force * (dt / rb.mass);
            if (rb.useGravity) v += gravity * dt;
            rb.velocity = v;

            // Torque is divided by mass here, while Unity divides it by the body's inertia tensor.
            Vector3 w = (rb.angularVelocity + rb.torque * (dt / rb.mass)) * Mathf.Clamp01(1f - AngularDrag * dt);
            if (w.magnitude > MaxAngularVelocity) w = w.normalized * MaxAngularVelocity;
            rb.angularVelocity = w;

            Transform t = rb.transform;
            t.position = t.position + rb.velocity * dt;
            float angle = w.magnitude * dt * Mathf.Rad2Deg;
            if (angle > 0) t.rotation = Quaternion.AngleAxis(angle, w) * t.rotation;
        }

        static bool HasMovingBody(Collider c)
        {
            Rigidbody rb = c.GetComponent<Rigidbody>();
            return rb != null && !rb.isKinematic;
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (b is SphereCollider sb) return SphereTouches(a, sb.WorldCenter, sb.WorldRadius);
            if (a is SphereCollider sa) return SphereTouches(b, sa.WorldCenter, sa.WorldRadius);
            return BoxesOverlap((BoxCollider)a, (BoxCollider)b);
        }

        static bool SphereTouches(Collider c, Vector3 centre, float radius)
        {
            return (c.ClosestPoint(centre) - centre).sqrMagnitude <= radius * radius;
        }

        // Separating axis test of two oriented boxes.
        static bool BoxesOverlap(BoxCollider a, BoxCollider b)
        {
            Quaternion ra = a.Rotation, rb = b.Rotation;
            Vector3 ha = a.HalfExtents, hb = b.HalfExtents, d = b.WorldCenter - a.WorldCenter;
            Vector3[] ua = { ra * Vector3.right, ra * Vector3.up, ra * Vector3.forward };
            Vector3[] ub = { rb * Vector3.right, rb * Vector3.up, rb * Vector3.forward };
            var axes = new List<Vector3>(ua);
            axes.AddRange(ub);
            foreach (Vector3 u in ua)
                foreach (Vector3 v in ub)
                {
                    Vector3 c = Vector3.Cross(u, v);
                    if (c.sqrMagnitude > 1e-10f) axes.Add(c.normalized);
                }
            foreach (Vector3 l in axes)
            {
                float pa = 0, pb = 0;
                for (int i = 0; i < 3; i++)
                {
                    pa += ha[i] * Math.Abs(Vector3.Dot(ua[i], l));
                    pb += hb[i] * Math.Abs(Vector3.Dot(ub[i], l));
                }
                if (Math.Abs(Vector3.Dot(d, l)) > pa + pb) return false;
            }
            return true;
        }
    }
}
