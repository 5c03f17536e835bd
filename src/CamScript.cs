using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws the actual drawing over the scene in OnGUI: each brush dot as a square of its stroke's
/// colour and size, unless a later eraser stroke passed over it.
/// </summary>
public class CamScript {

	public static void DrawTextures (){
		if (!DrawingControl.actual) {
			return;
		}
		List<DrawingControl.Stroke> strokes = DrawingControl.actual.strokes;
		Color guiColor = GUI.color;
		for (int i = 0; i < strokes.Count; i++) {
			if (!strokes [i].isBrush) {
				continue;
			}
			GUI.color = strokes [i].color;
			float size = strokes [i].size;
			foreach (Vector2 point in strokes [i].points) {
				if (!IsErased (strokes, i, point)) {
					GUI.DrawTexture (new Rect (point.x - size, point.y - size, 2 * size, 2 * size), Texture2D.whiteTexture);
				}
			}
		}
		GUI.color = guiColor;
	}

	private static bool IsErased (List<DrawingControl.Stroke> strokes, int index, Vector2 point){
		for (int i = index + 1; i < strokes.Count; i++) {
			if (!strokes [i].isBrush) {
				foreach (Vector2 eraserPoint in strokes [i].points) {
					if (Vector2.Distance (point, eraserPoint) <= strokes [i].size) {
						return true;
					}
				}
			}
		}
		return false;
	}
}
