/*
 * Reads the illness slider each frame as an integer level and pushes it to the three oscilloscopes
 * only when it changes; at level 0 the flow display gets the normal curve instead.
 */
using UnityEngine;

public class ControlRythmicFailure : MonoBehaviour {
	public Oscilloscope osc;
	public OscilloscopeAorta oscAorta;
    public OscilloscopeFlow oscFlow;
	public int temp, val;

	// Update is called once per frame
	public void Update () {
		val = (int)HeartWidgetManager.illnessSlider.sliderValue;
		if(val != temp) {
			osc.SetRhythmDefectLevel(val);
			oscAorta.SetRhythmDefectLevel(val);
            if(val >= 1) {
                oscFlow.SetRhythmDefectLevel(val);    
            } else {
                oscFlow.setNewCurve(BiologyFlow.NORMAL);    
            }
			temp = val;
		}
	}
}
