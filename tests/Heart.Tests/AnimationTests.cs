/*
 * Checks the heart animation in scenes started with Sim.Start and advanced with Player.Frame or
 * Player.Frames, reading morph percents, impulse offsets, overlay alpha and slider-driven textures
 * after each step. Two helpers find the frame in which the first impulse fires by watching its
 * uv_offset start its run again. The last three tests call Player.Reset and build their objects
 * directly instead of loading a scene, then drive TextureChanger, BallBounce and TransitionCS.Calc
 * to their ends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The heart animation (morphs, impulses), the plaque and crack controls, TextureChanger, the bounce and
/// the easing rules, in the scenes the host builds or on objects built as the scene would.
/// </summary>
public class AnimationTests {
	/// <summary>
	/// The component is looked up again on each call, so it belongs to the scene started last.
	/// </summary>
	static AnimateHeart Heart() => GameObject.Find("HeartAnimation").GetComponent<AnimateHeart>();

	// Runs one frame; true when the first impulse fired in it: its run starts again from the beginning.
	static bool Fired(){
		ReizImpuls ri = Heart().ri[0];
		float before = ri.uv_offset;
		Player.Frame();
		// The impulse counts as fired when its offset is positive and either was zero before or
		// went back to or below its old value: 0 then 0.05 fires, 0.8 then 0.1 fires, 0.3 then
		// 0.35 does not.
		return ri.uv_offset > 0 && (before == 0 || ri.uv_offset <= before);
	}

	/// <summary>
	/// Each call to Fired advances one frame, so this returns the 1-based frame of the first firing
	/// within max frames, or -1 if there is none.
	/// </summary>
	static int FramesToFire(int max){
		for (int i = 1; i <= max; i++)
			if (Fired()) return i;
		return -1;
	}

	[Fact]
	public void HeartMorphsFollowTheBeatAndTheEjection(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		MegaMorph chambers = Heart().mm;
		List<float> pct = new List<float>();
		for (int i = 0; i < 90; i++) {
			Player.Frame();
			pct.Add(chambers.GetPercent(0));
			// The chambers' channel 0 must stay between 0 and Provider.ejection in every frame.
			Assert.InRange(pct[i], 0f, Provider.ejection);
		}
		// A spread above 30 percentage points over 90 frames shows that the channel moves with the
		// beat rather than standing still.
		Assert.True(pct.Max() - pct.Min() > 30f);
		Assert.Equal(Provider.wasserschaden, chambers.GetPercent(4));
	}

	[Fact]
	public void FirstVesselKeepsItsChannelTwoComplementaryToChannelZero(){
		Sim.Start(DioramaInfo.SCENE_CUT_HEALTHY);
		MegaMorph vessel = Heart().mms[0];
		for (int i = 0; i < 30; i++) {
			Player.Frame();
			// Channels 0 and 2 must sum to 100 within three decimals in every frame, for example
			// 30 and 70.
			Assert.Equal(100f, vessel.GetPercent(0) + vessel.GetPercent(2), 3);
		}
	}

	[Fact]
	public void ImpulseFiresOncePerBeat(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		OscilloscopeFlow flow = Heart().osc;
		int fires = 0, beats = 0;
		for (int i = 0; i < 300; i++) {
			float period = flow.GetHeartPeriod();
			if (Fired()) fires++;
			// The period is read before and after the frame, and a drop marks the start of a new
			// beat.
			if (flow.GetHeartPeriod() < period) beats++;
		}
		Assert.True(beats >= 8);
		// One firing of slack either way covers a beat cut off by the start or the end of the
		// 300-frame window.
		Assert.InRange(fires, beats - 1, beats + 1);
	}

	[Fact]
	public void ImpulseReArmsOnlyWhenTheCurveFalls(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		Assert.True(FramesToFire(60) > 0);
		// GlobalControl.isPaused is static, so it is set back to false below before the test ends.
		GlobalControl.isPaused = true;	// the flow curve stands still
		Heart().ri[0].uv_offset = 0;
		Player.Frames(60);
		// While the curve is still, an offset cleared to zero must stay zero: the impulse does not
		// arm again.
		Assert.Equal(0f, Heart().ri[0].uv_offset);
		GlobalControl.isPaused = false;
		Assert.InRange(FramesToFire(60), 1, 60);
	}

	[Fact]
	public void FourArteriesAreDrivenWithoutTheLastTwo(){
		Sim.Start(DioramaInfo.SCENE_NET_HEALTHY);
		// Only the first four arteries are kept, and the test passes when no trace line starts
		// with "error:".
		Heart().artery = Heart().artery.Take(4).ToArray();
		Player.Frames(10);
		Assert.DoesNotContain(Sim.Trace, l => l.StartsWith("error:"));
	}

	[Fact]
	public void PlaqueOverlayHidesOneFrameAfterTheCholesterolDropsToZero(){
		Sim.Start(DioramaInfo.SCENE_CELL_ARTEROSCLEROSIS);
		TextureChanger overlay = Heart().sch[3].GetComponent<TextureChanger>();
		HeartWidgetManager.illnessSlider.sliderValue = 40;
		Player.Frames(3);
		// A slider value of 40 shows the plaque overlay at full alpha within three frames.
		Assert.Equal(1f, overlay.alpha);
		HeartWidgetManager.illnessSlider.sliderValue = 0;
		Player.Frames(4);
		Assert.Equal(0f, overlay.alpha);
	}

	[Fact]
	public void CracksAndPlaqueFollowTheIllnessSlider(){
		Sim.Start(DioramaInfo.SCENE_NET_ARTEROSCLEROSIS);
		ControlArteroRisse risse = GameObject.Find("ArteroRisse").GetComponent<ControlArteroRisse>();
		Material[] ader = GameObject.Find("ArteroAderRisse").renderer.materials;
		MegaMorph plaque = GameObject.Find("PlaqueVessel").transform.Find("kapillare").GetComponent<MegaMorph>();
		float[] levels = { 0, 10, 40 };
		float[] plaques = { 0, 0, 16.67f };
		for (int i = 0; i < 3; i++) {
			// Levels 0, 10 and 40 must select crack textures 0, 1 and 2 and plaque channel 1
			// values of 0, 0 and 16.67.
			HeartWidgetManager.illnessSlider.sliderValue = levels[i];
			Player.Frames(2);
			Assert.Same(risse.risse[i], risse.renderer.material.mainTexture);
			Assert.Equal(plaques[i], plaque.GetPercent(1), 1);
			// At level 10 the second vessel material is in the middle of a fade, with an alpha
			// strictly between 0.1 and 0.9.
			if (i == 1) Assert.InRange(ader[1].color.a, 0.1f, 0.9f);
		}
		Assert.Equal(new[] { 0f, 1f }, new[] { ader[1].color.a, ader[2].color.a });
	}

	[Fact]
	public void TextureChangerIsBlockedAndClampedAtItsEnds(){
		Player.Reset();
		GameObject cell = new GameObject("cell");
		cell.AddComponent<MeshRenderer>().materials = new Material[2];
		TextureChanger tc = cell.AddComponent<TextureChanger>();
		tc.isDisolvingCell = true;
		tc.mm = new GameObject("melt");
		MegaMelt melt = tc.mm.AddComponent<MegaMelt>();
		// While blocked, becomeGrey leaves alpha at zero.
		tc.blocked = true;
		tc.becomeGrey(100);
		Player.Frames(5);
		Assert.Equal(0f, tc.alpha);
		tc.blocked = false;
		tc.becomeGrey(100);
		Player.Frames(40);
		Assert.Equal(1f, tc.alpha);
		// Unblocked, the grey fade ends clamped at alpha 1 with step back at zero.
		Assert.Equal(0f, tc.step);
		Assert.True(cell.renderer.materials[1].color.a > 0.95f);
		tc.melt();
		// The melt runs for up to 3800 frames until malpha reaches 100 and the MegaMelt amount
		// lies between 99 and 100.
		Player.Frames(3800);
		Assert.Equal(100f, tc.malpha);
		Assert.InRange(melt.amount, 99f, 100f);
		tc.melt();	// a second melt waits for resetCell
		Player.Frame();
		Assert.Equal(100f, tc.malpha);
	}

	[Fact]
	public void BallIsHeldAtGroundAndStretchedWhileBelowIt(){
		Player.Reset();
		GameObject ball = new GameObject("ball");
		ball.AddComponent<MeshFilter>().mesh.vertices = new[] { new Vector3(1, 1, 1) };
		MegaStretch stretch = ball.AddComponent<MegaStretch>();
		MegaModifyObject modify = ball.AddComponent<MegaModifyObject>();
		BallBounce bounce = ball.AddComponent<BallBounce>();
		int i = 0;
		while (stretch.amount == 0 && i++ < 300) Player.Frame();
		Player.Frames(30);
		Assert.True(stretch.amount < 0 && modify.enabled);
		Assert.Equal(bounce.ground, ball.transform.position.y);
		// While the ball is held, its single vertex is squashed below its built height of 1.
		Assert.True(ball.GetComponent<MeshFilter>().mesh.vertices[0].y < 1);
		while (stretch.amount < 0 && i++ < 900) Player.Frame();
		// One more frame after the stretch ends turns the modifier off and lets the ball rise
		// above the ground.
		Player.Frame();
		Assert.False(modify.enabled);
		Assert.True(ball.transform.position.y > bounce.ground);
	}

	[Fact]
	public void EveryEasingRunsFromZeroToOneThroughItsOwnCurve(){
		// ease in at a quarter: linear, sine, quad, cubic, quart, quint, expo, circ, elastic, back, bounce
		float[] quarter = { 0.25f, 0.07612f, 0.0625f, 0.015625f, 0.003906f, 0.000977f, 0.005524f, 0.031754f, -0.005524f, -0.064137f, 0.027344f };
		for (int type = 0; type <= 10; type++)
			Assert.Equal(quarter[type], TransitionCS.Calc(type, 0, 0.25f), 4);
		for (int type = 0; type <= 10; type++)
			for (int ease = 0; ease <= 2; ease++)
				foreach (int multi in new[] { 0, 2 }) {
					// For every type, each ease mode 0 to 2 and multi values 0 and 2, the curve
					// must start at 0 and end at 1 within four decimals.
					Assert.Equal(0f, TransitionCS.Calc(type, ease, 0f, multi), 4);
					Assert.Equal(1f, TransitionCS.Calc(type, ease, 1f, multi), 4);
				}
		Assert.Equal(0f, TransitionCS.SimpleEaseInOutQuad(0f));
		Assert.Equal(1f, TransitionCS.SimpleEaseInOutQuad(1f));
	}
}
