using UnityEngine;

/// <summary>
/// A short text, the first paragraph of its term, drawn while show; greyed out while disabled.
/// </summary>
public class WidgetMessage : GUITextObject {
	public bool show = true;
	public bool disabled;

	public void OnGUI (){
		if (!show) {
			return;
		}
		GUI.enabled = !disabled;
		GUI.Label (bounds, languageTerm.GetParagraphText (0), Layout.global_style_text);
		GUI.enabled = true;
	}
}
