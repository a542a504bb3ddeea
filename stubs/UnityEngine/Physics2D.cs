// Stand-in for Unity's 2D physics: circle colliders that report contacts, with no push-apart.
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        /// <summary>
        /// The z angle in degrees.
        /// </summary>
        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { Vector3 angles = transform.eulerAngles; angles.z = value; transform.eulerAngles = angles; }
        }
    }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// Every collider is a circle of this radius; Unity's Collider2D itself has no radius, only
        /// CircleCollider2D does.
        /// </summary>
        public float radius = 0.5f;

        internal bool Overlaps(Vector3 point, float otherRadius)
        {
            Vector3 offset = transform.position - point;
            float reach = radius + otherRadius;
            return offset.x * offset.x + offset.y * offset.y < reach * reach;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        public Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector3 point, float radius)
        {
            return Engine.Colliders().Where(c => c.Overlaps(point, radius)).ToArray();
        }
    }
}
