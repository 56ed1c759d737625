// Stand-in for UnityEngine.Physics, Ray and RaycastHit (Unity engine): no simulation. A flat
// ground at y = 0 on the Default layer answers rays that go down to it (hit point on y = 0,
// no collider). A collider is taken as a ball of ColliderRadius around its object's
// position: a ray hits the enabled colliders of active objects on the mask's layers that it
// passes through, unless it starts inside one; the nearest hit wins. OverlapSphere finds the
// enabled colliders of active objects whose position lies within the radius.
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        private const int GroundLayerBit = 1;
        private const float ColliderRadius = 0.5f;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            var origin = ray.origin;
            var direction = ray.direction;
            bool hit = false;
            if ((layerMask & GroundLayerBit) != 0 && origin.y >= 0f && direction.y < 0f && origin.y / -direction.y <= maxDistance)
            {
                float distance = origin.y / -direction.y;
                hitInfo.point = new Vector3(origin.x + direction.x * distance, 0f, origin.z + direction.z * distance);
                hitInfo.distance = distance;
                hit = true;
            }
            foreach (var collider in Object.FindObjectsOfType<Collider>())
            {
                var centre = collider.transform.position;
                if (!collider.enabled || (layerMask & (1 << collider.gameObject.layer)) == 0 || Vector3.Distance(origin, centre) <= ColliderRadius) continue;
                float along = Vector3.Dot(centre - origin, direction);
                if (along < 0f || along > maxDistance || Vector3.Distance(origin + direction * along, centre) > ColliderRadius) continue;
                if (hit && along >= hitInfo.distance) continue;
                hitInfo = new RaycastHit { point = origin + direction * along, distance = along, collider = collider };
                hit = true;
            }
            return hit;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit hit;
            return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Object.FindObjectsOfType<Collider>()
                .Where(c => c.enabled && Vector3.Distance(c.transform.position, position) <= radius).ToArray();
        }
    }

    public struct Ray
    {
        private Vector3 rayOrigin;
        private Vector3 rayDirection;

        public Ray(Vector3 origin, Vector3 direction)
        {
            rayOrigin = origin;
            rayDirection = direction.normalized;
        }

        public Vector3 origin { get { return rayOrigin; } set { rayOrigin = value; } }
        public Vector3 direction { get { return rayDirection; } set { rayDirection = value.normalized; } }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }
}
