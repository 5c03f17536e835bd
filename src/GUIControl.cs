using UnityEngine;

/// <summary>
/// The colour picked in the sketch palette, with the tool's alpha; red at first, as the palette starts.
/// </summary>
public class GUIControl {

	public static Color pickedColor = new Color (213f / 255f, 41f / 255f, 18f / 255f, 1f);
}
