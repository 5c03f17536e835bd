/*
 * Exercises single engine components in the simulated player: interface variables passed from
 * CSTest to JSTest, light followers writing shader globals, the distance clamp of a follower
 * light, and the mouse delta of InputMouse. Each test starts from Fresh or from Sim.Start,
 * advances with Player.Frame, then reads shader globals, component fields or trace lines.
 */
using UnityEngine;
using Xunit;

public class EngineComponentTests {
	/// <summary>
	/// Compares only x, y and z of the shader vector, within a distance of 0.01, so w is ignored
	/// and small float rounding of positions still passes.
	/// </summary>
	static void Near(Vector3 expected, Vector4 actual){
		Assert.True((expected - new Vector3(actual.x, actual.y, actual.z)).magnitude < 0.01f, "expected " + expected + " but got " + actual);
	}

	/// <summary>
	/// Empties the shared trace and routes player trace lines into it, so trace assertions see only
	/// this test's lines.
	/// </summary>
	static void Fresh(){
		Player.Reset();
		Sim.Trace.Clear();
		Player.trace = Sim.Trace.Add;
	}

	[Fact]
	public void ValuesWrittenByCSTestAreReadByJSTest(){
		Fresh();
		CSTest cs = new GameObject("cs").AddComponent<CSTest>();
		cs.sendToJavaScript = true;
		cs._int = 7;
		cs._float = 2.5f;
		cs._string = "heart";
		cs._vector3 = new Vector3(1, 2, 3);
		cs._vector4 = new Vector4(1, 2, 3, 4);
		cs._color = Color.white;
		cs._boolean = true;
		cs._functionCall = true;
		JSTest js = new GameObject("js").AddComponent<JSTest>();
		Player.Frame();
		Assert.Equal("InterfaceVariables", GameObject.Find("IVar_test").transform.parent.name);
		Assert.True(js._boolean);
		Assert.Equal(7, js._int);
		Assert.Equal(2.5f, js._float);
		Assert.Equal("heart", js._string);
		Assert.Equal(new Vector3(1, 2, 3), js._vector3);
		Assert.Equal(new Vector4(1, 2, 3, 4), js._vector4);
		Assert.Equal(Color.white, js._color);
		Assert.Contains("log: JS got a function call", Sim.Trace);
	}

	[Fact]
	public void FunctionCallFlagIsClearedOnRead(){
		Fresh();
		InterfaceVariable variable = CSInterface.ConnectToVariable("call");
		variable.SetFunctionCall();
		// The flag set through the CS connection reads true once through the JS connection, after
		// which the CS read finds it cleared: both connections share one flag, and reading it
		// clears it.
		Assert.True(JSInterface.ConnectToVariable("call").GetFunctionCall());
		Assert.False(variable.GetFunctionCall());
	}

	[Theory]
	[InlineData(DioramaInfo.SCENE_CUT_HEALTHY)]
	[InlineData(DioramaInfo.SCENE_NET_HEALTHY)]
	public void FollowersWritePresetLightsToShaders(string scene){
		Sim.Start(scene);
		Player.Frame();
		Assert.Equal(new Vector4(1, 1, 1, 1), Shader.GetGlobalVector("_myLightColor1"));
		Near(new Vector3(-15, 0.56f, -1.8f), Shader.GetGlobalVector("_myWorldSpaceLightPos1"));
		Assert.Equal(25f / (37 * 37 * 1.21f), Shader.GetGlobalFloat("_myQuadraticAttenuation1"), 5);
		Assert.Equal(25f / (25 * 25 * 1.5f), Shader.GetGlobalFloat("_myQuadraticAttenuation2"), 5);
	}

	[Fact]
	public void CompleteSceneProxyWritesMainLightToShaders(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		MainLight.instance.light.color = new Color(0.25f, 0.5f, 0.5f, 1);
		MainLight.instance.light.intensity = 2;
		Player.Frame();
		// The colour is multiplied by the intensity set above, with alpha kept: (0.25, 0.5, 0.5) ×
		// 2 = (0.5, 1, 1).
		Assert.Equal(new Vector4(0.5f, 1, 1, 1), Shader.GetGlobalVector("_myLightColor0"));
		Near(MainLight.instance.transform.position, Shader.GetGlobalVector("_myWorldSpaceLightPos0"));
		// 25 / (625 × 2) = 0.02, compared to five decimal places.
		Assert.Equal(25f / (25 * 25 * 2), Shader.GetGlobalFloat("_myQuadraticAttenuation"), 5);
	}

	[Theory]
	[InlineData(3, 4, 6, 8)]     // below the minimum distance 10: pushed out along its direction
	[InlineData(30, 40, 12, 16)] // beyond the maximum distance 20: pulled in
	public void FollowerLightIsKeptBetweenMinimumAndMaximumDistance(float x, float z, float clampedX, float clampedZ){
		Fresh();
		GameObject go = new GameObject("light");
		go.AddComponent<Light>();
		go.transform.position = new Vector3(x, 0, z);
		CutLightFollower follower = go.AddComponent<CutLightFollower>();
		follower.usePresetLight = false;
		follower.minimumDistance = 10;
		follower.maximumDistance = 20;
		Player.Frames(2);
		// Worked: (3, 0, 4) has length 5 < 10 and is scaled to length 10, giving (6, 0, 8); (30,
		// 0, 40) has length 50 > 20 and becomes (12, 0, 16), the direction kept both times.
		Near(new Vector3(clampedX, 0, clampedZ), Shader.GetGlobalVector("_myWorldSpaceLightPos0"));
	}

	[Fact]
	public void MouseDragGivesDeltaDropsFirstPressedJumpAndZoomsWithZ(){
		Fresh();
		new GameObject("input").AddComponent<InputMouse>();
		Player.MouseMove(90, 100);
		Player.Frame();
		Player.MouseDown(100, 100);
		Player.Frame();
		// The first frame with the button down gives zero delta, although the pointer moved from
		// 90 to 100 since the last frame.
		Assert.Equal(Vector3.zero, InputMouse.delta);
		Player.MouseMove(110, 95);
		Player.Frame();
		// x is new minus old (110 − 100 = 10), y is old minus new (100 − 95 = 5), so the y axis is
		// reversed.
		Assert.Equal(new Vector3(10, 5, 0), InputMouse.delta);
		Assert.Equal(new Vector3(110, 95, 0), InputMouse.reverseMouse);
		Player.MouseMove(400, 95);
		Player.Frame();
		// A 290-pixel jump in one frame yields no delta.
		Assert.Equal(Vector3.zero, InputMouse.delta);
		Player.KeyDown(KeyCode.Z);
		Player.Frame();
		Assert.Equal(0f, InputMouse.delta.z);
		float before = Vector2.Distance(Input.mousePosition, Vector2.zero);
		Player.KeyDown(KeyCode.Z);
		Player.MouseMove(410, 95);
		Player.Frame();
		// With Z held, delta.z is the change in the pointer's distance from the screen origin
		// between the two frames.
		Assert.Equal(Vector2.Distance(Input.mousePosition, Vector2.zero) - before, InputMouse.delta.z, 3);
	}
}
