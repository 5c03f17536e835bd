using UnityEngine;

/// <summary>
/// Tutorial scene marker. isTutorialScene is read before the component exists, so it is computed
/// from the loaded level; no tutorial scene is part of this diorama, so it is false here.
/// </summary>
public class Tutorial : MonoBehaviour {

	public const string tutorialScene = "Heart_Tutorial";

	public static bool isTutorialScene {
		get { return Application.loadedLevelName == tutorialScene; }
	}
}
