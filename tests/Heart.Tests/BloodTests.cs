/*
 * Checks the blood lanes, the cholesterol and micro-particle emitters and the billboard batches
 * that draw their particles as quads. Scene tests start with Sim.Start, drive the BloodController
 * through SetWanne, SetCholesterinCount or the illness slider, and compare counters such as
 * cholesterinIstwert with the triangles of the named billboard meshes, six indices per quad.
 * Provider.setExitus stops the beat and Provider.reset brings it back. The last tests call
 * Player.Reset, build a camera and a batch directly, and feed billboards by hand between
 * StartBillboards and the next frame.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Blood flow, cholesterol particles and particle billboards, in the cell scenes the host builds.
/// </summary>
public class BloodTests {

	/// <summary>
	/// The mesh is looked up by object name on each call, so a count read after a frame reflects
	/// that frame's rebuild.
	/// </summary>
	static Mesh MeshOf(string name){
		return GameObject.Find(name).GetComponent<MeshFilter>().mesh;
	}

	static BloodController Controller(){
		return GameObject.Find("_BloodFlowController").GetComponent<BloodController>();
	}

	[Fact]
	public void LanesMoveWithThePulseAndStopOnExitus(){
		Sim.Start(DioramaInfo.SCENE_CELL_HEALTHY);
		Player.Frames(30);
		BlutEmitter lane = GameObject.Find("BlutEmitter0").GetComponent<BlutEmitter>();
		// The speed scale is sampled before the frame, so the check below can show that it changed
		// within that frame.
		float s0 = lane.globalSpeedScale;
		Vector3[] v0 = MeshOf("Billboard Mesh").vertices;
		Player.Frame();
		Assert.True(lane.globalSpeedScale >= 0 && lane.globalSpeedScale <= 1 && lane.globalSpeedScale != s0);
		// The test expects the first vertex to move in x by exactly one frame of lane travel at
		// the new scale: lane[1].x times speed times globalSpeedScale times deltaTime.
		Assert.Equal(lane.lane[1].x * lane.speed * lane.globalSpeedScale * Time.deltaTime, MeshOf("Billboard Mesh").vertices[0].x - v0[0].x, 4);
		Provider.setExitus();
		// Two frames let the exitus take effect; after that the vertices must stay identical for
		// ten frames and must not be empty.
		Player.Frames(2);
		Vector3[] v1 = MeshOf("Billboard Mesh").vertices;
		Player.Frames(10);
		Assert.True(v1.Length > 0);
		Assert.Equal(v1, MeshOf("Billboard Mesh").vertices);
	}

	[Fact]
	public void RaisingCholesterolAddsParticlesAndWanneRemovesThemUntilSettled(){
		Sim.Start(DioramaInfo.SCENE_CELL_ARTEROSCLEROSIS);
		BloodController bc = Controller();
		HeartWidgetManager.illnessSlider.sliderValue = 80;
		// Three hundred frames at slider value 80 build the cholesterol count up, and it must
		// exceed 100 afterwards.
		Player.Frames(300);
		HeartWidgetManager.illnessSlider.sliderValue = 0;
		Player.Frames(5);
		int ist = bc.cholesterinIstwert;
		Assert.True(ist > 100);
		bc.SetWanne(ist - 60);
		Player.Frames(60);
		Assert.True(GameObject.Find("ParticleCholesterinEmitterOff0").GetComponent<ParticleCholesterinEmitterOff>().offCount > 0);
		// With a target 60 below the count, removal must stop within 33 of the target: from 150
		// the target is 90 and the count must end between 57 and 149.
		Assert.InRange(bc.cholesterinIstwert, ist - 60 - 33, ist - 1);
		int settled = bc.cholesterinIstwert;
		Player.Frames(30);
		// A settled count must not drift over the next 30 frames.
		Assert.Equal(settled, bc.cholesterinIstwert);
	}

	[Fact]
	public void CholesterolParticlesMoveDiveAndEnd(){
		Sim.Start(DioramaInfo.SCENE_CELL_ARTEROSCLEROSIS);
		CholesterinParticleEmitter cp = GameObject.Find("CholesterinParticles").GetComponent<CholesterinParticleEmitter>();
		Player.Frames(10);
		CholesterinParticle p = cp.particles[0];
		float x = p.particle.position.x;
		Player.Frames(30);
		// Over 30 frames the first particle moves towards negative x.
		Assert.True(p.particle.position.x < x);
		Player.Frames(600);
		Assert.DoesNotContain(p, cp.particles);
		// Once the particle ends it leaves the list, and the cholesterol mesh keeps one quad (six
		// indices) per remaining particle.
		Assert.Equal(cp.particles.Count, MeshOf("Billboard Mesh Cholesterin").triangles.Length / 6);
	}

	[Fact]
	public void FlowAndParticlesStartAgainWhenTheBeatReturnsAfterFlatlining(){
		Sim.Start(DioramaInfo.SCENE_CELL_HEALTHY);
		Player.Frames(5);
		ParticleMitochondrienEmitter mito = Object.FindObjectOfType<ParticleMitochondrienEmitter>();
		int num = mito.num;
		Assert.True(num > 0);
		Provider.setExitus();
		Player.Frames(2);
		// Exitus empties the mitochondria emitter within two frames, and Provider.reset restores
		// the same count within another two.
		Assert.Equal(0, mito.num);
		Provider.reset();
		Player.Frames(2);
		Assert.Equal(num, mito.num);
		Vector3[] v = MeshOf("Billboard Mesh").vertices;
		Player.Frames(5);
		// After the restart the lane vertices move again.
		Assert.NotEqual(v, MeshOf("Billboard Mesh").vertices);
	}

	[Fact]
	public void BillboardMeshHasOneQuadPerLiveParticle(){
		Sim.Start(DioramaInfo.SCENE_CELL_HEALTHY);
		Player.Frames(5);
		int live = 0;
		foreach (ParticleMitochondrienEmitter e in Object.FindObjectsOfType<ParticleMitochondrienEmitter>())
			live += e.num;
		Assert.True(live > 0);
		// The MicroParticle2 mesh must hold one quad for each live particle, summed over all
		// mitochondria emitters.
		Assert.Equal(live, MeshOf("Billboard Mesh MicroParticle2").triangles.Length / 6);
		Provider.setExitus();
		// Within 330 frames of exitus every micro-particle quad is gone.
		Player.Frames(330);
		Assert.Equal(0, MeshOf("Billboard Mesh MicroParticle2").triangles.Length / 6);
	}

	[Fact]
	public void CholesterolWithinThirtyThreeOfTheTargetStopsSpawning(){
		Sim.Start(DioramaInfo.SCENE_CELL_HEALTHY);
		BloodController bc = Controller();
		bc.SetWanne(100);
		bc.SetCholesterinCount(5);
		Player.Frames(200);
		// Spawning stops once the count is within 33 of the target of 100, and the range 67 to 71
		// allows for up to four particles beyond that stop point.
		Assert.InRange(bc.cholesterinIstwert, 67, 71);
	}

	[Fact]
	public void RemovalStopsAtZero(){
		Sim.Start(DioramaInfo.SCENE_CELL_HEALTHY);
		BloodController bc = Controller();
		bc.SetCholesterinCount(5);
		Player.Frames(30);
		Assert.True(bc.cholesterinIstwert > 0);
		// A target far below zero drives removal until it stops, with no spawns left and the count
		// between -32 and 0.
		bc.SetWanne(-1000);
		Player.Frames(60);
		ParticleCholesterinEmitterOff off = GameObject.Find("ParticleCholesterinEmitterOff0").GetComponent<ParticleCholesterinEmitterOff>();
		Assert.Equal(0, off.numSimultanousSpawns);
		Assert.InRange(bc.cholesterinIstwert, -32, 0);
	}

	[Fact]
	public void AortaFlowPulsesWithTheHeartAndCountsThroughItsAortaLanes(){
		Sim.Start(DioramaInfo.SCENE_CELL_HEALTHY);
		BloodController_Aorta a = GameObject.Find("_BloodFlowController").GetComponent<BloodController_Aorta>();
		a.SetWanne(100);
		a.SetCholesterinCount(5);
		Player.Frames(200);
		// The aorta controller's frequency must equal Provider.pulse after 200 frames.
		Assert.Equal(Provider.pulse, a.frequency);
		// The first aorta lane must run at the same speed scale as the main blood lane.
		Assert.Equal(GameObject.Find("BlutEmitter0").GetComponent<BlutEmitter>().globalSpeedScale, a.blutbahnen[0].GetComponent<BlutEmitter>().globalSpeedScale);
		int inCount = 0;
		foreach (GameObject lane in a.cholesterinbahnen)
			inCount += lane.GetComponent<ParticleCholesterinEmitter_Aorta>().inCount;
		Assert.True(inCount > 0);
		// The inCount values summed over the aorta lanes must equal the aorta controller's
		// cholesterol count.
		Assert.Equal(inCount, a.cholesterinIstwert);
		Assert.Equal(0, a.cholesterinbahnen[0].GetComponent<ParticleCholesterinEmitter_Aorta>().numSimultanousSpawnsCholesterin);
		// The target was given only to the aorta controller, so the main controller's count stays
		// at zero.
		Assert.Equal(0, Controller().cholesterinIstwert);
	}

	// A billboard batch facing a camera, started by one frame.
	static ParticleBillboards Batch(bool everySecondFrame){
		// The camera is created before the batch, and a single frame gives the batch its start
		// before any billboard is added.
		Player.Reset();
		new GameObject("cam").AddComponent<Camera>();
		ParticleBillboards pb = new GameObject("pb").AddComponent<ParticleBillboards>();
		pb.billboardMaterial = new Material((Shader)null);
		pb.everySecondFrame = everySecondFrame;
		Player.Frame();
		return pb;
	}

	[Fact]
	public void BillboardAngleWrapsAtFullTurn(){
		ParticleBillboards pb = Batch(false);
		Vector2[] uv = { Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero };
		pb.StartBillboards();
		// The same billboard is added at angles 300, 300 + 2048 and 300 - 2048, so the test treats
		// 2048 as a full turn.
		foreach (float angle in new float[] { 300, 300 + 2048, 300 - 2048 })
			pb.AddBillboard(new Billboard { angle = angle, width = 1, height = 1, rotCenterX = 0.5f, rotCenterY = 0.5f }, uv);
		Player.Frame();
		Vector3[] v = MeshOf("Billboard Mesh").vertices;
		// The first corner must lie away from the unrotated corner (-0.5, 0.5, 0), which shows
		// that the rotation was applied.
		Assert.True(Vector3.Distance(v[0], new Vector3(-0.5f, 0.5f, 0)) > 0.1f);
		for (int i = 0; i < 4; i++)
			Assert.True(Vector3.Distance(v[i], v[i + 4]) < 1e-5f && Vector3.Distance(v[i], v[i + 8]) < 1e-5f);
	}

	[Fact]
	public void BillboardsDrawnEverySecondFrameHoldOnlyThatFramesQuads(){
		ParticleBillboards pb = Batch(true);
		Vector2[] uv = { Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero };
		for (int i = 0; i < 6; i++) {
			pb.StartBillboards();
			pb.AddBillboard(new Billboard { pos = new Vector3(i, 0, 0), width = 1, height = 1 }, uv);
			Player.Frame();
			// Each frame holds only the quad added for that frame, six indices, and never the
			// quads from earlier frames.
			Assert.Equal(6, MeshOf("Billboard Mesh").triangles.Length);
		}
	}

	[Fact]
	public void Billboards2BatchOneCameraFacingQuadPerAddUntilLateUpdate(){
		Player.Reset();
		Camera cam = new GameObject("cam").AddComponent<Camera>();
		// A rotated camera makes a facing error visible in all three axes.
		cam.transform.rotation = Quaternion.Euler(30, 90, 0);
		ParticleBillboards2 pb = new GameObject("pb").AddComponent<ParticleBillboards2>();
		pb.myCamera = cam;
		pb.billboardMaterial = new Material((Shader)null);
		Player.Frame();
		Vector2[] uv = { Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero };
		pb.StartBillboards();
		for (int i = 0; i < 3; i++)
			pb.AddBillboard(new Billboard2 { pos = new Vector3(i, 0, 0), angle = 300 * i, width = 1, height = 1, rotCenterX = 0.5f, rotCenterY = 0.5f }, uv);
		Player.Frame();
		Mesh m = MeshOf("Billboard Mesh");
		Assert.Equal(3 * 6, m.triangles.Length);
		for (int i = 0; i < 12; i++)
			Assert.True(Mathf.Abs((Quaternion.Inverse(cam.transform.rotation) * (m.vertices[i] - new Vector3(i / 4, 0, 0))).z) < 1e-5f);
		Player.Frame();
		// A frame with no new adds leaves the mesh without triangles.
		Assert.Empty(MeshOf("Billboard Mesh").triangles);
	}

	[Fact]
	public void ParticleEndsOneSecondAfterItsDive(){
		Player.Reset();
		// These values are static and shared with every emitter, so they are fixed here to make
		// the particle's timing predictable.
		CholesterinParticleEmitter.pumpingPercent = 0;
		CholesterinParticleEmitter.thickness = 0;
		CholesterinParticle p = new CholesterinParticle(Vector3.zero, new Vector3(0, 0, 0), new Vector3(-2, 0, 0), new Vector3(-2, -1, 0), true);
		int frames = 0;
		while (p.Update())
			frames++;
		// Update returns false once the particle ends, and the run must last 3 seconds of frame
		// time within 0.1 second.
		Assert.InRange(frames * Time.deltaTime, 3f - 0.1f, 3f + 0.1f);
		// The particle must end within 0.05 of its dive point (-2, -1, 0).
		Assert.True(Vector3.Distance(p.particle.position, new Vector3(-2, -1, 0)) < 0.05f);
		// a particle leaving the plaque shrinks to nothing over its last unit
		CholesterinParticleOut o = new CholesterinParticleOut(Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero, true);
		float size = o.size, last = size;
		while (o.Update()) {
			// Each frame the leaving particle's size stays between zero and its previous size,
			// never growing.
			Assert.InRange(o.particle.size, 0f, last);
			last = o.particle.size;
		}
		Assert.True(last < size / 2);
	}
}
