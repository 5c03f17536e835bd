/*
 * Provides an editor-only debug window built on InfoBox. CheckForDebug watches for the key
 * sequence D-E-B-U-G and adds the window to the GlobalControl object once. The window's toggles
 * write straight into static flags of other classes, and its text lines show live object counts
 * and input values. Closing it turns the debug overlays off and lets the sequence open the window
 * again.
 */
using UnityEngine;

public class CoreDebug : InfoBox {
	
	public static bool showDebugWindow = false;
	
	public override void Awake () {
		SetOptions (0, true, false);
		// Top edge at 15% of screen height: on a 1000-pixel screen the box starts at y 150.
		bounds = new Rect (0, Screen.height - 0.85f * Screen.height, 500, 500);

		base.Awake ();

		// add icons
		AddMinimizeIcon ();
		AddMaximizeIcon ();
		AddCloseIcon ();

		SetScrollable (true, false);
		dragable = true;
		sizeChangable = true;

		standardBounds = new Rect (0, 0, 500, 500);
	}
	
	protected override string GetTitle () {
		return "Debug";
	}
	
	protected override void DrawMainContent () {
		GUI.enabled = true;
		
		// && evaluates the button first, so it is drawn on every pass; a Debugger is added only if
		// none exists, so repeated clicks add no second one.
		if (InfoBoxLayout.DrawOptionsButton ("show logs") && Debugger.instance == null) {
			gameObject.AddComponent <Debugger>();
		}
		GlobalControl.isMobile = InfoBoxLayout.DrawOptionsToggle ("act as mobile device", GlobalControl.isMobile);
		Layout.mobileLayout = InfoBoxLayout.DrawOptionsToggle ("mobile layout", Layout.mobileLayout);

		UserInteraction.debugCameraControl = InfoBoxLayout.DrawOptionsToggle ("show camera-control blocker", UserInteraction.debugCameraControl);
		LayoutScrollView.debugScrollAreas = InfoBoxLayout.DrawOptionsToggle ("show scroll areas", LayoutScrollView.debugScrollAreas);
		
		// INFO

		InfoBoxLayout.DrawSpace ();
		InfoBoxLayout.DrawHeadline ("GUIObject");
		InfoBoxLayout.DrawText ("count: " + GUIObject.GetGUIObjectList ().Length);
		InfoBoxLayout.DrawText ("under mouse: " + GUIObject.GetGUIObjectsUnderMouse().Length);
		
		InfoBoxLayout.DrawSpace ();
		InfoBoxLayout.DrawHeadline ("TextObject");
		InfoBoxLayout.DrawText ("count: " + TextObject.GetTextObjectList ().Length);
		
		
		InfoBoxLayout.DrawSpace ();
		InfoBoxLayout.DrawHeadline ("UserInteraction");
		InfoBoxLayout.DrawText ("cameraControl: " + UserInteraction.cameraControl);
		InfoBoxLayout.DrawText ("cameraControl disabled from extern: " + UserInteraction.GetDisabledCameraControl ());
		
		InfoBoxLayout.DrawSpace ();
		InfoBoxLayout.DrawHeadline ("UserInputInfo");
		InfoBoxLayout.DrawText ("positionDelta: " + UserInputInfo.positionDelta);
		InfoBoxLayout.DrawText ("dragDelta: " + UserInputInfo.dragDelta);
		InfoBoxLayout.DrawText ("scrollDelta: " + UserInputInfo.scrollDelta);
		InfoBoxLayout.DrawText ("zoomDelta: " + UserInputInfo.zoomDelta);
		InfoBoxLayout.DrawText ("tiltDelta: " + UserInputInfo.tiltDelta);
		InfoBoxLayout.DrawText ("scrollingContentClickable: " + UserInputInfo.scrollingContentClickable);
		InfoBoxLayout.DrawText ("doubleClick: " + UserInputInfo.doubleClick);

		InfoBoxLayout.DrawSpace ();
		InfoBoxLayout.DrawHeadline ("Marker");
		MarkerHidingRectangle[] mrs = Marker.GetMarkerHidingRectangles ();
		foreach (MarkerHidingRectangle mr in mrs) {
			InfoBoxLayout.DrawText ("blocking Rect: " + mr.rect);
		}
	}
	
	public override void OnGUI () {
		base.OnGUI ();
	
		// draw debug scroll areas
		if (LayoutScrollView.debugScrollAreas && Input.GetMouseButton (0)) {
			// Outlines every registered scroll view, last to first, but only while the left mouse
			// button is held.
			for (int i = LayoutScrollView.scrollViews.Count-1; i > -1; i--) {
				GUI.Label (LayoutScrollView.scrollViews[i].rect, string.Empty, Layout.global_debug);
			}
		}
	}
	
	public override void Close () {
		// Turns the debug overlays off so they do not stay active without the window, and clears
		// showDebugWindow so CheckForDebug can open a new one.
		UserInteraction.debugCameraControl = false;
		LayoutScrollView.debugScrollAreas = false;
		showDebugWindow = false;

		base.Close ();
	}
	
	/// <summary>
	/// Number of keys of the sequence matched so far, 0 to 4.
	/// </summary>
	private static int debugCheckIndex = 0;
	public static void CheckForDebug () {
		// Frames without a key press leave the progress as it is. A wrong key resets to 0 without
		// being tested as a new D, so typing D, D, E, B, U, G does not open the window.
		if (Application.isEditor && Input.anyKeyDown) {
			if (debugCheckIndex == 0 && Input.GetKeyDown (KeyCode.D)) { debugCheckIndex ++;
			} else if (debugCheckIndex == 1 && Input.GetKeyDown (KeyCode.E)) { debugCheckIndex ++;
			} else if (debugCheckIndex == 2 && Input.GetKeyDown (KeyCode.B)) { debugCheckIndex ++;
			} else if (debugCheckIndex == 3 && Input.GetKeyDown (KeyCode.U)) { debugCheckIndex ++;
			} else if (debugCheckIndex == 4 && Input.GetKeyDown (KeyCode.G)) {
				debugCheckIndex = 0;
				// Stops a second window from being added while one is already open.
				if (!showDebugWindow) {
					showDebugWindow = true;
					GlobalControl.instance.gameObject.AddComponent <CoreDebug>();
				}
			} else { debugCheckIndex = 0; }
		}
	}
	
}
