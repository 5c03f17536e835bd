/*
 * Thin GUILayout wrappers for info box content: each button returns true in the event its click
 * lands, the toggle returns its new state, and the texts use the styles Layout.Init builds.
 */
using UnityEngine;

/// <summary>
/// GUILayout helpers for the content of info boxes.
/// </summary>
public class InfoBoxLayout {

	public static bool DrawButton (string text){
		return GUILayout.Button (text);
	}

	public static bool DrawOptionsButton (string text){
		return GUILayout.Button (text);
	}

	public static bool DrawOptionsToggle (string text, bool value){
		// The caller must store the returned state and pass it back next time, or the toggle snaps
		// back.
		return GUILayout.Toggle (value, text);
	}

	public static void DrawHeadline (string text){
		GUILayout.Label (text, Layout.global_style_headline_fullscreen);
	}

	public static void DrawText (string text){
		GUILayout.Label (text, Layout.global_style_text);
	}

	public static void DrawSpace (){
		GUILayout.Space (10);
	}
}
