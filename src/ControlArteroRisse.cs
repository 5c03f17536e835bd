/*
 * Each frame derives a stage from 0 to 2 from Provider.cholesterin, and swaps the main texture to
 * that entry of risse only when the stage changes.
 */
using UnityEngine;

public class ControlArteroRisse : MonoBehaviour {

	public int state;
	public int tempState;
	public Texture[] risse;


	public void Awake () {
	
	}

	public void Start() {

	
	}
	
	// Update is called once per frame
	public void Update () {
		state = Mathf.RoundToInt(Provider.cholesterin/100*6+0.25f);
		state = Mathf.Clamp(state, 0, 2);
		if (tempState != state) {
			renderer.material.mainTexture = risse[state];
			tempState = state;

		}
	
	}
}
