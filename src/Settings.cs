using UnityEngine;

/// <summary>
/// Watches the screen size: a change updates the bounds of the GUI objects and dispatches a
/// ScreenEvent "resolutionChange".
/// </summary>
public class Settings {

	private static int screenWidth;
	private static int screenHeight;

	public static void Init (){
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}

	public static void Update (){
		if (Screen.width != screenWidth || Screen.height != screenHeight) {
			screenWidth = Screen.width;
			screenHeight = Screen.height;

			foreach (IGUIObject guiObject in GUIObject.GetGUIObjectList ()) {
				guiObject.UpdateBounds ();
			}
			EventDispatcher.DispatchEvent (new ScreenEvent (ScreenEvent.RESOLUTION_CHANGE, screenWidth, screenHeight));
		}
	}
}
