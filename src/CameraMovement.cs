/*
 * Animates CameraControl.instance from its current state toward goal values over a fixed duration,
 * optionally along a spline and with a color blend. Callers set goals with the Set methods, then
 * call Play, SetPosition, SetPercent or FinishImmediately; each of these runs Init if it has not
 * run yet, which captures start values and flags from the camera and locks it. Calculate turns the
 * elapsed position into an eased percent and interpolates each enabled goal. When position reaches
 * duration, Stop restores the saved flags, removes the updater object and clears the static
 * instance so another movement can start.
 */
using UnityEngine;
using System;

public class CameraMovement {
	
	/// <summary>
	/// Only one movement captures start values at a time: Init fills this when it is null, and Kill
	/// clears it again.
	/// </summary>
	public static CameraMovement instance;
	public bool loop = false;
	public int transitionType = 1; 
	public int transitionEase;
	public int transitionMulti = 0;
	public float duration = 1;

	// animation objectives
	private bool animateCenter = false;
	private Vector3 goalCenter;
	private bool animateRotation = false;
	private Vector3 goalRotation;
	private bool animateFreePosition = false;
	private Vector3 goalFreePosition;
	private bool animateDrag = false;
	private Vector2 goalDrag;
	private bool animateZoom = false;
	private float goalZoom;
	private Spline spline = null;
	private float moveToSplineDuration;
	private float currentMoveToSplineTime = 0f;

	// for calculation
	private Vector3 startRotation;
	private Vector2 startDrag;
	private float startZoom;
	private Vector3 startFreePosition;
	private Vector3 startCenter;

	// state
	private CameraMovementUpdater updater;
	/// <summary>
	/// Elapsed time in seconds; Update clamps it to duration, and Calculate stops the movement once
	/// it equals duration exactly.
	/// </summary>
	private float position = 0;
	public float percent = 0;

	// callback
	public Action callBackAction = null;
	/// <summary>
	/// Receives percent on every Calculate; on the last step it runs after Stop, so after
	/// callBackAction.
	/// </summary>
	public Action<float> eachFrameCallBackAction = null;

	// for blending
	private bool animateBlend = false;
	private float blendDuration;
	private Color blendColor;
	private bool blendAtStart;

	// zoom limits
	private bool setGoalZoomLimits = false;
	/// <summary>
	/// Written to the camera only in Stop, so the new zoom range applies once the movement has
	/// finished.
	/// </summary>
	private float goalZoomLimitMin = 0;
	private float goalZoomLimitMax = 0;

	// camera type
	private bool setCameraType = false;
	/// <summary>
	/// Applied to the camera in Init, before the first interpolation.
	/// </summary>
	private CoreCameraType cameraType;

	// start locks
	private bool startLockRotation = false;
	private bool startLockDrag = false;
	private bool startLockZoom = false;
	private bool startLockTilt = false;
	private bool startLimitRotation = false;
	private bool startLimitDrag = false;
	private bool startLimitZoom = false;
	private bool startLimitTilt = false;

	// start camera type
	private CoreCameraType startCameraType;

	// state control
	private bool initialized = false;
	/// <summary>
	/// Set by Pause, SetPosition and SetPercent; only Play clears it, and Update does nothing while
	/// it is set.
	/// </summary>
	private bool paused = false;

	public CameraMovement(float duration) {
		this.duration = duration;
	}

	public void SetOptions (CoreCameraType cameraType, int transitionType, int transitionEase, Vector3 goalCenter, Vector3 goalRotation, Vector2 goalDrag, float goalZoom, float zoomLimitMin, float zoomLimitMax) {
		SetOptions (transitionType, transitionEase, goalCenter, goalRotation, goalDrag, goalZoom, zoomLimitMin, zoomLimitMax);
		SetCameraType (cameraType);
	}
	
	public void SetOptions (CoreCameraType cameraType, int transitionType, int transitionEase, Vector3 goalCenter, Vector3 goalRotation, Vector2 goalDrag, float goalZoom) {
		SetOptions (transitionType, transitionEase, goalCenter, goalRotation, goalDrag, goalZoom);
		SetCameraType (cameraType);
	}

	public void SetOptions (int transitionType, int transitionEase, Vector3 goalCenter, Vector3 goalRotation, Vector2 goalDrag, float goalZoom, float zoomLimitMin, float zoomLimitMax) {
		SetOptions (transitionType, transitionEase, goalCenter, goalRotation, goalDrag, goalZoom);
		SetGoalZoomLimits (zoomLimitMin, zoomLimitMax);
	}

