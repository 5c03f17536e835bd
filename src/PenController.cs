using UnityEngine;

/// <summary>
/// The pen: while drawing is allowed, a drag that starts off the GUI becomes a stroke of the picked
/// colour and the tool's size in the actual drawing (an eraser stroke with the eraser). It runs after
/// UserInteraction, which finds whether the mouse is off the GUI.
/// </summary>
public class PenController : MonoBehaviour {

	public static bool noDrawing;

	private DrawingControl.Stroke stroke;

	public void Update (){
		bool offGUI = UserInteraction.cameraControl;
		if (!noDrawing) {
			// While drawing is allowed the pen takes the mouse, so the camera stays still.
			UserInteraction.cameraControl = false;
		}
		if (noDrawing || !Input.GetMouseButton (0)) {
			stroke = null;
			return;
		}
		// GUI coordinates, y down, as the strokes are drawn in OnGUI.
		Vector2 point = GUIObject.GetMousePosition ();
		if (Input.GetMouseButtonDown (0) && offGUI) {
			stroke = new DrawingControl.Stroke (GUIControl.pickedColor, DrawingOptions.size, DrawingOptions.isBrush);
			stroke.points.Add (point);
			DrawingControl.AddStep (stroke);
		} else if (stroke != null) {
			// Fills the way from the last dot with dots one size apart, so a fast drag stays one line.
			Vector2 last = stroke.points [stroke.points.Count - 1];
			int steps = (int)(Vector2.Distance (last, point) / stroke.size);
			for (int i = 1; i <= steps; i++) {
				stroke.points.Add (Vector2.Lerp (last, point, (float)i / steps));
			}
		}
	}
}
