// Stand-in for Unity's engine: axis-aligned boxes, rays and raycasts filtered by layer.
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    /** A box of the given size, centred on its transform and aligned with the world axes. */
    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal bool overlaps(BoxCollider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            for (int i = 0; i < 3; ++i)
                if (System.Math.Abs(a[i] - b[i]) >= (size[i] + other.size[i]) * 0.5f)
                    return false;
            return true;
        }

        /** Where the ray enters the box; a ray that starts inside it does not hit it. */
        internal bool hit(Ray ray, out float distance)
        {
            Vector3 centre = transform.position;
            float near = 0f, far = float.PositiveInfinity;
            bool inside = true;
            distance = 0f;
            for (int i = 0; i < 3; ++i)
            {
                float min = centre[i] - size[i] * 0.5f, max = centre[i] + size[i] * 0.5f;
                float origin = ray.origin[i], dir = ray.direction[i];
                inside &= origin > min && origin < max;
                if (dir == 0f)
                {
                    if (origin < min || origin > max)
                        return false;
                    continue;
                }
                float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
                if (!(near <= far))
                    return false;
            }
            distance = near;
            return !inside;
        }
    }

    public struct Ray
    {
        private Vector3 _direction;

        public Vector3 origin;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            _direction = Vector3.zero;
            this.direction = direction;
        }

        /** Always of length one. */
        public Vector3 direction
        {
            get { return _direction; }
            set { _direction = value * (1f / value.magnitude); }
        }
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;
    }

    public static class Physics
    {
        /** The nearest box of an active object whose layer is in the mask, within maxDistance. */
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            var boxes = Engine.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
                .SelectMany(o => o.components.OfType<BoxCollider>());
            foreach (var box in boxes)
            {
                float distance;
                if (box.hit(ray, out distance) && distance <= maxDistance && distance < hitInfo.distance)
                    hitInfo = new RaycastHit { distance = distance, collider = box };
            }
            return hitInfo.collider != null;
        }
    }
}
