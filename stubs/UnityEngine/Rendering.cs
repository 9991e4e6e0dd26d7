// Stand-in for Unity's rendering types (Shader, Material, Texture, RenderTexture, Mesh, Font, Renderer, Gizmos, Animator): they hold their data and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        // The shader of that name (one object per name).
        public static Shader Find(string name)
        {
            Shader s;
            // Any name gets a shader here, created on its first request, whereas Unity's
            // Shader.Find returns null for a name it has no shader for.
            if (!s_Shaders.TryGetValue(name ?? string.Empty, out s))
            {
                s = new Shader();
                s.name = name;
                s_Shaders[name ?? string.Empty] = s;
            }
            return s;
        }
    }

    public class Material : Object
    {
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        // A blank material (Resources.Load of a material that has no file).
        Material() : this(Shader.Find("Standard"))
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
            color = Color.white;
        }

        public Shader shader { get; set; }
        public Color color { get; set; }
        public Texture mainTexture { get; set; }

        public void SetFloat(string name, float value) { m_Floats[name] = value; }

        internal override Object CloneAsset()
        {
            Material m = (Material)base.CloneAsset();
            // the copy has its own property table
            m.m_Floats = new Dictionary<string, float>(m_Floats);
            return m;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0
    }

    public class RenderTexture : Texture
    {
        RenderTexture() : this(256, 256, 24, RenderTextureFormat.ARGB32)
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }

        /// <summary>
        /// Does nothing here; in Unity, Release frees the texture's hardware resources.
        /// </summary>
        public void Release() { }
    }

    public class Mesh : Object
    {
        /// <summary>
        /// These getters return the stored arrays and the setters keep the caller's array, whereas
        /// Unity's Mesh copies on every read and write, so editing a returned array changes this
        /// mesh here but not in Unity.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
    }

    public class Font : Object
    {
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[] { new Material(Shader.Find("Standard")) };

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        // As in Unity, the first read of material/materials gives this renderer its own copies.
        bool m_OwnCopies;

        public Material material
        {
            get { MakeOwnCopies(); return sharedMaterial; }
            set { sharedMaterial = value; m_OwnCopies = true; }
        }

        public Material[] materials
        {
            get { MakeOwnCopies(); return sharedMaterials; }
            set { sharedMaterials = value; m_OwnCopies = true; }
        }

        void MakeOwnCopies()
        {
            if (m_OwnCopies)
            {
                return;
            }
            m_OwnCopies = true;
            for (int i = 0; i < m_Materials.Length; i++)
            {
                if (m_Materials[i] != null)
                {
                    m_Materials[i] = Object.Instantiate(m_Materials[i]);
                }
            }
        }

        internal override Component CloneComponent()
        {
            Renderer r = (Renderer)base.CloneComponent();
            r.m_Materials = (Material[])m_Materials.Clone();
            r.m_OwnCopies = false;
            return r;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    // Editor drawing: the calls are accepted and draw nothing.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Vector3 scale) { }
    }

    // Holds the state asked for; with no animation clips, a cross-fade completes at once.
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        // The state last asked for by CrossFade.
        public string currentStateName { get; private set; }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            currentStateName = stateName;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset)
        {
            currentStateName = stateName;
        }

        public bool IsInTransition(int layerIndex) { return false; }
    }
}
