using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A GUILayout scroll view that can be locked; every view is listed so the debug panel can show the
/// scroll areas. rect is the area on screen the view was last drawn in.
/// </summary>
public class LayoutScrollView {

	public static bool debugScrollAreas;
	public static List<LayoutScrollView> scrollViews = new List<LayoutScrollView>();

	public bool locked;
	public Rect rect;

	private Vector2 scrollPosition;

	public LayoutScrollView (){
		scrollViews.Add (this);
	}

	/// <summary>
	/// Call inside GUILayout.BeginArea; horizontal allows horizontal scrolling. A locked view keeps
	/// its position.
	/// </summary>
	public void BeginScrollView (Rect rect, bool horizontal){
		this.rect = rect;
		Vector2 position = GUILayout.BeginScrollView (scrollPosition);
		if (!locked) {
			scrollPosition = new Vector2 (horizontal ? position.x : 0, position.y);
		}
	}

	public void EndScrollView (){
		GUILayout.EndScrollView ();
	}
}
