// Stand-in for the Unity engine (UnityEngine): renderers, meshes, materials, textures, audio, animation, lights, cameras, GUIText/GUITexture, Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public class Renderer : Component
{
    Material[] shared = new Material[0];
    public bool enabled = true;
    public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; } }
    public Material[] sharedMaterials { get => (Material[])shared.Clone(); set => shared = value ?? new Material[0]; }
    public Material material { get { if (shared.Length == 0) shared = new Material[1]; return Own(0); } set => sharedMaterial = value; }
    public Material[] materials
    {
        get { if (shared.Length == 0) shared = new Material[1]; for (int i = 0; i < shared.Length; i++) Own(i); return (Material[])shared.Clone(); }
        set => shared = value ?? new Material[0];
    }
    Material Own(int i)
    {
        var m = shared[i];
        if (m is null) m = shared[i] = new Material((Shader)null) { owner = this };
        else if (m.owner != this) m = shared[i] = new Material(m) { owner = this, name = m.name + " (Instance)" };
        return m;
    }
}
public class MeshRenderer : Renderer { }

public class MeshFilter : Component
{
    Mesh m;
    public Mesh sharedMesh { get => m; set => m = value; }
    public Mesh mesh
    {
        get { if (m is null) m = new Mesh { owner = this }; else if (m.owner != this) m = new Mesh(m) { owner = this, name = m.name + " Instance" }; return m; }
        set => m = value;
    }
}

public class Mesh : Object
{
    internal MeshFilter owner;
    Vector3[] v = new Vector3[0], n = new Vector3[0]; Vector2[] t1 = new Vector2[0], t2 = new Vector2[0]; Color[] c = new Color[0]; int[] tri = new int[0];
    public Bounds bounds { get; set; }
    public Mesh() { }
    internal Mesh(Mesh o) { v = o.v; n = o.n; t1 = o.t1; t2 = o.t2; c = o.c; tri = o.tri; bounds = o.bounds; name = o.name; }
    static T[] Cp<T>(T[] a) => a == null ? new T[0] : (T[])a.Clone();
    public Vector3[] vertices { get => Cp(v); set => v = Cp(value); }
    public Vector3[] normals { get => Cp(n); set => n = Cp(value); }
    public Vector2[] uv { get => Cp(t1); set => t1 = Cp(value); }
    public Vector2[] uv2 { get => Cp(t2); set => t2 = Cp(value); }
    public Color[] colors { get => Cp(c); set => c = Cp(value); }
    public int[] triangles { get => Cp(tri); set => tri = Cp(value); }
    public int vertexCount => v.Length;
    public void Clear() { v = new Vector3[0]; n = new Vector3[0]; t1 = new Vector2[0]; t2 = new Vector2[0]; c = new Color[0]; tri = new int[0]; bounds = default; }
    public void RecalculateBounds()
    {
        if (v.Length == 0) { bounds = default; return; }
        Vector3 mn = v[0], mx = v[0]; foreach (var p in v) { mn = Vector3.Min(mn, p); mx = Vector3.Max(mx, p); }
        var b = new Bounds(); b.SetMinMax(mn, mx); bounds = b;
    }
    public void RecalculateNormals()
    {
        var r = new Vector3[v.Length];
        for (int i = 0; i + 2 < tri.Length; i += 3) { var f = Vector3.Cross(v[tri[i + 1]] - v[tri[i]], v[tri[i + 2]] - v[tri[i]]); r[tri[i]] += f; r[tri[i + 1]] += f; r[tri[i + 2]] += f; }
        for (int i = 0; i < r.Length; i++) r[i] = r[i].normalized;
        n = r;
    }
}

