using System.Collections.Generic;

/// <summary>
/// The static lists of the marker system: the screen areas in which markers are hidden.
/// </summary>
public class Marker {

	private static List<MarkerHidingRectangle> markerHidingRectangles = new List<MarkerHidingRectangle>();

	public static void ResetLists (){
		markerHidingRectangles.Clear ();
	}

	public static MarkerHidingRectangle[] GetMarkerHidingRectangles (){
		return markerHidingRectangles.ToArray ();
	}
}
