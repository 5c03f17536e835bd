using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the cholesterol particles of a vessel along -x from this object (the vessel centre).
/// Each spawnInterval one particle enters at the start: cholesterol (chance Provider.cholesterin
/// percent) goes to the plaque zone and dives into the wall, blood flows to the vessel end; with
/// chance thickness x (1 - cholesterin/100) a CholesterinParticleOut leaves the plaque. Sets the
/// statics the particles read: pumpingPercent from the flow curve of osc (0 without one) and
/// thickness from cholesterin (0 at 30, 1 at 80, as the plaque morphs). Particles end when their
/// Update returns false; the live ones are drawn through billboards.
/// </summary>
public class CholesterinParticleEmitter : MonoBehaviour {
	public static float pumpingPercent;
	public static float thickness;

	public OscilloscopeFlow osc;
	public ParticleBillboards billboards;
	public Vector2[] uvTemplates = { new Vector2 (0, 1), new Vector2 (1, 1), new Vector2 (1, 0), new Vector2 (0, 0) };
	public float spawnInterval = 0.1f;
	public float radius = 0.2f;
	public float startX = 2f;
	public float wallDepth = 0.3f;
	public List<CholesterinParticle> particles = new List<CholesterinParticle> ();

	private float spawnTime;
	private Billboard billboard = new Billboard ();

	public void Update (){
		pumpingPercent = osc != null ? Mathf.Clamp01 (osc.GetHeartValue ()) : 0f;
		thickness = Mathf.Clamp01 ((Provider.cholesterin - 30f) / 50f);
		spawnTime += Time.deltaTime;
		while (spawnTime >= spawnInterval) {
			spawnTime -= spawnInterval;
			Spawn ();
		}
		for (int i = particles.Count - 1; i >= 0; i--) {
			if (!particles[i].Update ())
				particles.RemoveAt (i);
		}
		if (billboards == null)
			return;
		billboards.StartBillboards ();
		foreach (CholesterinParticle p in particles) {
			billboard.pos = p.particle.position;
			billboard.width = billboard.height = p.particle.size;
			billboard.rotCenterX = billboard.rotCenterY = p.particle.size / 2;
			billboards.AddBillboard (billboard, uvTemplates);
		}
	}

	void Spawn (){
		Vector3 c = transform.position;
		Vector3 start = c + new Vector3 (startX, Random.Range (-radius, radius), Random.Range (-radius, radius));
		if (Random.Range (0f, 100f) < Provider.cholesterin) {
			Vector3 goal = new Vector3 (c.x + Random.Range (-7.9f, -5.7f), start.y, start.z);
			particles.Add (new CholesterinParticle (c, start, goal, goal - new Vector3 (0, wallDepth, 0), true));
		} else {
			Vector3 end = new Vector3 (c.x - 9.5f, start.y, start.z);
			particles.Add (new CholesterinParticle (c, start, end, end, false));
		}
		if (Random.Range (0f, 1f) < thickness * (1f - Provider.cholesterin / 100f)) {
			Vector3 plaque = new Vector3 (c.x + Random.Range (-7.9f, -5.7f), c.y - wallDepth, start.z);
			particles.Add (new CholesterinParticleOut (c, plaque, plaque, plaque, true));
		}
	}
}
