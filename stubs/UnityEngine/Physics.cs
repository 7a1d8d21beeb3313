// A plain stand-in for the Unity engine: axis-aligned box physics, raycasts, trigger, collision and mouse messages, and the camera's projection.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeRotationX = 16,
        FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Stored but never read: Step moves positions only and never rotates a body, so these
        /// flags change nothing, unlike Unity.
        /// </summary>
        public RigidbodyConstraints constraints;
        public bool useGravity = true;
        public float mass = 1;

        public void AddForce(Vector3 force) => velocity += force / mass * Time.deltaTime;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        // The nearest Rigidbody on its object or a parent.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t is not null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody>();
                    if (body is not null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal virtual Vector3 extents => Vector3.zero;

        // World bounds from the object's world position and scale; rotation is left out.
        internal (Vector3 min, Vector3 max) Bounds()
        {
            var scale = transform.lossyScale;
            scale = new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z));
            var middle = transform.position + Vector3.Scale(scale, center);
            var half = Vector3.Scale(scale, extents);
            return (middle - half, middle + half);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 extents => size / 2;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 extents => new Vector3(radius, radius, radius);
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2;
        /// <summary>
        /// The capsule becomes a box of its radius across and its height tall on the y axis, unlike
        /// Unity's rounded capsule, which can also lie along x or z.
        /// </summary>
        internal override Vector3 extents => new Vector3(radius, Math.Max(height / 2, radius), radius);
    }

    /// <summary>
    /// Only the other object is given; Unity's Collision also carries contacts, impulse and
    /// relative velocity.
    /// </summary>
    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Fixed, while Unity lets Physics.gravity be set.
        /// </summary>
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>(), contacts = new HashSet<(Collider, Collider)>();
        static GameObject pressed;

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity) => Raycast(origin, direction, out _, maxDistance);
        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

        // The nearest collider whose bounds the ray enters; one whose bounds hold the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            direction = direction.normalized;
            foreach (var collider in Engine.All<Collider>().Where(c => c.enabled))
            {
                var (min, max) = collider.Bounds();
                float enter = 0, exit = float.PositiveInfinity;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    inside &= origin[i] >= min[i] && origin[i] <= max[i];
                    float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
                    if (direction[i] == 0)
                    {
                        exit = origin[i] < min[i] || origin[i] > max[i] ? -1 : exit;
                        continue;
                    }
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (!inside && enter <= exit && enter <= maxDistance)
                {
                    maxDistance = enter;
                    hit.collider = collider;
                }
            }
            return hit.collider is not null;
        }

        static float Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b, int axis) => Math.Min(a.max[axis] - b.min[axis], b.max[axis] - a.min[axis]);

        internal static void Step()
        {
            var colliders = Engine.All<Collider>().Where(c => c.enabled).ToList();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToList();
            // Only solid colliders without a Rigidbody become walls, so two bodies pass through
            // each other here, where Unity would push them apart.
            var walls = colliders.Where((c, i) => !c.isTrigger && bodies[i] is null).Select(c => c.Bounds()).ToList();
            foreach (var body in Engine.All<Rigidbody>())
            {
                if (body.useGravity)
                {
                    body.velocity += gravity * Time.deltaTime;
                }
                body.transform.position += body.velocity * Time.deltaTime;
                foreach (var own in colliders.Where((c, i) => !c.isTrigger && bodies[i] == body))
                {
                    foreach (var b in walls)
                    {
                        var a = own.Bounds();
                        var overlaps = Enumerable.Range(0, 3).Select(i => Overlap(a, b, i)).ToArray();
                        if (overlaps.Min() > 0)
                        {
                            int axis = Array.IndexOf(overlaps, overlaps.Min());
                            var push = Vector3.zero;
                            push[axis] = a.min[axis] + a.max[axis] < b.min[axis] + b.max[axis] ? -overlaps[axis] : overlaps[axis];
                            body.transform.position += push;
                            body.velocity[axis] = 0;
                        }
                    }
                }
            }

            // The scene keeps its order, so a pair is named the same way in every step.
            var nowTriggers = new HashSet<(Collider, Collider)>();
            var nowContacts = new HashSet<(Collider, Collider)>();
            var bounds = colliders.Select(c => c.Bounds()).ToList();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    if (bodies[i] == bodies[j])
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    float tolerance = trigger ? 0 : 0.01f;
                    if (Enumerable.Range(0, 3).All(k => Overlap(bounds[i], bounds[j], k) > -tolerance))
                    {
                        (trigger ? nowTriggers : nowContacts).Add((a, b));
                    }
                }
            }
            foreach (var pair in nowTriggers.Where(p => !triggers.Contains(p)))
            {
                Tell(pair, "OnTriggerEnter");
            }
            foreach (var pair in triggers.Where(p => !nowTriggers.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
            {
                Tell(pair, "OnTriggerExit");
            }
            foreach (var pair in nowContacts)
            {
                if (!contacts.Contains(pair))
                {
                    Tell(pair, "OnCollisionEnter");
                }
                Tell(pair, "OnCollisionStay");
            }
            triggers = nowTriggers;
            contacts = nowContacts;
        }

        // Both colliders hear of each other, on their own objects and on their Rigidbody's.
        static void Tell((Collider, Collider) pair, string message)
        {
            foreach (var (to, other) in new[] { pair, (pair.Item2, pair.Item1) })
            {
                object arg = message.StartsWith("OnCollision") ? new Collision { gameObject = (other.attachedRigidbody ?? (Component)other).gameObject } : other;
                Engine.Send(to.gameObject, message, arg, true);
                var body = to.attachedRigidbody;
                if (body is not null && body.gameObject != to.gameObject)
                {
                    Engine.Send(body.gameObject, message, arg, true);
                }
            }
        }

        internal static void Mouse()
        {
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                pressed = Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit) ? hit.collider.gameObject : null;
                if (pressed is not null)
                {
                    Engine.Send(pressed, "OnMouseDown", null, false);
                }
            }
            else if (Input.GetKey(KeyCode.Mouse0) && pressed != null)
            {
                Engine.Send(pressed, "OnMouseDrag", null, false);
            }
        }

        internal static void Clear()
        {
            triggers.Clear();
            contacts.Clear();
            pressed = null;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// A fixed 800 by 600 screen, where Unity uses the actual screen or target size.
        /// </summary>
        const float width = 800, height = 600;
        public bool orthographic;
        public float fieldOfView = 60, orthographicSize = 5;

        public static Camera main => Engine.All<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        // Pixels to one world unit, at distance z in front of the camera.
        float PixelsPerUnit(float z) => orthographic ? height / 2 / orthographicSize : height / 2 / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) / z;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = transform.rotation.Inverse() * (position - transform.position);
            float scale = PixelsPerUnit(local.z);
            return new Vector3(width / 2 + local.x * scale, height / 2 + local.y * scale, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float scale = PixelsPerUnit(position.z);
            return transform.position + transform.rotation * new Vector3((position.x - width / 2) / scale, (position.y - height / 2) / scale, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var origin = ScreenToWorldPoint(new Vector3(position.x, position.y, 0));
            return new Ray(origin, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - origin);
        }
    }
}
