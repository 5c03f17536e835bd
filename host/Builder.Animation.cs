/*
 * Builds a heart scene's animation objects by rows and columns, after BuildHeart has made the
 * objects this code looks up by name. The new AnimateHeart gets the three oscilloscopes, then the
 * view row picks which MegaMorph arrays and fields it fills. The plaque vessel and the crack
 * controls are added by column. Morph makes one MegaMorph on a new object with empty channels,
 * Morphs numbers a run of them, and Child and Changer build on these.
 */
using UnityEngine;

/// <summary>
/// Heart scenes: "HeartAnimation" (AnimateHeart) on the three oscilloscopes with the morphs of the view
/// level (complete and cut: chambers, muscle, vessels, the ReizImpuls impulses and ControlHeartNormal's
/// infarct overlays; complete also the aorta and rings, cut the water-damage cuts; net: arteries, tissue,
/// muscle cells; cell: vessel segments, cells); the plaque vessel (AnimationBridge) in the
/// arteriosclerosis and high pressure columns; the crack controls in the arteriosclerosis column.
/// </summary>
public static partial class Builder {

	static partial void BuildAnimation(string scene, int column, int row){
		// GameObject.Find returns null when no object has that name, so GetComponent would throw
		// here; the controller and the flow oscilloscope must already exist.
		ControlHeartNormal chn = GameObject.Find("Controller").GetComponent<ControlHeartNormal>();
		OscilloscopeFlow flow = GameObject.Find("OscilloscopeFlow").GetComponent<OscilloscopeFlow>();
		AnimateHeart ah = new GameObject("HeartAnimation").AddComponent<AnimateHeart>();
		ah.osc = flow;
		ah.oscAorta = GameObject.Find("OscilloscopeAorta").GetComponent<OscilloscopeAorta>();
		ah.oscEkg = GameObject.Find("Oscilloscope").GetComponent<Oscilloscope>();
		ah.isArtero = column == 2;
		ah.isMicro = row == 3;
		// Rows that fill none of these arrays leave them empty rather than null; the single shared
		// empty array is harmless because it holds nothing.
		ah.mms = ah.sch = ah.gewebe = ah.zelle = new MegaMorph[0];
		ah.ri = new ReizImpuls[0];
		// Rows 0 and 1 are the complete and cut views; both get chambers, muscle, vessels,
		// impulses and the three infarct overlays.
		if (row <= 1) {
			ah.mm = Morph("Chambers", 5);
			ah.mn = Morph("Muscle", 3);
			ah.mms = Morphs("Vessel", 6, 3);
			ah.ri = new ReizImpuls[3];
			for (int i = 0; i < 3; i++) {
				GameObject g = new GameObject("ReizImpuls" + i);
				g.AddComponent<MeshRenderer>();
				ah.ri[i] = g.AddComponent<ReizImpuls>();
				ah.ri[i].uv_speed = 1.5f;
			}
			chn.infarktGrey = Changer(new GameObject("InfarktGrey"));
			chn.infarktGreySide = Changer(new GameObject("InfarktGreySide"));
			chn.infarktGreyBoden = Changer(new GameObject("InfarktGreyBoden"));
		}
		if (row == 0) {
			ah.aorta = Morph("Aorta", 2);
			ah.ring = Morph("Ring", 1);
			ah.ring2 = Morph("Ring2", 1);
			ah.ring3 = Morph("Ring3", 1);
			ah.ringe = Morphs("Ringe", 33, 2);
			ah.ringe2 = Morphs("Ringe2_", 33, 2);
		}
		if (row == 1) {
			// These six objects are named heartcut_waterdamage0 to heartcut_waterdamage5, each
			// with four channels, and go into the six numbered fields in order.
			MegaMorph[] cuts = Morphs("heartcut_waterdamage", 6, 4);
			ah.heartcut_waterdamage1 = cuts[0]; ah.heartcut_waterdamage2 = cuts[1]; ah.heartcut_waterdamage3 = cuts[2];
			ah.heartcut_waterdamage4 = cuts[3]; ah.heartcut_waterdamage5 = cuts[4]; ah.heartcut_waterdamage6 = cuts[5];
		}
		if (row == 2) {
			ah.artery = Morphs("Artery", 6, 3);
			ah.gewebe = Morphs("Gewebe", 2, 1);
			ah.muskelzelle = Morphs("Muskelzelle", 12, 2);
		}
		if (row == 3) {
			ah.sch = Morphs("Segment", 7, 9);
			// Only the fourth segment, index 3, gets the two-material renderer and the
			// TextureChanger.
			Changer(ah.sch[3].gameObject);
			ah.zelle = Morphs("Zelle", 3, 2);
		}
		// Columns 2 and 3 both get the plaque vessel, made of a cholesterol child with a texture
		// changer and a plain capillary child.
		if (column == 2 || column == 3) {
			chn.morphObject = new GameObject("PlaqueVessel");
			Changer(Child(chn.morphObject, "cholesterin"));
			Child(chn.morphObject, "kapillare");
			chn.morphObject.AddComponent<AnimationBridge>();
		}
		if (column == 2) {
			GameObject cracks = new GameObject("ArteroRisse");
			ControlArteroRisse risse = cracks.AddComponent<ControlArteroRisse>();
			risse.risse = new Texture[3];
			for (int i = 0; i < 3; i++)
				risse.risse[i] = Resources.Load("textures/risse" + i, typeof(Texture)) as Texture;
			// The crack object starts out showing the first of the three loaded textures.
			cracks.AddComponent<MeshRenderer>().material.mainTexture = risse.risse[0];
			GameObject ader = new GameObject("ArteroAderRisse");
			ader.AddComponent<MeshRenderer>().materials = new Material[3];
			ader.AddComponent<ControlArteroAderRisse>();
			GameObject artery = new GameObject("ArteryRisse");
			artery.AddComponent<MeshRenderer>().materials = new Material[10];
			artery.AddComponent<ControlArteryRisse>().oscilloscopeFlow = flow;
		}
	}

	static MegaMorph Morph(string name, int channels){
		MegaMorph m = new GameObject(name).AddComponent<MegaMorph>();
		for (int i = 0; i < channels; i++)
			m.chanBank.Add(new MegaMorphChan());
		return m;
	}

	static MegaMorph[] Morphs(string name, int count, int channels){
		MegaMorph[] m = new MegaMorph[count];
		for (int i = 0; i < count; i++)
			m[i] = Morph(name + i, channels);
		return m;
	}

	static GameObject Child(GameObject parent, string name){
		// Each child is a MegaMorph with four channels, parented under the given object.
		GameObject g = Morph(name, 4).gameObject;
		g.transform.parent = parent.transform;
		return g;
	}

	// A TextureChanger with its grey overlay as material 1.
	static GameObject Changer(GameObject g){
		g.AddComponent<MeshRenderer>().materials = new Material[2];
		g.AddComponent<TextureChanger>();
		return g;
	}
}
