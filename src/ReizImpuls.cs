/*
 * Moves a glow along a material by advancing a UV offset once started, and switches the glow
 * texture while the oscilloscope reports a defective segment, setting Provider.isKammerBlitz to
 * match.
 */
using UnityEngine;

public class ReizImpuls : MonoBehaviour {

    public float uv_offsetStart;
	public float uv_offset;
	public float uv_speed = 0.1f;
	public float fade = 1.0f;

	private float clumsyclamp;

	Texture terzia_blitz;
	Texture orig_blitz;

	public void Start(){
		uv_offset = 0;

		terzia_blitz = Resources.Load ("Textures/kammer_blitz_terzia") as Texture;
		orig_blitz   = renderer.material.GetTexture ("_GlowTex");
	}
	
	public void Update () {
        // The sum wraps into range, e.g. start 0.7 plus offset 0.5 gives 1.2, then 0.2.
        clumsyclamp = this.uv_offsetStart + this.uv_offset;
        if (clumsyclamp > 1.0f) {
            clumsyclamp -= 1.0f;
        }
        renderer.material.SetFloat("_uv_offset", clumsyclamp);
		renderer.material.SetFloat ("_fade", fade);

		// The glow moves only after something sets uv_offset above zero; it halts while paused,
		// and at 1 it resets to 0 with fade 0.
		if (uv_offset != 0)
		{
			if(!GlobalControl.isPaused){
				uv_offset += uv_speed*Time.deltaTime;
			}
			fade=1.0f;
		}

		if(uv_offset >= 1.0f)
		{
			uv_offset = 0;
			fade = 0;
		}

		if (OscilloscopeFlow.isSegmentDefected) {
			renderer.material.SetTexture("_GlowTex", terzia_blitz);
			Provider.isKammerBlitz = false;
		} else {
			renderer.material.SetTexture("_GlowTex", orig_blitz);
			Provider.isKammerBlitz = true;
		}
	}
}
