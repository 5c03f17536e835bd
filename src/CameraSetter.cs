/*
 * Holds camera settings on a component and copies them into CameraControl.instance, which must
 * already exist when these methods run. Awake writes rotation, drag and zoom as the camera's start
 * values, while Set writes them as current values for an immediate change. Position is copied only
 * for the NO_CENTER_FREE type; every other field is copied unconditionally.
 */
using UnityEngine;

public class CameraSetter : MonoBehaviour {

	// scales
	public float rotationScale = 0.25f;
	public float zoomScale = 0.01f;
	public float dragScale = 0.002f;

	// main variables
	public CoreCameraType cameraType;
	public Transform centerTransform = null;
	public Vector3 center = Vector3.zero;
	public Vector3 position = Vector3.zero;
	public Vector3 rotation = Vector3.zero;
	public Vector2 drag = Vector2.zero;
	public float zoom = 10;

	// limits
	public Vector2 rotationLimintMin = Vector2.zero;
	public Vector2 rotationLimintMax = Vector2.zero;
	public float tiltLimitMin = 0;
	public float tiltLimitMax = 0;
	public Vector2 dragLimitMin = new Vector2 (-1, -0.5f);
	public Vector2 dragLimitMax = new Vector2 ( 1,  0.5f);
	/// <summary>
	/// The default zoom of 10 lies inside this 9 to 20 range; of the limit flags below, only
	/// limitDrag and limitZoom are on by default.
	/// </summary>
	public float zoomLimitMin = 9;
	public float zoomLimitMax = 20;

	// locks
	public bool lockRotation = false;
	public bool lockDrag = false;
	public bool lockZoom = false;
	public bool limitRotation = false;
	public bool limitDrag = true;
	public bool limitZoom = true;
	public bool lockTilt = false;
	public bool limitTilt = false;

	// fold out variables
	[HideInInspector][SerializeField] private bool foldOutLocks = false;
	[HideInInspector][SerializeField] private bool foldOutLimits = false;
	[HideInInspector][SerializeField] private bool foldOutRotationLimits = false;
	[HideInInspector][SerializeField] private bool foldOutDragLimits = false;
	[HideInInspector][SerializeField] private bool foldOutZoomLimits = false;
	[HideInInspector][SerializeField] private bool foldOutTiltLimits = false;

	public void Awake () {
		CameraControl cc = CameraControl.instance;
		cc.cameraType = cameraType;
		cc.rotationScale = rotationScale;
		cc.zoomScale = zoomScale;
		cc.dragScale = dragScale;
		// Only the free camera type takes an explicit position; for other types the camera's
		// position is left unchanged here.
		if (cameraType == CoreCameraType.NO_CENTER_FREE) {
			cc.position = position;
		}
		cc.center = center;
		cc.centerTransform = centerTransform;
		cc.startRotation = rotation;
		cc.startDrag = drag;
		cc.startZoom = zoom;
		cc.rotationLimintMin = rotationLimintMin;
		cc.rotationLimintMax = rotationLimintMax;
		cc.tiltLimitMin = tiltLimitMin;
		cc.tiltLimitMax = tiltLimitMax;
		cc.dragLimitMin = dragLimitMin;
		cc.dragLimitMax = dragLimitMax;
		cc.zoomLimitMin = zoomLimitMin;
		cc.zoomLimitMax = zoomLimitMax;
		cc.lockRotation = lockRotation;
		cc.lockDrag = lockDrag;
		cc.lockZoom = lockZoom;
		cc.lockTilt = lockTilt;
		cc.limitRotation = limitRotation;
		cc.limitDrag = limitDrag;
		cc.limitZoom = limitZoom;
		cc.limitTilt = limitTilt;
	}

	/// <summary>
	/// Unlike Awake, writes rotation, drag and zoom as current values, so calling it at runtime
	/// switches the camera to these settings at once.
	/// </summary>
	public void Set () {
		CameraControl cc = CameraControl.instance;
		cc.cameraType = cameraType;
		cc.rotationScale = rotationScale;
		cc.zoomScale = zoomScale;
		cc.dragScale = dragScale;
		cc.center = center;
		cc.centerTransform = centerTransform;
		if (cameraType == CoreCameraType.NO_CENTER_FREE) {
			cc.position = position;
		}
		cc.rotation = rotation;
		cc.drag = drag;
		cc.zoom = zoom;
		cc.rotationLimintMin = rotationLimintMin;
		cc.rotationLimintMax = rotationLimintMax;
		cc.tiltLimitMin = tiltLimitMin;
		cc.tiltLimitMax = tiltLimitMax;
		cc.dragLimitMin = dragLimitMin;
		cc.dragLimitMax = dragLimitMax;
		cc.zoomLimitMin = zoomLimitMin;
		cc.zoomLimitMax = zoomLimitMax;
		cc.lockRotation = lockRotation;
		cc.lockDrag = lockDrag;
		cc.lockZoom = lockZoom;
		cc.lockTilt = lockTilt;
		cc.limitRotation = limitRotation;
		cc.limitDrag = limitDrag;
		cc.limitZoom = limitZoom;
		cc.limitTilt = limitTilt;
	}

}
