using UnityEngine;

/// <summary>
/// The start scene: one StartmenuEntry per condition column of the grid's first row, stacked by
/// PositionStartPoints, and the start text panel. Objects are built inactive, so their fields are
/// set before Awake as in a scene file.
/// </summary>
public static partial class Builder {

	static partial void BuildStart(string scene){
		int columns = DioramaInfo.sceneStructure.GetLength(1);
		StartmenuEntry[] entries = new StartmenuEntry[columns - 1];
		for (int column = 1; column < columns; column++) {
			GameObject go = new GameObject("StartmenuEntry" + column);
			go.SetActive(false);
			entries[column - 1] = go.AddComponent<StartmenuEntry>();
			entries[column - 1].sceneTermLinkIndex = column;
			entries[column - 1].width = 0.4f;
			go.SetActive(true);
		}

		PositionStartPoints points = new GameObject("PositionStartPoints").AddComponent<PositionStartPoints>();
		points.x = 0.05f;
		points.y = 0.3f;
		points.spacing = 0.08f;
		points.entries = entries;

		GameObject textObject = new GameObject("StartmenuText2");
		textObject.SetActive(false);
		StartmenuText2 text = textObject.AddComponent<StartmenuText2>();
		text.xmlID = "heart_start_title";
		text.x = 0.5f;
		text.y = 0.25f;
		text.width = 0.45f;
		text.height = 0.5f;
		textObject.SetActive(true);
	}
}
