// Stand-in for the Unity engine API (UnityEngine): rigidbodies and sphere colliders with plain physics.
// Bodies fall under gravity and move with their velocity; overlapping spheres are pushed apart and raise
// OnCollisionEnter, or OnTriggerEnter where one is a trigger, on both sides once per contact.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
        FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1;
        public bool useGravity = true, isKinematic;
        public RigidbodyConstraints constraints;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        internal Vector3 Free(Vector3 v) => new Vector3(
            (constraints & RigidbodyConstraints.FreezePositionX) != 0 ? 0 : v.x,
            (constraints & RigidbodyConstraints.FreezePositionY) != 0 ? 0 : v.y,
            (constraints & RigidbodyConstraints.FreezePositionZ) != 0 ? 0 : v.z);

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float dt = Time.fixedDeltaTime;
            // Force and Acceleration change the velocity at once here, scaled by one fixed step,
            // while Unity accumulates them and applies them at its next physics step.
            velocity += mode switch
            {
                ForceMode.Force => force * (dt / mass),
                ForceMode.Acceleration => force * dt,
                ForceMode.Impulse => force / mass,
                _ => force
            };
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * force, mode);

        /// <summary>
        /// Torque is divided by mass here rather than by the inertia tensor that Unity uses, so the
        /// body's shape plays no part.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque) => angularVelocity += transform.rotation * torque * (Time.fixedDeltaTime / mass);

        /// <summary>
        /// upwardsModifier tilts the push direction upward here, while Unity treats the explosion
        /// as centred that many units below its real position.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode = ForceMode.Force)
        {
            var away = position - explosionPosition;
            if (away.magnitude <= explosionRadius)
                AddForce((away.normalized + Vector3.up * upwardsModifier).normalized * explosionForce * (1 - away.magnitude / explosionRadius), mode);
        }

        internal void Integrate(float dt)
        {
            if (useGravity) velocity += Physics.gravity * dt;
            velocity = Free(velocity);
            position += velocity * dt;
            if ((constraints & RigidbodyConstraints.FreezeRotation) == 0 && angularVelocity.sqrMagnitude > 0)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger, enabled = true;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.gameObject.rigidbody) return t.gameObject.rigidbody;
                return null;
            }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
        internal Vector3 worldCenter => transform.position + transform.rotation * center;
        internal float worldRadius => radius * transform.scale;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Only SphereCollider takes part in overlap, raycast and contact tests here, so other
        /// collider types are never found, unlike in Unity.
        /// </summary>
        static SphereCollider[] Colliders() =>
            Engine.Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<SphereCollider>()).Where(c => c.enabled).ToArray();

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c => (c.worldCenter - position).magnitude <= c.worldRadius + radius).ToArray<Collider>();

        // A ray that starts inside a sphere does not hit it.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity)
        {
            var hits = new List<RaycastHit>();
            var d = direction.normalized;
            foreach (var c in Colliders())
            {
                Vector3 oc = origin - c.worldCenter;
                float r = c.worldRadius, b = Vector3.Dot(oc, d), disc = b * b - (oc.sqrMagnitude - r * r);
                if (oc.magnitude < r || disc < 0) continue;
                float t = -b - (float)Math.Sqrt(disc);
                if (t < 0 || t > maxDistance) continue;
                var point = origin + d * t;
                hits.Add(new RaycastHit { point = point, normal = (point - c.worldCenter) / r, distance = t, collider = c });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            var hits = RaycastAll(origin, direction, maxDistance);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);

        internal static void Step(float dt)
        {
            foreach (var body in Engine.Scene.Where(g => g.activeInHierarchy).Select(g => g.rigidbody).Where(r => r && !r.isKinematic).ToArray())
                body.Integrate(dt);
            var all = Colliders();
            contacts.RemoveWhere(p => !p.Item1 || !p.Item2);
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    Touch(all[i], all[j]);
        }

        static void Touch(SphereCollider a, SphereCollider b)
        {
            Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
            bool movesA = ra && !ra.isKinematic, movesB = rb && !rb.isKinematic, trigger = a.isTrigger || b.isTrigger;
            if ((!ra && !rb) || ra == rb || !a || !b) return;
            Vector3 between = a.worldCenter - b.worldCenter;
            float depth = a.worldRadius + b.worldRadius - between.magnitude;
            if (depth <= 0 || (!trigger && !movesA && !movesB))
            {
                contacts.Remove((a, b));
                return;
            }
            bool entered = contacts.Add((a, b));
            if (trigger)
            {
                if (!entered) return;
                a.gameObject.SendMessage("OnTriggerEnter", b);
                if (a && b) b.gameObject.SendMessage("OnTriggerEnter", a);
                return;
            }
            var normal = between.sqrMagnitude > 0 ? between.normalized : Vector3.up;
            Vector3 va = movesA ? ra.velocity : Vector3.zero, vb = movesB ? rb.velocity : Vector3.zero;
            float share = movesA && movesB ? 0.5f : 1, approach = Vector3.Dot(va - vb, normal);
            if (movesA) { ra.position += ra.Free(normal * depth * share); if (approach < 0) ra.velocity -= normal * approach * share; }
            if (movesB) { rb.position -= rb.Free(normal * depth * share); if (approach < 0) rb.velocity += normal * approach * share; }
            if (!entered) return;
            var point = b.worldCenter + normal * b.worldRadius;
            a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b, relativeVelocity = va - vb, contacts = new[] { new ContactPoint { point = point, normal = normal } } });
            if (a && b) b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a, relativeVelocity = vb - va, contacts = new[] { new ContactPoint { point = point, normal = -normal } } });
        }
    }
}
