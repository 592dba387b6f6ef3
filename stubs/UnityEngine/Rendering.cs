// Stands in for the Unity engine: renderers, cameras, particles, colliders and the UI canvas as
// plain state. Nothing is rendered: a camera maps world points to screen points unchanged.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1
    }
}

namespace UnityEngine
{
    using UnityEngine.Rendering;

    public class Renderer : Component
    {
        private Material[] m_materials = new Material[0];

        public bool enabled { get; set; } = true;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public Bounds bounds { get; internal set; }

        /// <summary>The first material; a renderer without one gets a blank one, as Unity makes an instance.</summary>
        public Material material
        {
            get
            {
                if (m_materials.Length == 0)
                {
                    Material blank = new Material();
                    blank.name = "Default-Material (Instance)";
                    m_materials = new Material[] { blank };
                }
                return m_materials[0];
            }
            set { m_materials = new Material[] { value }; }
        }

        public Material[] materials
        {
            get { return (Material[])m_materials.Clone(); }
            set { m_materials = value != null ? (Material[])value.Clone() : new Material[0]; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class LineRenderer : Renderer
    {
        private Vector3[] m_positions = new Vector3[0];

        public void SetVertexCount(int count)
        {
            System.Array.Resize(ref m_positions, count);
        }

        public void SetPosition(int index, Vector3 position)
        {
            m_positions[index] = position;
        }
    }

    public sealed class ParticleSystem : Component
    {
    }

    public sealed class PolygonCollider2D : Behaviour
    {
        public Vector2[] points { get; set; } = new Vector2[0];
    }

    public sealed class Canvas : Behaviour
    {
    }

    public sealed class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }

        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in PlayerLoopStandIn.SceneObjects())
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && go.tag == "MainCamera" && camera.isActiveAndEnabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(position, Vector3.forward);
        }
    }
}
