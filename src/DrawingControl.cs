using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The actual drawing, on the sketch object: its strokes in drawing order, and the strokes undone
/// since the last new one, which redo brings back. Without a sketch object the steps do nothing.
/// </summary>
public class DrawingControl : MonoBehaviour {

	/// <summary>
	/// One drag: dots along the mouse path. A brush stroke paints them; an eraser stroke wipes the
	/// earlier strokes' dots within its size.
	/// </summary>
	public class Stroke {
		public Color color;
		public float size;
		public bool isBrush;
		public List<Vector2> points = new List<Vector2> ();

		public Stroke (Color color, float size, bool isBrush){
			this.color = color;
			this.size = size;
			this.isBrush = isBrush;
		}
	}

	public static DrawingControl actual;

	public List<Stroke> strokes = new List<Stroke> ();
	private List<Stroke> undone = new List<Stroke> ();

	public void Awake (){
		actual = this;
	}

	public static void AddStep (Stroke stroke){
		if (actual) {
			actual.strokes.Add (stroke);
			actual.undone.Clear ();
		}
	}

	public static void UndoLastStep (){
		if (actual && actual.strokes.Count > 0) {
			actual.undone.Add (actual.strokes [actual.strokes.Count - 1]);
			actual.strokes.RemoveAt (actual.strokes.Count - 1);
		}
	}

	public static void RedoLastStep (){
		if (actual && actual.undone.Count > 0) {
			actual.strokes.Add (actual.undone [actual.undone.Count - 1]);
			actual.undone.RemoveAt (actual.undone.Count - 1);
		}
	}

	public static void ClearActualDrawing (){
		if (actual) {
			actual.strokes.Clear ();
			actual.undone.Clear ();
		}
	}
}
