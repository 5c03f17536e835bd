using UnityEngine;

/// <summary>
/// Cell scenes: "_BloodFlowController" (BloodController) with three blood lanes, three cholesterol
/// lanes and one removal lane as its children, and the aorta's flow (BloodController_Aorta) with
/// its own such lanes on the same object, the particle billboards, the cholesterol particles,
/// the "ParticleContainer" whose child holds a mitochondrion with its "_Start" emitter, and
/// in the high pressure cell the PBSpline that ControlHeartNormal.pBSystem drives.
/// </summary>
public static partial class Builder {

	static partial void BuildBlood(string scene, int column, int row){
		if (row != 3)
			return;
		ParticleBillboards micro = BloodBillboards("Billboard Mesh MicroParticle2", "MicroNutrient");
		ParticleBillboards blood = BloodBillboards("Billboard Mesh", "Erythrozyt");

		GameObject flow = new GameObject("_BloodFlowController");
		BloodController bc = flow.AddComponent<BloodController>();
		bc.blutbahnen = Lanes<BlutEmitter>(flow, blood, 3, 0);
		bc.cholesterinbahnen = Lanes<ParticleCholesterinEmitter>(flow, blood, 3, 0.2f);
		bc.cholesterinbahnenOff = Lanes<ParticleCholesterinEmitterOff>(flow, blood, 1, -0.6f);
		// The aorta's flow sits on the same object, so AnimateHeart's messages (pulse, narrowing, stop on
		// exitus) reach it too; its lanes run above the vessel's.
		BloodController_Aorta aorta = flow.AddComponent<BloodController_Aorta>();
		aorta.blutbahnen = Lanes<BlutEmitter>(flow, blood, 3, 2);
		aorta.cholesterinbahnen = Lanes<ParticleCholesterinEmitter_Aorta>(flow, blood, 3, 2.2f);
		aorta.cholesterinbahnenOff = Lanes<ParticleCholesterinEmitterOff>(flow, blood, 1, 1.4f);

		CholesterinParticleEmitter cp = new GameObject("CholesterinParticles").AddComponent<CholesterinParticleEmitter>();
		cp.transform.position = new Vector3(0, -3, 0);
		cp.billboards = BloodBillboards("Billboard Mesh Cholesterin", "Cholesterin");
		cp.osc = Object.FindObjectOfType<OscilloscopeFlow>();

		// one mitochondrion: AnimateHeart drives the first "_Start" it finds
		GameObject pc = new GameObject("ParticleContainer");
		GameObject m = new GameObject("Mitochondrium");
		m.transform.parent = pc.transform;
		m.transform.position = new Vector3(0, 3, 2);
		GameObject start = new GameObject("_Start");
		start.transform.parent = m.transform;
		start.transform.position = new Vector3(-2, 3, 0);
		ParticleMitochondrienEmitter e = start.AddComponent<ParticleMitochondrienEmitter>();
		e.attractors = new Transform[] { m.transform };
		e.billboards = micro;

		ControlHeartNormal chn = Object.FindObjectOfType<ControlHeartNormal>();
		if (column == 3 && chn != null) {
			chn.pBSystem = new GameObject("PBSpline").AddComponent<PBSpline>();
			chn.pBSystem.billboards = BloodBillboards("Billboard Mesh MicroParticle3", "MicroNutrient");
		}
	}

	static ParticleBillboards BloodBillboards(string meshName, string material){
		GameObject g = new GameObject(meshName + " Batch");
		g.SetActive(false);
		ParticleBillboards b = g.AddComponent<ParticleBillboards>();
		b.meshName = meshName;
		b.billboardMaterial = Resources.Load("materials/" + material, typeof(Material)) as Material;
		g.SetActive(true);
		return b;
	}

	static GameObject[] Lanes<T>(GameObject flow, ParticleBillboards billboards, int count, float y) where T : BlutEmitter {
		GameObject[] lanes = new GameObject[count];
		for (int i = 0; i < count; i++) {
			lanes[i] = new GameObject(typeof(T).Name + i);
			lanes[i].transform.parent = flow.transform;
			lanes[i].transform.position = new Vector3(-5, y, i - (count - 1) / 2f);
			lanes[i].AddComponent<T>().billboards = billboards;
		}
		return lanes;
	}
}
