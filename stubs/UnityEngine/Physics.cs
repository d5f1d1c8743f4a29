// A plain stand-in for Unity's 2D physics, not Unity itself: bodies keep what the scripts set and
// simulate no flight; a raycast hits the collider placed under a point; the host reports contacts.
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1, mass = 1, rotation;
        public Vector2 velocity;
        public void AddForce(Vector2 f) { velocity = velocity + f * Time.fixedDeltaTime / mass; }
        public void MoveRotation(float angle) { rotation = angle; }
    }

    /// A collider covers a rectangle of world units; the host places it.
    public class Collider2D : Behaviour
    {
        public Rect area;
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider;
        public Collision2D(Collider2D collider) { this.collider = collider; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        /// Hits the smallest active collider whose area holds the origin, or nothing.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            Collider2D hit = Engine.Objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>())
                .Where(c => c.enabled && c.area.Contains(origin))
                .OrderBy(c => c.area.width * c.area.height).FirstOrDefault();
            return new RaycastHit2D { collider = hit, point = origin };
        }
    }
}
