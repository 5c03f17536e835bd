/*
 * Each frame places entry i at (x, y + spacing*i) and refreshes its bounds; Start hides the main
 * info box content.
 */
using UnityEngine;

public class PositionStartPoints : MonoBehaviour {
	public float x;
	public float y;
	public float spacing;
	public StartmenuEntry[] entries;

	public void Start(){
		MainInfoBox.instance.dontShowContent = true;
	}

	public void Update () {
		for (int i = 0; i < entries.Length; i++) {
			entries[i].x = x;
			entries[i].y = y + (spacing*i);
			entries[i].UpdateBounds();
		}
	}
}
