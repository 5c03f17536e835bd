using UnityEngine;

/// <summary>
/// Makes the widgets of a heart scene on its child objects and lays them out in the right third
/// of the screen, below the navigator: the three value boxes in a row, then the other widgets below each
/// other, a switcher's widgets under the switcher. Which widgets a scene has follows its column: every
/// scene has the pulse slider and the value boxes, the illness scenes the treatments, and all of them but
/// heart failure the illness slider.
/// </summary>
public class HeartWidgetManager : MonoBehaviour {
	public static ValueSlider bPMSlider;
	public static ValueSlider illnessSlider;
	public static MicroNutrientSlider microNutrientSlider;
	public static WidgetSwitcher microNutrientSwitcher;
	public static WidgetSwitcher conventionalMedicineSwitcher;
	public static WidgetMessage conventionalMessage;
	public static WidgetMessage lowSupplyMessage;
	public static ValueBox valueBoxHeartBeats;
	public static ValueBox valueBoxHeartPumping;
	public static ValueBox valueBoxBloodPressure;

	public void Awake (){
		int column = SceneManager.GetActualScenePositionX ();
		valueBoxHeartBeats = Make<ValueBox> ("ValueBoxHeartBeats", "widget_heart_beats", transform);
		valueBoxHeartPumping = Make<ValueBox> ("ValueBoxHeartPumping", "widget_heart_pumping", transform);
		valueBoxBloodPressure = Make<ValueBox> ("ValueBoxBloodPressure", "widget_blood_pressure", transform);
		valueBoxBloodPressure.showSecondVal = true;
		bPMSlider = Make<ValueSlider> ("BPMSlider", "widget_pulse", transform);
		// the scene's preset pulse, so the controller's first init sees no change of it
		bPMSlider.sliderValue = 65f;
		illnessSlider = null;
		if (column == 2 || column == 3 || column == 5) {
			// the illness slider's switcher draws nothing of its own and stays open
			IllnessSwitcher illnessSwitcher = Make<IllnessSwitcher> ("IllnessSwitcher", "", transform);
			illnessSwitcher.open = true;
			illnessSlider = Make<ValueSlider> ("IllnessSlider", "widget_illness", illnessSwitcher.transform);
			// the rhythm disorder has levels 0..5 and starts at 4, as the oscilloscopes do
			illnessSlider.sliderValueMax = (column == 5) ? 5f : 100f;
			illnessSlider.sliderValue = (column == 5) ? 4f : 50f;
		}
		microNutrientSwitcher = conventionalMedicineSwitcher = null;
		microNutrientSlider = null;
		conventionalMessage = lowSupplyMessage = null;
		if (column > 1) {
			microNutrientSwitcher = Make<WidgetSwitcher> ("MicroNutrientSwitcher", "widget_micronutrient_switch", transform);
			microNutrientSlider = Make<MicroNutrientSlider> ("MicroNutrientSlider", "widget_micronutrients", microNutrientSwitcher.transform);
			lowSupplyMessage = Make<WidgetMessage> ("LowSupplyMessage", "widget_low_supply_message", transform);
			conventionalMedicineSwitcher = Make<WidgetSwitcher> ("ConventionalMedicineSwitcher", "widget_conventional_switch", transform);
			conventionalMessage = Make<WidgetMessage> ("ConventionalMessage", "widget_conventional_message", conventionalMedicineSwitcher.transform);
		} else {
			MicroNutrientSlider.instance = null;
		}
	}

	/// <summary>
	/// A widget on a new child object of parent, labelled from the term xmlID.
	/// </summary>
	public static T Make<T> (string name, string xmlID, Transform parent) where T : GUITextObject {
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		T widget = go.AddComponent<T> ();
		widget.xmlID = xmlID;
		widget.RefreshText ();
		return widget;
	}

	/// <summary>
	/// Lays out on every GUI event before the widgets draw, so a switch shows its widgets at once.
	/// </summary>
	public void OnGUI (){
		// the supply counts as low below 10, where ControlHeartNormal's supply scales turn
		if (lowSupplyMessage) {
			lowSupplyMessage.show = microNutrientSlider.sliderValue < 10f;
		}
		// below the navigator's buttons
		float y = Screen.height * 0.32f;
		int boxes = 0;
		Place (transform, Screen.width * 0.67f + 10, Screen.width * 0.33f - 20, ref y, ref boxes);
	}

	private void Place (Transform parent, float x, float width, ref float y, ref int boxes){
		foreach (Transform child in parent) {
			GUITextObject widget = child.GetComponent<GUITextObject> ();
			if (widget is ValueBox) {
				widget.bounds = new Rect (x + boxes * width / 3, y, width / 3 - 6, 44);
				if (++boxes == 3) {
					y += 48;
				}
				continue;
			}
			ValueSlider slider = widget as ValueSlider;
			WidgetMessage message = widget as WidgetMessage;
			// a hidden widget keeps its place, unless its switcher hides it
			float height = slider ? 40 : message ? 36 : widget is IllnessSwitcher ? 0 : 22;
			bool hidden = slider && !slider.show || message && !message.show;
			widget.bounds = hidden ? new Rect () : new Rect (x, y, width, height);
			if (!hidden || parent == transform) {
				y += height + 4;
			}
			Place (child, x, width, ref y, ref boxes);
		}
	}
}
