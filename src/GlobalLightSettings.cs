using UnityEngine;

/// <summary>
/// Neutral global light values for the shaders (white light at the origin, attenuation 1), so a
/// scene without a light proxy or follower still gives them defined values.
/// </summary>
public class GlobalLightSettings {

	public static void Init (){
		Shader.SetGlobalVector ("_myLightColor0", new Vector4 (1f, 1f, 1f, 1f));
		Shader.SetGlobalVector ("_myWorldSpaceLightPos0", new Vector4 (0f, 0f, 0f, 1f));
		Shader.SetGlobalFloat ("_myQuadraticAttenuation", 1f);
	}
}
