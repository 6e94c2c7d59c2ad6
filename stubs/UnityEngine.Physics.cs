// Stand-in for Unity's physics (UnityEngine.Rigidbody, Collider, BoxCollider, LayerMask, Physics), one step a
// frame: colliders are axis-aligned boxes (rotation is ignored), gravity pulls bodies that use it until they
// land on the top of a solid collider, and trigger overlaps send OnTriggerEnter to the body's scripts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;

        // Pushes the body away from the centre for one step, weaker with distance, nothing beyond the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance > 0f && distance <= explosionRadius)
            {
                // No mass is kept, so the velocity change is the force times the frame time, as
                // for Unity's default mass of 1 in its default force mode.
                velocity = velocity + away * (explosionForce * (1f - distance / explosionRadius) * Engine.FrameTime / distance);
            }
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal Vector3 Min { get { return transform.position + center - size * 0.5f; } }
        internal Vector3 Max { get { return transform.position + center + size * 0.5f; } }

        // The body that carries this collider: its own object's, else the nearest parent's.
        internal Rigidbody Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = Min, b = Max, c = other.Min, d = other.Max;
            return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Physics
    {
        const float Gravity = 9.81f;
        internal static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Boxes().Where(box => (layerMask & (1 << box.gameObject.layer)) != 0 && Distance(position, box) <= radius).ToArray();
        }

        static float Distance(Vector3 p, BoxCollider box)
        {
            Vector3 min = box.Min, max = box.Max;
            Vector3 nearest = new Vector3(System.Math.Clamp(p.x, min.x, max.x), System.Math.Clamp(p.y, min.y, max.y), System.Math.Clamp(p.z, min.z, max.z));
            return (p - nearest).magnitude;
        }

        static List<BoxCollider> Boxes()
        {
            return Engine.Live().SelectMany(g => g.components.OfType<BoxCollider>()).ToList();
        }

        internal static void Step()
        {
            List<BoxCollider> boxes = Boxes();
            Dictionary<BoxCollider, Rigidbody> bodies = boxes.ToDictionary(box => box, box => box.Body);
            foreach (Rigidbody body in Engine.Live().Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null && !b.isKinematic))
            {
                Fall(body, boxes, bodies);
            }

            List<BoxCollider> triggers = boxes.Where(box => box.isTrigger).ToList();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (BoxCollider own in boxes.Where(box => bodies[box] != null))
            {
                foreach (BoxCollider trigger in triggers.Where(t => bodies[t] != bodies[own] && own.Overlaps(t)))
                {
                    if (now.Add((own, trigger)) && !contacts.Contains((own, trigger)))
                    {
                        // Only the scripts on the entering body's object hear of the contact;
                        // Unity also calls OnTriggerEnter on the trigger's own object.
                        foreach (MonoBehaviour script in bodies[own].gameObject.components.OfType<MonoBehaviour>().ToList())
                        {
                            Engine.Send(script, "OnTriggerEnter", trigger);
                        }
                    }
                }
            }
            contacts = now;
        }

        static void Fall(Rigidbody body, List<BoxCollider> boxes, Dictionary<BoxCollider, Rigidbody> bodies)
        {
            if (body.useGravity)
            {
                body.velocity.y -= Gravity * Engine.FrameTime;
            }
            Vector3 step = body.velocity * Engine.FrameTime;
            BoxCollider own = body.GetComponent<BoxCollider>();
            // Only a downward step is checked, and only against box tops below; sideways and
            // upward moves pass through solid colliders, which Unity's physics would block.
            if (own != null && !own.isTrigger && step.y < 0f)
            {
                Vector3 low = own.Min, high = own.Max;
                float bottom = low.y;
                foreach (BoxCollider ground in boxes.Where(g => !g.isTrigger && bodies[g] != body))
                {
                    Vector3 min = ground.Min, max = ground.Max;
                    bool under = min.x < high.x && low.x < max.x && min.z < high.z && low.z < max.z;
                    if (under && max.y <= bottom + 0.001f && max.y > bottom + step.y)
                    {
                        step.y = max.y - bottom;
                        body.velocity.y = 0f;
                    }
                }
            }
            body.transform.position = body.transform.position + step;
        }
    }
}
