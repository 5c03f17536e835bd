using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Registry of the GUI elements on screen (text objects and info boxes), used to tell whether the
/// mouse is over the GUI. Destroyed objects drop out of the list.
/// </summary>
public class GUIObject {

	private static List<IGUIObject> guiObjects = new List<IGUIObject>();

	public static void Reset (){
		guiObjects.Clear ();
		LayoutScrollView.scrollViews.Clear ();
	}

	public static void Register (IGUIObject guiObject){
		if (!guiObjects.Contains (guiObject)) {
			guiObjects.Add (guiObject);
		}
	}

	public static void Unregister (IGUIObject guiObject){
		guiObjects.Remove (guiObject);
	}

	public static IGUIObject[] GetGUIObjectList (){
		guiObjects.RemoveAll (g => (g as Object) == null);
		return guiObjects.ToArray ();
	}

	public static IGUIObject[] GetGUIObjectsUnderMouse (){
		Vector2 mouse = GetMousePosition ();
		return System.Array.FindAll (GetGUIObjectList (), g => g.GetBounds ().Contains (mouse));
	}

	/// <summary>
	/// The mouse position in GUI coordinates (y down from the top).
	/// </summary>
	public static Vector2 GetMousePosition (){
		return new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
	}
}
