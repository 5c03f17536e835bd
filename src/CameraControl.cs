using UnityEngine;

/// <summary>
/// The core camera (on the core/global/coreCamera prefab). Around a center it orbits at distance zoom;
/// rotation.y turns it, rotation.x tilts it (the user drags with the left button to turn and tilt, with
/// the right one to tilt) and drag pans it in the view plane, in units of zoom. The free camera
/// (NO_CENTER_FREE) stands at position and only turns.
/// </summary>
public class CameraControl : MonoBehaviour {

	public static CameraControl instance;

	// scales
	public float rotationScale = 0.25f;
	public float zoomScale = 0.01f;
	public float dragScale = 0.002f;

	// main variables
	public CoreCameraType cameraType;
	public Transform centerTransform = null;
	public Vector3 center = Vector3.zero;
	public Vector3 rotation = Vector3.zero;
	public Vector2 drag = Vector2.zero;
	public float zoom = 10;
	public Vector3 startRotation = Vector3.zero;
	public Vector2 startDrag = Vector2.zero;
	public float startZoom = 10;

	// limits
	public Vector2 rotationLimintMin = Vector2.zero;
	public Vector2 rotationLimintMax = Vector2.zero;
	public float tiltLimitMin = 0;
	public float tiltLimitMax = 0;
	public Vector2 dragLimitMin = new Vector2 (-1, -0.5f);
	public Vector2 dragLimitMax = new Vector2 ( 1,  0.5f);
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

	// blending
	public Color blendColor = Color.white;
	public float blendAmount = 0;

	private Vector3 appliedRotation;
	private int inputFrame = -1;

	/// <summary>
	/// The free camera's place; written straight to the transform.
	/// </summary>
	public Vector3 position {
		get { return transform.position; }
		set { transform.position = value; }
	}

	public void Awake () {
		instance = this;
		EventDispatcher.AddEventListener (CameraEvent.SET_CAMERA_VALUES, SetCameraValues);
	}

	/// <summary>
	/// The start values a CameraSetter wrote in its Awake are applied here.
	/// </summary>
	public void Start () {
		rotation = startRotation;
		drag = startDrag;
		zoom = startZoom;
		// The background was built before the camera, so it has started: the new scene fades in.
		if (SceneManager.fadeInRequested && Background.instance) {
			SceneManager.fadeInRequested = false;
			Background.instance.StartFadeIn (SceneManager.fadeTime);
		}
	}

	private void SetCameraValues (CoreEvent coreEvent) {
		CameraEvent e = (CameraEvent)coreEvent;
		cameraType = e.cameraType;
		rotationLimintMin = e.rotationLimintMin;
		rotationLimintMax = e.rotationLimintMax;
		dragLimitMin = e.dragLimitMin;
		dragLimitMax = e.dragLimitMax;
		tiltLimitMin = e.tiltLimitMin;
		tiltLimitMax = e.tiltLimitMax;
		zoomLimitMin = e.zoomLimitMin;
		zoomLimitMax = e.zoomLimitMax;
		center = e.center;
		rotation = e.rotation;
		drag = e.drag;
		zoom = e.zoom;
		lockRotation = e.lockRotation;
		lockDrag = e.lockDrag;
		lockZoom = e.lockZoom;
		limitRotation = e.limitRotation;
		limitDrag = e.limitDrag;
		limitZoom = e.limitZoom;
		lockTilt = e.lockTilt;
		limitTilt = e.limitTilt;
	}

	/// <summary>
	/// Screen fade over everything: 0 clear, 1 full colour.
	/// </summary>
	public void SetBlend (Color color, float amount) {
		blendColor = color;
		blendAmount = Mathf.Clamp01 (amount);
	}

	/// <summary>
	/// Takes the user's input (once a frame, while UserInteraction allows it), applies the limits and
	/// places the camera. CameraMovement calls it too, to apply its values at once.
	/// </summary>
	public void LateUpdate () {
		if (inputFrame != Time.frameCount && UserInteraction.cameraControl) {
			if (!lockRotation) {
				rotation.y += UserInputInfo.dragDelta.x * rotationScale;
				rotation.x -= UserInputInfo.dragDelta.y * rotationScale;
			}
			if (!lockTilt) {
				rotation.x -= UserInputInfo.tiltDelta * rotationScale;
			}
			if (!lockZoom) {
				zoom -= UserInputInfo.zoomDelta * zoomScale;
			}
		}
		inputFrame = Time.frameCount;

		if (limitRotation && cameraType == CoreCameraType.AROUND_CENTER_LIMITED) {
			rotation.x = Mathf.Clamp (rotation.x, rotationLimintMin.x, rotationLimintMax.x);
			rotation.y = Mathf.Clamp (rotation.y, rotationLimintMin.y, rotationLimintMax.y);
		}
		if (limitTilt) {
			rotation.x = Mathf.Clamp (rotation.x, tiltLimitMin, tiltLimitMax);
		}
		if (limitDrag) {
			drag = new Vector2 (Mathf.Clamp (drag.x, dragLimitMin.x, dragLimitMax.x), Mathf.Clamp (drag.y, dragLimitMin.y, dragLimitMax.y));
		}
		if (limitZoom) {
			zoom = Mathf.Clamp (zoom, zoomLimitMin, zoomLimitMax);
		}

		if (cameraType == CoreCameraType.NO_CENTER_FREE) {
			// The free camera keeps an orientation set on its transform (a spline flight) until its
			// rotation changes.
			if (rotation != appliedRotation) {
				transform.eulerAngles = rotation;
			} else {
				rotation = transform.eulerAngles;
			}
		} else {
			if (centerTransform != null) {
				center = centerTransform.position;
			}
			Quaternion q = Quaternion.Euler (rotation);
			transform.rotation = q;
			transform.position = center + q * new Vector3 (drag.x * zoom, drag.y * zoom, -zoom);
		}
		appliedRotation = rotation;
	}

	public void OnGUI () {
		if (blendAmount > 0) {
			Color c = GUI.color;
			GUI.color = new Color (blendColor.r, blendColor.g, blendColor.b, blendAmount);
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
			GUI.color = c;
		}
	}
}