public class Material : Object
{
    internal Renderer owner;
    readonly Dictionary<string, object> props = new();
    public Shader shader;
    internal Material() { }
    public Material(Shader s) { shader = s; }
    public Material(Material m) { shader = m.shader; name = m.name; props = new Dictionary<string, object>(m.props); }
    T Get<T>(string k, T d) => props.TryGetValue(k, out var o) && o is T t ? t : d;
    public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
    public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
    public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
    public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }
    public bool HasProperty(string k) => props.ContainsKey(k) || k == "_Color" || k == "_MainTex";
    public void SetFloat(string k, float f) => props[k] = f;
    public float GetFloat(string k) => Get(k, 0f);
    public void SetColor(string k, Color c) => props[k] = c;
    public Color GetColor(string k) => Get(k, Color.white);
    public void SetVector(string k, Vector4 v) => props[k] = v;
    public Vector4 GetVector(string k) => Get(k, Vector4.zero);
    public void SetTexture(string k, Texture t) => props[k] = t;
    public Texture GetTexture(string k) => Get<Texture>(k, null);
    public void SetTextureOffset(string k, Vector2 o) => props[k + "#offset"] = o;
    public Vector2 GetTextureOffset(string k) => Get(k + "#offset", Vector2.zero);
    public void SetTextureScale(string k, Vector2 s) => props[k + "#scale"] = s;
    public Vector2 GetTextureScale(string k) => Get(k + "#scale", Vector2.one);
}

public class Shader : Object
{
    static readonly Dictionary<string, Shader> shaders = new();
    internal static readonly Dictionary<string, object> globals = new();
    public static Shader Find(string n) { if (!shaders.TryGetValue(n, out var s)) shaders[n] = s = new Shader { name = n }; return s; }
    public static void SetGlobalVector(string k, Vector4 v) => globals[k] = v;
    public static void SetGlobalFloat(string k, float f) => globals[k] = f;
    public static void SetGlobalColor(string k, Color c) => globals[k] = c;
    public static Vector4 GetGlobalVector(string k) => globals.TryGetValue(k, out var o) && o is Vector4 v ? v : default;
    public static float GetGlobalFloat(string k) => globals.TryGetValue(k, out var o) && o is float f ? f : 0;
    public static Color GetGlobalColor(string k) => globals.TryGetValue(k, out var o) && o is Color c ? c : default;
}

public class Texture : Object { public virtual int width { get; set; } = 64; public virtual int height { get; set; } = 64; }
public class Texture2D : Texture
{
    static Texture2D w, b;
    internal Texture2D() { }
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
    public static Texture2D whiteTexture => w ??= new Texture2D(4, 4) { name = "white" };
    public static Texture2D blackTexture => b ??= new Texture2D(4, 4) { name = "black" };
}
public class Font : Object { }
public class TextAsset : Object { public string text { get; internal set; } = ""; }

public class AudioClip : Object { public float length { get; set; } = 0.5f; }
public class AudioSource : Behaviour
{
    public AudioClip clip; public float volume = 1, pitch = 1; public bool loop, playOnAwake = true, mute;
    bool playing; float start, oneShotEnd; string last;
    public bool isPlaying => (playing && clip != null && (loop || Time.time - start < clip.length)) || Time.time < oneShotEnd;
    public float time { get => playing ? Time.time - start : 0; set => start = Time.time - value; }
    public void Play() { if (clip is null) return; playing = true; start = Time.time; last = clip.name; Player.trace("sound play " + clip.name); }
    public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1);
    public void PlayOneShot(AudioClip c, float vol) { if (c is null) return; oneShotEnd = Math.Max(oneShotEnd, Time.time + c.length); last = c.name; Player.trace("sound play " + c.name); }
    public void Stop() { if (isPlaying) Player.trace("sound stop " + (clip?.name ?? last)); playing = false; oneShotEnd = 0; }
    public void Pause() { playing = false; }
}

public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
public class AnimationState
{
    public string name; public float speed = 1, time, weight, length = 1; public bool enabled; public WrapMode wrapMode;
    public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
}
public class Animation : Behaviour, IEnumerable
{
    readonly Dictionary<string, AnimationState> states = new();
    string playing;
    public WrapMode wrapMode;
    public AnimationState this[string n] { get { if (!states.TryGetValue(n, out var s)) states[n] = s = new AnimationState { name = n }; return s; } }
    public IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();
    public bool IsPlaying(string n) => playing == n;
    public bool Play(string n) { foreach (var s in states.Values) { s.enabled = false; s.weight = 0; } var st = this[n]; st.enabled = true; st.weight = 1; st.time = 0; playing = n; return true; }
    public void CrossFade(string n) => CrossFade(n, 0.3f);
    public void CrossFade(string n, float fade) { Player.trace("anim crossfade " + n); Play(n); }
    public void Stop() { playing = null; foreach (var s in states.Values) { s.enabled = false; s.time = 0; } }
}

