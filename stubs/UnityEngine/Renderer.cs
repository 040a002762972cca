// Stands in for Unity's engine part Renderer, SpriteRenderer and MeshRenderer (keep what to draw and where; draw nothing).
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public int sortingLayerID;
        public bool receiveShadows;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        /// <summary>
        /// True here whenever the renderer is enabled and its object is active; Unity makes it true
        /// only while some camera sees the renderer.
        /// </summary>
        public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { m_Materials = new[] { value }; }
        }

        // Like Unity, the first use gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                Material shared = sharedMaterial;
                if (shared == null || !shared.isInstance)
                {
                    Material own = shared == null ? new Material((Shader)null) : new Material(shared);
                    own.isInstance = true;
                    if (shared != null) own.name = shared.name + " (Instance)";
                    sharedMaterial = own;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }

        public Material[] sharedMaterials { get { return m_Materials; } set { m_Materials = value; } }
        /// <summary>
        /// Gives the shared array itself in this stub; Unity's getter gives this renderer its own
        /// copies of all materials.
        /// </summary>
        public Material[] materials { get { return m_Materials; } set { m_Materials = value; } }

        // The drawn area in the object's own space.
        internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.zero); } }

        public Bounds bounds
        {
            get
            {
                return transform.TransformBounds(LocalBounds);
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;

        internal override Bounds LocalBounds { get { return sprite != null ? sprite.bounds : base.LocalBounds; } }
    }

    public class MeshRenderer : Renderer
    {
        // A MeshFilter's mesh, or Unity's 1 x 1 quad when there is none.
        internal override Bounds LocalBounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                return filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
            }
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        /// <summary>
        /// Gives the shared mesh itself in this stub; Unity's getter gives a copy owned by this
        /// filter on first use.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }
}
