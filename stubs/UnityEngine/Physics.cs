// Stand-in for Unity's engine, not Unity's code: bodies, box colliders, contacts and rays.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    /// <summary>Mass 1; gravity pulls velocity.y down by 9.81 per second.</summary>
    public class Rigidbody : Component
    {
        public Vector3 linearVelocity { get; set; }
        public bool useGravity { get; set; } = true;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector3 force, ForceMode mode) => linearVelocity += force;
    }

    /// <summary>An axis-aligned box: the object's position is its centre, its scale its size.</summary>
    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider.transform;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public static class Physics
    {
        internal const double step = 0.02;
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Step()
        {
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity, -1);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            return false;
        }

        public static bool CheckSphere(Vector3 position, float radius) => false;
    }

    public static class LayerMask
    {
        public static int GetMask(params string[] layerNames) => 0;
    }

    public class Camera : Component
    {
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
    }
}
