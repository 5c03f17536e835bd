/*
 * Each frame sets blend and cutoff values on materials 2, 6 and 9 from Provider.cholesterin, with
 * the cutoffs pulsing with the heart value from OscilloscopeFlow.
 */
using UnityEngine;

public class ControlArteryRisse : MonoBehaviour {
	
	public float floatState;
	public float diff;
	public int state;
    public OscilloscopeFlow oscilloscopeFlow;



	// Use this for initialization
	public void Start () {
		renderer.materials[2].color= new Color(renderer.materials[2].color.r, renderer.materials[2].color.g, renderer.materials[2].color.b,1);

		
		
	}
	
	// Update is called once per frame
	public void Update () {
		// Ranges from 0 to 90: a cholesterin value of 50 or more gives 90.
		float tempVal = Mathf.Clamp(Provider.cholesterin - 5, 0, 45) * 2;

		float heartVal = TransitionCS.Calc(6, 2, oscilloscopeFlow.GetHeartValue(), 2);
		// E.g. a tempVal of 60 swings between 15 and 60 with heartVal, so material 2's cutoff
		// moves between about 0.09 and 0.38.
		float interpolate = Mathf.Lerp(Mathf.Clamp(tempVal - 45, 0, 45), tempVal, heartVal);
		renderer.materials[2].SetFloat("_Blend", Mathf.Clamp(tempVal / 10, 0, 1));
        renderer.materials[2].SetFloat("_Cutoff", interpolate/160);
        renderer.materials[6].SetFloat("_Cutoff", (Mathf.Clamp(interpolate - 35, 0, 100)/200));
		renderer.materials[9].SetFloat("_Blend", Mathf.Clamp(tempVal / 40, 0, 1));

	}
}
