// Stand-in for the Unity engine (UnityEngine): Input, KeyCode, Touch, Time, Screen (state set by the Player host API).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Input
{
    internal static bool[] down = new bool[3], held = new bool[3];
    internal static HashSet<KeyCode> keys = new(), keysDown = new();
    internal static Vector2 gui, press;
    internal static float wheel;
    public static Vector3 mousePosition => new Vector3(gui.x, Screen.height - gui.y, 0);
    public static bool GetMouseButton(int b) => held[b];
    public static bool GetMouseButtonDown(int b) => down[b];
    public static bool GetKey(KeyCode k) => keys.Contains(k);
    public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k);
    public static bool anyKeyDown => keysDown.Count > 0 || down.Any(b => b);
    /// <summary>
    /// No touches ever occur here: the count is always 0 and GetTouch gives a zeroed touch.
    /// </summary>
    public static int touchCount => 0;
    public static Touch GetTouch(int i) => new Touch();
    /// <summary>
    /// Only the scroll-wheel axis carries input; every other axis name reads 0.
    /// </summary>
    public static float GetAxis(string name) => name == "Mouse ScrollWheel" ? wheel : 0;
    internal static void BeginFrame()
    {
        for (int i = 0; i < 3; i++) down[i] = false;
        keys.Clear(); keysDown.Clear(); wheel = 0;
    }
    internal static void Move(float x, float y) { gui = new Vector2(x, y); }
    internal static void Clear() { BeginFrame(); held = new bool[3]; gui = Vector2.zero; }
}

public struct Touch
{
    public Vector2 position;
}

public enum KeyCode
{
    Escape = 27, Space = 32, B = 98, D = 100, E = 101, G = 103, U = 117, X = 120, Y = 121, Z = 122
}

public static class Time
{
    public static float deltaTime { get; internal set; } = 1 / 30f;
    public static float time { get; internal set; }
    public static float timeScale { get; set; } = 1;
    public static float fixedDeltaTime { get; } = 0.02f;
    public static int frameCount { get; internal set; }
}

public static class Screen
{
    public static int width { get; set; } = 1024;
    public static int height { get; set; } = 768;
    public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
}
