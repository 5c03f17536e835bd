using UnityEngine;

/// <summary>
/// Tutorial scene marker. isTutorialScene is read before the component exists, so it is computed
/// from the loaded level; the tutorial scene lies outside the scene grid.
/// </summary>
public class Tutorial : MonoBehaviour {

	public const string tutorialScene = "Heart_Tutorial";

	public static bool isTutorialScene {
		get { return Application.loadedLevelName == tutorialScene; }
	}
}
