// Stand-in for the Unity engine (UnityEngine): the player loop and the host/test API (scenes, frames, input, recorded controls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Player
{
    public class Control
    {
        public string kind, text; public Rect rect;
        public override string ToString() => kind + " \"" + text + "\" " + rect;
    }
    public static Func<string, GameObject> builder;
    public static Action<string> trace = Console.WriteLine;
    public static List<Control> controls = new();
    public static bool quitRequested;

    internal static int building;
    internal static List<GameObject> objects = new();
    internal static List<MonoBehaviour> behaviours = new();
    internal static List<(Object o, float t)> destroys = new List<(Object, float)>();
    internal static List<Coroutine> coroutines = new();
    internal static bool inFrame;
    static string pendingLevel;
    static float fixedAcc;
    static readonly List<Action> pending = new();
    static readonly List<Event> events = new();
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

    // ---- host API ----
    public static void Reset()
    {
        foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
        objects.Clear(); behaviours.Clear(); destroys.Clear(); coroutines.Clear();
        pending.Clear(); events.Clear(); controls.Clear(); Input.Clear();
        Time.time = 0; Time.timeScale = 1; Time.frameCount = 0; Time.deltaTime = 1 / 30f; fixedAcc = 0;
        Screen.width = 1024; Screen.height = 768; Random.rng = new System.Random(1);
        Application.loadedLevelName = ""; Application.isEditor = false;
        GUI.ResetState(); GUI.skin = null; Event.current = new Event { type = EventType.Layout };
        Resources.cache.Clear(); pendingLevel = null; quitRequested = false; building = 0; inFrame = false;
    }
    public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
    public static void MouseMove(float x, float y) => pending.Add(() => { Input.Move(x, y); if (Input.held[0]) Queue(EventType.MouseDrag); });
    // The GUI takes the left button only; the right one is state for Input.GetMouseButton (1).
    public static void MouseDown(float x, float y, int button = 0) => pending.Add(() => { Input.Move(x, y); Input.down[button] = Input.held[button] = true; if (button == 0) { Input.press = Input.gui; Queue(EventType.MouseDown); } });
    public static void MouseUp(float x, float y, int button = 0) => pending.Add(() => { Input.Move(x, y); Input.held[button] = false; if (button == 0) Queue(EventType.MouseUp); });
    public static void Scroll(float delta) => pending.Add(() => Input.wheel = delta);
    public static void KeyDown(KeyCode k) => pending.Add(() => { Input.keysDown.Add(k); Input.keys.Add(k); Queue(EventType.KeyDown); });
    static void Queue(EventType t) => events.Add(new Event { type = t, raw = Input.gui });

    public static void Frame()
    {
        inFrame = true;
        try
        {
            Input.BeginFrame(); foreach (var a in pending.ToList()) a(); pending.Clear();
            // Every frame lasts a fixed 1/30 of a second scaled by timeScale. Unity measures the
            // real time between frames.
            Time.deltaTime = 1 / 30f * Time.timeScale; Time.time += Time.deltaTime; Time.frameCount++;
            foreach (var mb in Live()) if (!mb.started) { mb.started = true; if (Call(mb, "Start", null) is IEnumerator e) StartCoroutine(mb, e); }
            fixedAcc += Time.deltaTime; float dt = Time.deltaTime;
            while (fixedAcc >= Time.fixedDeltaTime - 1e-6f) { fixedAcc -= Time.fixedDeltaTime; Time.deltaTime = Time.fixedDeltaTime; Each("FixedUpdate"); }
            Time.deltaTime = dt;
            Each("Update");
            foreach (var c in coroutines.ToList()) Resume(c);
            coroutines.RemoveAll(c => c.done);
            Each("LateUpdate");
            var guis = Live(true).Where(mb => Find(mb.GetType(), "OnGUI") != null).ToList();
            // Each queued input event goes straight to OnGUI in guiDepth order, with no Layout
            // event before it. Unity runs a Layout pass ahead of every event and every Repaint.
            foreach (var ev in events.ToList()) foreach (var mb in guis.OrderBy(g => g.guiDepth)) { Event.current = ev; OnGUI(mb); }
            events.Clear(); controls.Clear(); GUI.repaint = true;
            var rep = new Event { type = EventType.Repaint, raw = Input.gui };
            foreach (var mb in guis) { Event.current = rep; rep.type = EventType.Repaint; OnGUI(mb); }
            GUI.repaint = false; Event.current = new Event { type = EventType.Layout, raw = Input.gui };
            foreach (var d in destroys.ToList()) if (d.t <= Time.time + 1e-5f) { destroys.Remove(d); DestroyNow(d.o, true); }
        }
        finally { inFrame = false; }
        if (pendingLevel != null) { var l = pendingLevel; pendingLevel = null; Load(l); }
    }
    static void OnGUI(MonoBehaviour mb) { if (!Runs(mb, true)) return; GUI.BeginCall(); GUI.depth = mb.guiDepth; Call(mb, "OnGUI", null); mb.guiDepth = GUI.depth; }
    static bool Runs(MonoBehaviour mb, bool started) => mb.Alive && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy && (!started || mb.started);
    static void Each(string m) { foreach (var mb in behaviours.ToList()) if (Runs(mb, true)) Call(mb, m, null); }
    static List<MonoBehaviour> Live(bool started = false) => behaviours.Where(mb => Runs(mb, started)).ToList();

    // ---- messages ----
    internal static MethodInfo Find(Type t, string name)
    {
        if (cache.TryGetValue((t, name), out var m)) return m;
        for (var b = t; b != null && m == null; b = b.BaseType) m = b.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
        return cache[(t, name)] = m;
    }
    internal static object Call(object target, string name, MethodInfo m, params object[] args)
    {
        m ??= Find(target.GetType(), name); if (m == null) return null;
        try { return m.Invoke(target, args); }
        catch (TargetInvocationException e) { Error(e.InnerException ?? e, target.GetType().Name + "." + name); }
        catch (Exception e) { Error(e, target.GetType().Name + "." + name); }
        return null;
    }
    internal static void Error(Exception e, string where)
    {
        foreach (var f in new StackTrace(e).GetFrames() ?? new StackFrame[0])
        {
            var t = f.GetMethod()?.DeclaringType; var an = t?.Assembly.GetName().Name ?? "System";
            if (t == null || an.StartsWith("System") || an.StartsWith("Microsoft") || an == "UnityEngine") continue;
            where = t.Name.StartsWith("<") && t.DeclaringType != null ? t.DeclaringType.Name + "." + t.Name.Substring(1, t.Name.IndexOf('>') - 1) : t.Name + "." + f.GetMethod().Name; break;
        }
        trace("error: " + e.GetType().Name + ": " + e.Message + " at " + where);
    }
    internal static void Send(GameObject g, string name, object arg, bool hasArg)
    {
        if (!g.Alive || !g.activeInHierarchy) return;
        // A message that no behaviour handles is dropped without a word here. Unity's SendMessage
        // logs an error for a missing receiver by default.
        foreach (var mb in g.comps.OfType<MonoBehaviour>().Where(c => c.Alive).ToList())
            for (var b = mb.GetType(); b != null; b = b.BaseType)
            {
                var ms = b.GetMethods(All).Where(x => x.Name == name).ToList(); bool hit = false;
                foreach (var m in ms)
                {
                    var ps = m.GetParameters();
                    if (ps.Length == 0) { Call(mb, name, m); hit = true; break; }
                    if (ps.Length == 1 && hasArg && Convert(arg, ps[0].ParameterType, out var v)) { Call(mb, name, m, v); hit = true; break; }
                }
                if (hit) break;
            }
    }
    static bool Convert(object a, Type t, out object v)
    {
        v = a;
        if (a == null) return !t.IsValueType;
        if (t.IsInstanceOfType(a)) return true;
        if (IsNum(a.GetType()) && IsNum(t)) { v = System.Convert.ChangeType(a, t, CultureInfo.InvariantCulture); return true; }
        return false;
    }
    static bool IsNum(Type t) => Type.GetTypeCode(t) is >= TypeCode.SByte and <= TypeCode.Decimal;

    // ---- life cycle ----
    internal static void Awake(MonoBehaviour mb) { if (mb.awoken) return; mb.awoken = true; Call(mb, "Awake", null); }
    internal static void AwakeAll(GameObject g)
    {
        if (!g.activeInHierarchy) return;
        foreach (var mb in g.comps.OfType<MonoBehaviour>().ToList()) if (mb.Alive) Awake(mb);
        foreach (Transform c in g.transform) AwakeAll(c.gameObject);
    }
    internal static void DestroyNow(Object o, bool notify)
    {
        if (o.destroyed) return;
        if (o is GameObject g)
        {
            foreach (Transform c in g.transform) DestroyNow(c.gameObject, notify);
            foreach (var c in g.comps.Skip(1).ToList()) DestroyNow(c, notify);
            g.destroyed = g.transform.destroyed = true; objects.Remove(g); g.transform.parent?.children.Remove(g.transform);
        }
        else if (o is Transform t) { if (t.gameObject != null && !t.gameObject.destroyed) DestroyNow(t.gameObject, notify); else t.destroyed = true; }
        else if (o is Component c)
        {
            if (notify && c is MonoBehaviour mb && mb.awoken && c.Alive) Call(mb, "OnDestroy", null);
            c.destroyed = true; c.gameObject?.comps.Remove(c); if (c is MonoBehaviour m2) behaviours.Remove(m2);
        }
        else o.destroyed = true;
    }
    internal static void LoadLevel(string name) { if (inFrame) pendingLevel = name; else Load(name); }
    static void Load(string name)
    {
        foreach (var g in objects.Where(g => g.transform.parent is null).ToList()) DestroyNow(g, true);
        Application.loadedLevelName = name; trace("scene load " + name);
        builder?.Invoke(name);
    }
    internal static GameObject Build(string path)
    {
        if (builder == null) return null;
        building++; try { return builder(path); } finally { building--; }
    }

    // ---- coroutines ----
    internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator e)
    {
        var c = new Coroutine { owner = mb };
        if (e == null) { c.done = true; return c; }
        c.stack.Push(e); coroutines.Add(c); Step(c); return c;
    }
    static void Resume(Coroutine c)
    {
        if (c.done) return;
        if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
        if (c.frame >= Time.frameCount || (c.waitUntil != null && !c.waitUntil())) return;
        c.waitUntil = null; Step(c);
    }
    static void Step(Coroutine c)
    {
        while (!c.done)
        {
            if (c.stack.Count == 0) { c.done = true; return; }
            var e = c.stack.Peek(); bool more;
            try { more = e.MoveNext(); }
            catch (Exception x) { Error(x, c.owner.GetType().Name + ".coroutine"); c.done = true; return; }
            if (!more) { c.stack.Pop(); continue; }
            var y = e.Current;
            if (y is IEnumerator n) { c.stack.Push(n); continue; }
            if (y is Coroutine o) c.waitUntil = () => o.done;
            if (y is WWW w) c.waitUntil = () => w.isDone;
            c.frame = Time.frameCount; return;
        }
    }

    // ---- Instantiate ----
    internal static Object Instantiate(Object o, Vector3? pos, Quaternion? rot)
    {
        if (o is null) throw new ArgumentException("The Object you want to instantiate is null.");
        var src = o as GameObject ?? (o as Component)?.gameObject;
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        if (src is null)
        {
            var n = (Object)Activator.CreateInstance(o.GetType(), true); map[o] = n;
            Copy(o, n, typeof(object), map); n.name = o.name + "(Clone)"; return n;
        }
        var root = Clone(src, map); root.name = src.name + "(Clone)";
        foreach (var kv in map.ToList()) if (kv.Key is Component c && !(c is Transform)) Copy(c, kv.Value, typeof(Component), map);
        if (pos.HasValue) { root.transform.position = pos.Value; root.transform.rotation = rot.Value; }
        if (!root.asset)
        {
            var mbs = map.Values.OfType<MonoBehaviour>().ToList();
            foreach (var mb in mbs) { mb.awoken = mb.started = false; behaviours.Add(mb); }
            foreach (var mb in mbs) if (mb.Alive && mb.gameObject.activeInHierarchy) Awake(mb);
        }
        return (Object)map[o];
    }
    static GameObject Clone(GameObject s, Dictionary<object, object> map)
    {
        var g = new GameObject(s.name) { layer = s.layer, tag = s.tag, active = s.active };
        map[s] = g; map[s.transform] = g.transform;
        var st = s.transform; var t = g.transform;
        t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
        foreach (var c in s.comps.Skip(1).Where(c => c.Alive)) map[c] = g.Add((Component)Activator.CreateInstance(c.GetType(), true));
        foreach (Transform ch in st) if (ch.Alive) Clone(ch.gameObject, map).transform.SetParent(t, false);
        return g;
    }
    /// <summary>
    /// Every instance field is copied down to the stop type, private and non-serialized ones
    /// included. Unity's Instantiate copies only serialized fields.
    /// </summary>
    static void Copy(object s, object d, Type stop, Dictionary<object, object> map)
    {
        for (var t = s.GetType(); t != null && t != stop && t != typeof(Object); t = t.BaseType)
            foreach (var f in t.GetFields(All)) f.SetValue(d, Remap(f.GetValue(s), map));
    }
    static object Remap(object v, Dictionary<object, object> map)
    {
        if (v == null || v is string) return v;
        if (map.TryGetValue(v, out var r)) return r;
        if (v is Array a) { var n = (Array)a.Clone(); if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType) for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i); return n; }
        if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
        { var n = (IList)Activator.CreateInstance(v.GetType()); foreach (var x in l) n.Add(Remap(x, map)); return n; }
        return v;
    }
}
