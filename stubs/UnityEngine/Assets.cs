// Stands in for the Unity engine: assets (blank), ScriptableObject, Resources and AssetBundle loads (placeholders).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            System.Reflection.MethodInfo awake = type.GetMethod("Awake", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            awake?.Invoke(so, null);
            return so;
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public sealed class Texture2D : Texture
    {
        private byte[] m_Data = new byte[0];
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        /// <summary>
        /// The bytes are kept as they are, never decoded, and the width and height stay unchanged,
        /// so the result is always true. Unity decodes PNG or JPG data, resizes the texture to the
        /// image and returns false on data it cannot read.
        /// </summary>
        public bool LoadImage(byte[] data) { m_Data = data ?? new byte[0]; return true; }
        /// <summary>
        /// Both encoders give back the bytes last passed to LoadImage, or an empty array, unlike
        /// Unity, which encodes the texture's pixels.
        /// </summary>
        public byte[] EncodeToPNG() { return m_Data; }
        public byte[] EncodeToJPG() { return m_Data; }
        public byte[] EncodeToJPG(int quality) { return m_Data; }
        public void Apply() { }
        public void SetPixel(int x, int y, Color color) { }
        /// <summary>
        /// Pixels are not stored: SetPixel does nothing and GetPixel always gives white, unlike
        /// Unity, where a set pixel reads back after Apply.
        /// </summary>
        public Color GetPixel(int x, int y) { return Color.white; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; internal set; } = new Texture2D();
        public Rect rect { get; internal set; } = new Rect(0, 0, 2, 2);
        public Vector4 border { get { return Vector4.zero; } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// A shader is made for any name and never null, unlike Unity, which gives null when no
        /// shader of that name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name) { return name.GetHashCode(); }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source?.shader; mainTexture = source?.mainTexture; color = source?.color ?? Color.white; }
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; }
        public void SetColor(string n, Color c) { m_Props[n] = c; }
        public Color GetColor(string n) { return m_Props.TryGetValue(n, out object v) ? (Color)v : Color.white; }
        public void SetFloat(string n, float f) { m_Props[n] = f; }
        public float GetFloat(string n) { return m_Props.TryGetValue(n, out object v) ? (float)v : 0f; }
        public void SetTexture(string n, Texture t) { m_Props[n] = t; }
        public Texture GetTexture(string n) { return m_Props.TryGetValue(n, out object v) ? (Texture)v : null; }
        /// <summary>
        /// Always true, unlike Unity, which answers from the material's shader.
        /// </summary>
        public bool HasProperty(string n) { return true; }
    }

    public sealed class Font : Object { }
    public sealed class Mesh : Object { }

    public sealed class AudioClip : Object
    {
        public float length { get { return 1f; } }
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(string text) : this(System.Text.Encoding.UTF8.GetBytes(text ?? "")) { }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(m_Bytes); } }
        public byte[] bytes { get { return m_Bytes; } }
    }

    public sealed class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest(Object asset) { this.asset = asset; EngineLoop.s_Loads.Add(this); }
        public Object asset { get; private set; }
    }

    /// <summary>Art is not shipped: a load gives a blank placeholder of the asked type.</summary>
    public static class Resources
    {
        internal static Object Blank(string path, Type type)
        {
            string n = Path.GetFileName(path ?? "");
            if (type == typeof(GameObject) || type == typeof(Object)) return new GameObject(n, true);
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(n, true).GetComponent(type);
            if (typeof(ScriptableObject).IsAssignableFrom(type)) { ScriptableObject so = ScriptableObject.CreateInstance(type); so.name = n; return so; }
            if (type.IsAbstract) return null;
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = n;
            return o;
        }

        public static Object Load(string path) { return Blank(path, typeof(GameObject)); }
        public static Object Load(string path, Type type) { return Blank(path, type); }
        public static T Load<T>(string path) where T : Object { return (T)Blank(path, typeof(T)); }
        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest(Load(path)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest(Load<T>(path)); }
        /// <summary>
        /// Always an empty array, unlike Unity, which gives the assets found at the path.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        public static void UnloadAsset(Object asset) { }
        public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); EngineLoop.s_Loads.Add(op); return op; }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset) { this.asset = asset; EngineLoop.s_Loads.Add(this); }
        public Object asset { get; private set; }
    }

    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; EngineLoop.s_Loads.Add(this); }
        public AssetBundle assetBundle { get; private set; }
    }

    /// <summary>A bundle loads when its file exists; its assets are blank placeholders (a ".ani" bundle's main asset is a clip).</summary>
    public sealed class AssetBundle : Object
    {
        public Object mainAsset { get; internal set; }

        private static AssetBundle FromPath(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            string n = Path.GetFileNameWithoutExtension(path);
            return new AssetBundle { name = Path.GetFileName(path), mainAsset = path.EndsWith(".ani") ? new AnimationClip { name = n } : new GameObject(n, true) };
        }

        public static AssetBundle LoadFromFile(string path) { return FromPath(path); }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest(FromPath(path)); }
        public static AssetBundle LoadFromMemory(byte[] binary) { return new AssetBundle { mainAsset = new GameObject("bundle", true) }; }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest(LoadFromMemory(binary)); }
        public Object LoadAsset(string n) { return Resources.Blank(n, typeof(GameObject)); }
        public Object LoadAsset(string n, Type type) { return Resources.Blank(n, type); }
        public T LoadAsset<T>(string n) where T : Object { return (T)Resources.Blank(n, typeof(T)); }
        public AssetBundleRequest LoadAssetAsync(string n, Type type) { return new AssetBundleRequest(Resources.Blank(n, type)); }
        public AssetBundleRequest LoadAssetAsync<T>(string n) where T : Object { return new AssetBundleRequest(Resources.Blank(n, typeof(T))); }
        public Object Load(string n) { return LoadAsset(n); }
        public Object Load(string n, Type type) { return LoadAsset(n, type); }
        /// <summary>
        /// Always true, unlike Unity, which checks the bundle's contents.
        /// </summary>
        public bool Contains(string n) { return true; }
        public void Unload(bool unloadAllLoadedObjects) { m_Destroyed = true; }
    }
}