	/// <summary>
	/// Every other SetOptions overload ends here: it resets transitionMulti to 0 and enables all
	/// four goals (center, rotation, drag and zoom), so all of them animate.
	/// </summary>
	public void SetOptions (int transitionType, int transitionEase, Vector3 goalCenter, Vector3 goalRotation, Vector2 goalDrag, float goalZoom) {
		SetAnimationParams (transitionType, transitionEase, 0);

		SetGoalCenter (goalCenter);
		SetGoalRotation (goalRotation);
		SetGoalDrag (goalDrag);
		SetGoalZoom (goalZoom);
	}

	/// <summary>
	/// Forces NO_CENTER_FREE because Calculate interpolates the free position only when the camera
	/// has that type.
	/// </summary>
	public void SetFreeMovementOptions (int transitionType, int transitionEase, Vector3 goalPosition) {
		SetAnimationParams (transitionType, transitionEase, 0);

		SetCameraType (CoreCameraType.NO_CENTER_FREE);
		SetGoalPosition (goalPosition);
	}

	public void SetFreeMovementOptions (int transitionType, int transitionEase, Vector3 goalPosition, Vector3 goalRotation) {
		SetFreeMovementOptions (transitionType, transitionEase, goalPosition);
		SetGoalRotation (goalRotation);
	}

	public void SetGoalZoomLimits (float zoomLimitMin, float zoomLimitMax) {
		setGoalZoomLimits = true;
		goalZoomLimitMin = zoomLimitMin;
		goalZoomLimitMax = zoomLimitMax;
	}

	/// <summary>
	/// With atStart the blend covers the first blend-duration seconds of the movement, otherwise
	/// the last ones; Stop sets it back to white at 0.
	/// </summary>
	public void SetBlendingOptions (bool atStart, Color color, float duration) {
		animateBlend = true;
		blendDuration = duration;
		blendColor = color;
		blendAtStart = atStart;
	}

	public void SetAnimationParams (int transitionType, int transitionEase, int transitionMulti) {
		this.transitionType = transitionType;
		this.transitionEase = transitionEase;
		this.transitionMulti = transitionMulti;
	}

	public void SetGoalCenter (float x, float y, float z) {
		SetGoalCenter (new Vector3 (x, y, z));
	}

	public void SetGoalCenter (Vector3 goalCenter) {
		this.goalCenter = goalCenter;
		animateCenter = true;
	}

	public void SetCameraType (CoreCameraType cameraType) {
		setCameraType = true;
		this.cameraType = cameraType;
	}
		
	public void SetGoalRotation (float x, float y, float z) {
		SetGoalRotation (new Vector3 (x, y, z));
	}

	public void SetGoalRotation (Vector3 goalRotation) {
		this.goalRotation = goalRotation;
		animateRotation = true;
	}

	public void SetGoalPosition (float x, float y, float z) {
		SetGoalPosition (new Vector3 (x, y, z));
	}

	public void SetGoalPosition (Vector3 goalPosition) {
		this.goalFreePosition = goalPosition;
		animateFreePosition = true;
	}

	public void SetGoalDrag (float x, float y) {
		SetGoalDrag (new Vector2 (x, y));
	}

	public void SetGoalDrag (Vector2 goalDrag) {
		this.goalDrag = goalDrag;
		animateDrag = true;
	}

	public void SetGoalZoom (float goalZoom) {
		this.goalZoom = goalZoom;
		animateZoom = true;
	}

	/// <summary>
	/// moveToSplineDuration is an approach phase in seconds that runs before position starts
	/// advancing; with the default 0 the camera goes straight to the spline values.
	/// </summary>
	public void SetSpline (Spline spline, float moveToSplineDuration) {
		this.spline = spline;
		this.moveToSplineDuration = moveToSplineDuration;
	}

