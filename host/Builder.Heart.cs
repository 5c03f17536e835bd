using UnityEngine;

/// <summary>
/// Heart scenes: the widgets, the three oscilloscopes (ECG, aorta, flow; the ECG with the highlighter
/// template "PongHighLighter"), "Controller" with ControlHeartNormal (the case of the column) and the
/// HeartbeatPlayer on the flow curve, the three conventional medicine sliders under their switcher,
/// the running figure, and in the rhythm column ControlRythmicFailure.
/// </summary>
public static partial class Builder {

	static partial void BuildHeart(string scene, int column, int row){
		new GameObject("HeartWidgetManager").AddComponent<HeartWidgetManager>();

		new GameObject("PongHighLighter").AddComponent<MeshRenderer>();
		Oscilloscope ecg = Oscilloscope<Oscilloscope>("Oscilloscope", 2, o => { o.targetWidth = 512; o.targetSpeed = 10; o.drawHighlighter = true; });
		OscilloscopeAorta aorta = Oscilloscope<OscilloscopeAorta>("OscilloscopeAorta", 0, o => {
			o.targetWidth = 512; o.targetSpeed = 10; o.curveSpeed = 1; o.curveBlendingDuration = 3; o.lineThickness = 1;
		});
		OscilloscopeFlow flow = Oscilloscope<OscilloscopeFlow>("OscilloscopeFlow", -2, o => { o.targetWidth = 512; o.targetSpeed = 10; });

		GameObject controller = new GameObject("Controller");
		controller.SetActive(false);
		ControlHeartNormal chn = controller.AddComponent<ControlHeartNormal>();
		chn.heartCase = (ControlHeartNormal.HeartCase)(column - 1);
		chn.oscilloscope = ecg;
		controller.AddComponent<HeartbeatPlayer>().osc = flow;
		if (HeartWidgetManager.conventionalMedicineSwitcher) {
			Transform medicines = HeartWidgetManager.conventionalMedicineSwitcher.transform;
			chn.DiureticSlider = HeartWidgetManager.Make<ValueSlider>("DiureticSlider", "widget_diuretic", medicines);
			chn.BetaBlockerSlider = HeartWidgetManager.Make<ValueSlider>("BetaBlockerSlider", "widget_beta_blocker", medicines);
			chn.CholesterolSinker = HeartWidgetManager.Make<ValueSlider>("CholesterolSinker", "widget_cholesterol_sinker", medicines);
		}
		controller.SetActive(true);

		GameObject runner = new GameObject("RunningFigure");
		runner.AddComponent<Animation>();
		runner.AddComponent<Run>();

		if (column == 5) {
			ControlRythmicFailure rhythm = new GameObject("RythmicFailure").AddComponent<ControlRythmicFailure>();
			rhythm.osc = ecg;
			rhythm.oscAorta = aorta;
			rhythm.oscFlow = flow;
		}
	}

	/// <summary>
	/// An oscilloscope plane with mesh and renderer; set gives its scene values before Awake.
	/// </summary>
	static T Oscilloscope<T>(string name, float y, System.Action<T> set) where T : MonoBehaviour {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = new Vector3(-8, y, 0);
		go.transform.localScale = new Vector3(0.01f, 0.01f, 1);
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		set(go.AddComponent<T>());
		go.SetActive(true);
		return go.GetComponent<T>();
	}
}
