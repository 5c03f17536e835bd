/*
 * Event data for setting camera values. One SET_CAMERA_VALUES event carries a camera type, center,
 * rotation, drag and zoom, their lock and limit flags, and the limit ranges, matching the fields
 * CameraSetter writes into CameraControl.
 */
using UnityEngine;

public class CameraEvent : CoreEvent {
	
	public const string SET_CAMERA_VALUES = "setCameraValues";

	public CoreCameraType cameraType;
	public Vector2 rotationLimintMin;
	public Vector2 rotationLimintMax;
	public Vector2 dragLimitMin;
	public Vector2 dragLimitMax;
	public float tiltLimitMin;
	public float tiltLimitMax;
	public float zoomLimitMin;
	public float zoomLimitMax;
	public Vector3 center;
	public Vector3 rotation;
	public Vector2 drag;
	public float zoom;
	public bool lockRotation;
	public bool lockDrag;
	public bool lockZoom;
	public bool limitRotation;
	public bool limitDrag;
	public bool limitZoom;
	public bool lockTilt;
	public bool limitTilt;

	public CameraEvent () : base (SET_CAMERA_VALUES) {}

}
