/*
 * Checks CameraControl, CameraMovement, CameraSetter and Background in scenes started with
 * Sim.Start, reading CameraControl.instance after movements that run by Play and frames, by
 * SetPercent or by FinishImmediately. Input tests send mouse moves, drags and scroll commands
 * through Player and Host and compare rotation and zoom before and after. The constructor clears
 * CameraMovement.instance before each test, because that static slot is not cleared when a new
 * scene starts.
 */
using UnityEngine;
using Xunit;

public class CameraTests {
	static CameraControl Cam => CameraControl.instance;

	// A movement left paused keeps the static slot, as it would across scene loads.
	public CameraTests(){
		CameraMovement.instance = null;
	}

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f){
		// The vectors are compared by distance, with a default tolerance of 0.01, and both vectors
		// appear in the failure message.
		Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + " but got " + actual);
	}

	static CameraSetter Preset() => GameObject.Find("CameraSetter").GetComponent<CameraSetter>();

	[Fact]
	public void HeartSceneCameraTakesTheScenesPreset(){
		Sim.Start(DioramaInfo.SCENE_CUT_HEALTHY);
		CameraSetter preset = Preset();
		Assert.Equal(preset.zoom, Cam.zoom);
		Assert.Equal(preset.zoomLimitMax, Cam.zoomLimitMax);
		Near(preset.rotation, Cam.rotation);
		// The camera must sit zoom units behind the center, along the preset rotation.
		Near(Cam.center + Quaternion.Euler(preset.rotation) * new Vector3(0, 0, -preset.zoom), Cam.transform.position);
	}

	[Fact]
	public void AnimatedMoveEasesToItsGoalsWithLocksOnAndCallsBack(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		bool called = false;
		CameraMovement move = new CameraMovement(1f);
		move.SetOptions(2, 2, new Vector3(1, 0, 0), new Vector3(30, 90, 0), new Vector2(0.5f, 0), 30f, 5f, 40f);
		move.callBackAction = () => called = true;
		move.Play();
		Player.Frames(15);
		// Halfway through the one-second move, the zoom lies strictly on the way to its goal of
		// 30.
		Assert.InRange(Cam.zoom, 13f, 29f);
		// While the move runs, rotation and zoom are locked and the zoom limit is off.
		Assert.True(Cam.lockRotation && Cam.lockZoom && !Cam.limitZoom);
		Player.Frames(20);
		// After 35 frames the callback has run and every goal is met exactly: zoom 30, zoom limit
		// 40, rotation (30, 90, 0) and center (1, 0, 0).
		Assert.True(called);
		Assert.Equal(30f, Cam.zoom);
		Assert.Equal(40f, Cam.zoomLimitMax);
		Near(new Vector3(30, 90, 0), Cam.rotation);
		Near(new Vector3(1, 0, 0), Cam.center);
		// A finished move clears the static slot and removes its GameObject.
		Assert.Null(CameraMovement.instance);
		Assert.Null(GameObject.Find("CameraMovement"));
	}

	[Fact]
	public void MoveFinishedAtOnceEndsExactlyOnItsGoalAndCallsBackOnce(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		CameraMovement move = new CameraMovement(2f);
		move.SetOptions(6, 2, Vector3.zero, new Vector3(20, 45, 0), Vector2.zero, 15f);
		int calls = 0;
		move.callBackAction = () => calls++;
		move.SetPercent(0.5f);
		// SetPercent(0.5) places the zoom strictly between its start value and the goal of 15.
		Assert.InRange(Cam.zoom, 12.1f, 14.9f);
		move.FinishImmediately();
		// FinishImmediately lands exactly on the goals and runs the callback once.
		Assert.Equal(1, calls);
		Assert.Equal(15f, Cam.zoom);
		Assert.Equal(new Vector3(20, 45, 0), Cam.rotation);
	}

	[Fact]
	public void StopRestoresTheLocksAndLimits(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		Cam.lockDrag = true;
		Cam.limitRotation = true;
		CameraMovement move = new CameraMovement(1f);
		move.SetGoalZoom(15f);
		move.Play();
		Player.Frames(3);
		// While the move runs, rotation is locked and the rotation and drag limits are off.
		Assert.True(Cam.lockRotation && !Cam.limitRotation && !Cam.limitDrag);
		move.Stop();
		// Stop restores the lockDrag set before the move, turns every limit back on and releases
		// every lock.
		Assert.True(Cam.lockDrag && Cam.limitRotation && Cam.limitDrag && Cam.limitZoom);
		Assert.False(Cam.lockRotation || Cam.lockZoom || Cam.lockTilt);
	}

	[Fact]
	public void FreePositionIsAppliedOnlyForTheFreeCamera(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		CameraSetter preset = Preset();
		preset.position = new Vector3(3, 4, 5);
		preset.Set();
		// With the default camera type, the preset position is not applied, and the camera stays
		// zoom units from the center.
		Assert.Equal(preset.zoom, (Cam.transform.position - Cam.center).magnitude, 3);
		CameraMovement move = new CameraMovement(1f);
		move.SetGoalPosition(0, 0, -30);
		Vector3 moved = Vector3.zero;
		// The position is captured in the per-frame callback, so the distance checked is the one
		// in effect while the move is applied.
		move.eachFrameCallBackAction = p => moved = Cam.transform.position; // before the camera places itself
		move.FinishImmediately();
		Assert.Equal(preset.zoom, (moved - Cam.center).magnitude, 3);
		preset.cameraType = CoreCameraType.NO_CENTER_FREE;
		preset.Set();
		Player.Frame();
		// Only with NO_CENTER_FREE, after one frame, does the camera take the preset position.
		Near(new Vector3(3, 4, 5), Cam.transform.position);
	}

	[Fact]
	public void RotationMovesTheShortWayRound(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		Cam.rotation = new Vector3(720, 350, -190);
		CameraMovement move = new CameraMovement(1f);
		move.SetGoalRotation(0, 10, 170);
		move.SetAnimationParams(0, 0, 0);
		move.SetPercent(0.5f);
		// Halfway along each axis by the short way: 720 to 0 is no turn, so x is 0; 350 to 10
		// crosses 360, so y is 0; -190 is already 170, so z stays 170.
		Near(new Vector3(0, 0, 170), Cam.rotation);
	}

	[Fact]
	public void SplineFlightApproachesTheStartThenFollowsTheSpline(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		Spline spline = new GameObject("flight").AddComponent<Spline>();
		for (int i = 0; i < 3; i++) {
			Transform node = new GameObject("node" + i).transform;
			node.parent = spline.transform;
			node.position = new Vector3(i * 5, 0, -10);
			node.eulerAngles = new Vector3(0, i * 45, 0);
		}
		CameraMovement move = new CameraMovement(2f);
		move.SetSpline(spline, 0.5f);
		move.Play();
		Player.Frames(7);
		// After 7 frames the camera is still more than 0.5 from the first node at (0, 0, -10).
		Assert.True((Cam.transform.position - new Vector3(0, 0, -10)).magnitude > 0.5f);
		Player.Frames(8);
		// By frame 15 the camera has reached the first node, within 0.05.
		Near(new Vector3(0, 0, -10), Cam.transform.position, 0.05f);
		Player.Frames(31);
		// From then on, the camera position must equal the spline position at the move's percent.
		Near(spline.GetPositionOnSplineWithOverflow(move.percent), Cam.transform.position);
		Player.Frames(40);
		Assert.Equal(CoreCameraType.NO_CENTER_FREE, Cam.cameraType);
		Near(new Vector3(10, 0, -10), Cam.transform.position);
		// At the end the camera type is free, and the camera stands at the last node with that
		// node's 90-degree turn.
		Assert.True(Quaternion.Euler(0, 90, 0) == Cam.transform.rotation);
	}

	[Fact]
	public void MouseDragTurnsTheCameraOnlyOverEmptyScreen(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		Player.MouseMove(600, 400);
		Player.Frame();
		float turn = Cam.rotation.y;
		Host.Drag(600, 400, 700, 400);
		// A 100-pixel drag over empty screen turns y by 100 times rotationScale.
		Assert.Equal(turn + 100 * Cam.rotationScale, Cam.rotation.y, 3);
		Rect box = Player.controls.Find(c => c.kind == "Box").rect;
		Vector3 rotation = Cam.rotation;
		Player.MouseMove(box.x + 20, box.y + 40);
		Player.Frame();
		// The same drag starting inside the Box control leaves the rotation unchanged.
		Host.Drag(box.x + 20, box.y + 40, box.x + 120, box.y + 40);
		Assert.Equal(rotation, Cam.rotation);
	}

	[Fact]
	public void WheelZoomsWithinItsLimitsAndRightDragOnlyTilts(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		float zoom = Cam.zoom;
		Host.Command("scroll 1");
		// One scroll step brings the zoom in, but no further than zoomLimitMin.
		Assert.InRange(Cam.zoom, Cam.zoomLimitMin, zoom - 0.001f);
		Host.Command("scroll -1000");
		// A very large scroll clamps the zoom at zoomLimitMax.
		Assert.Equal(Cam.zoomLimitMax, Cam.zoom);
		Vector3 rotation = Cam.rotation;
		// The drag command's last argument selects a drag that changes only the x rotation and
		// leaves y unchanged.
		Host.Command("drag 600 600 700 560 1");
		Assert.NotEqual(rotation.x, Cam.rotation.x);
		Assert.Equal(rotation.y, Cam.rotation.y);
	}

	[Fact]
	public void BackgroundFillsTheScreenAndFadesThroughFade(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		Background background = Background.instance;
		// The background's parent camera must render only the background layer.
		Assert.Equal(1 << LayerMask.NameToLayer("background"), background.transform.parent.camera.cullingMask);
		Near(new Vector3(2052f / 768, 770f / 384, 1), background.transform.localScale);
		Screen.SetResolution(1000, 500, false);
		EventDispatcher.DispatchEvent(new ScreenEvent(ScreenEvent.RESOLUTION_CHANGE, 1000, 500));
		// After a resolution change event, the scale is refitted to the new 1000 by 500 screen.
		Near(new Vector3(4.008f, 2.008f, 1), background.transform.localScale);
		background.StartFadeOut(0.5f);
		Player.Frames(8);
		Assert.InRange(background.renderer.material.GetFloat("_fade"), 0.2f, 0.8f);
		Player.Frames(10);
		Assert.True(background.renderer.enabled);
		// After the fade-out the fade value stands at 1 and the renderer stays enabled.
		Assert.Equal(1f, background.renderer.material.GetFloat("_fade"));
		background.StartFadeIn(0.5f);
		Player.Frames(20);
		// The fade-in ends with the renderer disabled.
		Assert.False(background.renderer.enabled);
	}
}
