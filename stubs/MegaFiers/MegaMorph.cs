// Small replacement of the MegaFiers mesh-deformer plug-in (absent here): morph channels by index, each
// with a percent 0..100 and optional per-vertex target offsets blended into the object's mesh.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MegaMorphChan {
	public float percent;
	// Offset of each mesh vertex at 100 percent; the blank placeholder art gives none.
	public Vector3[] deltas;
}

public class MegaMorph : MonoBehaviour {

	public List<MegaMorphChan> chanBank = new List<MegaMorphChan>();
	Vector3[] baseVertices;

	MegaMorphChan Chan (int ch){
		while (chanBank.Count <= ch) chanBank.Add(new MegaMorphChan());
		return chanBank[ch];
	}

	public void SetPercent (int ch, float percent){ Chan(ch).percent = percent; }

	public float GetPercent (int ch){ return Chan(ch).percent; }

	// The one rule of every animated form: a channel's animation runs linearly from 0 at time 0 to
	// full at time 1 and holds there; the weight (percent) scales it, and the result is kept in
	// min..max (0..100 unless given). The forms without a channel set every channel.
	void Anim (int ch, float t, float weight, float min, float max){
		Chan(ch).percent = Mathf.Clamp(Mathf.Clamp01(t) * weight, min, max);
	}

	public void SetAnimNew (int ch, float t, float weight){ Anim(ch, t, weight, 0f, 100f); }

	public void SetAnim (int ch, float t){ Anim(ch, t, 100f, 0f, 100f); }

	public void SetAnim (float t, float weight){ SetAnimLimited(t, weight, 0f, 100f); }

	public void SetAnimLimited (float t, float weight, float min, float max){
		for (int i = 0; i < chanBank.Count; i++) Anim(i, t, weight, min, max);
	}

	// Blends the channels' offsets into the mesh after every Update has set the percents.
	public void LateUpdate (){
		MeshFilter mf = GetComponent<MeshFilter>();
		if (mf == null || !chanBank.Exists(c => c.deltas != null)) return;
		if (baseVertices == null) baseVertices = mf.mesh.vertices;
		Vector3[] v = (Vector3[])baseVertices.Clone();
		foreach (MegaMorphChan c in chanBank)
			if (c.deltas != null)
				for (int i = 0; i < v.Length; i++) v[i] += c.deltas[i] * (c.percent / 100f);
		mf.mesh.vertices = v;
	}
}
