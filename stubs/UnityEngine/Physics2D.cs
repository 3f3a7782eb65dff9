// Stand-in for the Unity engine (not a rebuild): 2D ray casts against circle colliders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics2D
    {
        /// <summary>Every live circle collider on the mask's layers that the segment touches, nearest first.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector3 start = origin, d = ((Vector3)direction).normalized;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Object o in Object.FindObjectsOfType(typeof(CircleCollider2D)))
            {
                CircleCollider2D circle = (CircleCollider2D)o;
                if (!circle.enabled || (layerMask & (1 << circle.gameObject.layer)) == 0) continue;
                Vector3 scale = circle.transform.lossyScale, f = start - circle.transform.position;
                f.z = 0f;
                float r = circle.radius * System.Math.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
                float b = f.x * d.x + f.y * d.y, c = f.x * f.x + f.y * f.y - r * r, disc = b * b - c;
                if (disc < 0f) continue;
                float t = c <= 0f ? 0f : -b - Mathf.Sqrt(disc);
                if (t >= 0f && t <= distance) hits.Add(new RaycastHit2D { collider = circle, distance = t });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
    }
}
