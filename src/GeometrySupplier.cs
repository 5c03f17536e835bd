using UnityEngine;

public class GeometrySupplier {

	/// <summary>
	/// Shifts each angle of a by a multiple of 360 so that it lies nearest to the same angle of goal,
	/// so a lerp from a to goal takes the short way round.
	/// </summary>
	public static Vector3 ModToNearestEuler (Vector3 a, Vector3 goal) {
		return new Vector3 (NearestAngle (a.x, goal.x), NearestAngle (a.y, goal.y), NearestAngle (a.z, goal.z));
	}

	private static float NearestAngle (float a, float goal) {
		return a + 360f * Mathf.Round ((goal - a) / 360f);
	}
}
