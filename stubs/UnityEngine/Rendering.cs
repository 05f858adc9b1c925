// Stand-in for Unity's rendering and animation: cameras, renderers, materials, textures (with real
// PNG encoding), particle systems and animators hold their state; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>Cameras of greater depth draw over the others.</summary>
        public float depth;
        /// <summary>
        /// Read-only here and always the screen's width over its height; Unity's Camera.aspect can
        /// also be set, and otherwise follows the camera's viewport.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        [SerializeField] Material[] m_Materials = new Material[0];
        [NonSerialized] Material[] m_Instances;
        /// <summary>Per-renderer copies, made on the first read, as Unity does.</summary>
        public Material[] materials
        {
            get
            {
                if (m_Instances == null) m_Instances = Array.ConvertAll(m_Materials, m => m == null ? null : (Material)m.CloneAsset());
                return (Material[])m_Instances.Clone();
            }
            set { m_Instances = (Material[])value.Clone(); }
        }
        public Material sharedMaterial { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { m_Materials = new[] { value }; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Material : Object
    {
        /// <summary>
        /// A plain field that SetColor never touches; in Unity, color is the shader's main colour
        /// property, so setting that property with SetColor changes it too.
        /// </summary>
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        [NonSerialized] Dictionary<int, Color> colors = new Dictionary<int, Color>();
        public void SetColor(int nameId, Color value) { colors[nameId] = value; }
        internal override Object CloneAsset()
        {
            var m = (Material)base.CloneAsset();
            m.colors = new Dictionary<int, Color>(colors);
            return m;
        }
    }

    public static class Shader
    {
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public enum TextureFormat { ARGB32 = 5, RGBA32 = 4, RGB24 = 3 }

    public class Texture2D : Texture
    {
        Color32[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        /// <summary>
        /// The format and mip-chain arguments are ignored: every texture holds one Color32 per
        /// pixel and no mipmaps, whatever Unity would allocate for them.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }
        public Color32[] GetPixels32() { return (Color32[])pixels.Clone(); }
        public void SetPixels32(Color32[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); }
        /// <summary>
        /// Empty, since the pixels live only in this array; in Unity, Apply uploads the changed
        /// pixels to the GPU.
        /// </summary>
        public void Apply() { }
        internal override Object CloneAsset()
        {
            var t = (Texture2D)base.CloneAsset();
            t.pixels = (Color32[])pixels.Clone();
            return t;
        }
    }

    public static class ImageConversion
    {
        /// <summary>A real PNG of the texture (rows bottom-up, as Unity stores them).</summary>
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            Color32[] px = tex.GetPixels32();
            using (var img = new Image<Rgba32>(tex.width, tex.height))
            {
                for (int y = 0; y < tex.height; y++)
                    for (int x = 0; x < tex.width; x++)
                    {
                        Color32 c = px[(tex.height - 1 - y) * tex.width + x];
                        img[x, y] = new Rgba32(c.r, c.g, c.b, c.a);
                    }
                using (var ms = new MemoryStream())
                {
                    img.SaveAsPng(ms);
                    return ms.ToArray();
                }
            }
        }
    }

    public static class ScreenCapture
    {
        /// <summary>Nothing is drawn, so the screenshot is a blank PNG of the screen's size.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int s = Math.Max(1, superSize);
            var tex = new Texture2D(Screen.width * s, Screen.height * s);
            // The file is written at once, inside the call; Unity writes the screenshot at the end
            // of the frame.
            File.WriteAllBytes(filename, tex.EncodeToPNG());
        }
        public static Texture2D CaptureScreenshotAsTexture()
        {
            return new Texture2D(Screen.width, Screen.height);
        }
    }

    public class Sprite : Object { }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public bool applyRootMotion;
        [NonSerialized] readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        [NonSerialized] readonly Dictionary<int, string> names = new Dictionary<int, string>();

        public static int StringToHash(string name)
        {
            int h = 0;
            // Unlike Unity's hash, this one takes 31 times the running value plus each character
            // ("ab" gives 97 * 31 + 98 = 3105), so ids differ from those Unity gives for the same
            // name.
            foreach (char c in name) h = h * 31 + c;
            Names[h] = name;
            return h;
        }
        static readonly Dictionary<int, string> Names = new Dictionary<int, string>();

        public void SetBool(int id, bool value) { parameters[id] = value; }
        public void SetInteger(int id, int value) { parameters[id] = value; }
        /// <summary>A trigger is kept with the time it was set.</summary>
        public void SetTrigger(int id) { parameters[id] = Time.time; }
        /// <summary>What the stand-in shows of the animation state: bools that are on, integers, triggers of the last second.</summary>
        public IEnumerable<string> State
        {
            get
            {
                foreach (var kv in parameters)
                {
                    string n = Names.TryGetValue(kv.Key, out string s) ? s : kv.Key.ToString();
                    if (kv.Value is bool b && b) yield return n;
                    else if (kv.Value is int i) yield return n + "=" + i;
                    else if (kv.Value is float t && Time.time - t < 1f) yield return n + "!";
                }
            }
        }
    }

    public class Animation : Behaviour
    {
        public float length = 1f;
        public bool playAutomatically = true;
        [NonSerialized] float started = -1f;
        /// <summary>One that plays automatically plays its clip when it is enabled.</summary>
        internal override void OnActivated() { if (playAutomatically && enabled) Play(); }
        public bool isPlaying { get { return started >= 0f && Time.time < started + length; } }
        public void Play() { started = Time.time; }
        public void Stop() { started = -1f; }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public float startLifetime = 1f;
        public bool loop;
        public bool playOnAwake = true;
        [NonSerialized] float playedAt = -1f;
        [NonSerialized] float stoppedAt = -1f;

        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public float startLifetimeMultiplier { get { return ps.startLifetime; } set { ps.startLifetime = value; } }
        }
        public MainModule main { get { return new MainModule(this); } }

        public bool isPlaying { get { return playedAt >= 0f && stoppedAt < 0f && (loop || Time.time < playedAt + duration); } }
        public void Play() { playedAt = Time.time; stoppedAt = -1f; }
        public void Stop() { if (playedAt >= 0f && stoppedAt < 0f) stoppedAt = Time.time; }
        /// <summary>Alive while emitting, and while the last particles live out their lifetime.</summary>
        public bool IsAlive()
        {
            if (playedAt < 0f) return false;
            float end = stoppedAt >= 0f ? stoppedAt : loop ? float.MaxValue : playedAt + duration;
            return Time.time < end + startLifetime;
        }
        internal override void OnActivated() { if (playOnAwake && playedAt < 0f) Play(); }
    }
}
