// Stand-in for the Unity engine (UnityEngine): Input, KeyCode, Touch, Time, Screen (state set by the Player host API).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Input
{
    internal static bool[] down = new bool[3], up = new bool[3], held = new bool[3];
    internal static HashSet<KeyCode> keys = new(), keysDown = new(), keysUp = new();
    internal static Vector2 gui;
    public static Vector3 mousePosition => new Vector3(gui.x, Screen.height - gui.y, 0);
    public static bool GetMouseButton(int b) => held[b];
    public static bool GetMouseButtonDown(int b) => down[b];
    public static bool GetMouseButtonUp(int b) => up[b];
    public static bool GetKey(KeyCode k) => keys.Contains(k);
    public static bool GetKeyDown(KeyCode k) => keysDown.Contains(k);
    public static bool GetKeyUp(KeyCode k) => keysUp.Contains(k);
    public static bool anyKey => keys.Count > 0 || held.Any(b => b);
    public static bool anyKeyDown => keysDown.Count > 0 || down.Any(b => b);
    public static int touchCount => 0;
    public static Touch GetTouch(int i) => new Touch();
    public static float GetAxis(string name) => 0;
    internal static void BeginFrame()
    {
        for (int i = 0; i < 3; i++) down[i] = up[i] = false;
        keysUp = new HashSet<KeyCode>(keys); keys.Clear(); keysDown.Clear();
    }
    internal static Vector2 Move(float x, float y) { var d = new Vector2(x, y) - gui; gui = new Vector2(x, y); return d; }
    internal static void Clear() { BeginFrame(); keysUp.Clear(); held = new bool[3]; gui = Vector2.zero; }
}

public struct Touch
{
    public Vector2 position;
}

public enum KeyCode
{
    None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Plus = 43, Comma = 44, Minus = 45, Period = 46,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
    UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
    F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
    RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Mouse0 = 323, Mouse1, Mouse2
}

public static class Time
{
    public static float deltaTime { get; internal set; } = 1 / 30f;
    public static float time { get; internal set; }
    public static float timeScale { get; set; } = 1;
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static float realtimeSinceStartup { get; internal set; }
    public static int frameCount { get; internal set; }
}

public static class Screen
{
    public static int width { get; set; } = 1024;
    public static int height { get; set; } = 768;
    public static bool fullScreen { get; set; }
    public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
}
