// Stand-in for the engine's Collision and ContactPoint: what OnCollisionEnter is told about the other side.
namespace UnityEngine
{
    public class Collision
    {
        internal Collision(Collider other, Vector3 relativeVelocity, Vector3 point, Vector3 normal)
        {
            rigidbody = other.attachedRigidbody;
            gameObject = rigidbody != null ? rigidbody.gameObject : other.gameObject;
            this.relativeVelocity = relativeVelocity;
            // There is always exactly one contact, where the engine can report several.
            contacts = new ContactPoint[] { new ContactPoint(point, normal) };
        }

        public GameObject gameObject { get; }

        public Rigidbody rigidbody { get; }

        public Vector3 relativeVelocity { get; }

        public ContactPoint[] contacts { get; }
    }

    public struct ContactPoint
    {
        internal ContactPoint(Vector3 point, Vector3 normal)
        {
            this.point = point;
            this.normal = normal;
        }

        public Vector3 point { get; }

        public Vector3 normal { get; }
    }
}
