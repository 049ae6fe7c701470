// Stand-in for Unity's engine: colliders as axis-aligned boxes, raycasts, rigidbodies that move by
// their velocity and stop at colliders, collision messages, the character controller and the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        public Rigidbody attachedRigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }

        internal virtual Vector3 Center { get { return Vector3.zero; } }
        internal virtual Vector3 Extents { get { return Vector3.one * 0.5f; } }

        internal Vector3 Min(Vector3 offset)
        {
            // The box stays axis-aligned: its centre turns with the transform, but its extents
            // neither rotate nor scale. Unity's box collider turns and scales with its transform.
            return transform.position + offset + transform.rotation * Center - Extents;
        }

        internal Vector3 Max(Vector3 offset)
        {
            return transform.position + offset + transform.rotation * Center + Extents;
        }

        internal bool Overlaps(Collider other, Vector3 offset)
        {
            Vector3 a0 = Min(offset), a1 = Max(offset), b0 = other.Min(Vector3.zero), b1 = other.Max(Vector3.zero);
            return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
        }

        // The fraction of a move that brings this box a skin short of another that it does not yet overlap.
        internal float Reach(Collider other, Vector3 motion)
        {
            Vector3 a0 = Min(Vector3.zero), a1 = Max(Vector3.zero), b0 = other.Min(Vector3.zero), b1 = other.Max(Vector3.zero);
            float reach = 0f;
            for (int i = 0; i < 3; i++)
                if (motion[i] != 0f)
                    reach = Math.Max(reach, motion[i] > 0f ? (b0[i] - a1[i]) / motion[i] : (b1[i] - a0[i]) / motion[i]);
            return Math.Max(0f, reach - 0.001f / motion.magnitude);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Extents { get { return size * 0.5f; } }
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        internal override Vector3 Center { get { return center; } }
        /// <summary>
        /// A box of the capsule's radius and half height stands in for it. Unity's character
        /// controller is a capsule with rounded ends.
        /// </summary>
        internal override Vector3 Extents { get { return new Vector3(radius, height / 2, radius); } }

        // Moves until the move runs into colliders, stopping a skin short of the first; each of them is
        // reported by OnControllerColliderHit.
        public CollisionFlags Move(Vector3 motion)
        {
            List<Collider> hits = Physics.Colliders().Where(c => Physics.Blocks(this, c) && Overlaps(c, motion) && !Overlaps(c, Vector3.zero)).ToList();
            if (hits.Count == 0)
            {
                transform.position += motion;
                return CollisionFlags.None;
            }
            transform.position += motion * hits.Min(c => Reach(c, motion));
            foreach (Collider c in hits)
            {
                ControllerColliderHit hit = new ControllerColliderHit { collider = c };
                foreach (MonoBehaviour m in gameObject.components.OfType<MonoBehaviour>().ToList())
                    EngineHost.Call(m, "OnControllerColliderHit", hit);
            }
            // Every blocked move reports Sides. Unity also reports Below or Above, depending on
            // where the controller was touched.
            return CollisionFlags.Sides;
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    public class Collision
    {
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1f;
        public RigidbodyConstraints constraints;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void AddForce(Vector3 force)
        {
            velocity += force / mass * EngineHost.FrameStep;
        }

        public void AddRelativeForce(Vector3 force)
        {
            AddForce(transform.rotation * force);
        }

        public void MovePosition(Vector3 position)
        {
            // The body jumps to the new position at once, whereas Unity moves it during the next
            // physics step.
            transform.position = position;
        }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        private static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        internal static List<Collider> Colliders()
        {
            return EngineHost.Components<Collider>().Where(c => c.enabled).ToList();
        }

        // Whether two colliders meet: not the same object or hierarchy, and not ignored.
        internal static bool Blocks(Collider a, Collider b)
        {
            // Colliders under one root never meet here. Unity lets colliders in one hierarchy
            // collide unless they belong to the same Rigidbody.
            return a.transform.root != b.transform.root && !ignored.Contains((a, b)) && !ignored.Contains((b, a));
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
            IgnoreCollision(collider1, collider2, true);
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            if (ignore)
                ignored.Add((collider1, collider2));
            else
                ignored.Remove((collider1, collider2));
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
        }

        // The nearest collider on the ray within maxDistance and layerMask; a ray that starts inside
        // a collider does not hit it.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero)
                return false;
            float best = maxDistance;
            foreach (Collider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 min = c.Min(Vector3.zero), max = c.Max(Vector3.zero);
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                int axis = 0;
                for (int i = 0; i < 3; i++)
                {
                    float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z;
                    float v = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float lo = i == 0 ? min.x : i == 1 ? min.y : min.z;
                    float hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                    if (Math.Abs(v) < 1e-9f)
                    {
                        if (o < lo || o > hi)
                            far = float.NegativeInfinity;
                        continue;
                    }
                    float t0 = Math.Min((lo - o) / v, (hi - o) / v), t1 = Math.Max((lo - o) / v, (hi - o) / v);
                    if (t0 > near)
                    {
                        near = t0;
                        axis = i;
                    }
                    far = Math.Min(far, t1);
                }
                if (near > 0f && near <= far && near <= best)
                {
                    best = near;
                    float s = -Math.Sign(axis == 0 ? d.x : axis == 1 ? d.y : d.z);
                    Vector3 normal = axis == 0 ? new Vector3(s, 0, 0) : axis == 1 ? new Vector3(0, s, 0) : new Vector3(0, 0, s);
                    hitInfo = new RaycastHit { point = origin + d * near, normal = normal, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        // One physics step: each rigidbody falls and moves by its velocity, stopping where it meets
        // colliders on each axis; OnCollisionEnter goes to both sides, at the point where they meet,
        // when two colliders come to touch.
        internal static void Step(float dt)
        {
            List<Collider> colliders = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody body in EngineHost.Components<Rigidbody>().Where(b => !b.isKinematic))
            {
                if (body.useGravity)
                    body.velocity += gravity * dt;
                Collider own = body.GetComponent<Collider>();
                Vector3 move = body.velocity * dt;
                RigidbodyConstraints[] frozen = { RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ };
                for (int i = 0; i < 3; i++)
                {
                    Vector3 step = i == 0 ? new Vector3(move.x, 0, 0) : i == 1 ? new Vector3(0, move.y, 0) : new Vector3(0, 0, move.z);
                    if ((body.constraints & frozen[i]) != 0 || step == Vector3.zero)
                        continue;
                    List<Collider> hit = own == null ? new List<Collider>() : colliders.Where(c => Blocks(own, c) && own.Overlaps(c, step) && !own.Overlaps(c, Vector3.zero)).ToList();
                    if (hit.Count == 0)
                    {
                        body.transform.position += step;
                        continue;
                    }
                    body.transform.position += step * hit.Min(c => own.Reach(c, step));
                    body.velocity = i == 0 ? new Vector3(0, body.velocity.y, body.velocity.z) : i == 1 ? new Vector3(body.velocity.x, 0, body.velocity.z) : new Vector3(body.velocity.x, body.velocity.y, 0);
                    foreach (Collider c in hit)
                        now.Add(Pair(own, c));
                }
            }
            foreach (Collider a in colliders.Where(c => c.attachedRigidbody != null))
                foreach (Collider b in colliders)
                    if (a != b && Blocks(a, b) && a.Overlaps(b, Vector3.zero))
                        now.Add(Pair(a, b));
            foreach ((Collider a, Collider b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                Vector3 point = Meeting(a, b);
                Send(a, b, point);
                Send(b, a, point);
            }
            touching = now;
        }

        // Where two colliders meet: the midpoint of their centres, brought into the box that both span.
        private static Vector3 Meeting(Collider a, Collider b)
        {
            Vector3 a0 = a.Min(Vector3.zero), a1 = a.Max(Vector3.zero), b0 = b.Min(Vector3.zero), b1 = b.Max(Vector3.zero);
            float[] p = new float[3];
            for (int i = 0; i < 3; i++)
                p[i] = Math.Max(Math.Max(a0[i], b0[i]), Math.Min((a0[i] + a1[i] + b0[i] + b1[i]) / 4, Math.Min(a1[i], b1[i])));
            return new Vector3(p[0], p[1], p[2]);
        }

        private static (Collider, Collider) Pair(Collider a, Collider b)
        {
            return a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
        }

        private static void Send(Collider self, Collider other, Vector3 point)
        {
            if (self.destroyed)
                return;
            Collision collision = new Collision { contacts = new[] { new ContactPoint { point = point, otherCollider = other } } };
            foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (m.enabled)
                    EngineHost.Call(m, "OnCollisionEnter", collision);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get { return EngineHost.Components<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        private float Tan
        {
            get { return Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad); }
        }

        private float Aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 local = new Vector3((position.x * 2 - 1) * Tan * Aspect, (position.y * 2 - 1) * Tan, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / (local.z * Tan * Aspect) * 0.5f + 0.5f) * Screen.width,
                (local.y / (local.z * Tan) * 0.5f + 0.5f) * Screen.height, local.z);
        }
    }
}