	/// <summary>
	/// Sets initialized even when another movement already holds instance; in that case no start
	/// values, flags or camera type are captured or changed.
	/// </summary>
	public void Init () {
		initialized = true;

		// singleton
		if (instance == null) {
			instance = this;

			position = 0;

			// setup spline
			if (spline != null) {
				// Done before startRotation is computed, so the start rotation is taken relative
				// to the spline's orientation at its beginning.
				goalRotation = spline.GetOrientationOnSpline (0).eulerAngles;
			}

			// init camera properties
			startRotation = GeometrySupplier.ModToNearestEuler (CameraControl.instance.rotation, goalRotation);
			startDrag = CameraControl.instance.drag;
			startZoom = CameraControl.instance.zoom;
			startCenter = CameraControl.instance.center;
			startFreePosition = CameraControl.instance.transform.position;

			// init locks
			startLockRotation = CameraControl.instance.lockRotation;
			startLockDrag = CameraControl.instance.lockDrag;
			startLockZoom = CameraControl.instance.lockZoom;
			startLockTilt = CameraControl.instance.lockTilt;
			startLimitRotation = CameraControl.instance.limitRotation;
			startLimitDrag = CameraControl.instance.limitDrag;
			startLimitZoom = CameraControl.instance.limitZoom;
			startLimitTilt = CameraControl.instance.limitTilt;
			// All locks on and all limits off for the movement; the previous flags were saved just
			// above and Stop writes them back.
			CameraControl.instance.lockRotation = true;
			CameraControl.instance.lockDrag = true;
			CameraControl.instance.lockZoom = true;
			CameraControl.instance.lockTilt = true;
			CameraControl.instance.limitRotation = false;
			CameraControl.instance.limitDrag = false;
			CameraControl.instance.limitZoom = false;
			CameraControl.instance.limitTilt = false;

			// init camera type
			if (setCameraType) {
				CameraControl.instance.cameraType = cameraType;
			}
		}
	}

	/// <summary>
	/// Destroys the updater object at once and breaks its link back to this movement, then frees
	/// the static slot; restoring the camera flags is left to Stop, which calls this first.
	/// </summary>
	public void Kill () {
		if (updater != null) {
			GameObject.DestroyImmediate (updater.gameObject);
			updater.cameraMovement = null;
			updater = null;
		}
		instance = null;
	}

	public void FinishImmediately () {
		if (!initialized) {
			Init ();
		}
		// Jumps to the end so the final frame is applied; Calculate then calls Stop, which restores
		// locks and fires the callback.
		position = duration;
		Calculate ();
	}

	public void Play () {
		paused = false;

		if (!initialized) {
			Init ();
		}

		// The updater object is created only once, so Play after Pause reuses it and just clears
		// paused; Calculate then applies the current frame without waiting.
		if (updater == null) {
			updater = new GameObject ("CameraMovement").AddComponent<CameraMovementUpdater>();
			updater.cameraMovement = this;
		}

		Calculate ();
	}

	public void Pause () {
		paused = true;
	}

	/// <summary>
	/// Time.deltaTime / Time.timeScale advances by frame time regardless of time scale: a real 0.1
	/// s frame at timeScale 0.5 has deltaTime 0.05, which divides back to 0.1.
	/// </summary>
	public void Update () {
		if (!paused) {

			// move to spline - first phase
			if (currentMoveToSplineTime < moveToSplineDuration) {
				// The approach phase runs first and position stays put until it is over; with
				// moveToSplineDuration 1 and duration 4 the camera approaches for 1 s, then
				// follows the spline for 4 s.
				currentMoveToSplineTime = Mathf.Min (moveToSplineDuration, currentMoveToSplineTime + Time.deltaTime / Time.timeScale);
			}

			// normal calculation - second phase
			if (currentMoveToSplineTime >= moveToSplineDuration) {
				// Mathf.Min makes position land exactly on duration, which the equality check in
				// Calculate needs in order to call Stop.
				position = Mathf.Min (position + Time.deltaTime / Time.timeScale, duration);
			}

			Calculate ();
		}
	}

