using UnityEngine;

/// <summary>
/// Carries one named value by packing it into spare fields of components on a hidden scene object,
/// so scripts in any language can read it by name.
/// </summary>
[System.Serializable]
public class InterfaceVariable
{
	[System.NonSerialized]
	private static GameObject parentObject;
	
	Transform trans;
	GUIText guiText;
	GUITexture guiTexture;
	MeshFilter meshFilter;
	MeshRenderer meshRenderer;
	
	/// <summary>
	/// A null or destroyed gameObject means no object named prefix + name exists yet, so one is
	/// built with every component this class writes to.
	/// </summary>
	public InterfaceVariable (GameObject gameObject, string name)
	{	
		//if we can't find the InterfaceVariable object, create it
		if (!gameObject)
		{	
			gameObject 				= new GameObject();
			gameObject.name 		= JSInterface.prefix + name;
			trans 					= gameObject.transform;
			guiText 				= gameObject.AddComponent(typeof(GUIText)) as GUIText;
			guiText.enabled			= false;
			guiTexture 				= gameObject.AddComponent(typeof(GUITexture)) as GUITexture;
			guiTexture.enabled		= false;
			meshFilter				= gameObject.AddComponent(typeof(MeshFilter)) as MeshFilter;
			meshRenderer			= gameObject.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
			meshRenderer.enabled	= false;
			
			//find the parent directory that we keep at origin
			if (!parentObject)
			{
				// The shared parent is cached in a static, so Find runs only for the first
				// variable created.
				parentObject = GameObject.Find("InterfaceVariables");
			
				if (!parentObject)
				{
					parentObject = new GameObject();
					parentObject.name = "InterfaceVariables";
				}
			}

			//set the parent
			gameObject.transform.parent = parentObject.transform;
		
			//default to disabled
			guiText.enabled = false;
		
			// New variables start zeroed so a reader sees 0, zero vectors and black before
			// anything is written.
			guiText.lineSpacing 	= 0;
			guiText.tabSize 		= 0;
			guiTexture.color 		= Color.black;
			trans.localScale 		= Vector3.zero;
			trans.position 			= Vector3.zero;
		}
		//if we found it, store all the components in it
		else
		{
			// An existing object is assumed to carry all four components; a missing one leaves its
			// field null and its getters and setters throw.
			guiText 				= (GUIText)gameObject.GetComponent(typeof(GUIText));
			guiTexture				= (GUITexture)gameObject.GetComponent(typeof(GUITexture));
			meshFilter				= (MeshFilter)gameObject.GetComponent(typeof(MeshFilter));
			meshRenderer			= (MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer));
			trans					= gameObject.transform;
		}
	}
	
	/// <summary>
	/// The boolean lives in position.x as exactly 1 or 0; GetBoolean compares against 1, so any
	/// other x reads as false.
	/// </summary>
	virtual public void SetBoolean (bool val) {Vector3 pos = trans.position; pos.x = (val	? 1f	: 0); trans.position = pos;}
	virtual public bool GetBoolean () {return (trans.position.x == 1	? true	: false);}
	
	virtual public void SetInt (int val) {guiText.lineSpacing = val;}
	/// <summary>
	/// lineSpacing is a float, so values are floored on read; ints beyond float precision (above
	/// 2^24) come back altered.
	/// </summary>
	virtual public int GetInt () {return (Mathf.FloorToInt(guiText.lineSpacing));}
	
	virtual public void SetFloat (float val) {guiText.tabSize = val;}
	virtual public float GetFloat () {return (guiText.tabSize);}
	
	virtual public void SetString (string val) {guiText.text = val;}
	virtual public string GetString () {return (guiText.text);}
	
	virtual public void SetVector2 (Vector2 val) {guiText.pixelOffset = val;}
	virtual public void SetVector2 (float x, float y) {guiText.pixelOffset = new Vector2(x, y);}
	virtual public Vector2 GetVector2 () {return (guiText.pixelOffset);}
	
	virtual public void SetVector3 (Vector3 val) {trans.localScale = val;}
	virtual public void SetVector3 (float x, float y, float z) {trans.localScale = new Vector3(x, y, z);}
	virtual public Vector3 GetVector3 () {return (trans.localScale);}
	
	/// <summary>
	/// The four components map to x, y, width, height of the inset rect.
	/// </summary>
	virtual public void SetVector4 (Vector4 val) {guiTexture.pixelInset = new Rect(val.x, val.y, val.z, val.w);}
	virtual public void SetVector4 (float x, float y, float z, float w) {guiTexture.pixelInset = new Rect(x, y, z, w);}
	virtual public Vector4 GetVector4 () {return (new Vector4(guiTexture.pixelInset.x, guiTexture.pixelInset.y, guiTexture.pixelInset.width, guiTexture.pixelInset.height));}
	
	virtual public void SetMaterial (Material val) {guiText.material = val;}
	virtual public Material GetMaterial () {return (guiText.material);}
	
	virtual public void SetSharedMaterial (Material val) {meshRenderer.sharedMaterial = val;}
	virtual public Material GetSharedMaterial () {return (meshRenderer.sharedMaterial);}
	
	virtual public void SetSharedMesh (Mesh val) {meshFilter.sharedMesh = val;}
	virtual public Mesh GetSharedMesh () {return (meshFilter.sharedMesh);}
	
	virtual public void SetFont (Font val) {guiText.font = val;}
	virtual public Font GetFont () {return (guiText.font);}
	
	/// <summary>
	/// Position.y is a one-shot flag: set to 1 here, cleared to 0 by the first GetFunctionCall that
	/// sees it.
	/// </summary>
	virtual public void SetFunctionCall () {Vector3 pos = trans.position; pos.y = 1; trans.position = pos;}
	virtual public bool GetFunctionCall () {bool val = (trans.position.y == 1 ? true : false); Vector3 pos = trans.position; pos.y = 0; trans.position = pos; return (val);}
	
	virtual public void SetTexture (Texture val) {guiTexture.texture = val;}
	virtual public Texture GetTexture () {return (guiTexture.texture);}
	
	virtual public void SetColor (Color val) {guiTexture.color = val;}
	virtual public Color GetColor () {return (guiTexture.color);}
}
