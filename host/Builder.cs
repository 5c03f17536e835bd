using UnityEngine;

/// <summary>
/// Builds, in code, what each scene of DioramaInfo and each prefab the program loads holds; the engine
/// stand-in calls Build for both (Player.builder). Each part of the program adds its scene objects in its
/// own file through the partial methods below, called in this order.
/// </summary>
public static partial class Builder {

	static partial void BuildStart(string scene);
	static partial void BuildHeart(string scene, int column, int row);
	static partial void BuildBlood(string scene, int column, int row);
	static partial void BuildAnimation(string scene, int column, int row);
	static partial void BuildCamera(string scene, int column, int row);
	static partial void BuildLights(string scene, int column, int row);

	public static GameObject Build(string name){
		if (name.Contains("/")) {
			return BuildCorePrefab(name);
		}
		BuildScene(name);
		return null;
	}

	private static void BuildScene(string scene){
		// the engine names the scene loaded before it builds it
		int row = SceneManager.GetActualScenePositionY(), column = SceneManager.GetActualScenePositionX();
		new GameObject("GlobalControl").AddComponent<GlobalControl>();
		if (column == 0) {
			BuildStart(scene);
		} else if (column > 0) {
			BuildHeart(scene, column, row);
			BuildBlood(scene, column, row);
			BuildAnimation(scene, column, row);
			BuildCamera(scene, column, row);
			BuildLights(scene, column, row);
		}
	}

	private static GameObject BuildCorePrefab(string path){
		if (path == "core/global/background") {
			GameObject root = new GameObject("background");
			root.AddComponent<Camera>();
			GameObject quad = new GameObject("backgroundQuad");
			quad.transform.parent = root.transform;
			quad.AddComponent<MeshFilter>();
			quad.AddComponent<MeshRenderer>();
			quad.AddComponent<Background>();
			return root;
		}
		if (path == "core/global/coreCamera") {
			GameObject root = new GameObject("coreCamera");
			root.tag = "MainCamera";
			root.AddComponent<Camera>();
			root.AddComponent<CameraControl>();
			return root;
		}
		if (path == "core/modules/sketch/sketchControl") {
			GameObject root = new GameObject("sketchControl");
			root.AddComponent<SketchControl>();
			return root;
		}
		if (path == "core/modules/socialLink/socialLinkControl") {
			GameObject root = new GameObject("socialLinkControl");
			root.AddComponent<SocialLinkControl>();
			return root;
		}
		return null;
	}
}
