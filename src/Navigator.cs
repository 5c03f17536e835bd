using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Buttons to the other scenes of the grid: the other view levels of this condition, the other
/// conditions at this view level, and home. Empty grid cells are skipped. The overview shows none,
/// its start menu lists the conditions. Clicks are ignored while privileges are active.
/// </summary>
public class Navigator : MonoBehaviour, IGUIObject {

	private static string[] levelNames = new string[] {"Complete", "Cut", "Net", "Cell"};
	private const float buttonWidth = 180f;
	private const float buttonHeight = 28f;
	private const float margin = 10f;

	private List<string> labels = new List<string>();
	private List<string> scenes = new List<string>();
	private Rect bounds;

	public void Awake (){
		int x = SceneManager.GetActualScenePositionX ();
		int y = SceneManager.GetActualScenePositionY ();
		SceneTermLink[,] grid = DioramaInfo.sceneStructure;

		if (x > 0) {
			for (int row = 0; row < grid.GetLength (0); row++) {
				if (row != y && grid [row, x] != null) {
					labels.Add (levelNames [row]);
					scenes.Add (grid [row, x].sceneName);
				}
			}
			for (int column = 1; column < grid.GetLength (1); column++) {
				if (column != x && grid [y, column] != null) {
					labels.Add (grid [y, column].term.title);
					scenes.Add (grid [y, column].sceneName);
				}
			}
			labels.Add ("Home");
			scenes.Add (DioramaInfo.homeScene);
		}
		UpdateBounds ();
		GUIObject.Register (this);
	}

	public void OnGUI (){
		GUI.skin = Layout.GetGlobalSkin ();
		for (int i = 0; i < labels.Count; i++) {
			Rect rect = new Rect (bounds.x, bounds.y + i * buttonHeight, buttonWidth, buttonHeight);
			if (GUI.Button (rect, labels [i]) && !UserInteraction.areTherePrivileges) {
				SceneManager.LoadNewScene (scenes [i]);
			}
		}
	}

	// A column of buttons at the top right of the screen; Settings calls it again when the screen size changes.
	public void UpdateBounds (){
		bounds = new Rect (Screen.width - buttonWidth - margin, margin, buttonWidth, labels.Count * buttonHeight);
	}

	public Rect GetBounds (){
		return bounds;
	}

	public int GetDepth (){
		return 0;
	}
}
