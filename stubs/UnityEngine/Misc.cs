// Stand-in for the Unity engine (UnityEngine): Application, Debug, LayerMask, PlayerPrefs, WWW, attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace UnityEngine;

public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

public static class Application
{
    public static string loadedLevelName { get; internal set; } = "";
    /// <summary>
    /// Always LinuxPlayer in this stub, whereas Unity reports the platform the player really runs
    /// on.
    /// </summary>
    public static RuntimePlatform platform { get; } = RuntimePlatform.LinuxPlayer;
    public static bool isEditor { get; set; }
    public static bool isWebPlayer => false;
    public static void LoadLevel(string name) => Player.LoadLevel(name);
    /// <summary>
    /// In this stub Quit only sets a flag and traces the call, and frames keep running. A Unity
    /// player quits instead.
    /// </summary>
    public static void Quit() { Player.quitRequested = true; Player.trace("quit"); }
}

public static class Debug
{
    static string S(object o) => o == null ? "Null" : Convert.ToString(o, CultureInfo.InvariantCulture);
    public static void Log(object o) => Player.trace("log: " + S(o));
    public static void LogError(object o) => Player.trace("error: " + S(o));
}

public struct LayerMask
{
    static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "background" };
    public static int NameToLayer(string n) => Array.IndexOf(names, n) is int i && i >= 0 && n != "" ? i : -1;
}

public static class PlayerPrefs
{
    public static string path = "PlayerPrefs.txt";
    static string loaded; static Dictionary<string, string> d;
    static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t");
    static string Unesc(string s) => Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value);
    static Dictionary<string, string> D
    {
        get
        {
            if (loaded == path) return d;
            loaded = path; d = new Dictionary<string, string>();
            if (File.Exists(path)) foreach (var l in File.ReadAllLines(path)) { var p = l.Split('\t'); if (p.Length == 2) d[Unesc(p[0])] = Unesc(p[1]); }
            return d;
        }
    }
    static string Get(string k, string type) => D.TryGetValue(k, out var v) && v.StartsWith(type) ? v.Substring(2) : null;
    /// <summary>
    /// Each set rewrites the whole file at once in this stub. Unity keeps changes in memory until
    /// Save or quit.
    /// </summary>
    static void Set(string k, string v) { D[k] = v; Save(); }
    public static int GetInt(string k, int def = 0) => Get(k, "i:") is string s ? int.Parse(s, CultureInfo.InvariantCulture) : def;
    public static void SetInt(string k, int v) => Set(k, "i:" + v.ToString(CultureInfo.InvariantCulture));
    public static void DeleteAll() { D.Clear(); Save(); }
    public static void Save() => File.WriteAllLines(path, D.Select(kv => Esc(kv.Key) + "\t" + Esc(kv.Value)));
}

public class WWW
{
    public static string redirectHost;
    // The GET runs in the background, as in the engine: until it is done, error is null and the data can't be read.
    readonly System.Threading.Tasks.Task load;
    string err; byte[] data = new byte[0];
    public bool isDone => load.IsCompleted;
    public string error => isDone ? err : null;
    public byte[] bytes => isDone ? data : throw new InvalidOperationException("WWW is not ready downloading yet");
    public string text => System.Text.Encoding.UTF8.GetString(bytes);
    public WWW(string url) { load = Get(url); }
    async System.Threading.Tasks.Task Get(string url)
    {
        try
        {
            var uri = new Uri(url);
            if (uri.IsFile) { data = await File.ReadAllBytesAsync(uri.LocalPath); return; }
            var u = redirectHost != null && (uri.Scheme == "http" || uri.Scheme == "https") ? redirectHost.TrimEnd('/') + uri.PathAndQuery : url;
            using var c = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
            var r = await c.GetAsync(u); data = await r.Content.ReadAsByteArrayAsync();
            if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
        }
        catch (Exception e) { err = e.GetBaseException().Message; }
    }
}

[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
/// <summary>
/// The type argument is ignored here, so AddComponent adds no required component. Unity adds the
/// required component itself.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
