// Stand-in for Unity's physics and navigation: sphere colliders, rays, overlap messages, a body that
// turns under torque, and a navmesh that is flat ground. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A sphere of radius around its object's position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision { }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public Transform transform;
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public float angularDrag = 0.05f;
        /// <summary>
        /// AddTorque divides by mass here, whereas Unity scales torque by the body's inertia
        /// tensor.
        /// </summary>
        internal Vector3 angularVelocity;

        /// <summary>The torque turns the body over the following fixed steps.</summary>
        public void AddTorque(Vector3 torque) => angularVelocity += torque * (Time.deltaTime / mass);
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders => GameObject.Active.SelectMany(g => g.components.OfType<Collider>());

        /// <summary>The nearest collider along the ray, leaving out those the origin lies inside.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            var d = direction.normalized;
            float best = maxDistance;
            foreach (var c in Colliders)
            {
                var oc = origin - c.transform.position;
                float b = System.Numerics.Vector3.Dot(oc.N, d.N), cc = oc.N.LengthSquared() - c.radius * c.radius, disc = b * b - cc;
                if (cc < 0 || disc < 0) continue;
                float t = -b - MathF.Sqrt(disc);
                if (t < 0 || t > best) continue;
                best = t;
                hit = new RaycastHit { point = origin + d * t, collider = c, transform = c.transform };
            }
            return hit.collider != null;
        }

        /// <summary>One fixed step: bodies turn, and colliders that begin to overlap are told.</summary>
        internal static void Step()
        {
            foreach (var body in GameObject.Active.SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
            {
                var w = body.angularVelocity;
                if (w.magnitude > 0)
                    body.transform.rotation = Quaternion.Q(System.Numerics.Quaternion.CreateFromAxisAngle(w.normalized.N, w.magnitude * Time.deltaTime)) * body.transform.rotation;
                body.angularVelocity = w * Math.Max(0, 1 - body.angularDrag * Time.deltaTime);
            }
            var all = Colliders.ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    if (all[i].gameObject != all[j].gameObject
                        && Vector3.Distance(all[i].transform.position, all[j].transform.position) < all[i].radius + all[j].radius)
                        now.Add((all[i], all[j]));
            foreach (var (a, b) in now.Except(touching).ToArray())
            {
                bool trigger = a.isTrigger || b.isTrigger;
                Tell(a, b, trigger);
                Tell(b, a, trigger);
            }
            touching = now;
        }

        /// <summary>
        /// Only enter messages are sent here, and neither side needs a Rigidbody. Unity also sends
        /// stay and exit messages and needs a Rigidbody on one side.
        /// </summary>
        static void Tell(Collider self, Collider other, bool trigger)
        {
            if (self.destroyed) return;
            foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (trigger) Host.Call(m, "OnTriggerEnter", other);
                else Host.Call(m, "OnCollisionEnter", new Collision());
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        /// <summary>
        /// Stop does nothing here and the agent never moves, whereas a Unity agent walks its path
        /// at speed and Stop halts it.
        /// </summary>
        public void Stop(bool stopUpdates) { }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
    }

    /// <summary>The navmesh is flat ground at y = 0.</summary>
    public static class NavMesh
    {
        /// <summary>
        /// The areaMask is ignored here, unlike Unity.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
            return Math.Abs(sourcePosition.y) <= maxDistance;
        }
    }
}
