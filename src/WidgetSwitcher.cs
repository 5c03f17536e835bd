using UnityEngine;

/// <summary>
/// A switch that shows or hides the widgets it owns, the sliders and messages on its child objects.
/// While disabled it cannot be switched.
/// </summary>
public class WidgetSwitcher : GUITextObject {
	public bool open;
	public bool disabled;

	public override void Start (){
		base.Start ();
		Switch (open);
	}

	public void OnGUI (){
		GUI.enabled = !disabled;
		DrawContent ();
		GUI.enabled = true;
	}

	/// <summary>
	/// Draws the switch itself: a toggle with the term's title.
	/// </summary>
	protected virtual void DrawContent (){
		bool value = GUI.Toggle (bounds, open, languageTerm.title);
		if (value != open) {
			Switch (value);
		}
	}

	public void Switch (bool value){
		open = value;
		foreach (Transform child in transform) {
			ValueSlider slider = child.GetComponent<ValueSlider> ();
			if (slider) {
				slider.show = open;
			}
			WidgetMessage message = child.GetComponent<WidgetMessage> ();
			if (message) {
				message.show = open;
			}
		}
	}
}
