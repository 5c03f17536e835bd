/*
 * Each frame publishes one light to shaders as globals: its colour times intensity, its position
 * and an attenuation factor. The light is kept in a static field, so all instances share the last
 * one found.
 */
using System;
using UnityEngine;

[Serializable]
public class LightProxy : MonoBehaviour
{
	[NonSerialized]
	static public Light mylight;

	public LightProxy()
	{
	}

	public virtual void Start()
	{
		mylight = GetComponent(typeof(Light)) as Light;
		if (!mylight)
		{
			Debug.LogError("Light not found");
		}
	}

	public virtual void Update()
	{
		Vector4 lv = default(Vector4);
		if (mylight)
		{
			lv.x = mylight.color.r * mylight.intensity;
			lv.y = mylight.color.g * mylight.intensity;
			lv.z = mylight.color.b * mylight.intensity;
			lv.w = 1;
			Shader.SetGlobalVector("_myLightColor0", lv);
			lv.x = mylight.transform.position.x;
			lv.y = mylight.transform.position.y;
			lv.z = mylight.transform.position.z;
			lv.w = 1;
			Shader.SetGlobalVector("_myWorldSpaceLightPos0", lv);
			// Range 5 at intensity 1 gives 25/25 = 1.
			Shader.SetGlobalFloat("_myQuadraticAttenuation", 25 / (mylight.range * mylight.range * mylight.intensity));
		}
	}

	public virtual void Main()
	{
	}
}
