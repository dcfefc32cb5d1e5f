// Stand-in for the Unity engine, written for this project: Graphics.Blit (a pixel copy with nearest
// scaling; no shaders run, the renderer is not rebuilt), Material and Shader (names and values
// kept), Camera (orthographic screen/world mapping over the whole screen), Mesh, MeshFilter and
// the renderers.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
            Blit(source, dest, null);
        }

        // The material's shader is not run: the source pixels are copied, scaled to the target.
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            if (source == null || dest == null)
            {
                return;
            }
            for (int y = 0; y < dest.height; y++)
            {
                int sy = (int)((y + 0.5f) * source.height / dest.height);
                for (int x = 0; x < dest.width; x++)
                {
                    int sx = (int)((x + 0.5f) * source.width / dest.width);
                    dest.pixels[y * dest.width + x] = source.pixels[sy * source.width + sx];
                }
            }
        }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        // Every name is found: shaders are not run here.
        public static Shader Find(string name)
        {
            Shader shader;
            if (!shaders.TryGetValue(name, out shader))
            {
                shader = new Shader { name = name };
                shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader == null ? string.Empty : shader.name;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Shader shader { get; set; }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public Color GetColor(string name)
        {
            Color value;
            return colors.TryGetValue(name, out value) ? value : Color.white;
        }

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture value;
            return textures.TryGetValue(name, out value) ? value : null;
        }
    }

    public sealed class Camera : Behaviour
    {
        private readonly List<KeyValuePair<CameraEvent, CommandBuffer>> commandBuffers = new List<KeyValuePair<CameraEvent, CommandBuffer>>();

        [SerializeField]
        private bool m_Orthographic;
        [SerializeField]
        private float m_OrthographicSize = 5f;
        private float aspectSet = -1f;

        // Perspective projection is not modelled: the mapping is always the orthographic one.
        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        // Width over height of the view unless set.
        public float aspect
        {
            get { return aspectSet > 0f ? aspectSet : pixelRect.width / pixelRect.height; }
            set { aspectSet = value; }
        }

        // The camera draws over the whole screen.
        public Rect pixelRect
        {
            get { return new Rect(0, 0, Screen.width, Screen.height); }
        }

        // The first enabled camera on an active object.
        public static Camera main
        {
            get
            {
                foreach (Object found in Engine.FindObjects(typeof(Camera), true))
                {
                    if (((Camera)found).enabled)
                    {
                        return (Camera)found;
                    }
                }
                return null;
            }
        }

        // The view is 2 * orthographicSize world units high and aspect times that wide, centred on
        // the camera's position; z passes through.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect view = pixelRect;
            Vector3 camera = transform.position;
            float height = 2f * m_OrthographicSize;
            return new Vector3(
                camera.x + (position.x - view.center.x) * (height * aspect / view.width),
                camera.y + (position.y - view.center.y) * (height / view.height),
                position.z);
        }

        public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer)
        {
            commandBuffers.Add(new KeyValuePair<CameraEvent, CommandBuffer>(evt, buffer));
        }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public Vector2[] uv { get; set; }
        public int[] triangles { get; set; }
    }

    public sealed class MeshFilter : Component
    {
        [SerializeField]
        private Mesh m_Mesh;

        public Mesh mesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }
    }

    public class Renderer : Component
    {
        [SerializeField]
        private bool m_Enabled = true;
        [SerializeField]
        private Material m_Material;
        // The renderer has a material of its own (set through material, or copied on first use).
        private bool ownMaterial;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        // As in Unity, reading material first makes this renderer its own copy of the shared one.
        public Material material
        {
            get
            {
                if (!ownMaterial && m_Material != null)
                {
                    m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
                }
                ownMaterial = true;
                return m_Material;
            }
            set
            {
                m_Material = value;
                ownMaterial = true;
            }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }
}

namespace UnityEngine.Rendering
{
    public enum CameraEvent
    {
        AfterEverything = 20
    }

    // No drawing command is given through it here, so there is nothing to clear.
    public class CommandBuffer
    {
        public string name { get; set; }

        public void Clear()
        {
        }
    }
}
