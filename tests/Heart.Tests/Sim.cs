using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts a scene the way the host does, with the trace collected and PlayerPrefs in a fresh file.
/// </summary>
public static class Sim {
	public static readonly List<string> Trace = new List<string>();

	/// <summary>
	/// Loads SCENE through the host's builder and runs one frame. Unless welcome is true, the welcome
	/// screen is turned off as a user who chose "don't show again".
	/// </summary>
	public static void Start(string scene, bool editor = false, bool welcome = false){
		Player.Reset();
		Trace.Clear();
		Player.trace = Trace.Add;
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "heart-tests-prefs.txt");
		PlayerPrefs.DeleteAll();
		if (!welcome) {
			PlayerPrefs.SetInt("dontShowWelcomeScreenV2", 1);
		}
		Application.isEditor = editor;
		// The program's web requests stay on this machine: a closed port unless a test serves them.
		if (WWW.redirectHost == null) {
			WWW.redirectHost = "http://127.0.0.1:9";
		}
		Player.builder = Builder.Build;
		Application.LoadLevel(scene);
		Player.Frame();
	}

	/// <summary>
	/// Runs frames while the loading scene fades the background out, then the new scene's first frame.
	/// </summary>
	public static void WhileLoading(){
		for (int i = 0; i < 100 && Application.loadedLevelName == SceneManager.loadingScene; i++) {
			Player.Frame();
		}
		Player.Frame();
	}

	public static bool Click(string text){
		return Host.Click(text);
	}

	public static bool Traced(string text){
		return Trace.Exists(l => l.Contains(text));
	}
}
