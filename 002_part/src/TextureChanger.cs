using UnityEngine;

[System.Serializable]
public class TextureChanger : MonoBehaviour
{
   public float  alpha  = 0.0f;
   public float  step   = 0.0f;
   public bool   blocked = false;
   
   public float  dalpha = 0.0f;
   private float dstep  = 0.0f;
   public bool   dblocked = false;
   
   public float  malpha = 0.0f;
   private float mstep  = 0.0f;
   public bool   mblocked = false;
   
   public Material    healthyMaterial;
   public Material    cancerMaterial;
   
   public bool isDisolvingCell;
	public GameObject       mm;
	
	public Texture[] textures;
	
   public void Start()
   {
   	if(renderer.materials.Length > 1)
   	{
   	   Color color = renderer.materials[1].color;
   	   color.a = alpha;
	      renderer.materials[1].color = color;
   	}
   }
   
   public void Update () 
   {
      // Each fade stops at either end of its range, because the step is cleared once the value is
      // clamped.
      alpha += step;
      
      if (alpha <= 0)
      {
         alpha = 0;
         step  = 0;
      }
      
      if (alpha >= 1)
      {
         alpha = 1;
         step  = 0;
      }
      
      // The material is written only while a fade is running.
      if(step != 0)
      {
         Color color = renderer.materials[1].color;
         color.a = alpha;
      	renderer.materials[1].color = color;
      }
      
      ////////dissolving//////////
      dalpha += dstep;
      
      if (dalpha <= 0)
      {
         dalpha = 0;
         dstep  = 0;
      }
      
      if (dalpha >= 1)
      {
         dalpha = 1;
         dstep  = 0;
      } 
      
      if(isDisolvingCell && dstep != 0)
      	renderer.material.SetFloat("_fade", 1.0f - dalpha);
      
      ////////////melting//////////
      malpha += mstep;
      
      if (malpha <= 0)
      {
         malpha = 0;
         mstep  = 0;
      }
      
      // Melt runs from 0 to 100, while tint and dissolve run from 0 to 1.
      if (malpha >= 100)
      {
         malpha = 100;
         mstep  = 0;
      } 
      
      if(isDisolvingCell && mstep != 0)
      	mm.SendMessage("SetAmount", malpha);
   }

   public void setAlpha (float a)
   {
      alpha = a;
      
      if (alpha > 1)
         alpha = 1;
      
      Color color = renderer.materials[1].color;
      color.a = alpha;
      renderer.materials[1].color = color;
   }
   
   public void switchTexture (bool which)
   {
   	if (blocked)
   		return;
   		
   	// Requests are ignored while a fade is still running.
   	if (step != 0)
   		return;
   	
   	else if (which == true)
      	step = 1.0f * Time.deltaTime;
      
      else
         step = -1.0f * Time.deltaTime;
   }

   public void switchTextureDirectly (bool which)
   {
   	if (blocked)
   		return;
   	
   	else if (which == true)
      	alpha =  1.0f;
      
      else
         alpha =  0.0f;
         
      Color color = renderer.materials[1].color;
      color.a = alpha;
      renderer.materials[1].color = color;
   }
   
   public void disolve ()
   {
   	if (dblocked)
   		return;
   		
   	if (dstep != 0)
   		return;
   	
   	// The direction comes from the current end. At 0.12 per second, a full dissolve takes about
   	// 8.3 s.
   	if (dalpha == 0)
      	dstep = 0.12f * Time.deltaTime;
      
      else
         dstep = -0.12f * Time.deltaTime;
         
      // Only one dissolve is allowed until resetCell clears the block.
      dblocked = true;
   }
   
   public void resetCell ()
   {
   	blocked  = false;
   	dalpha   = 0;
   	dstep    = 0;
   	dblocked = false;
   	mblocked = false;
   	malpha   = 0;
   	mstep    = 0;
   	
   	renderer.material.SetFloat("_fade", 1.0f - dalpha);
   	setCancer(false);
   	
   }
   
   public void setCancer (bool isCancer)
   {
   	if(isCancer)
   		renderer.material = cancerMaterial;
   	else
   		renderer.material = healthyMaterial;
   }
   
   public void setVisibility (bool visible)
   {
   	renderer.enabled = visible;
   }
   
   public void melt ()
   {
   	if (mblocked)
   		return;
   		
   	if (mstep != 0)
   		return;
   		
   	// At 0.8 per second, reaching 100 takes about 125 s.
   	if (malpha == 0)
      	mstep = 0.8f * Time.deltaTime;
      
      else
         mstep = -0.8f * Time.deltaTime;
         
      mblocked = true;
   }
   
   public void becomeGrey (float speed)
   {
   	if (blocked)
   		return;
   		
   	// With speed 1, the tint moves 0.01 per second, so a full fade takes 100 s.
   	step = 0.01f * speed * Time.deltaTime;
   }
   
   public void goColored (float speed)
   {
   	if (blocked)
   		return;
   		
   	step = -0.01f * speed * Time.deltaTime;
   }
   
   public void becomeColored ()
   {
   	step   = 0;
   	alpha  = 0;
   	Color color = renderer.materials[1].color;
   	color.a = alpha;
   	renderer.materials[1].color = color;
   }
}
