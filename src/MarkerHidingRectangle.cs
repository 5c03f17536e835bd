using UnityEngine;

/// <summary>
/// A screen area in which the 3D markers are hidden, as Marker lists them.
/// </summary>
public class MarkerHidingRectangle {
	public Rect rect;
}
