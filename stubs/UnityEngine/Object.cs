// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Transform, Behaviour, MonoBehaviour, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    static int nextId;
    readonly int id = ++nextId;
    internal bool destroyed;
    string _name;
    public virtual string name { get => _name ?? ""; set => _name = value; }
    internal virtual bool Alive => !destroyed;
    public override string ToString() => name + " (" + GetType().FullName + ")";
    public override bool Equals(object o) => o is Object ob ? this == ob : o == null && !Alive;
    public override int GetHashCode() => id;
    static bool IsNull(Object o) => o is null || !o.Alive;
    public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !IsNull(o);

    public static T Instantiate<T>(T o) where T : Object => (T)Player.Instantiate(o, null, null);
    public static T Instantiate<T>(T o, Vector3 pos, Quaternion rot) where T : Object => (T)Player.Instantiate(o, pos, rot);
    public static void Destroy(Object o) { if (o is not null) Player.destroys.Add((o, Time.time)); }
    public static void DestroyImmediate(Object o) { if (o is not null) Player.DestroyNow(o, true); }
    public static T FindObjectOfType<T>() where T : Object => (T)FindObjectsOfType(typeof(T)).FirstOrDefault();
    internal static Object[] FindObjectsOfType(Type t)
    {
        var r = new List<Object>();
        foreach (var g in Player.objects.ToArray()) if (g.Alive && g.activeInHierarchy) { if (t.IsInstanceOfType(g)) r.Add(g); r.AddRange(g.comps.Where(c => c.Alive && t.IsInstanceOfType(c))); }
        return r.ToArray();
    }
    public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
}

public sealed class GameObject : Object
{
    internal readonly List<Component> comps = new();
    internal bool asset, active = true;
    public int layer;
    public string tag = "Untagged";
    public GameObject() : this("New Game Object") { }
    public GameObject(string name, params Type[] types)
    {
        // While Player.building is above zero, a new GameObject is an asset kept out of the scene
        // list. In Unity, every new GameObject joins the active scene.
        this.name = name; asset = Player.building > 0;
        if (!asset) Player.objects.Add(this);
        Add(new Transform());
        foreach (var t in types) AddComponent(t);
    }
    public Transform transform => (Transform)comps[0];
    public GameObject gameObject => this;
    public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool v) { active = v; if (v && !asset) Player.AwakeAll(this); }
    internal Component Add(Component c) { c.go = this; comps.Add(c); return c; }
    public Component AddComponent(Type t)
    {
        var c = Add((Component)Activator.CreateInstance(t, true));
        // Only Awake runs here. Unity also calls OnEnable on an enabled behaviour added to an
        // active object.
        if (!asset && c is MonoBehaviour mb) { Player.behaviours.Add(mb); if (activeInHierarchy) Player.Awake(mb); }
        return c;
    }
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component GetComponent(Type t) => comps.FirstOrDefault(c => c.Alive && t.IsInstanceOfType(c));
    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
    public Component GetComponent(string type) => comps.FirstOrDefault(c => c.Alive && (c.GetType().Name == type || c.GetType().FullName == type));
    public T[] GetComponents<T>() => comps.Where(c => c.Alive).OfType<T>().ToArray();
    public void SendMessage(string m) => Player.Send(this, m, null, false);
    public void SendMessage(string m, object arg) => Player.Send(this, m, arg, true);
    public static GameObject Find(string name)
    {
        var parts = name.TrimStart('/').Split('/');
        foreach (var g in Player.objects.ToArray())
            if (g.Alive && g.activeInHierarchy && parts.Length > 1 && g.name == parts[0] && (g.transform.parent is null || !name.StartsWith("/"))) { var t = g.transform.Find(string.Join("/", parts.Skip(1))); if (t != null && t.gameObject.activeInHierarchy) return t.gameObject; }
            else if (g.Alive && g.activeInHierarchy && parts.Length == 1 && g.name == name) return g;
        return null;
    }
    public Renderer renderer => GetComponent<Renderer>();
}

public class Component : Object
{
    internal GameObject go;
    internal override bool Alive => !destroyed && go is not null && go.Alive;
    public override string name { get => go?.name ?? ""; set { if (go is not null) go.name = value; } }
    public GameObject gameObject => go;
    public Transform transform => go?.transform;
    public string tag => go.tag;
    public Component GetComponent(Type t) => go.GetComponent(t);
    public T GetComponent<T>() => go.GetComponent<T>();
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public void SendMessage(string m) => go.SendMessage(m);
    public void SendMessage(string m, object arg) => go.SendMessage(m, arg);
    public Renderer renderer => GetComponent<Renderer>(); public Camera camera => GetComponent<Camera>(); public Light light => GetComponent<Light>();
    public Animation animation => GetComponent<Animation>();
}

/// <summary>
/// This is a plain field, so switching it calls no OnEnable or OnDisable, unlike Unity's enabled
/// property. Here it only decides whether the player loop calls the behaviour.
/// </summary>
public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;
    internal int guiDepth; // GUI.depth this behaviour last set; input goes to the lowest first
    public static void print(object o) => Debug.Log(o);
    public Coroutine StartCoroutine(IEnumerator e) => Player.StartCoroutine(this, e);
}

public sealed class Coroutine
{
    internal MonoBehaviour owner; internal Stack<IEnumerator> stack = new();
    internal bool done; internal int frame; internal Func<bool> waitUntil; // a yielded coroutine or WWW that is not done yet
}

public class Transform : Component, IEnumerable
{
    Vector3 lp, ls = Vector3.one; Quaternion lr = Quaternion.identity;
    Transform par; internal readonly List<Transform> children = new();
    public Vector3 localPosition { get => lp; set => lp = value; }
    public Quaternion localRotation { get => lr; set => lr = value; }
    public Vector3 localScale { get => ls; set => ls = value; }
    public Vector3 position { get => par is null ? lp : par.TransformPoint(lp); set => lp = par is null ? value : par.InverseTransformPoint(value); }
    public Quaternion rotation { get => par is null ? lr : par.rotation * lr; set => lr = par is null ? value : Quaternion.Inverse(par.rotation) * value; }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Transform parent { get => par; set => SetParent(value, true); }
    public void SetParent(Transform p, bool keepWorld)
    {
        var wp = position; var wr = rotation;
        // With keepWorld true, only world position and rotation are kept. Unity also adjusts the
        // local scale.
        par?.children.Remove(this); par = p; p?.children.Add(this);
        if (keepWorld) { position = wp; rotation = wr; }
    }
    public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    public Transform Find(string path)
    {
        Transform t = this;
        foreach (var p in path.Split('/')) { t = t.children.FirstOrDefault(c => c.Alive && c.name == p); if (t is null) return null; }
        return t;
    }
    public Matrix4x4 localToWorldMatrix => par is null ? Matrix4x4.TRS(lp, lr, ls) : par.localToWorldMatrix * Matrix4x4.TRS(lp, lr, ls);
    public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;
    public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
    public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint3x4(p);
}
