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
    }
}

public class Mesh : Object
{
    internal MeshFilter owner;
    Vector3[] v = new Vector3[0]; int[] tri = new int[0];
    public Bounds bounds { get; set; }
    public Mesh() { }
    internal Mesh(Mesh o) { v = o.v; tri = o.tri; bounds = o.bounds; name = o.name; }
    static T[] Cp<T>(T[] a) => a == null ? new T[0] : (T[])a.Clone();
    public Vector3[] vertices { get => Cp(v); set => v = Cp(value); }
    /// <summary>
    /// UV sets are thrown away in this stub and cannot be read back, unlike Unity, which stores
    /// them in the mesh.
    /// </summary>
    public Vector2[] uv { set { } }
    public Vector2[] uv2 { set { } }
    public int[] triangles { get => Cp(tri); set => tri = Cp(value); }
    public void Clear() { v = new Vector3[0]; tri = new int[0]; bounds = default; }
}

public class Material : Object
{
    internal Renderer owner;
    readonly Dictionary<string, object> props = new();
    internal Material() { }
    /// <summary>
    /// The shader argument is ignored, so a material holds only the properties later set on it;
    /// Unity builds the material from the shader.
    /// </summary>
    public Material(Shader s) { }
    public Material(Material m) { name = m.name; props = new Dictionary<string, object>(m.props); }
    T Get<T>(string k, T d) => props.TryGetValue(k, out var o) && o is T t ? t : d;
    public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
    public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
    public void SetFloat(string k, float f) => props[k] = f;
    public float GetFloat(string k) => Get(k, 0f);
    public void SetColor(string k, Color c) => props[k] = c;
    public Color GetColor(string k) => Get(k, Color.white);
    public void SetTexture(string k, Texture t) => props[k] = t;
    public Texture GetTexture(string k) => Get<Texture>(k, null);
}

public class Shader : Object
{
    internal static readonly Dictionary<string, object> globals = new();
    public static void SetGlobalVector(string k, Vector4 v) => globals[k] = v;
    public static void SetGlobalFloat(string k, float f) => globals[k] = f;
    public static Vector4 GetGlobalVector(string k) => globals.TryGetValue(k, out var o) && o is Vector4 v ? v : default;
    public static float GetGlobalFloat(string k) => globals.TryGetValue(k, out var o) && o is float f ? f : 0;
}

public class Texture : Object { }
public class Texture2D : Texture
{
    static Texture2D w;
    internal Texture2D() { }
    public static Texture2D whiteTexture => w ??= new Texture2D { name = "white" };
}
public class Font : Object { }
public class TextAsset : Object { public string text { get; internal set; } = ""; }

/// <summary>
/// Every clip lasts a fixed half second in this stub, whereas Unity reports the clip's real length.
/// </summary>
public class AudioClip : Object { public float length { get; } = 0.5f; }
public class AudioSource : Behaviour
{
    public AudioClip clip; public float volume = 1; public bool loop, playOnAwake = true;
    bool playing; float start, oneShotEnd;
    bool clipPlaying => playing && clip != null && (loop || Time.time - start < clip.length);
    public bool isPlaying => clipPlaying || Time.time < oneShotEnd;
    /// <summary>
    /// No sound is made: a source counts as playing by elapsed time alone, and each play is written
    /// to the trace.
    /// </summary>
    public void Play() { if (clip is null) return; playing = true; start = Time.time; Player.trace("sound play " + clip.name); }
    public void PlayOneShot(AudioClip c) { if (c is null) return; oneShotEnd = Math.Max(oneShotEnd, Time.time + c.length); Player.trace("sound play " + c.name); }
    // A stop is written only for the source's clip when it was playing; one-shots are cut silently.
    public void Stop() { if (clipPlaying) Player.trace("sound stop " + clip.name); playing = false; oneShotEnd = 0; }
}

public class AnimationState
{
    public float speed = 1;
}
public class Animation : Behaviour, IEnumerable
{
    readonly Dictionary<string, AnimationState> states = new();
    /// <summary>
    /// An unknown name creates a new state in this stub; Unity gives null for a clip the component
    /// does not hold.
    /// </summary>
    public AnimationState this[string n] { get { if (!states.TryGetValue(n, out var s)) states[n] = s = new AnimationState(); return s; } }
    public IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();
    public void CrossFade(string n) { Player.trace("anim crossfade " + n); _ = this[n]; }
}

public class Light : Behaviour { public Color color = Color.white; public float intensity = 1, range = 10; }

public class Camera : Behaviour
{
    public int cullingMask = -1;
    public static Camera mainCamera
    {
        get
        {
            var cams = FindObjectsOfType<Camera>().Where(c => c.enabled).ToList();
            return cams.FirstOrDefault(c => c.tag == "MainCamera") ?? cams.FirstOrDefault();
        }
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
        // A path with no text file and no built object still yields an empty object of the asked
        // type (a GUISkin for names ending in Skin, otherwise a Texture2D), where Unity returns
        // null for a missing asset.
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
        var d = dir ??= FindDir();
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
