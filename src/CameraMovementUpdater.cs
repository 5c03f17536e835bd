using UnityEngine;

/// <summary>
/// Carrier object of a playing CameraMovement: drives it once a frame.
/// </summary>
public class CameraMovementUpdater : MonoBehaviour {

	public CameraMovement cameraMovement;

	public void Update () {
		if (cameraMovement != null) {
			cameraMovement.Update ();
		}
	}
}
