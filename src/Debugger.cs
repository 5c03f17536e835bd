using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Debug output: messages up to debugLevel go to Debug.Log with their level, from static code and
/// without an instance. The last lines are kept; the component shows them in a log window.
/// </summary>
public class Debugger : MonoBehaviour {

	public static Debugger instance;
	public static DebugLevel debugLevel = DebugLevel.MEDIUM;

	private const int maxLines = 100;
	private static List<string> lines = new List<string>();

	private Vector2 scrollPosition;

	public static void LogMedium (string text){
		Log (DebugLevel.MEDIUM, text);
	}

	public static void LogHigh (string text){
		Log (DebugLevel.HIGH, text);
	}

	private static void Log (DebugLevel level, string text){
		if (level > debugLevel) {
			return;
		}
		string line = level + ": " + text;
		Debug.Log (line);
		lines.Add (line);
		if (lines.Count > maxLines) {
			lines.RemoveAt (0);
		}
	}

	public void Awake (){
		instance = this;
	}

	public void OnDestroy (){
		instance = null;
	}

	public void OnGUI (){
		Rect rect = new Rect (Screen.width - 410, 10, 400, 300);
		GUI.Box (rect, "Log");
		GUILayout.BeginArea (new Rect (rect.x + 5, rect.y + 25, rect.width - 10, rect.height - 30));
		scrollPosition = GUILayout.BeginScrollView (scrollPosition);
		foreach (string line in lines) {
			GUILayout.Label (line, Layout.global_debug);
		}
		GUILayout.EndScrollView ();
		if (GUILayout.Button ("close log")) {
			Destroy (this);
		}
		GUILayout.EndArea ();
	}
}
