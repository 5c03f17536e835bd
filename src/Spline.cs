using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A path through nodes (the nodes list, or else the child transforms in order): positions on a
/// Catmull-Rom curve, orientations turning between the nodes' rotations. t runs from 0 at the first
/// node to 1 at the last, each segment taking an equal share.
/// </summary>
public class Spline : MonoBehaviour {

	public List<Transform> nodes = new List<Transform> ();

	private List<Transform> GetNodes () {
		if (nodes.Count > 0) {
			return nodes;
		}
		List<Transform> children = new List<Transform> ();
		foreach (Transform child in transform) {
			children.Add (child);
		}
		return children;
	}

	private static void GetSegment (int count, float t, out int i, out float f) {
		float u = t * (count - 1);
		i = Mathf.Clamp (Mathf.FloorToInt (u), 0, count - 2);
		f = u - i;
	}

	public Quaternion GetOrientationOnSpline (float t) {
		List<Transform> n = GetNodes ();
		int i;
		float f;
		GetSegment (n.Count, Mathf.Clamp01 (t), out i, out f);
		return Quaternion.Slerp (n [i].rotation, n [i + 1].rotation, f);
	}

	/// <summary>
	/// Below 0 and above 1 the position goes on along the straight line of the first or last segment,
	/// which the curve meets with the same direction.
	/// </summary>
	public Vector3 GetPositionOnSplineWithOverflow (float t) {
		List<Transform> n = GetNodes ();
		int i;
		float f;
		GetSegment (n.Count, t, out i, out f);
		Vector3 p1 = n [i].position;
		Vector3 p2 = n [i + 1].position;
		if (f < 0 || f > 1) {
			return p1 + (p2 - p1) * f;
		}
		Vector3 p0 = i > 0 ? n [i - 1].position : p1 - (p2 - p1);
		Vector3 p3 = i + 2 < n.Count ? n [i + 2].position : p2 + (p2 - p1);
		return (p1 * 2f + (p2 - p0) * f + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (f * f) + (p1 * 3f - p0 - p2 * 3f + p3) * (f * f * f)) * 0.5f;
	}
}
