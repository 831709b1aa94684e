// Stand-in for the Unity engine: box colliders, rigidbodies falling under gravity and resting on
// what they meet (round against each other, so that they roll off), trigger and collision messages, raycasts, and an axis-aligned orthographic camera
// with its frustum planes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box collider: the box of the given size around the object, scaled and turned with it.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        public Bounds bounds
        {
            get
            {
                Vector3 half = Vector3.Scale(size, transform.lossyScale) * 0.5f, ext = Vector3.zero;
                Quaternion q = transform.rotation;
                for (int i = 0; i < 3; i++)
                {
                    var axis = new Vector3(i == 0 ? half.x : 0, i == 1 ? half.y : 0, i == 2 ? half.z : 0);
                    Vector3 r = q * axis;
                    ext = ext + new Vector3(MathF.Abs(r.x), MathF.Abs(r.y), MathF.Abs(r.z));
                }
                return new Bounds(transform.position, ext * 2);
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static float Overlap(Bounds a, Bounds b, int axis) => MathF.Min(a.max[axis], b.max[axis]) - MathF.Max(a.min[axis], b.min[axis]);

        /// <summary>Moves the bodies, lowest first, and pushes each out of what stands still or has settled below it.</summary>
        internal static void Step(float dt)
        {
            Collider[] colliders = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            var settled = colliders.Where(c => !c.isTrigger && !c.GetComponent<Rigidbody>()).ToList();
            Collider[] triggers = colliders.Where(c => c.isTrigger).ToArray();
            foreach (Collider c in colliders.Where(c => c.GetComponent<Rigidbody>()).OrderBy(c => c.transform.position.y))
            {
                Rigidbody body = c.GetComponent<Rigidbody>();
                body.velocity = body.velocity + gravity * dt;
                body.position = body.position + body.velocity * dt;
                foreach (Collider other in settled.Concat(triggers).ToArray())
                {
                    Bounds a = c.bounds, b = other.bounds;
                    bool round = !other.isTrigger && other.GetComponent<Rigidbody>();
                    Vector3 apart = a.center - b.center;
                    apart.z = 0;
                    int axis = Enumerable.Range(0, 3).OrderBy(i => Overlap(a, b, i)).First();
                    float depth = round ? a.extents.x + b.extents.x - MathF.Sqrt(apart.sqrMagnitude) : Overlap(a, b, axis);
                    if (depth <= 0 || Overlap(a, b, 2) <= 0) continue;
                    now.Add((c, other));
                    bool entered = !touching.Contains((c, other));
                    if (other.isTrigger)
                    {
                        if (entered) { other.SendMessage("OnTriggerEnter", c); c.SendMessage("OnTriggerEnter", other); }
                        continue;
                    }
                    Vector3 push = Vector3.zero, v = body.velocity;
                    push[axis] = a.center[axis] >= b.center[axis] ? depth : -depth;
                    if (round) push = apart.sqrMagnitude > 0 ? apart * (depth / MathF.Sqrt(apart.sqrMagnitude)) : new Vector3(0, depth, 0);
                    body.position = body.position + push;
                    float into = Vector3.Dot(v, push) / push.sqrMagnitude;
                    if (into < 0) v = v - push * into;
                    v.x *= 0.9f;
                    body.velocity = v;
                    // Unity passes a Collision argument to OnCollisionEnter; this stub sends the
                    // message with no argument.
                    if (entered) { c.SendMessage("OnCollisionEnter"); other.SendMessage("OnCollisionEnter"); }
                }
                settled.Add(c);
            }
            // Pairs that stop touching are simply dropped. Unlike Unity, no OnCollisionExit,
            // OnTriggerExit or Stay message is ever sent.
            touching = now;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = default;
            hit.distance = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>())
            {
                Bounds b = c.bounds;
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (MathF.Abs(ray.direction[i]) < 1e-9f)
                    {
                        if (ray.origin[i] < b.min[i] || ray.origin[i] > b.max[i]) near = far + 1;
                        continue;
                    }
                    float t1 = (b.min[i] - ray.origin[i]) / ray.direction[i], t2 = (b.max[i] - ray.origin[i]) / ray.direction[i];
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                // A ray whose origin lies inside a box gives near 0 and counts as a hit at
                // distance 0. Unity does not report colliders that contain the ray's origin.
                if (near <= far && near < hit.distance) { hit.collider = c; hit.distance = near; }
            }
            return hit.collider != null;
        }
    }

    /// <summary>An orthographic camera looking along +z, unturned.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000;

        public static Camera main => Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 c = transform.position;
            var origin = new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + nearClipPlane);
            return new Ray(origin, new Vector3(0, 0, 1));
        }

        internal Plane[] FrustumPlanes()
        {
            Vector3 c = transform.position;
            return new[]
            {
                new Plane(new Vector3(1, 0, 0), -(c.x - HalfWidth)), new Plane(new Vector3(-1, 0, 0), c.x + HalfWidth),
                new Plane(new Vector3(0, 1, 0), -(c.y - orthographicSize)), new Plane(new Vector3(0, -1, 0), c.y + orthographicSize),
                new Plane(new Vector3(0, 0, 1), -(c.z + nearClipPlane)), new Plane(new Vector3(0, 0, -1), c.z + farClipPlane),
            };
        }
    }

    public static class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera) => camera.FrustumPlanes();

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) => planes.All(p =>
        {
            Vector3 far = bounds.center;
            for (int i = 0; i < 3; i++) far[i] += p.normal[i] >= 0 ? bounds.extents[i] : -bounds.extents[i];
            return Vector3.Dot(p.normal, far) + p.distance >= 0;
        });
    }
}
