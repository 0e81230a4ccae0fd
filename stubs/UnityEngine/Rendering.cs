// Stand-in for the Unity engine, written for this project: renderers, camera, GUI text (nothing drawn).
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        Mesh m_mesh;

        /// <summary>
        /// Reading mesh gives the same mesh object as sharedMesh in this stub, with no copy made.
        /// Unity instead duplicates a shared mesh the first time mesh is read, so that edits
        /// through it stay with this filter.
        /// </summary>
        public Mesh mesh
        {
            get
            {
                return m_mesh;
            }
            set
            {
                m_mesh = value;
            }
        }

        public Mesh sharedMesh
        {
            get
            {
                return m_mesh;
            }
            set
            {
                m_mesh = value;
            }
        }
    }

    public class Renderer : Component
    {
        Material m_sharedMaterial;
        bool m_ownsMaterial;
        bool m_enabled = true;

        public bool enabled
        {
            get
            {
                return m_enabled;
            }
            set
            {
                m_enabled = value;
            }
        }

        public Material sharedMaterial
        {
            get
            {
                return m_sharedMaterial;
            }
            set
            {
                m_sharedMaterial = value;
                m_ownsMaterial = false;
            }
        }

        // The first read makes this renderer its own copy of the shared material, so changes do
        // not reach other renderers.
        public Material material
        {
            get
            {
                if (!m_ownsMaterial && !ReferenceEquals(m_sharedMaterial, null))
                {
                    Material copy = new Material(m_sharedMaterial);
                    copy.name = m_sharedMaterial.name + " (Instance)";
                    m_sharedMaterial = copy;
                    m_ownsMaterial = true;
                }
                return m_sharedMaterial;
            }
            set
            {
                m_sharedMaterial = value;
                m_ownsMaterial = true;
            }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class Camera : Behaviour
    {
        bool m_orthographic;
        float m_fieldOfView = 60f;
        float m_orthographicSize = 5f;

        public bool orthographic
        {
            get
            {
                return m_orthographic;
            }
            set
            {
                m_orthographic = value;
            }
        }

        // Vertical angle in degrees, for perspective cameras.
        public float fieldOfView
        {
            get
            {
                return m_fieldOfView;
            }
            set
            {
                m_fieldOfView = value;
            }
        }

        // Half the view height in world units, for orthographic cameras.
        public float orthographicSize
        {
            get
            {
                return m_orthographicSize;
            }
            set
            {
                m_orthographicSize = value;
            }
        }
    }

    public sealed class GUIText : Behaviour
    {
        string m_text = string.Empty;
        Vector2 m_pixelOffset;
        int m_fontSize;

        public string text
        {
            get
            {
                return m_text;
            }
            set
            {
                m_text = value;
            }
        }

        public Vector2 pixelOffset
        {
            get
            {
                return m_pixelOffset;
            }
            set
            {
                m_pixelOffset = value;
            }
        }

        public int fontSize
        {
            get
            {
                return m_fontSize;
            }
            set
            {
                m_fontSize = value;
            }
        }
    }
}
