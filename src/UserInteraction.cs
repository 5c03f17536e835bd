using UnityEngine;

/// <summary>
/// Decides each frame whether the camera may take mouse input: not while privileges are active (for
/// example an editor) and not while the mouse is over a GUI object or info box.
/// </summary>
public class UserInteraction : MonoBehaviour {

	public static bool areTherePrivileges;
	public static bool cameraControl = true;
	// Draws the areas of the GUI objects that block the camera.
	public static bool debugCameraControl;

	public static void Reset (){
		areTherePrivileges = false;
		cameraControl = true;
	}

	/// <summary>
	/// True while the camera control is switched off from outside the GUI (by privileges).
	/// </summary>
	public static bool GetDisabledCameraControl (){
		return areTherePrivileges;
	}

	public void Update (){
		cameraControl = !areTherePrivileges && GUIObject.GetGUIObjectsUnderMouse ().Length == 0;
	}

	public void OnGUI (){
		if (debugCameraControl) {
			foreach (IGUIObject guiObject in GUIObject.GetGUIObjectList ()) {
				GUI.Box (guiObject.GetBounds (), string.Empty, Layout.global_debug);
			}
		}
	}
}