	/// <summary>
	/// Does nothing before Init has run or after Stop has cleared initialized.
	/// </summary>
	private void Calculate () {

		if (initialized) {

			// for blending
			if (animateBlend) {
				if (blendAtStart) {
					// Blend amount 1 - position / blendDuration: with blendDuration 0.5, position
					// 0 gives 1 and position 0.25 gives 0.5.
					CameraControl.instance.SetBlend (blendColor, 1 - position / blendDuration);
				} else {
					// Counts from duration - blendDuration: with duration 2 and blendDuration 0.5,
					// position 1.75 gives (1.75 - 1.5) / 0.5 = 0.5 and position 2 gives 1.
					CameraControl.instance.SetBlend (blendColor, (position - (duration - blendDuration)) / blendDuration);
				}  
			}

			// Eased progress: position 1 of duration 4 passes 0.25 to TransitionCS.Calc with the
			// chosen type, ease and multi.
			percent = TransitionCS.Calc (transitionType, transitionEase, position/duration, transitionMulti);

			// move movement - first phase
			if (spline != null) {
				// Forced every frame while a spline is set, so the free-position step below also
				// applies.
				CameraControl.instance.cameraType = CoreCameraType.NO_CENTER_FREE;
				if (currentMoveToSplineTime < moveToSplineDuration) {
					float percentMoveToSpline = currentMoveToSplineTime / moveToSplineDuration;
					float posPercent = TransitionCS.Calc (6, 2, percentMoveToSpline);
					goalRotation = spline.GetOrientationOnSpline (0).eulerAngles;
					// During the approach goalRotation is re-read from the spline and
					// startRotation recomputed against it every frame before the eased rotation
					// lerp.
					startRotation = GeometrySupplier.ModToNearestEuler (startRotation, goalRotation);
					CameraControl.instance.rotation = Vector3.Lerp (startRotation, goalRotation, TransitionCS.SimpleEaseInOutQuad (percentMoveToSpline));
					// The spline parameter is -(remaining approach time) / duration, which rises
					// to 0 as the approach ends; with 0.5 s left and duration 4 it is -0.125.
					CameraControl.instance.transform.position = Vector3.Lerp (startFreePosition, spline.GetPositionOnSplineWithOverflow (-(moveToSplineDuration-currentMoveToSplineTime)/duration), posPercent);
				} else {
					// normal movement - second phase
					CameraControl.instance.transform.position = spline.GetPositionOnSplineWithOverflow (percent);
					CameraControl.instance.transform.rotation = spline.GetOrientationOnSpline (percent);
				}
			}

			// animation objectives
			// free position movement
			if (animateFreePosition && (CameraControl.instance.cameraType == CoreCameraType.NO_CENTER_FREE)) {
				// Runs after the spline step, so when a goal position is also set it overrides the
				// spline position on the transform.
				CameraControl.instance.transform.position = Vector3.Lerp (startFreePosition, goalFreePosition, percent);
			}
			// rotation
			if (animateRotation) {
				CameraControl.instance.rotation = Vector3.Lerp (startRotation, goalRotation, percent);
			}
			// drag
			if (animateDrag) {
				CameraControl.instance.drag = Vector2.Lerp (startDrag, goalDrag, percent);
			}
			// zoom
			if (animateZoom) {
				CameraControl.instance.zoom = Mathf.Lerp (startZoom, goalZoom, percent);
			}
			// center
			if (animateCenter) {
				CameraControl.instance.center = Vector3.Lerp (startCenter, goalCenter, percent);
			}

			// stop if everything is finished
			if (position == duration) {
				Stop ();
			}

			// each frame callback
			if (eachFrameCallBackAction != null) {
				eachFrameCallBackAction (percent);
			}

			// update camera to apply animation
			CameraControl.instance.LateUpdate ();
		}
	}
	
	/// <summary>
	/// Scrubs to an absolute time and pauses; unlike Update, the value is not clamped here.
	/// </summary>
	public void SetPosition (float position) {
		if (!initialized) {
			Init ();
		}
		paused = true;
		this.position = position;
		Calculate ();
	}
	
	/// <summary>
	/// Maps 0..1 to time: percent 0.5 with duration 4 gives position 2, and percent 1 reaches
	/// duration and so stops the movement.
	/// </summary>
	public void SetPercent (float percent) {
		if (!initialized) {
			Init ();
		}
		paused = true;
		this.position = duration * percent;
		Calculate ();
	}


	/// <summary>
	/// Clearing initialized first makes Calculate ignore further calls; zoom limits and the blend
	/// reset are applied here, and callBackAction fires last, after the camera flags are restored.
	/// </summary>
	public void Stop () {
		initialized = false;

		Kill ();

		// reset locks
		CameraControl.instance.lockRotation = startLockRotation;
		CameraControl.instance.lockDrag = startLockDrag;
		CameraControl.instance.lockZoom = startLockZoom;
		CameraControl.instance.lockTilt = startLockTilt;
		CameraControl.instance.limitRotation = startLimitRotation;
		CameraControl.instance.limitDrag = startLimitDrag;
		CameraControl.instance.limitZoom = startLimitZoom;
		CameraControl.instance.limitTilt = startLimitTilt;

		if (setGoalZoomLimits) {
			CameraControl.instance.zoomLimitMin = goalZoomLimitMin;
			CameraControl.instance.zoomLimitMax = goalZoomLimitMax;
		}

		// set blending final
		if (animateBlend) {
			CameraControl.instance.SetBlend (Color.white, 0);
		}

		// callback
		if (callBackAction != null) {
			callBackAction ();
		}
	}

}
