// Stand-in for the game engine's scripting API (UnityEngine), not the engine itself: 2D box
// colliders, their overlaps and the point query under a touch.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Mathf.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Mathf.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }

        internal bool Contains(Vector2 point)
        {
            Vector3 centre = transform.position;
            return Mathf.Abs(point.x - centre.x) <= size.x / 2 && Mathf.Abs(point.y - centre.y) <= size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // The scripts cast with direction Vector2.zero, a point query: the enabled collider under the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D hit = new RaycastHit2D();
            hit.collider = Engine.Live<BoxCollider2D>().Find(box => box.Contains(origin));
            return hit;
        }
    }
}
