/*
 * Runs the heart scenes end to end: each test builds a scene with Sim.Start, advances it frame by
 * frame, and moves the sliders either by setting sliderValue or by dragging through the GUI. It
 * then checks the value boxes, the controller's pressure and heart case, and the Provider flags.
 * It also checks sound and animation lines in Sim.Trace and private curve fields of the three
 * oscilloscopes, read by reflection. Static fields such as GlobalControl.sound and isPaused
 * outlive a test, so tests that change them restore them in finally blocks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The heart simulation, its oscilloscopes, the heartbeat sound, the rhythm control and the running
/// figure, in the heart scenes the host builds.
/// </summary>
public class HeartTests {
	/// <summary>
	/// Looked up on every call, since each Sim.Start builds a new scene.
	/// </summary>
	static ControlHeartNormal Chn() => GameObject.Find("Controller").GetComponent<ControlHeartNormal>();

	// the texts of the three value boxes: beats, pumped volume, pressure
	static string[] Boxes() => Player.controls.Where(c => c.kind == "Box" && c.rect.x > Screen.width / 2).Select(c => c.text).ToArray();

	/// <summary>
	/// Counts exact matches, whereas Sim.Traced accepts any line containing the text.
	/// </summary>
	static int Count(string line) => Sim.Trace.Count(l => l == line);

	/// <summary>
	/// Reads a private instance field by name; with a wrong name GetField returns null and the call
	/// throws.
	/// </summary>
	static object Private(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

	/// <summary>
	/// Order is ECG, aorta, flow; the flow oscilloscope is reached through its static instance.
	/// </summary>
	static MonoBehaviour[] Oscilloscopes() => new MonoBehaviour[] { Object.FindObjectOfType<Oscilloscope>(), Object.FindObjectOfType<OscilloscopeAorta>(), OscilloscopeFlow.instance };

	// Each oscilloscope blends toward TABLE: the slot its last curve change filled holds that table.
	static void BlendsTo(string table, params MonoBehaviour[] oscilloscopes){
		foreach (MonoBehaviour osc in oscilloscopes) {
			// A direction of −1 means the last change filled heartBeat; any other value means
			// heartBeat2.
			string slot = (int)Private(osc, "curveBlendingDirection") == -1 ? "heartBeat" : "heartBeat2";
			// == on object compares references, so the slot must hold the very same table array,
			// not an equal copy.
			Assert.True(Private(osc, table) == Private(osc, slot), osc.GetType().Name + " does not blend to " + table);
		}
	}

	[Fact]
	public void HealthyHeartShowsItsValuesAndFollowsThePulseSlider(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		Player.Frames(2);
		Assert.Equal(new[] { "65", "5.2", "120/80" }, Boxes());
		Assert.Contains(Player.controls, c => c.kind == "Slider" && c.text == "65");
		// The drag goes through the slider's input handling; the boxes are read at once below with
		// no frame run, while the pressure only follows over the next frames.
		Sim.Drag(HeartWidgetManager.bPMSlider, 130);
		float systolic = Chn().systolic;
		// A range, since the drag maps a pixel position back to a value.
		Assert.InRange(int.Parse(Boxes()[0]), 125, 135);
		Assert.True(float.Parse(Boxes()[1], System.Globalization.CultureInfo.InvariantCulture) > 10f);
		Player.Frames(60);
		Assert.True(Chn().systolic > systolic);
	}

	[Fact]
	public void PressureRisesAtMostTenOverItsTargetAndSettlesBack(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		Player.Frames(2);
		HeartWidgetManager.bPMSlider.sliderValue = 180;
		float max = 0;
		for (int i = 0; i < 450; i++) {
			Player.Frame();
			// Tracks the highest systolic value over 450 frames at 180 bpm; with a target of 120,
			// at most about ten over keeps it below 130.5.
			max = Mathf.Max(max, Chn().systolic);
		}
		Assert.InRange(max, 122f, 130.5f);
		Player.Frames(300);
		Assert.Equal(120f, Chn().systolic);
		// The box shows 140/90 while the controller's systolic field is 120, so the box text is
		// not that field.
		Assert.Equal(new[] { "180", "14.4", "140/90" }, Boxes());
	}

	[Fact]
	public void HeartAttackAboveEightyEndsInDeathAfterTheCountdown(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_ARTEROSCLEROSIS);
		Player.Frames(30); // a beat sounds on the warning's source
		// 85 lies above the attack threshold of 80.
		HeartWidgetManager.illnessSlider.sliderValue = 85;
		for (int i = 0; i < 5 && !Provider.isHeartAttack; i++) Player.Frame(); // the illness reaches the attack check the frame after it is read
		Assert.Contains(Player.controls, c => c.kind == "RepeatButton"); // the mute button from the first attack frame on
		Player.Frames(2);
		Assert.Equal(ControlHeartNormal.HeartCase.HeartAttack, Chn().heartCase);
		Assert.True(Provider.isHeartAttack && Sim.Traced("sound play alert"));
		Assert.False(Sim.Traced("sound stop warning")); // the warning never played
		BlendsTo("gCurve2", Oscilloscopes());
		Assert.Contains(Player.controls, c => c.kind == "RepeatButton");
		Player.Frames(150);
		// 150 frames into the attack, the pulse slider is being driven up, already between 180 and
		// 220, and Provider.isFlattern is set.
		Assert.InRange(HeartWidgetManager.bPMSlider.sliderValue, 180f, 220f);
		Assert.True(Provider.isFlattern);
		Player.Frames(120);
		Assert.Equal(220f, HeartWidgetManager.bPMSlider.sliderValue);
		// The pulse is pinned at 220, yet the death state comes only 35 frames later.
		Assert.False(Provider.isExitus);
		Player.Frames(35);
		Assert.Equal(ControlHeartNormal.HeartCase.Exitus, Chn().heartCase);
		Assert.True(Provider.isExitus && !Provider.isHeartAttack);
		Assert.True(Sim.Traced("sound stop alert") && Sim.Traced("sound play death"));
		BlendsTo("gCurve5", Oscilloscopes());
		Player.Frames(200);
		// 200 frames after death, the beat box reads 0 and the third audio source, found by
		// component order, is silent.
		Assert.Equal("0", Boxes()[0]);
		Assert.Equal(0f, Chn().GetComponents<AudioSource>()[2].volume);
	}

	[Fact]
	public void LoweringTheIllnessDuringTheAttackRevives(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_ARTEROSCLEROSIS);
		Player.Frames(2);
		HeartWidgetManager.illnessSlider.sliderValue = 85;
		// 30 frames into the attack, the illness is dragged back to 60, below the threshold.
		Player.Frames(30);
		Sim.Drag(HeartWidgetManager.illnessSlider, 60);
		Player.Frames(2);
		Assert.Equal(ControlHeartNormal.HeartCase.Arteriosclerosis, Chn().heartCase);
		Assert.False(Provider.isHeartAttack);
		Assert.True(Sim.Traced("sound stop alert"));
		BlendsTo("gCurve0", Oscilloscopes());
		Assert.True(HeartWidgetManager.bPMSlider.show);
		// Revival shows the pulse slider again and sets it back to 65, the healthy start value.
		Assert.Equal(65f, HeartWidgetManager.bPMSlider.sliderValue);
	}

	[Fact]
	public void TreatmentSwitchWorksWithoutAPlaqueVessel(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_ARTEROSCLEROSIS);
		// A null morph object leaves the scene without a plaque vessel; switching treatment must
		// then log no error line.
		Chn().morphObject = null;
		Player.Frame();
		Assert.True(Host.Click(HeartWidgetManager.microNutrientSwitcher.languageTerm.title));
		Player.Frame();
		Assert.Equal(ControlHeartNormal.TreatmentCase.Cellular_1, Chn().treatmentCase);
		Assert.DoesNotContain(Sim.Trace, l => l.StartsWith("error:"));
	}

	[Fact]
	public void OscilloscopesDrawTheTraceAndFadeTheirColour(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		Oscilloscope ecg = GameObject.Find("Oscilloscope").GetComponent<Oscilloscope>();
		Player.Frames(150);
		float[] y = ecg.GetComponent<MeshFilter>().mesh.vertices.Select(v => v.y).ToArray();
		Assert.True(y.Max() > 40 && y.Min() < -5); // R peak and S dip of the ECG, (value - 0.3) * 120
		Oscilloscope.FadeToColor(new Color(1, 0, 0, 1), 1f);
		Player.Frames(40);
		// Exact equality: the fade ends on the target colour, not merely near it.
		Assert.Equal(new Color(1, 0, 0, 1), ecg.renderer.material.GetColor("_Color"));
		OscilloscopeAorta.FadeToColor(new Color(0, 0, 1, 1), 1f); // the aorta trace has no highlighter
		Player.Frames(40);
		Assert.Equal(new Color(0, 0, 1, 1), Object.FindObjectOfType<OscilloscopeAorta>().renderer.material.GetColor("_Color"));
		Assert.DoesNotContain(Sim.Trace, l => l.StartsWith("error:"));
	}

	[Fact]
	public void CurveBlendFadesToTheNewCurveAndAlternatesItsDirection(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		Oscilloscope ecg = GameObject.Find("Oscilloscope").GetComponent<Oscilloscope>();
		ecg.setNewCurve(2);
		Player.Frames(45);
		// setNewCurve(2) blends alpha down from 1: about halfway after 45 frames, and at 0 by 105
		// frames, when blending has stopped.
		Assert.InRange(ecg.curveBlendAlpha, 0.4f, 0.6f);
		Player.Frames(60);
		Assert.InRange(ecg.curveBlendAlpha, 0f, 0.02f);
		Assert.False(ecg.curveBlendingStarted);
		ecg.setNewCurve(0);
		Player.Frames(15);
		// The next change runs the other way, from 0 up towards 1.
		Assert.InRange(ecg.curveBlendAlpha, 0.1f, 0.3f);
		Player.Frames(90);
		Assert.InRange(ecg.curveBlendAlpha, 0.98f, 1f);
	}

	[Fact]
	public void HeartbeatClicksComeFasterWithThePulse(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		Player.Frames(300);
		int slow = Count("sound play beat00");
		HeartWidgetManager.bPMSlider.sliderValue = 130;
		Player.Frames(300);
		int fast = Count("sound play beat00") - slow;
		// Over 300 frames, 65 bpm gives 10 to 12 first clicks and 130 bpm gives 21 to 23, roughly
		// double.
		Assert.InRange(slow, 10, 12);
		Assert.InRange(fast, 21, 23);
		// Each first click is followed by a second one, so beat01 trails beat00 by at most the one
		// pair cut off at the end.
		Assert.InRange(Count("sound play beat01"), slow + fast - 1, slow + fast);
	}

	[Fact]
	public void SecondClickAtTheUpperThresholdOrAtTheTurn(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		OscilloscopeFlow flow = OscilloscopeFlow.instance;
		foreach (int curve in new[] { 2, 0 }) { // the heart attack curve peaks under 0.7, the normal one over it
			flow.setNewCurve(curve);
			Player.Frames(100);
			float last = flow.GetHeartValue();
			int first = 0, second = 0;
			for (int i = 0; i < 90; i++) {
				// Trace length before the frame, so only this frame's lines are inspected.
				int n = Sim.Trace.Count;
				Player.Frame();
				float v = flow.GetHeartValue();
				List<string> lines = Sim.Trace.Skip(n).ToList();
				if (lines.Contains("sound play beat00")) {
					// The first click sounds on the frame the value rises past 0.35.
					Assert.True(v > 0.35f && last <= 0.35f);
					first++;
				}
				if (lines.Contains("sound play beat01")) {
					// Curve 0 sounds the second click on rising past 0.7; curve 2, which never
					// reaches 0.7, sounds it on a frame where the value falls.
					Assert.True(curve == 0 ? v > 0.7f && last <= 0.7f : v < last);
					second++;
				}
				last = v;
			}
			Assert.True(first >= 2);
			// Second clicks may be one more or one fewer than first clicks, since the 90-frame
			// window can cut a pair at either end.
			Assert.InRange(second, first - 1, first + 1);
		}
	}

	[Fact]
	public void MuteButtonOfTheAlarmSwitchesTheSoundOff(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_ARTEROSCLEROSIS);
		try {
			HeartWidgetManager.illnessSlider.sliderValue = 85;
			Player.Frames(3);
			// Single asserts that exactly one RepeatButton, the mute button, is drawn.
			Player.Control mute = Player.controls.Single(c => c.kind == "RepeatButton");
			Host.Click(mute.rect.x + 2, mute.rect.y + 2);
			Assert.False(GlobalControl.sound);
			Assert.Equal(0f, Chn().GetComponents<AudioSource>()[1].volume);
		} finally {
			// GlobalControl.sound is static and would otherwise stay off for later tests.
			GlobalControl.sound = true;
		}
	}

	[Fact]
	public void EachRhythmLevelReachesTheOscilloscopes(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_RYTHMIC_FAILURE);
		ControlRythmicFailure rhythm = Object.FindObjectOfType<ControlRythmicFailure>();
		Oscilloscope ecg = GameObject.Find("Oscilloscope").GetComponent<Oscilloscope>();
		OscilloscopeAorta aorta = GameObject.Find("OscilloscopeAorta").GetComponent<OscilloscopeAorta>();
		Player.Frame();
		foreach (int level in new[] { 0, 1, 2, 3, 4, 5 }) {
			HeartWidgetManager.illnessSlider.sliderValue = level;
			Player.Frame();
			Assert.Equal(level, rhythm.temp);
			// each level starts a new blend, from the other curve slot than the one before
			Assert.Equal(level % 2 == 0 ? 1f : 0f, ecg.curveBlendAlpha, 1);
			Assert.Equal(level % 2 == 0 ? 1f : 0f, aorta.curveBlendAlpha, 1);
			if (level > 0) {
				BlendsTo("gCurveArrhythmia" + level, Oscilloscopes());
			}
		}
		bool defected = false;
		for (int i = 0; i < 300; i++) {
			Player.Frame();
			// |= keeps the result true if any frame at level 5 reported a defected segment.
			defected |= OscilloscopeFlow.isSegmentDefected;
		}
		Assert.True(defected);
		HeartWidgetManager.illnessSlider.sliderValue = 0;
		Player.Frame(); // the flow oscilloscope updates before the control switches its curve
		BlendsTo("gCurveArrhythmia0", ecg, aorta);
		BlendsTo("gCurve0", OscilloscopeFlow.instance);
		// Back at level 0, none of 300 frames may report a defect.
		for (int i = 0; i < 300; i++) {
			Player.Frame();
			Assert.False(OscilloscopeFlow.isSegmentDefected);
		}
		Assert.DoesNotContain(Sim.Trace, l => l.StartsWith("error:"));
	}

	[Fact]
	public void RhythmLevelOutOfRangeIsLogged(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_RYTHMIC_FAILURE);
		HeartWidgetManager.illnessSlider.sliderValue = 6;
		Player.Frame();
		// Level 6 lies outside 0 to 5 and is logged as an error line while the frame completes.
		Assert.True(Sim.Traced("error: SetRhythmDefectLevel wrong level : 6"));
	}

	[Fact]
	public void RunningFigureChangesItsGaitWithThePulseAndStopsWhilePaused(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		Animation figure = Object.FindObjectOfType<Run>().animation;
		HeartWidgetManager.bPMSlider.sliderValue = 130;
		Player.Frames(30);
		Assert.True(Sim.Traced("anim crossfade run_loop"));
		// At 130 bpm, the running loop plays at speed 2.
		Assert.Equal(2f, figure["run_loop"].speed, 3);
		try {
			GlobalControl.isPaused = true;
			Player.Frame();
			// Pausing sets every animation state's speed to 0.
			foreach (AnimationState state in figure) {
				Assert.Equal(0f, state.speed);
			}
		} finally {
			// isPaused is static, so it is reset even if an assertion fails.
			GlobalControl.isPaused = false;
		}
		Player.Frame();
		Assert.Equal(2f, figure["run_loop"].speed, 3);
		// standing plays at speed 1, also after a pause
		HeartWidgetManager.bPMSlider.sliderValue = 30;
		Player.Frame();
		try {
			GlobalControl.isPaused = true;
			Player.Frame();
		} finally {
			GlobalControl.isPaused = false;
		}
		Player.Frame();
		foreach (AnimationState state in figure) {
			Assert.Equal(1f, state.speed);
		}
	}
}
