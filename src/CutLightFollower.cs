using UnityEngine;

/// <summary>
/// Proxy link 'n sync for LightCut
/// </summary>
[System.Serializable]
public class CutLightFollower : MonoBehaviour
{
  public bool usePresetLight = true;
  Vector3[] posPresetLights = new Vector3[3]  {new Vector3(17,0.56f,20.5f) ,
    new Vector3(-15,0.56f,-1.8f),
    new Vector3(6.5f,0.56f,-2.62f)};
  float[] rangePresetLights = { 25,37,25 };
  float[] intensityPresetLights = { 1.32f,1.21f,1.50f };
  Color32[] colorPresetLights = new Color32[3] {
    new Color32(255,255,255,255) ,
    new Color32(255,255,255,255),
    new Color32(255,255,255,255)};

  /// <summary>
  /// Indexes the three preset arrays, so it must be 0 to 2 when usePresetLight is set. It is also
  /// appended to the global shader property names.
  /// </summary>
  public int lightNr;
  public float minimumDistance;
  public float maximumDistance = 100;
  public Vector3 centerOfInterest = new Vector3(0, 0, 0);
  Light mlight;
  string myLightColor;
  string myWorldSpaceLightPos;
  string myQuadraticAttenuation;
  Vector4 vec4;
  Vector3 vDist;
  public float distance;
  float scale;
  Transform LightClone;

  public void Start()
  {
    if (usePresetLight)
    {
      mlight = GetComponent(typeof(Light)) as Light;
      mlight.color = colorPresetLights[lightNr];
      mlight.transform.position = posPresetLights[lightNr];
      mlight.range = rangePresetLights[lightNr];
      mlight.intensity = intensityPresetLights[lightNr];
    }

    // The copy is taken after the preset is applied, so it carries those values. From here on only
    // the copy's light is read and moved.
    LightClone = Instantiate(transform, transform.position, transform.rotation) as Transform;
    // We don't really want to instantiate light or other garbage, destroy it
    Destroy(LightClone.GetComponent(typeof(CutLightFollower)));
    Destroy(GetComponent(typeof(Light)));
    // Switch to proper reference
    mlight = LightClone.GetComponent(typeof(Light)) as Light;

    if (!mlight)
      Debug.LogError("Light not found");
    myLightColor = "_myLightColor" + lightNr;
    myWorldSpaceLightPos = "_myWorldSpaceLightPos" + lightNr;
    myQuadraticAttenuation = "_myQuadraticAttenuation" + lightNr;
  }

  /// <summary>
  /// Attenuation sent below is 25 / (range² × intensity). Range 25 at 1.32 gives 25 / 825 ≈ 0.0303,
  /// so range and intensity must be nonzero.
  /// </summary>
  public void Update()
  {
    if (mlight)
    {
      // Pass color to shader
      vec4.x = Mathf.Clamp01(mlight.color.r * mlight.intensity);
      // Intensity scales each channel before clamping. White at 1.32 gives 1, and a 0.5 channel at
      // 1.21 gives 0.605.
      vec4.y = Mathf.Clamp01(mlight.color.g * mlight.intensity);
      vec4.z = Mathf.Clamp01(mlight.color.b * mlight.intensity);
      vec4.w = 1;
      Shader.SetGlobalVector(myLightColor, vec4);

      // Distance is measured from this object, not the copy. The copy keeps the same direction
      // from the focus point but lies between minimumDistance and maximumDistance.
      vDist = transform.position - centerOfInterest;
      distance = Mathf.Sqrt(vDist.x * vDist.x + vDist.y * vDist.y + vDist.z * vDist.z);

      // Apply minimum distance; at the centre itself there is no direction to push along
      if (distance < minimumDistance && distance > 0)
      {
        // Example: offset (3,0,4) has length 5, and a minimum of 10 gives scale 2 and offset
        // (6,0,8).
        scale = minimumDistance / distance;
        vDist.x *= scale;
        vDist.y *= scale;
        vDist.z *= scale;
      }
      // Apply maximum distance
      if (distance > maximumDistance)
      {
        scale = maximumDistance / distance;
        vDist.x *= scale;
        vDist.y *= scale;
        vDist.z *= scale;
      }
      mlight.transform.position = vDist + centerOfInterest;


      // Pass world space light position to shader
      vec4.x = mlight.transform.position.x;
      vec4.y = mlight.transform.position.y;
      vec4.z = mlight.transform.position.z;
      vec4.w = 1;
      Shader.SetGlobalVector(myWorldSpaceLightPos, vec4);

      // Pass quadratic attenuation factor
      Shader.SetGlobalFloat(myQuadraticAttenuation, 25 / (mlight.range * mlight.range * mlight.intensity));
    }
  }
}
