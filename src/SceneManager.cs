using UnityEngine;

/// <summary>
/// Scene changes and the position of the loaded scene in DioramaInfo.sceneStructure (row = view
/// level, column = overview or condition). A scene is changed through "scene_loading", whose
/// LoadingScene then loads the remembered target.
/// </summary>
public class SceneManager {

	public const string loadingScene = "scene_loading";

	public static string nextScene;

	/// <summary>
	/// Seconds of the background fade out before a scene change and in after it.
	/// </summary>
	public const float fadeTime = 0.5f;

	/// <summary>
	/// Set when LoadingScene loads the target; the new scene's camera then fades the background in.
	/// </summary>
	public static bool fadeInRequested;

	public static string actualScene {
		get { return Application.loadedLevelName; }
	}

	public static void LoadNewScene (string sceneName){
		nextScene = sceneName;
		EventDispatcher.DispatchEvent (new SceneEvent (SceneEvent.LOAD_SCENE));
		Application.LoadLevel (loadingScene);
	}

	/// <summary>
	/// True if the loaded scene is in the scene grid.
	/// </summary>
	public static bool CheckScenePosition (){
		return GetActualScenePositionX () != -1;
	}

	/// <summary>
	/// Column of the loaded scene: 0 overview, 1..5 conditions; -1 outside the grid.
	/// </summary>
	public static int GetActualScenePositionX (){
		return FindPosition (1);
	}

	/// <summary>
	/// Row of the loaded scene: 0 complete, 1 cut, 2 net, 3 cell; -1 outside the grid.
	/// </summary>
	public static int GetActualScenePositionY (){
		return FindPosition (0);
	}

	public static SceneTermLink GetActualSceneTermLink (){
		int x = GetActualScenePositionX ();
		return x == -1 ? null : DioramaInfo.sceneStructure [GetActualScenePositionY (), x];
	}

	// Grid index of the loaded scene along dimension 0 (row) or 1 (column); null cells are skipped.
	private static int FindPosition (int dimension){
		SceneTermLink[,] grid = DioramaInfo.sceneStructure;
		for (int row = 0; row < grid.GetLength (0); row++) {
			for (int column = 0; column < grid.GetLength (1); column++) {
				if (grid [row, column] != null && grid [row, column].sceneName == Application.loadedLevelName) {
					return dimension == 0 ? row : column;
				}
			}
		}
		return -1;
	}
}
