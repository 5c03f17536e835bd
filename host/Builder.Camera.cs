using UnityEngine;

/// <summary>
/// Each heart scene's camera preset: a CameraSetter, nearer the heart at each deeper view level.
/// </summary>
public static partial class Builder {

	static partial void BuildCamera(string scene, int column, int row){
		float[] zoom = { 12f, 9f, 6f, 4f }; // complete, cut, net, cell
		GameObject go = new GameObject("CameraSetter");
		go.SetActive(false); // the values are set before Awake, as a loaded scene gives them
		CameraSetter setter = go.AddComponent<CameraSetter>();
		setter.cameraType = row == 3 ? CoreCameraType.AROUND_CENTER_LIMITED : CoreCameraType.AROUND_CENTER_FREE;
		setter.rotation = new Vector3(10, 0, 0);
		setter.zoom = zoom[row];
		setter.zoomLimitMin = zoom[row] * 0.6f;
		setter.zoomLimitMax = zoom[row] * 1.8f;
		setter.limitRotation = row == 3;
		setter.rotationLimintMin = new Vector2(-20, -40);
		setter.rotationLimintMax = new Vector2(40, 40);
		go.SetActive(true);
	}
}
