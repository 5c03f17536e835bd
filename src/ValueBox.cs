using System.Globalization;
using UnityEngine;

/// <summary>
/// Shows a value (with showSecondVal "val/secondVal", as a blood pressure) under its term's title. The
/// value turns red below a low or above a high threshold, and blinks below lowBlinkTreshold or above
/// highBlinkTreshold; thresholds left at their defaults are off.
/// </summary>
public class ValueBox : GUITextObject {
	public float val;
	public float secondVal;
	public bool showSecondVal;
	public float lowTreshold = float.MinValue;
	public float highTreshold = float.MaxValue;
	public float secondLowTreshold = float.MinValue;
	public float secondHighTreshold = float.MaxValue;
	public float lowBlinkTreshold = -1f;
	public float highBlinkTreshold = float.MaxValue;

	public void OnGUI (){
		GUI.Label (new Rect (bounds.x, bounds.y, bounds.width, 20), languageTerm.title, Layout.global_style_text);
		bool warning = val < lowTreshold || val > highTreshold || showSecondVal && (secondVal < secondLowTreshold || secondVal > secondHighTreshold);
		if (val < lowBlinkTreshold || val > highBlinkTreshold) {
			warning = Mathf.Repeat (Time.time, 0.5f) < 0.25f;
		}
		Color color = GUI.color;
		if (warning) {
			GUI.color = Color.red;
		}
		string text = val.ToString (CultureInfo.InvariantCulture);
		if (showSecondVal) {
			text += "/" + secondVal.ToString (CultureInfo.InvariantCulture);
		}
		GUI.Box (new Rect (bounds.x, bounds.y + 20, bounds.width, bounds.height - 20), text);
		GUI.color = color;
	}
}
