/*
 * Exercises the InterfaceVariable named "test" each frame. When sendToCSharp is set, it pushes the
 * typed fields through its setters. Otherwise it pulls each value back through the getters into
 * those same fields, so the inspector shows what the other side wrote.
 */
using UnityEngine;

[System.Serializable]
public class JSTest : MonoBehaviour
{
	private InterfaceVariable test;
	public bool sendToCSharp;
	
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

	public virtual void Start() 
	{
		// The connection is made once here, and Update uses test on every frame after it.
		test = JSInterface.ConnectToVariable("test");
	}
	
	public virtual void Update ()
	{
		if (sendToCSharp)
		{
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
			
			// The call is sent on every frame while _functionCall stays true, not just once.
			if (_functionCall)
				test.SetFunctionCall();
		}
		else
		{
			_boolean			= test.GetBoolean();
			_int				= test.GetInt();
			_float				= test.GetFloat();
			_string				= test.GetString();
			_vector2			= test.GetVector2();
			_vector3			= test.GetVector3();
			_vector4			= test.GetVector4();
			_material			= test.GetMaterial();
			_sharedMaterial		= test.GetSharedMaterial();
			_sharedMesh			= test.GetSharedMesh();
			_font				= test.GetFont();
			_texture			= test.GetTexture();
			_color				= test.GetColor();
			// In read mode a true result is only logged.
			if (test.GetFunctionCall())	Debug.Log("JS got a function call");
		}
	}
}
