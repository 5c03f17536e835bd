using System.Linq;
using UnityEngine;

/// <summary>
/// Stores each value in a component field of a container GameObject so other script layers can read
/// it. Bool is held in position.x, the function flag in position.y, int in lineSpacing, float in
/// tabSize and Vector3 in localScale. String, Vector2, material and font all share the GUIText, and
/// Vector4, texture and color share the GUITexture.
/// </summary>
public class InterfaceVariable
{
	//Variables used to create GameObject-connections containers
	
	private static GameObject parentObject;
	private Transform trans;
	private GUIText guiText;
	private GUITexture guiTexture;
	private MeshFilter meshFilter;
	private MeshRenderer meshRenderer;
	
	//GameObjects
	
	public InterfaceVariable(GameObject gameObject, string name)
	{
		if (!gameObject) {
			//Create new GameObject
			gameObject = new GameObject();
			gameObject.name = CSInterface.prefix + name;
			trans = gameObject.transform;
			guiText = gameObject.AddComponent<GUIText>();
			// Components stay disabled so the container is never drawn.
			guiText.enabled = false;
			guiTexture = gameObject.AddComponent<GUITexture>();
			guiTexture.enabled = false;
			meshFilter = gameObject.AddComponent<MeshFilter>();
			meshRenderer = gameObject.AddComponent<MeshRenderer>();
			meshRenderer.enabled = false;
			
			// parentObject is static, so every container created here shares one
			// "InterfaceVariables" parent that is found or created once.
			if (!parentObject) {
				//Try to find parent-container
				parentObject = GameObject.Find("InterfaceVariables");
				if (!parentObject) {
					//Create new parent-container
					parentObject = new GameObject();
					parentObject.name = "InterfaceVariables";
				}
			}
			
			gameObject.transform.parent = parentObject.transform;
			
			//Default settings
			guiText.enabled = false;
			guiText.lineSpacing = 0f;
			guiText.tabSize = 0f;
			guiTexture.color = Color.black;
			// Zero scale and position mean a new container reads as false, Vector3.zero and no
			// pending function call.
			trans.localScale = Vector3.zero;
			trans.position = Vector3.zero;
		} else {
			//Cache GameObject components
			guiText = gameObject.GetComponent<GUIText>();
			guiTexture = gameObject.GetComponent<GUITexture>();
			meshFilter = gameObject.GetComponent<MeshFilter>();
			meshRenderer = gameObject.GetComponent<MeshRenderer>();
			trans = gameObject.transform;
		}
	}
	
	#region SETTERS-GETTERS
	
	//Variables
	
	public void SetBoolean(bool val)
	{
		//Set in Unity object
		trans.position = new Vector3(val ? 1f : 0f, trans.position.y, trans.position.z);
	}
	
	/// <summary>
	/// Exact comparison, so only a stored x of exactly 1 reads as true.
	/// </summary>
	public bool GetBoolean()
	{
		//Set in CS memory
		return trans.position.x == 1f;
	}
	
	public void SetInt(int val)
	{
		//Set in Unity object
		guiText.lineSpacing = val;
	}
	
	/// <summary>
	/// lineSpacing is a float and FloorToInt rounds down, so 2.7 gives 2 and -2.3 gives -3. Ints
	/// above 16777216 (2^24) are not all representable as floats and may come back changed.
	/// </summary>
	public int GetInt()
	{
		//Set in CS memory
		return Mathf.FloorToInt(guiText.lineSpacing);
	}
	
	public void SetFloat(float val)
	{
		//Set in Unity object
		guiText.tabSize = val;
	}
	
	public float GetFloat()
	{
		//Set in CS memory
		return guiText.tabSize;
	}
	
	public void SetString(string val)
	{
		//Set in Unity object
		guiText.text = val;
	}
	
	public string GetString()
	{
		//Set in CS memory
		return guiText.text;
	}
	
	public void SetVector2(Vector2 val)
	{
		//Set in Unity object
		guiText.pixelOffset = val;
	}
	
	public void SetVector2(float x, float y)
	{
		//Set in Unity object
		guiText.pixelOffset = new Vector2(x, y);
	}
	
	public Vector2 GetVector2()
	{
		//Set in CS memory
		return guiText.pixelOffset;
	}
	
