// Stand-in for the game engine's physics (namespace UnityEngine), small: sphere colliders and
// triggers, OverlapSphere, and rigidbodies that an explosion pushes and the frame moves.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>A sphere of the given radius around its object, or a trigger of that size.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>Pushes away from the explosion, with a force falling to nothing at its radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance == 0f || distance >= explosionRadius) return;
            velocity += away / distance * explosionForce * (1f - distance / explosionRadius) * Time.deltaTime;
        }
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider trigger, Collider other)> touching = new HashSet<(Collider, Collider)>();

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            SceneRunner.Live<Collider>().Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.radius).ToArray();

        internal static void Simulate()
        {
            foreach (Rigidbody body in SceneRunner.Live<Rigidbody>()) body.transform.position += body.velocity * Time.deltaTime;
            List<Collider> colliders = SceneRunner.Live<Collider>();
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
                foreach (Collider other in colliders.Where(c => c.gameObject != trigger.gameObject))
                {
                    if (Vector3.Distance(trigger.transform.position, other.transform.position) > trigger.radius + other.radius)
                        touching.Remove((trigger, other));
                    else if (touching.Add((trigger, other)))
                    {
                        SceneRunner.SendToObject(trigger.gameObject, "OnTriggerEnter", other);
                        SceneRunner.SendToObject(other.gameObject, "OnTriggerEnter", trigger);
                    }
                }
        }
    }
}
