using UnityEngine;

/// <summary>
/// Lights to the shaders: complete scenes hold the main light with its proxy, cut and net scenes the
/// three preset lights with their followers.
/// </summary>
public static partial class Builder {

	static partial void BuildLights(string scene, int column, int row){
		if (row == 0) {
			GameObject main = new GameObject("Main Light");
			main.transform.position = new Vector3(17, 0.56f, 20.5f);
			Light light = main.AddComponent<Light>();
			light.range = 25;
			light.intensity = 1;
			main.AddComponent<LightProxy>();
			main.AddComponent<MainLight>();
		}
		for (int i = 0; i < 3 && (row == 1 || row == 2); i++) {
			GameObject follower = new GameObject("Light" + i);
			follower.AddComponent<Light>();
			if (row == 1) follower.AddComponent<CutLightFollower>().lightNr = i;
			else follower.AddComponent<NetLightFollower>().lightNr = i;
		}
	}
}
