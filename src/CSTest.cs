using UnityEngine;

/// <summary>
/// Each frame, copies the inspector fields into the "test" container or copies the container back
/// into the fields, depending on sendToJavaScript.
/// </summary>
public class CSTest : MonoBehaviour {

	private InterfaceVariable test;
	
	//Boolean to indicate wheter or not to send or receive the test variables to/from JS
	public bool sendToJavaScript;
	//JavaScript->JavaScript
	public bool _boolean;
	public int _int;
	public float _float;
	public string _string;
	public Vector2 _vector2;
	public Vector3 _vector3;
	public Vector4 _vector4;
	public Material _material;
	public Material _sharedMaterial;
	public Mesh _sharedMesh;
	public Font _font;
	public bool _functionCall;
	public Texture _texture;
	public Color _color;
	
	void Start()
	{
		test = CSInterface.ConnectToVariable("test");
	}
	
	//Send or receive test-variable from JS
	void Update () {
		// While sending, every field is written every frame, overwriting anything another layer
		// stored in the container.
		if (sendToJavaScript) {
			//JS->Unity
			test.SetBoolean(_boolean);
			test.SetInt(_int);
			test.SetFloat(_float);
			test.SetString(_string);
			test.SetVector2(_vector2);
			test.SetVector3(_vector3);
			test.SetVector4(_vector4);
			test.SetMaterial(_material);
			test.SetSharedMaterial(_sharedMaterial);
			test.SetSharedMesh(_sharedMesh);
			test.SetFont(_font);
			test.SetTexture(_texture);
			test.SetColor(_color);
			// The flag is only ever set here; it is cleared by the side that reads it.
			if (_functionCall) test.SetFunctionCall(); //Function calls are always set to false before sending from JS->Unity
		} else {
			//Unity->JS
			_boolean = test.GetBoolean();
			_int = test.GetInt();
			_float = test.GetFloat();
			_string = test.GetString();
			_vector2 = test.GetVector2();
			_vector3 = test.GetVector3();
			_vector4 = test.GetVector4();
			_material = test.GetMaterial();
			_sharedMaterial = test.GetSharedMaterial();
			_sharedMesh = test.GetSharedMesh();
			_font = test.GetFont();
			_texture = test.GetTexture();
			_color = test.GetColor();
			// GetFunctionCall clears the flag, so each call is logged once.
			if (test.GetFunctionCall()) Debug.Log("CS got a function call"); //Alert CS when this value is true
		}
	}
}
