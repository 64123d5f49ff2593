// Stand-in for the Unity engine (not Unity's code): plain physics with no solver. Colliders are
// boxes along the world axes; velocity moves a body; touches raise OnCollisionEnter once.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeAll = 126
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool isKinematic;
        public bool freezeRotation;
        public RigidbodyConstraints constraints;
        internal Vector3? last;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void AddForce(Vector3 force) { velocity += force / mass * 0.02f; }
        public void MovePosition(Vector3 p)
        {
            Vector3 c = transform.position;
            transform.position = new Vector3(Frozen(RigidbodyConstraints.FreezePositionX) ? c.x : p.x,
                Frozen(RigidbodyConstraints.FreezePositionY) ? c.y : p.y, Frozen(RigidbodyConstraints.FreezePositionZ) ? c.z : p.z);
        }
        bool Frozen(RigidbodyConstraints axis) => (constraints & axis) != 0;
        internal override void Copied() { last = null; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal Vector3 Min => transform.position + center - size / 2f;
        internal Vector3 Max => transform.position + center + size / 2f;
        internal Rigidbody Body
        {
            get { for (Transform t = transform; t != null; t = t.parent) { var b = t.GetComponent<Rigidbody>(); if (b) return b; } return null; }
        }
    }

    public sealed class BoxCollider : Collider { }

    public struct ContactPoint { public Vector3 point; }

    public sealed class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public ContactPoint[] contacts { get; internal set; }
    }

    public static class Physics
    {
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();
        static (int, int) Pair(Collider a, Collider b) => a.id < b.id ? (a.id, b.id) : (b.id, a.id);

        public static void IgnoreCollision(Collider a, Collider b) { ignored.Add(Pair(a, b)); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance);

        /// <summary>The nearest enabled collider of an active object; one that the ray starts in is passed over.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (Collider c in Colliders())
            {
                if (Enter(ray.origin, ray.direction, c.Min, c.Max, out float t, out Vector3 normal) && t > 0 && t <= maxDistance && t < hitInfo.distance)
                    hitInfo = new RaycastHit { distance = t, point = ray.origin + ray.direction * t, normal = normal, collider = c };
            }
            return hitInfo.collider != null;
        }

        /// <summary>Where a line from origin along direction enters the box (t in units of direction).</summary>
        static bool Enter(Vector3 origin, Vector3 direction, Vector3 min, Vector3 max, out float t, out Vector3 normal)
        {
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity; int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0) { if (o[i] < lo[i] || o[i] > hi[i]) { t = 0; normal = Vector3.zero; return false; } continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > near) { near = t1; axis = i; }
                if (t2 < far) far = t2;
            }
            t = near;
            float[] n = new float[3];
            n[axis] = d[axis] > 0 ? -1 : 1;
            normal = new Vector3(n[0], n[1], n[2]);
            return near <= far && far >= 0;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 a0 = a.Min, a1 = a.Max, b0 = b.Min, b1 = b.Max;
            return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
        }

        /// <summary>Whether a, moved by its body this frame, crossed b on the way; at is where it met b.</summary>
        static bool Crossed(Collider a, Rigidbody body, Collider b, out Vector3 at)
        {
            at = Vector3.zero;
            if (body == null || body.last == null) return false;
            Vector3 move = body.position - body.last.Value, half = a.size / 2f, now = a.transform.position + a.center;
            if (move.magnitude == 0 || !Enter(now - move, move, b.Min - half, b.Max + half, out float t, out _) || t < 0 || t > 1) return false;
            at = now - move + move * t;
            return true;
        }

        internal static IEnumerable<Collider> Colliders() =>
            Host.Active().SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled);

        internal static void Reset() { ignored.Clear(); touching.Clear(); }

        /// <summary>One physics step: velocity moves bodies, then every new touch raises OnCollisionEnter on both objects.</summary>
        internal static void Step()
        {
            Rigidbody[] bodies = Host.Active().Select(o => o.GetComponent<Rigidbody>()).Where(b => b).ToArray();
            foreach (Rigidbody b in bodies)
                if (!b.isKinematic) b.position += b.velocity * Time.deltaTime;
            Collider[] all = Colliders().ToArray();
            var now = new HashSet<(int, int)>();
            var raised = new List<(Collider, Collider, Vector3)>();
            for (int i = 0; i < all.Length; i++)
            {
                Rigidbody bi = all[i].Body;
                for (int j = i + 1; j < all.Length; j++)
                {
                    Rigidbody bj = all[j].Body;
                    (int, int) pair = Pair(all[i], all[j]);
                    // Any two colliders on different bodies (one may have none) raise the message,
                    // even a kinematic body against a bodyless collider, which in Unity raises no
                    // collision message.
                    if (bi == bj || ignored.Contains(pair)) continue;
                    Vector3 at;
                    if (Overlap(all[i], all[j])) at = (Max(all[i].Min, all[j].Min) + Min(all[i].Max, all[j].Max)) / 2f;
                    else if (!Crossed(all[i], bi, all[j], out at) && !Crossed(all[j], bj, all[i], out at)) continue;
                    now.Add(pair);
                    if (!touching.Contains(pair)) raised.Add((all[i], all[j], at));
                }
            }
            touching = now;
            foreach (Rigidbody b in bodies) b.last = b.position;
            foreach (var (a, b, at) in raised)
            {
                var contacts = new[] { new ContactPoint { point = at } };
                Host.Message(a.gameObject, "OnCollisionEnter", new Collision { collider = b, contacts = contacts });
                Host.Message(b.gameObject, "OnCollisionEnter", new Collision { collider = a, contacts = contacts });
            }
        }
        static Vector3 Max(Vector3 a, Vector3 b) => new Vector3(System.Math.Max(a.x, b.x), System.Math.Max(a.y, b.y), System.Math.Max(a.z, b.z));
        static Vector3 Min(Vector3 a, Vector3 b) => new Vector3(System.Math.Min(a.x, b.x), System.Math.Min(a.y, b.y), System.Math.Min(a.z, b.z));
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>
        /// The MainCamera tag alone decides; Unity also requires the camera to be enabled.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        /// <summary>
        /// The point is ignored: the ray always runs from the camera's position along its forward,
        /// whereas Unity casts through the given viewport point.
        /// </summary>
        public Ray ViewportPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
    }

    public sealed class Terrain : Component
    {
        public static Terrain activeTerrain => Host.Active().Select(o => o.GetComponent<Terrain>()).FirstOrDefault(t => t);
        /// <summary>
        /// The argument is ignored and the terrain's own y comes back, whereas Unity reads the
        /// heightmap under that point.
        /// </summary>
        public float SampleHeight(Vector3 worldPosition) => transform.position.y;
    }
}
