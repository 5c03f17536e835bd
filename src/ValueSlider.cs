using UnityEngine;

/// <summary>
/// A horizontal slider under its term's title. sliderValueMin/Max are its scale; the user can drag it
/// only within limitMin..limitMax, while the program may set any value. Drawn only while show, and
/// greyed out and fixed while disabled. HeartWidgetManager places it (bounds).
/// </summary>
public class ValueSlider : GUITextObject {
	public float sliderValue;
	public float sliderValueMin = 0f;
	public float sliderValueMax = 100f;
	public float limitMin = float.MinValue;
	public float limitMax = float.MaxValue;
	public bool show = true;
	public bool disabled;

	public void OnGUI (){
		if (!show) {
			return;
		}
		GUI.enabled = !disabled;
		GUI.Label (new Rect (bounds.x, bounds.y, bounds.width, 20), languageTerm.title, Layout.global_style_text);
		float value = GUI.HorizontalSlider (new Rect (bounds.x, bounds.y + 20, bounds.width, 20), sliderValue, sliderValueMin, sliderValueMax);
		if (value != sliderValue) {
			sliderValue = Mathf.Clamp (value, limitMin, limitMax);
		}
		GUI.enabled = true;
	}
}