public class Light : Behaviour { public Color color = Color.white; public float intensity = 1, range = 10; }

public class Camera : Behaviour
{
    public float fieldOfView = 60, orthographicSize = 5, nearClipPlane = 0.3f, depth;
    public bool orthographic; public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0); public int cullingMask = -1;
    public static Camera main
    {
        get
        {
            var cams = Player.objects.Where(g => g.Alive && g.activeInHierarchy).SelectMany(g => g.comps.OfType<Camera>()).Where(c => c.Alive && c.enabled).ToList();
            return cams.FirstOrDefault(c => c.tag == "MainCamera") ?? cams.FirstOrDefault();
        }
    }
    public static Camera mainCamera => main;
    public int pixelWidth => Screen.width;
    public int pixelHeight => Screen.height;
    float K => orthographic ? Screen.height / 2f / orthographicSize : Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
    public Vector3 WorldToScreenPoint(Vector3 p)
    {
        var l = Quaternion.Inverse(transform.rotation) * (p - transform.position); float d = orthographic || l.z == 0 ? 1 : l.z;
        return new Vector3(Screen.width / 2f + l.x / d * K, Screen.height / 2f + l.y / d * K, l.z);
    }
    public Vector3 ScreenToWorldPoint(Vector3 s)
    {
        float d = orthographic ? 1 : s.z;
        return transform.position + transform.rotation * new Vector3((s.x - Screen.width / 2f) / K * d, (s.y - Screen.height / 2f) / K * d, s.z);
    }
    public Ray ScreenPointToRay(Vector3 s)
    {
        var o = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
        return new Ray(o, orthographic ? transform.forward : o - transform.position);
    }
}

public class GUIElement : Behaviour { }
public class GUIText : GUIElement
{
    public string text = ""; public Font font; public Material material; public Vector2 pixelOffset; public float lineSpacing = 1, tabSize = 4;
}
public class GUITexture : GUIElement { public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f); public Texture texture; public Rect pixelInset; }

public struct Particle
{
    public Vector3 position, velocity; public float rotation, size, startEnergy, energy, angularVelocity; public Color color;
}

public static class Resources
{
    internal static readonly Dictionary<string, Object> cache = new();
    static string dir;
    public static Object Load(string path) => Load(path, null);
    public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    public static Object Load(string path, Type t)
    {
        bool any = t == null || t == typeof(Object);
        string key = path + "|" + t, last = path.Split('/').Last();
        if (cache.TryGetValue(key, out var o)) return o;
        var text = Text(path);
        if (text != null && (any || t == typeof(TextAsset))) o = new TextAsset { name = last, text = text };
        else if (t == typeof(TextAsset)) return null;
        else if (any || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
        {
            var g = Player.Build(path);
            if (g != null) o = any || t == typeof(GameObject) ? g : g.GetComponent(t);
            else if (!any) return null;
        }
        if (o is null)
        {
            var pt = any ? (last.EndsWith("Skin") ? typeof(GUISkin) : typeof(Texture2D)) : t == typeof(Texture) ? typeof(Texture2D) : t;
            if (pt.IsAbstract || !typeof(Object).IsAssignableFrom(pt)) return null;
            o = (Object)Activator.CreateInstance(pt, true); o.name = last;
        }
        return cache[key] = o;
    }
    static string Text(string path)
    {
        var d = Player.resourcesPath ?? (dir ??= FindDir());
        foreach (var ext in new[] { ".xml", ".txt" }) { var f = Path.Combine(d, path + ext); if (File.Exists(f)) return File.ReadAllText(f); }
        return null;
    }
    static string FindDir()
    {
        foreach (var s in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            for (var d = new DirectoryInfo(s); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Resources")) && File.Exists(Path.Combine(d.FullName, "Heart.csproj"))) return Path.Combine(d.FullName, "Resources");
        return "Resources";
    }
}
