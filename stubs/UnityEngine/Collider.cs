// Stands in for Unity's engine part Collider, BoxCollider and MeshCollider (shapes that a ray from the mouse can hit).
namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool isTrigger;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        // The shape in the object's own space.
        internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.zero); } }

        public Bounds bounds
        {
            get
            {
                return transform.TransformBounds(LocalBounds);
            }
        }

        // Where a ray meets the shape, as a distance along the ray (slab test in the object's own space).
        internal bool Raycast(Vector3 origin, Vector3 direction, out float distance)
        {
            Vector3 p = transform.InverseTransformPoint(origin), d = transform.InverseTransformPoint(origin + direction) - p;
            Bounds box = LocalBounds;
            float near = float.MinValue, far = float.MaxValue;
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                float lo = box.min[i], hi = box.max[i];
                if (Mathf.Abs(d[i]) < 1e-9f)
                {
                    if (p[i] < lo || p[i] > hi) return false;
                    continue;
                }
                float t1 = (lo - p[i]) / d[i], t2 = (hi - p[i]) / d[i];
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            if (near > far || far < 0f) return false;
            distance = Mathf.Max(near, 0f);
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Bounds LocalBounds { get { return new Bounds(center, size); } }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public bool convex;

        internal override Bounds LocalBounds { get { return sharedMesh != null ? sharedMesh.bounds : base.LocalBounds; } }
    }
}
