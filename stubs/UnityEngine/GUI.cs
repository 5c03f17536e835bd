// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI (GUI, GUILayout, styles, skins, events); controls are computed from queued input and recorded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine;

public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, Repaint = 7, Layout = 8, Used = 12 }
public enum TextAnchor { UpperLeft, MiddleCenter = 4 }

public class Event
{
    public EventType type; internal Vector2 raw;
    public static Event current { get; set; } = new Event { type = EventType.Layout };
    public Vector2 mousePosition => raw - GUI.offset;
    public void Use() { type = EventType.Used; }
}

public class GUIContent
{
    public string text = ""; public Texture image;
    public GUIContent(string t) { text = t; }
    public GUIContent(string t, Texture i) { text = t; image = i; }
    internal string Label => string.IsNullOrEmpty(text) && image != null ? image.name : text;
}

public class GUIStyle
{
    public string name = "";
    public int fontSize; public TextAnchor alignment; public bool wordWrap;
    public GUIStyle() { }
    public GUIStyle(GUIStyle o)
    {
        if (o == null) return;
        name = o.name; fontSize = o.fontSize; alignment = o.alignment; wordWrap = o.wordWrap;
    }
    float Scale => fontSize > 0 ? fontSize / 14f : 1;
    /// <summary>
    /// Height is estimated from 8 px per character and 18 px per line, scaled by fontSize/14,
    /// rather than measured from the font as in Unity.
    /// </summary>
    public float CalcHeight(GUIContent c, float width)
    {
        var lines = (c?.text ?? "").Split('\n'); float cw = 8 * Scale;
        float n = wordWrap && width > 0 ? lines.Sum(l => Math.Max(1, (float)Math.Ceiling(l.Length * cw / width))) : lines.Length;
        return n * 18 * Scale;
    }
}

public class GUISkin : Object
{
    public GUIStyle label = S("label");
    GUIStyle[] customStyles = new GUIStyle[0];
    static GUIStyle S(string n) => new GUIStyle { name = n };
    IEnumerable<GUIStyle> All => new[] { label }.Concat(customStyles);
    public GUIStyle GetStyle(string n)
    {
        var s = All.FirstOrDefault(x => x != null && string.Equals(x.name, n, StringComparison.OrdinalIgnoreCase));
        // An unknown style name adds a new empty style to this skin, which Unity's GetStyle does
        // not do.
        if (s == null) { s = new GUIStyle { name = n }; customStyles = customStyles.Append(s).ToArray(); }
        return s;
    }
}

public static class GUI
{
    static GUISkin sk, def;
    internal static bool repaint;
    internal static Vector2 offset;
    static readonly Stack<Vector2> groups = new();
    public static Color color { get; set; } = Color.white;
    public static bool enabled { get; set; } = true;
    public static int depth { get; set; }
    public static GUISkin skin { get => sk ?? (def ??= new GUISkin { name = "DefaultSkin" }); set => sk = value; }
    internal static void ResetState() { color = Color.white; enabled = true; depth = 0; def = null; }
    internal static void BeginCall() { sk = null; offset = Vector2.zero; groups.Clear(); GUILayout.Reset(); }
    internal static void Push(Vector2 p) { groups.Push(offset); offset = p; }
    internal static void Pop() { offset = groups.Count > 0 ? groups.Pop() : Vector2.zero; }
    internal static Rect Abs(Rect r) => new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
    static Event E => Event.current ?? new Event { type = EventType.Layout };
    internal static void Rec(string kind, string text, Rect abs) { if (repaint) Player.controls.Add(new Player.Control { kind = kind, text = text ?? "", rect = abs }); }
    static string N(Texture t) => t != null ? t.name : "";
    internal static bool Click(Rect abs, string kind, string text)
    {
        Rec(kind, text, abs);
        if (!enabled || E.type != EventType.MouseUp || !abs.Contains(E.raw) || !abs.Contains(Input.press)) return false; // pressed and released on it
        E.Use(); return true;
    }
    internal static bool Repeat(Rect abs, string text)
    {
        Rec("RepeatButton", text, abs);
        if (!enabled) return false;
        if (E.type == EventType.MouseDown && abs.Contains(E.raw)) { E.Use(); return true; }
        return Input.held[0] && abs.Contains(Input.gui);
    }
    internal static bool Tog(Rect abs, bool v, string text) => Click(abs, "Toggle", text) ? !v : v;
    internal static float Slide(Rect abs, float v, float a, float b)
    {
        if (enabled && (E.type == EventType.MouseDown ? abs.Contains(E.raw) : E.type == EventType.MouseDrag && abs.Contains(Input.press)))
        {
            float f = (E.raw.x - abs.x) / abs.width;
            v = a + Mathf.Clamp01(f) * (b - a); E.Use();
        }
        Rec("Slider", v.ToString(CultureInfo.InvariantCulture), abs); return v;
    }
    /// <summary>
    /// The style argument is ignored and nothing is drawn: during a repaint pass the control's
    /// kind, text and absolute rect are only recorded.
    /// </summary>
    public static void Label(Rect r, string t, GUIStyle s = null) => Rec("Label", t, Abs(r));
    public static void Box(Rect r, string t, GUIStyle s = null) => Rec("Box", t, Abs(r));
    public static void DrawTexture(Rect r, Texture t) => Rec("Texture", N(t), Abs(r));
    public static bool Button(Rect r, string t, GUIStyle s = null) => Click(Abs(r), "Button", t);
    public static bool RepeatButton(Rect r, Texture t, GUIStyle s = null) => Repeat(Abs(r), N(t));
    public static bool Toggle(Rect r, bool v, string t, GUIStyle s = null) => Tog(Abs(r), v, t);
    public static float HorizontalSlider(Rect r, float v, float a, float b) => Slide(Abs(r), v, a, b);
}

