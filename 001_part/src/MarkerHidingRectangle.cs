using UnityEngine;

/// <summary>
/// A screen area in which the 3D markers are hidden; it lists itself with Marker.
/// </summary>
public class MarkerHidingRectangle {
	public Rect rect;

	public MarkerHidingRectangle (Rect rect){
		this.rect = rect;
		Marker.AddMarkerHidingRectangle (this);
	}
}
