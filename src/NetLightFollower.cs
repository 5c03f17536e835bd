using UnityEngine;

/// <summary>
/// Proxy link 'n sync for LightNet
/// </summary>
[System.Serializable]
public class NetLightFollower : MonoBehaviour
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
  /// The shader property names are global and the same for both follower types, so each lightNr
  /// value should drive one follower only.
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
  // Use this for initialization
  public void Start()
  {
    if (usePresetLight)
    {
      // With presets on, this object must carry a Light component.
      mlight = GetComponent(typeof(Light)) as Light;
      mlight.color = colorPresetLights[lightNr];
      mlight.transform.position = posPresetLights[lightNr];
      mlight.range = rangePresetLights[lightNr];
      mlight.intensity = intensityPresetLights[lightNr];
    }

    // Cloning copies this script too. It is removed from the copy so the copy does not make a copy
    // of its own.
    LightClone = Instantiate(transform, transform.position, transform.rotation) as Transform;
    // We don't really want to instantiate light or other garbage, destroy it
    Destroy(LightClone.GetComponent(typeof(NetLightFollower)));
    // Removing this object's light leaves the copy as the only light of the pair. This object's
    // transform then steers the copy's position.
    Destroy(GetComponent(typeof(Light)));
    // Switch to proper reference
    mlight = LightClone.GetComponent(typeof(Light)) as Light;

    if (!mlight)
      Debug.LogError("Light not found");
    myLightColor = "_myLightColor" + lightNr;
    myWorldSpaceLightPos = "_myWorldSpaceLightPos" + lightNr;
    myQuadraticAttenuation = "_myQuadraticAttenuation" + lightNr;
  }

  // Update is called once per frame
  public void Update()
  {
    if (mlight)
    {
      // Pass color to shader
      vec4.x = Mathf.Clamp01(mlight.color.r * mlight.intensity);
      vec4.y = Mathf.Clamp01(mlight.color.g * mlight.intensity);
      vec4.z = Mathf.Clamp01(mlight.color.b * mlight.intensity);
      vec4.w = 1;
      Shader.SetGlobalVector(myLightColor, vec4);

      vDist = transform.position - centerOfInterest;
      distance = Mathf.Sqrt(vDist.x * vDist.x + vDist.y * vDist.y + vDist.z * vDist.z);
      // Apply minimum distance; at the centre itself there is no direction to push along
      if (distance < minimumDistance && distance > 0)
      {
        scale = minimumDistance / distance;
        vDist.x *= scale;
        vDist.y *= scale;
        vDist.z *= scale;
      }
      // Apply maximum distance
      if (distance > maximumDistance)
      {
        // Example: an offset of length 200 with a maximum of 100 gives scale 0.5, halving each
        // component.
        scale = maximumDistance / distance;
        vDist.x *= scale;
        vDist.y *= scale;
        vDist.z *= scale;
      }
      // The clamped offset is re-anchored at the focus point, so the shader receives the copy's
      // position rather than this object's.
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
