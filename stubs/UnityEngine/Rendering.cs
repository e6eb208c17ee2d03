// Stand-in for the engine (UnityEngine): renderers, materials, textures, meshes, cameras, lights
// and the screen. Nothing is drawn: each keeps what it is given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object
    {
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Takes width and height from a PNG header; other data is refused.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            // The check looks only at bytes 1 to 3, and the size is read big-endian from the IHDR
            // fields at offsets 16 to 23. Unity's LoadImage also accepts JPG data and loads the
            // pixels.
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
                return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Color color = new Color(1f, 1f, 1f);
        public Texture mainTexture;

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            return floats.TryGetValue(propertyName, out float value) ? value : 0f;
        }

        public void SetTexture(string propertyName, Texture value)
        {
            textures[propertyName] = value;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];

        public Material material
        {
            // Returns materials[0] itself, so a change reaches every holder of that material.
            // Unity's getter gives the renderer its own instance of the material.
            get { return materials[0]; }
            set { materials[0] = value; }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        private readonly Dictionary<int, float> blendShapeWeights = new Dictionary<int, float>();
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];

        public void SetBlendShapeWeight(int index, float value)
        {
            blendShapeWeights[index] = value;
        }

        public float GetBlendShapeWeight(int index)
        {
            return blendShapeWeights.TryGetValue(index, out float value) ? value : 0f;
        }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2
    }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class CharacterController : Behaviour
    {
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera
    }

    public class Canvas : Behaviour
    {
        public float planeDistance = 100f;
        public RenderMode renderMode;
        public Camera worldCamera;
    }
}
