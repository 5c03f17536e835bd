using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Particle batch along a spline: particleCount particles flow along the points (relative to this
/// object) and wrap round at the end. Each particle belongs to a weight group, picked at random in
/// proportion to the groups' weights whenever it (re)enters, and shows that group's atlas textures
/// as animation frames. The textures and their UVs come from atlasPreset; drawn through billboards.
/// </summary>
public class PBSpline : MonoBehaviour {
	[System.Serializable]
	public class WeightGroup {
		public float weight = 1f;
		public int[] textures = { 0 };
	}

	class PBParticle {
		public Billboard billboard = new Billboard ();
		public float t;
		public Vector3 offset;
		public int group;
		public float age;
	}

	public WeightGroup[] weightGroups = { new WeightGroup (), new WeightGroup { textures = new int[] { 1, 2, 3, 4, 5, 6, 7 } } };
	public int particleCount = 200;
	public Vector3[] points = { Vector3.zero, new Vector3 (10, 0, 0) };
	public float speed = 0.1f;
	public float radius = 0.5f;
	public float sizeScale = 0.05f;
	public float framesPerSecond = 10f;
	public ParticleBillboards billboards;
	public IAtlasPreset atlasPreset = new MicroNutrientAtlasPreset ();

	private PBBaseParticleTexture[] textures;
	private Vector2[] uvTemplates;
	private List<PBParticle> particles = new List<PBParticle> ();

	public void Start (){
		textures = atlasPreset.GetPreset ();
		int columns = 1, rows = 1;
		foreach (PBBaseParticleTexture tex in textures) {
			columns = Mathf.Max (columns, tex.lastColumn + 1);
			rows = Mathf.Max (rows, tex.lastRow + 1);
		}
		// Four UVs per texture in the billboard's corner order: top left, top right, bottom right, bottom left.
		uvTemplates = new Vector2[textures.Length * 4];
		for (int i = 0; i < textures.Length; i++) {
			float u0 = (float)textures[i].column / columns, u1 = (float)(textures[i].lastColumn + 1) / columns;
			float v1 = 1f - (float)textures[i].row / rows, v0 = 1f - (float)(textures[i].lastRow + 1) / rows;
			uvTemplates[i * 4] = new Vector2 (u0, v1);
			uvTemplates[i * 4 + 1] = new Vector2 (u1, v1);
			uvTemplates[i * 4 + 2] = new Vector2 (u1, v0);
			uvTemplates[i * 4 + 3] = new Vector2 (u0, v0);
		}
	}

	public void Update (){
		while (particles.Count < particleCount) {
			PBParticle p = new PBParticle ();
			p.t = Random.Range (0f, 1f);
			p.offset = new Vector3 (Random.Range (-radius, radius), Random.Range (-radius, radius), Random.Range (-radius, radius));
			p.group = PickGroup ();
			particles.Add (p);
		}
		if (particles.Count > particleCount)
			particles.RemoveRange (particleCount, particles.Count - particleCount);
		if (billboards != null)
			billboards.StartBillboards ();
		foreach (PBParticle p in particles) {
			p.age += Time.deltaTime;
			p.t += Time.deltaTime * speed;
			if (p.t >= 1f) {
				p.t -= 1f;
				p.group = PickGroup ();
			}
			int[] frames = weightGroups[p.group].textures;
			Billboard b = p.billboard;
			b.billboardIndex = frames[Mathf.FloorToInt (p.age * framesPerSecond) % frames.Length];
			b.width = textures[b.billboardIndex].size.x * sizeScale;
			b.height = textures[b.billboardIndex].size.y * sizeScale;
			b.rotCenterX = b.width / 2;
			b.rotCenterY = b.height / 2;
			float f = p.t * (points.Length - 1);
			int i = Mathf.Min (Mathf.FloorToInt (f), points.Length - 2);
			b.pos = transform.position + Vector3.Lerp (points[i], points[i + 1], f - i) + p.offset;
			if (billboards != null)
				billboards.AddBillboard (b, uvTemplates);
		}
	}

	int PickGroup (){
		float sum = 0;
		foreach (WeightGroup g in weightGroups)
			sum += g.weight;
		float r = Random.Range (0f, sum);
		for (int i = 0; i < weightGroups.Length - 1; i++) {
			r -= weightGroups[i].weight;
			if (r < 0)
				return i;
		}
		return weightGroups.Length - 1;
	}
}
