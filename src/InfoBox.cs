using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the windows drawn with IMGUI: a title bar with the title and its icons (minimize,
/// maximize, close), the content drawn by DrawMainContent with GUILayout (in a scroll view when
/// scrollable), dragging by the title bar, resizing by the lower right corner, and the drawing order
/// by layer and focus. Subclasses set options and bounds before base.Awake. Every box is a GUI object,
/// so the camera ignores the mouse over it.
/// </summary>
public class InfoBox : MonoBehaviour, IGUIObject {

	// Open boxes, the focused box last.
	private static List<InfoBox> boxes = new List<InfoBox>();

	private const float titleHeight = 24f;
	private const float padding = 6f;
	private const float gripSize = 16f;

	public Rect bounds;
	// The bounds a maximized box returns to.
	public Rect standardBounds;
	public bool dragable;
	public bool sizeChangable;
	// Draws the box background.
	public bool backgroundShading = true;

	private int layer;
	private bool showTitle = true;
	private bool modal;
	private bool minimized;
	private bool maximized;
	private bool keepInScreen;
	private bool topmost;

	private bool relative;
	private Rect relativeBounds;

	private bool scrollVertical;
	private bool scrollHorizontal;
	private Vector2 scrollPosition;

	private bool minimizeIcon;
	private bool maximizeIcon;
	private bool closeIcon;

	// 0 none, 1 moving, 2 resizing; grab is the mouse offset from the box corner.
	private int dragMode;
	private Vector2 grab;
	// The frame the box was last drawn in; a box that is not drawn covers nothing.
	private int drawnFrame = -2;

	public static void ResetBoxData (){
		boxes.Clear ();
	}

	public virtual void Awake (){
		if (!boxes.Contains (this)) {
			boxes.Add (this);
		}
		if (standardBounds.width == 0) {
			standardBounds = bounds;
		}
		GUIObject.Register (this);
	}

	/// <summary>
	/// layer: drawing layer (higher on top); showTitle: draw the title bar; modal: the box blocks the
	/// camera on the whole screen; startMinimized: only the title bar shows; keepInScreen: the box
	/// cannot be moved off screen; topmost: drawn above boxes without it.
	/// </summary>
	public void SetOptions (int layer, bool showTitle, bool modal, bool startMinimized = false, bool keepInScreen = false, bool topmost = false){
		this.layer = layer;
		this.showTitle = showTitle;
		this.modal = modal;
		minimized = startMinimized;
		this.keepInScreen = keepInScreen;
		this.topmost = topmost;
	}

	/// <summary>
	/// Bounds as fractions of the screen (left, top, right, bottom); kept on resolution changes.
	/// </summary>
	public void SetRelativeBounds (float x1, float y1, float x2, float y2){
		relative = true;
		relativeBounds = new Rect (x1, y1, x2 - x1, y2 - y1);
		UpdateBounds ();
	}

	public void SetScrollable (bool vertical, bool horizontal){
		scrollVertical = vertical;
		scrollHorizontal = horizontal;
	}

	public void SetFocus (){
		boxes.Remove (this);
		boxes.Add (this);
	}

	public void SetLayer (int layer){
		this.layer = layer;
	}

	public void AddMinimizeIcon (){
		minimizeIcon = true;
	}

	public void AddMaximizeIcon (){
		maximizeIcon = true;
	}

	public void AddCloseIcon (){
		closeIcon = true;
	}

	protected virtual string GetTitle (){
		return string.Empty;
	}

	protected virtual void DrawMainContent (){
	}

	public virtual void Close (){
		Destroy ();
	}

	public virtual void Destroy (){
		boxes.Remove (this);
		GUIObject.Unregister (this);
		Destroy (this);
	}

	public void UpdateBounds (){
		if (relative) {
			bounds = new Rect (relativeBounds.x * Screen.width, relativeBounds.y * Screen.height, relativeBounds.width * Screen.width, relativeBounds.height * Screen.height);
		}
	}

	public Rect GetBounds (){
		if (Time.frameCount - drawnFrame > 1) {
			return new Rect ();
		}
		return modal ? new Rect (0, 0, Screen.width, Screen.height) : GetBoxRect ();
	}

	private Rect GetBoxRect (){
		return minimized ? new Rect (bounds.x, bounds.y, bounds.width, titleHeight) : bounds;
	}

	/// <summary>
	/// GUI depth: lower is drawn on top, so higher layers and later focus come first.
	/// </summary>
	public int GetDepth (){
		return -((topmost ? 1000 : 0) + layer * 100 + boxes.IndexOf (this) + 1);
	}

	public virtual void Update (){
		if (dragMode != 0) {
			if (!Input.GetMouseButton (0)) {
				dragMode = 0;
			} else {
				Vector2 mouse = GUIObject.GetMousePosition ();
				if (dragMode == 1) {
					bounds.x = mouse.x - grab.x;
					bounds.y = mouse.y - grab.y;
				} else {
					bounds.width = Mathf.Max (100, mouse.x - bounds.x + grab.x);
					bounds.height = Mathf.Max (titleHeight * 2, mouse.y - bounds.y + grab.y);
				}
			}
		}
		if (keepInScreen) {
			bounds.x = Mathf.Clamp (bounds.x, 0, Mathf.Max (0, Screen.width - bounds.width));
			bounds.y = Mathf.Clamp (bounds.y, 0, Mathf.Max (0, Screen.height - bounds.height));
		}
	}

	public virtual void OnGUI (){
		drawnFrame = Time.frameCount;
		GUI.depth = GetDepth ();
		Rect box = GetBoxRect ();
		float top = showTitle ? titleHeight : 0;
		int icons = (minimizeIcon ? 1 : 0) + (maximizeIcon ? 1 : 0) + (closeIcon ? 1 : 0);
		Rect titleRect = new Rect (box.x, box.y, box.width - icons * titleHeight, top);
		Rect grip = new Rect (box.xMax - gripSize, box.yMax - gripSize, gripSize, gripSize);

		Event e = Event.current;
		if (e.type == EventType.MouseDown && box.Contains (e.mousePosition)) {
			SetFocus ();
			if (dragable && titleRect.Contains (e.mousePosition)) {
				dragMode = 1;
				grab = new Vector2 (e.mousePosition.x - bounds.x, e.mousePosition.y - bounds.y);
			} else if (sizeChangable && !minimized && grip.Contains (e.mousePosition)) {
				dragMode = 2;
				grab = new Vector2 (bounds.xMax - e.mousePosition.x, bounds.yMax - e.mousePosition.y);
			}
		}

		if (backgroundShading) {
			GUI.Box (box, string.Empty);
		}
		if (showTitle) {
			GUI.Label (titleRect, GetTitle ());
			float x = box.xMax;
			if (closeIcon && GUI.Button (new Rect (x -= titleHeight, box.y, titleHeight, titleHeight), "x")) {
				Close ();
				return;
			}
			if (maximizeIcon && GUI.Button (new Rect (x -= titleHeight, box.y, titleHeight, titleHeight), "+")) {
				maximized = !maximized;
				minimized = false;
				bounds = maximized ? new Rect (0, 0, Screen.width, Screen.height) : standardBounds;
			}
			if (minimizeIcon && GUI.Button (new Rect (x -= titleHeight, box.y, titleHeight, titleHeight), "-")) {
				minimized = !minimized;
			}
		}
		if (minimized) {
			return;
		}

		GUILayout.BeginArea (new Rect (box.x + padding, box.y + top + padding, box.width - 2 * padding, box.height - top - 2 * padding));
		if (scrollVertical || scrollHorizontal) {
			Vector2 position = GUILayout.BeginScrollView (scrollPosition);
			scrollPosition = new Vector2 (scrollHorizontal ? position.x : 0, scrollVertical ? position.y : 0);
		}
		DrawMainContent ();
		if (scrollVertical || scrollHorizontal) {
			GUILayout.EndScrollView ();
		}
		GUILayout.EndArea ();

		if (sizeChangable) {
			GUI.Box (grip, string.Empty);
		}
	}
}
