// Stand-in for Unity's engine, not Unity's code: bodies, box colliders, contacts and rays.
using System;
using System.Collections.Generic;
using System.Linq;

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

        static float Half(Collider box, int axis) => box.transform.localScale[axis] / 2;

        /// <summary>How far apart two boxes are along an axis; below zero where they overlap.</summary>
        static float Gap(Collider a, Collider b, int axis) =>
            Math.Abs(a.transform.position[axis] - b.transform.position[axis]) - Half(a, axis) - Half(b, axis);

        /// <summary>
        /// One fixed step: bodies fall and move, are pushed out of colliders that have no body, and each pair
        /// of colliders that touch, one with a body, gets OnCollisionEnter at first and OnCollisionStay after.
        /// </summary>
        internal static void Step()
        {
            float seconds = (float)step;
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
            {
                if (body.useGravity)
                {
                    body.linearVelocity -= Vector3.up * (9.81f * seconds);
                }
                body.position += body.linearVelocity * seconds;
            }
            List<Collider> colliders = Engine.Live<Collider>();
            HashSet<Collider> withBody = colliders.Where(c => c.GetComponent<Rigidbody>() != null).ToHashSet();
            foreach (Collider moving in withBody)
            {
                foreach (Collider still in colliders.Where(c => !withBody.Contains(c)))
                {
                    PushOut(moving, still);
                }
            }
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((withBody.Contains(a) || withBody.Contains(b)) && Enumerable.Range(0, 3).All(axis => Gap(a, b, axis) <= 0.01f))
                    {
                        touching.Add((a, b));
                        string message = contacts.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
                        Tell(a, b, message);
                        Tell(b, a, message);
                    }
                }
            }
            contacts.Clear();
            contacts.UnionWith(touching);
        }

        static void Tell(Collider receiver, Collider other, string message)
        {
            foreach (MonoBehaviour behaviour in receiver.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(behaviour, message, new Collision { gameObject = other.gameObject });
            }
        }

        /// <summary>Moves the body out along the axis of least overlap and zeroes its velocity along it.</summary>
        static void PushOut(Collider moving, Collider still)
        {
            int axis = 0;
            float least = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float overlap = -Gap(moving, still, i);
                if (overlap <= 0)
                {
                    return;
                }
                if (overlap < least)
                {
                    least = overlap;
                    axis = i;
                }
            }
            Rigidbody body = moving.GetComponent<Rigidbody>();
            Vector3 position = body.position, velocity = body.linearVelocity;
            position[axis] += position[axis] >= still.transform.position[axis] ? least : -least;
            velocity[axis] = 0;
            body.position = position;
            body.linearVelocity = velocity;
        }

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity, -1);

        /// <summary>The nearest active collider the ray enters; boxes that contain the origin are skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            direction = direction.normalized;
            float nearest = maxDistance;
            // Every object is on layer 0, "Default".
            if ((layerMask & 1) == 0)
            {
                return false;
            }
            foreach (Collider box in Engine.Live<Collider>())
            {
                float enter = 0, exit = float.MaxValue;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float near = box.transform.position[i] - Half(box, i) - origin[i], far = near + 2 * Half(box, i);
                    inside &= near < 0 && far > 0;
                    if (Math.Abs(direction[i]) < 1e-6f)
                    {
                        exit = near > 0 || far < 0 ? -1 : exit;
                        continue;
                    }
                    enter = Math.Max(enter, Math.Min(near / direction[i], far / direction[i]));
                    exit = Math.Min(exit, Math.Max(near / direction[i], far / direction[i]));
                }
                if (!inside && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hit = new RaycastHit { point = origin + direction * enter, collider = box };
                }
            }
            return hit.collider != null;
        }

        /// <summary>Whether any active collider box lies within radius of the point.</summary>
        public static bool CheckSphere(Vector3 position, float radius) => Engine.Live<Collider>().Any(box =>
            Enumerable.Range(0, 3).Sum(i => Math.Pow(Math.Max(0, Math.Abs(position[i] - box.transform.position[i]) - Half(box, i)), 2)) <= radius * radius);
    }

    public static class LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        /// <summary>A name that is not a layer adds no bit.</summary>
        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(name => Array.IndexOf(builtIn, name)).Where(layer => layer >= 0).Aggregate(0, (mask, layer) => mask | 1 << layer);
    }

    public class Camera : Component
    {
        /// <summary>From the camera through the screen point, with a 60 degree vertical field of view.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(Math.PI / 6);
            float x = (position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height, y = (position.y / Screen.height * 2 - 1) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }
    }
}
