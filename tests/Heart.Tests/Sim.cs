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
		Trace.Clear();
		Player.trace = Trace.Add;
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "heart-tests-prefs.txt");
		PlayerPrefs.DeleteAll();
		if (!welcome) {
			PlayerPrefs.SetInt("dontShowWelcomeScreenV2", 1);
		}
		Host.Start(editor, scene);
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

	/// <summary>
	/// Drags the slider's handle from its value to VALUE.
	/// </summary>
	public static void Drag(ValueSlider slider, float value){
		float y = slider.bounds.y + 30, w = slider.bounds.width;
		float from = (slider.sliderValue - slider.sliderValueMin) / (slider.sliderValueMax - slider.sliderValueMin);
		float to = (value - slider.sliderValueMin) / (slider.sliderValueMax - slider.sliderValueMin);
		Host.Drag(slider.bounds.x + from * w, y, slider.bounds.x + to * w, y);
	}

	public static bool Traced(string text){
		return Trace.Exists(l => l.Contains(text));
	}
}
