/*
 * Draws a full-screen background quad that resizes to cover the view and fades its material's
 * "_fade" value between 0 and 1. Start registers the static instance, fits the quad to the screen,
 * limits the parent camera to the "background" layer and refits on every resolution change.
 * StartFadeOut raises alpha from 0 and StartFadeIn lowers it from 1, and Update steps it over
 * screenFadeTime seconds. SetMaterial and ResetMaterial go through the static instance, so Start
 * must run first.
 */
using UnityEngine;

public class Background : EventDispatcher {
	public static Background instance;

	public bool fadeInEnabled;
	public bool fadeOutEnabled;
	public float screenFadeTime = 1.0f;

	private float screenAlpha;
	private Material originalMaterial;

	public void Start(){
		instance = this;
		FillScreen ();
		screenAlpha = 0.0f;

		int i = LayerMask.NameToLayer ("background");
		if (i == -1) {
			Debug.Log ("layer 'background' not found, pleade add it to Layers");
		} else {
			gameObject.layer = i;
			// The parent camera draws only this layer, e.g. layer 8 gives mask 256.
			transform.parent.camera.cullingMask = 1 << i;
		}

		EventDispatcher.AddEventListener (ScreenEvent.RESOLUTION_CHANGE, ResolutionChange);
		originalMaterial = instance.renderer.material;
	}
	private void ResolutionChange(CoreEvent c){
		FillScreen();
	}

	public static void SetMaterial(Material newMaterial){
		instance.renderer.material = newMaterial;
	}

	public static void ResetMaterial(){
		instance.renderer.material = instance.originalMaterial;
	}
	
	public void Update(){
		if(fadeOutEnabled){
			
			screenAlpha = Mathf.Clamp01(screenAlpha);
			
			// Near zero the renderer is hidden instead of drawing a nearly invisible quad.
			if(screenAlpha < 0.001f){
				renderer.enabled = false;
			}else{
				renderer.material.SetFloat("_fade", screenAlpha);
				renderer.enabled = true;
				
				if (screenAlpha > 0.999f) {
					fadeOutEnabled=false;
				}
			}
			
			// Alpha grows after the check, so the frame that reaches 1 is drawn before the fade
			// stops.
			screenAlpha += Time.deltaTime / screenFadeTime;
		}else if (fadeInEnabled) {
			screenAlpha = Mathf.Clamp01 (screenAlpha);
			
			if (screenAlpha < 0.001f) {
				renderer.enabled = false;
				fadeInEnabled = false;
			} else {
				renderer.material.SetFloat ("_fade", screenAlpha);
			}
			
			screenAlpha -= Time.deltaTime / screenFadeTime;
		}
	}
	
	/// <summary>
	/// A call made while a fade-in is running is ignored; time is in seconds.
	/// </summary>
	public void StartFadeIn(float time){
		if (!fadeInEnabled) {
			screenFadeTime = time;
			screenAlpha = 1.0f;
			fadeInEnabled = true;
		}
	}
	
	public void StartFadeOut(float time){
		if (!fadeOutEnabled) {
			
			screenFadeTime = time;
			screenAlpha = 0.0f;
			
			fadeOutEnabled = true;
		}
	}
	
	public void FillScreen(){
		transform.position = Vector3.zero;
		// For an 800x600 screen, x = 802/800 * 1600/600 ≈ 2.673 and y = 602/600 * 2 ≈ 2.007, so
		// width is height times aspect, each slightly enlarged.
		transform.localScale = new Vector3((Screen.width+2.0f)/Screen.width *(2.0f*Screen.width)/Screen.height , (Screen.height+2.0f)/Screen.height*2.0f, 1);
	}
}