public sealed class GUILayoutOption { internal int k; internal float v; internal GUILayoutOption(int k, float v) { this.k = k; this.v = v; } }

public static class GUILayout
{
    class L { public float x, y, w, b, cx, cy, mx, my; public bool h, area, scroll; }
    static readonly Stack<L> st = new();
    static L C { get { if (st.Count == 0) Reset(); return st.Peek(); } }
    internal static void Reset() { st.Clear(); st.Push(N(false, 0, 0, Screen.width, Screen.height)); }
    static L N(bool h, float x, float y, float w, float b) => new L { h = h, x = x, y = y, w = w, b = b, cx = x, cy = y, mx = x, my = y };
    static float? O(GUILayoutOption[] o, int k) { var f = o?.LastOrDefault(x => x.k == k); return f?.v; }
    static Rect Place(GUILayoutOption[] o, float dw, float dh)
    {
        var c = C; float h = O(o, 1) ?? dh, w = O(o, 0) ?? (c.h ? dw : c.w);
        Rect r;
        if (c.h) { r = new Rect(c.cx, c.y, w, h); c.cx += w + 2; } else { r = new Rect(c.x, c.cy, w, h); c.cy += h + 2; }
        c.mx = Math.Max(c.mx, r.xMax); c.my = Math.Max(c.my, r.yMax); return r;
    }
    /// <summary>
    /// Layout sizes come from character and line counts plus fixed 2 px gaps in one pass, not from
    /// font measurement and Unity's two-pass layout.
    /// </summary>
    static float TW(string t) => (t ?? "").Length * 8 + 12;
    static float TH(string t) => (t ?? "").Split('\n').Length * 18;
    static void Begin(bool h, GUILayoutOption[] o)
    {
        var c = C; float? w = O(o, 0);
        st.Push(c.h ? N(h, c.cx, c.y, w ?? Math.Max(0, c.x + c.w - c.cx), c.b) : N(h, c.x, c.cy, w ?? c.w, c.b));
    }
    static void End() { if (st.Count < 2) return; var n = st.Pop(); Place(new[] { Width(n.mx - n.x), Height(n.my - n.y) }, 0, 0); }
    public static GUILayoutOption Width(float v) => new GUILayoutOption(0, v);
    public static GUILayoutOption Height(float v) => new GUILayoutOption(1, v);
    public static void BeginArea(Rect r) { var a = GUI.Abs(r); GUI.Push(a.position); var l = N(false, a.x, a.y, a.width, a.yMax); l.area = true; st.Push(l); }
    public static void EndArea() { while (st.Count > 1) if (st.Pop().area) break; GUI.Pop(); }
    public static void BeginHorizontal(params GUILayoutOption[] o) => Begin(true, o);
    public static void EndHorizontal() => End();
    public static void BeginVertical(params GUILayoutOption[] o) => Begin(false, o);
    public static void EndVertical() => End();
    public static Vector2 BeginScrollView(Vector2 p, params GUILayoutOption[] o)
    {
        var c = C; var r = Place(o, c.h ? Math.Max(0, c.x + c.w - c.cx) : c.w, Math.Max(20, c.b - (c.h ? c.y : c.cy)));
        // The scroll position only shifts the content and is returned unchanged; this stub has no
        // scrollbars or clipping, unlike Unity's scroll view.
        var l = N(false, r.x - p.x, r.y - p.y, r.width, float.MaxValue); l.scroll = true; st.Push(l); return p;
    }
    public static void EndScrollView() { while (st.Count > 1) if (st.Pop().scroll) break; }
    public static void Space(float px) { var c = C; if (c.h) c.cx += px; else c.cy += px; }
    public static void Label(string t, GUIStyle s, params GUILayoutOption[] o) => GUI.Rec("Label", t, Place(o, TW(t), TH(t)));
    public static bool Button(string t, params GUILayoutOption[] o) => GUI.Click(Place(o, TW(t), 20), "Button", t);
    public static bool Button(string t, GUIStyle s, params GUILayoutOption[] o) => GUI.Click(Place(o, TW(t), 20), "Button", t);
    public static bool Button(GUIContent c, params GUILayoutOption[] o) => GUI.Click(Place(o, TW(c.Label), 20), "Button", c.Label);
    public static bool Toggle(bool v, string t, params GUILayoutOption[] o) => GUI.Tog(Place(o, TW(t), 20), v, t);
    public static bool Toggle(bool v, string t, GUIStyle s, params GUILayoutOption[] o) => GUI.Tog(Place(o, TW(t), 20), v, t);
}
