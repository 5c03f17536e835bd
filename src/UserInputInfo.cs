using UnityEngine;

/// <summary>
/// The mouse input of the frame as deltas in pixels (screen coordinates, y up): positionDelta the
/// movement, dragDelta the movement while the left button is held, tiltDelta the vertical movement
/// while the right button is held, zoomDelta and scrollDelta the scroll wheel. doubleClick is set in
/// the frame of a second click within 0.3 s; scrollingContentClickable is false once the mouse was
/// dragged more than 5 pixels since the left button went down.
/// </summary>
public class UserInputInfo : MonoBehaviour {

	public static Vector2 positionDelta;
	public static Vector2 dragDelta;
	public static Vector2 scrollDelta;
	public static float zoomDelta;
	public static float tiltDelta;
	public static bool scrollingContentClickable = true;
	public static bool doubleClick;

	private const float doubleClickTime = 0.3f;

	private Vector3 lastMousePosition;
	private float lastClickTime = -1f;
	private float draggedDistance;

	public void Start (){
		lastMousePosition = Input.mousePosition;
	}

	public void Update (){
		Vector3 mouse = Input.mousePosition;
		positionDelta = new Vector2 (mouse.x - lastMousePosition.x, mouse.y - lastMousePosition.y);
		lastMousePosition = mouse;

		// In the frame a button goes down, the movement came before the press.
		dragDelta = Input.GetMouseButton (0) && !Input.GetMouseButtonDown (0) ? positionDelta : Vector2.zero;
		tiltDelta = Input.GetMouseButton (1) && !Input.GetMouseButtonDown (1) ? positionDelta.y : 0;
		zoomDelta = Input.GetAxis ("Mouse ScrollWheel");
		scrollDelta = new Vector2 (0, zoomDelta);

		doubleClick = false;
		if (Input.GetMouseButtonDown (0)) {
			draggedDistance = 0;
			doubleClick = lastClickTime >= 0 && Time.time - lastClickTime <= doubleClickTime;
			// A double click starts a new pair, so a third click is not a second double click.
			lastClickTime = doubleClick ? -1f : Time.time;
		}
		draggedDistance += Mathf.Abs (dragDelta.x) + Mathf.Abs (dragDelta.y);
		scrollingContentClickable = draggedDistance <= 5;
	}
}
