// Stand-in for Unity's physics types (engine stand-in): no physics engine; rays hit only sphere colliders and bodies stay inert.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }

        public Vector3 direction
        {
            get { return m_Direction; }
            set { m_Direction = value.normalized; }
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 center { get; set; }
        public Vector3 size { get; set; }

        public Vector3 extents
        {
            get { return size * 0.5f; }
        }

        public Vector3 min
        {
            get { return center - extents; }
        }
    }

    public struct LayerMask
    {
        private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m.m_Mask = intVal;
            return m;
        }

        private static readonly string[] s_Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Ground" };

        /// <summary>Unity's built-in layers plus the project's "Ground" layer (8).</summary>
        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < s_Layers.Length; i++)
            {
                if (s_Layers[i].Length > 0 && s_Layers[i] == layerName)
                {
                    return i;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// Ray casts against the active sphere colliders (the only shape tested; there is no physics engine):
    /// the nearest hit within the distance on the mask's layers. A ray starting inside a sphere does not hit it.
    /// </summary>
    public static class Physics
    {
        /// <summary>Every layer but "Ignore Raycast", as Unity's default mask.</summary>
        private const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Cast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, out hitInfo, maxDistance, layerMask);
        }

        private static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float length = direction.magnitude;
            if (length < 1e-6f || maxDistance <= 0f)
            {
                return false;
            }
            Vector3 d = direction / length;
            bool found = false;
            float nearest = maxDistance;
            foreach (SphereCollider sphere in SphereCollider.s_All.ToArray())
            {
                if (sphere.m_Destroyed)
                {
                    SphereCollider.s_All.Remove(sphere);
                    continue;
                }
                GameObject go = sphere.m_GameObject;
                if (go == null || !go.m_Live || go.m_IsAsset || !go.activeInHierarchy || (layerMask & (1 << go.m_Layer)) == 0)
                {
                    continue;
                }
                Transform t = go.m_Transform;
                Vector3 scale = t.lossyScale;
                float radius = sphere.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
                Vector3 center = t.position;
                Vector3 m = origin - center;
                float b = Vector3.Dot(m, d);
                float c = Vector3.Dot(m, m) - radius * radius;
                if (c <= 0f || b >= 0f)
                {
                    continue;
                }
                float disc = b * b - c;
                if (disc < 0f)
                {
                    continue;
                }
                float distance = -b - Mathf.Sqrt(disc);
                if (distance > nearest)
                {
                    continue;
                }
                Vector3 point = origin + d * distance;
                nearest = distance;
                found = true;
                hitInfo.collider = sphere;
                hitInfo.point = point;
                hitInfo.normal = radius > 0f ? (point - center) / radius : -d;
            }
            return found;
        }
    }

    public partial class Collider : Component
    {
    }

    public partial class BoxCollider : Collider
    {
        /// <summary>A unit box around the object's position (Unity's default center and size), scaled with it.</summary>
        public Bounds bounds
        {
            // Rotation is ignored, so the box stays aligned to the world axes at the object's
            // scale. Unity's bounds enclose the collider as rotated in world space.
            get { return new Bounds(transform.position, transform.lossyScale); }
        }
    }

    public partial class SphereCollider : Collider
    {
        /// <summary>Every sphere collider made (assets too), for the ray casts; destroyed ones drop out there.</summary>
        internal static readonly System.Collections.Generic.List<SphereCollider> s_All = new System.Collections.Generic.List<SphereCollider>();

        public SphereCollider()
        {
            s_All.Add(this);
        }

        public float radius { get; set; } = 0.5f;
    }

    public partial class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;

        /// <summary>
        /// The force is dropped, and velocity stays whatever code last set. In Unity, the force
        /// changes the body's velocity on the next physics step.
        /// </summary>
        public void AddForce(Vector3 force)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        /// <summary>
        /// Draws nothing. Unity draws the line in the Scene view when it is called during gizmo
        /// drawing.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