	public void SetVector3(Vector3 val)
	{
		//Set in Unity object
		trans.localScale = val;
	}
	
	public void SetVector3(float x, float y, float z)
	{
		//Set in Unity object
		trans.localScale = new Vector3(x, y, z);
	}
	
	public Vector3 GetVector3()
	{
		//Set in CS memory
		return trans.localScale;
	}
	
	public void SetVector4(Vector4 val)
	{
		//Set in Unity object
		guiTexture.pixelInset = new Rect(val.x, val.y, val.z, val.w);
	}
	
	public void SetVector4(float x, float y, float z, float w)
	{
		//Set in Unity object
		guiTexture.pixelInset = new Rect(x, y, z, w);
	}
	
	/// <summary>
	/// The Vector4 maps to the Rect as x, y, width, height.
	/// </summary>
	public Vector4 GetVector4()
	{
		//Set in CS memory
		return new Vector4(guiTexture.pixelInset.x, guiTexture.pixelInset.y, guiTexture.pixelInset.width, guiTexture.pixelInset.height);
	}
	
	// Assets
	
	public void SetMaterial(Material val)
	{
		//Set in Unity object
		guiText.material = val;
	}
	
	public Material GetMaterial()
	{
		//Set in CS memory
		return guiText.material;
	}
	
	public void SetSharedMaterial(Material val)
	{
		//Set in Unity object
		meshRenderer.sharedMaterial = val;
	}
	
	public Material GetSharedMaterial()
	{
		//Set in CS memory
		return meshRenderer.sharedMaterial;
	}
	
	public void SetSharedMesh(Mesh val)
	{
		//Set in Unity object
		meshFilter.sharedMesh = val;
	}
	
	public Mesh GetSharedMesh()
	{
		//Set in CS memory
		return meshFilter.sharedMesh;
	}
	
	public void SetFont(Font val)
	{
		//Set in Unity object
		guiText.font = val;
	}
	
	public Font GetFont()
	{
		//Set in CS memory
		return guiText.font;
	}
	
	//Features
	
	public void SetFunctionCall()
	{
		//Set in Unity object
		trans.position = new Vector3(trans.position.x, 1f, trans.position.z);
	}
	
	/// <summary>
	/// Reading clears the flag, so each SetFunctionCall is seen by only one GetFunctionCall.
	/// </summary>
	public bool GetFunctionCall()
	{
		//Set in CS memory
		bool val = trans.position.y == 1f;
		trans.position = new Vector3(trans.position.x, 0f, trans.position.z);
		return val;
	}
	
	public void SetTexture(Texture val)
	{
		//Set in Unity object
		guiTexture.texture = val;
	}
	
	public Texture GetTexture()
	{
		//Set in CS memory
		return guiTexture.texture;
	}
	
	public void SetColor(Color val)
	{
		//Set in Unity object
		guiTexture.color = val;
	}
	
	public Color GetColor()
	{
		//Set in CS memory
		return guiTexture.color;
	}
	
	#endregion
	
	
}


public class CSInterface
{
	
	/*  Variable-usage:
	
	1. You can send almost anything (color, int, float, etc.) between Unity and JS.
	2. Attach script "CSInterface.cs" to the object you are calling and "var interfaceVariable" to a JS-file where you need to send events/values.
	3. Run the program to add the necessary containers from the script. Modify the containers as you wish (e.g. color materials -> cor, camera color -> guiTexture, material -> guiText, script functions -> pixelOffset, etc.).
	4. Only assign prefix "IVar_" to containers and the same-named variable (string) to the script componen.
	5. There will be an error if the name attribute isn't available in Unity's hierarchy.
	6. If you call a function, default it to false or it will keep being true in the hierarchy.
	7. After modifying containers' variables within the program they will be stored in the hierarchy and you can subsequently make use of them wt. ExecuteInEditMode.
	
	*/
	
	public static string prefix = "IVar_"; //Attach this to all GameObject-containers and their corresponding variable name
	
	/// <summary>
	/// If no object named prefix + varName is found, a new container with that name is created.
	/// </summary>
	public static InterfaceVariable ConnectToVariable(string varName)
	{
		return new InterfaceVariable(GameObject.Find(prefix + varName), varName);
	}
}
