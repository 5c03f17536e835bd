using UnityEngine;

/// <summary>
/// Drives three effects per cell, each with a value and a per-frame step that stops at its limits:
/// colour/grey on material 1, dissolve fade, and melt amount.
/// </summary>
public class TextureChanger : MonoBehaviour {

	/// <summary>
	/// Cells colored/grey-variable
	/// </summary>
	public float alpha;
	public float step;
	public bool blocked;

	/// <summary>
	/// Cells disappearing variable
	/// </summary>
	public float dalpha;
	private float dstep;
	public bool dblocked;

	/// <summary>
	/// Cells melting variable
	/// </summary>
	public float malpha;
	private float mstep;
	public bool mblocked;

	/// <summary>
	/// healthy and cancer cells' own materials
	/// </summary>
	public Material healthyMaterial;
	public Material cancerMaterial;

	/// <summary>
	/// Is this cell disolving?
	/// </summary>
	public bool isDisolvingCell = false;

	/// <summary>
	/// Blood cell melting effect GameObject reference
	/// </summary>
	public GameObject mm;

	/// <summary>
	/// Texture array for healthy/cancer texture switching effect
	/// </summary>
	public Texture[] textures;

	// Use this for initialization
	public void Start () {
		// Material 1 is the overlay whose alpha blends colour and grey; it only exists on
		// multi-material renderers.
		if (renderer.materials.Length>1){
			Color colorTemp = renderer.materials[1].color; 
			renderer.materials[1].color = new Color(colorTemp.r,colorTemp.g,colorTemp.b,alpha);
		}
	}
	
	// Update is called once per frame
	public void Update () {
		///////////////////////////
		// colored/grey-variable //
		///////////////////////////
		bool colouring = step != 0.0f;
		alpha += step;
		
		if (alpha <= 0.0f)
		{
			alpha = 0.0f;
			step = 0.0f;
		}
		
		
		if (alpha >= 1.0f)
		{
			alpha = 1.0f;
			step = 0.0f;
		}
		
		// The colour is written only while moving, including the frame that hits a limit.
		if (colouring)
		{
			Color colorTemp = renderer.materials[1].color;
			renderer.materials[1].color = new Color(colorTemp.r,colorTemp.g,colorTemp.b,alpha);
		}

		/////////////////////////
		// disappearing effect //
		/////////////////////////
		bool disolving = dstep != 0.0f;
		dalpha += dstep;

		if (dalpha <= 0.0f)
		{
			dalpha = 0.0f;
			dstep = 0.0f;
		}
		
		if (dalpha >= 1.0f)
		{
			dalpha = 1.0f;
			dstep = 0.0f;
		}
		
		// The fade shader value is the inverse of dalpha: dalpha 1 gives _fade 0.
		if (isDisolvingCell && disolving)
		{
			renderer.material.SetFloat("_fade", 1.0f - dalpha);
		}

		/////////////////////
		// melting effekte //
		/////////////////////
		bool melting = mstep != 0.0f;
		malpha += mstep;

		if (malpha <= 0.0f)
		{
			malpha = 0.0f;
			mstep = 0.0f;
		}
		
		// Melting runs from 0 to 100, unlike the 0..1 range of the other two effects.
		if (malpha >= 100.0f)
		{
			malpha = 100.0f;
			mstep = 0.0f;
		}
		
		if (isDisolvingCell && melting)
		{
			// The melt amount reaches mm by message, so mm needs a SetAmount receiver.
			mm.SendMessage("SetAmount", malpha);
		}
	}

	/// <summary>
	/// Colored/grey-variable - Directly set alpha var    
	/// </summary>
	public void setAlpha(float a){
		alpha = a;
		
		// Only the upper bound is clamped; negative values pass through.
		if (alpha>1.0f){
			alpha=1.0f;
		}
		Color colorTemp = renderer.materials[1].color;
		renderer.materials[1].color = new Color(colorTemp.r,colorTemp.g,colorTemp.b,alpha);			
	}
	/// <summary>
	/// Colored/grey-variable - Switch texture   
	/// </summary>
	public void switchTexture(bool which) {
		if(blocked){
			return;
		}
		
		// A transition already running is never interrupted or reversed.
		if (step!=0.0f){
			return;
		}
		
		if(which){
			step=1.0f*Time.deltaTime;
		}else{
			step=-1.0f*Time.deltaTime;
		}
	}
	/// <summary>
	/// Colored/grey-variable - Switch texture directly 
	/// </summary>
	public void switchTextureDirectly(bool which) {
		if(blocked){
			return;
		}

		if(which){
			alpha=1.0f;
		}else {
			alpha = 0.0f;
		}
		
		Color colorTemp = renderer.materials[1].color;
		renderer.materials[1].color = new Color(colorTemp.r,colorTemp.g,colorTemp.b,alpha);
	}
	
	/// <summary>
	/// Disappearing effect
	/// </summary>
	public void disolve() {
		
		// Dissolve runs once, forward from 0 or backward otherwise, then blocks itself until
		// resetCell.
		if (dblocked){
			return;
		}
		if (dstep!=0.0f){
			return;
		}
		
		if(dalpha == 0.0f){
			dstep=0.12f*Time.deltaTime;
		}else {
			dstep=-0.12f*Time.deltaTime;
		}
		
		dblocked=true; 
	}

	/// <summary>
	/// Reseting cell to original state
	/// </summary>
	public void resetCell() {
		blocked = false;
		dalpha=0.0f;
		dstep=0.0f;
		dblocked=false;
		mblocked = false;
		malpha=0.0f;
		mstep=0.0f;
		// With dalpha reset to 0 this writes _fade 1, before setCancer swaps the material.
		renderer.material.SetFloat("_fade", 1.0f - dalpha);
		setCancer(false);
	}

	/// <summary>
	/// Set material for healthy (isCancer=false) or cancer cell (isCancer = true)
	/// </summary>
	public void setCancer(bool isCancer){
		if (isCancer) {
			renderer.material = cancerMaterial;
		} else {
			renderer.material = healthyMaterial;
		}
	}

	/// <summary>
	/// Dynamically deactivate and activate renderer (healthy/cancer cells)
	/// </summary>
	public void setVisibility(bool visible){
		renderer.enabled = visible;
	}
	
	/// <summary>
	/// Melting effect
	/// </summary>
	public void melt() {
		
		// Like disolve, melt runs once per reset, toward 100 when starting from 0.
		if (mblocked){
			return;
		}
		if (mstep!=0.0f){
			return;
		}
		
		if(malpha == 0.0f){
			mstep=0.8f*Time.deltaTime;
		}else {
			mstep=-0.8f*Time.deltaTime;
		}
		
		mblocked=true; 
	}
	
	/// <summary>
	/// Change from colored to grey
	/// </summary>
	public void becomeGrey(float speed) {
		
		if(blocked){
			return;
		}
		// becomeGrey raises alpha and goColored lowers it; speed 100 gives about one unit per
		// second at the current frame time.
		step = 0.01f*speed*Time.deltaTime;
	}
	
	/// <summary>
	/// Change from grey to colored
	/// </summary>
	public void goColored(float speed) {
		
		if(blocked){
			return;
		}
		
		step = -0.01f*speed*Time.deltaTime;
	}
	
	/// <summary>
	/// Become complete colored see-through
	/// </summary>
	public void becomeColored() {
		// Alpha 0 makes the overlay fully see-through, showing the coloured texture.
		step = 0.0f;
		alpha = 0.0f;
		
		Color colorTemp = renderer.materials[1].color;
		renderer.materials[1].color = new Color(colorTemp.r,colorTemp.g,colorTemp.b,alpha);
	}
}
