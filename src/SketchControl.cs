using UnityEngine;

/// <summary>
/// The sketch module, found by CoreModules through its static name and version. It offers the sketch
/// in the options menu; choosing it opens the palette over a new, empty drawing with the pen.
/// </summary>
public class SketchControl : MonoBehaviour {

	public static string moduleName = "Sketch";
	public static string moduleVersion = "1.0";

	public void Awake (){
		OptionsEntry entry = new OptionsEntry ("sketch", "tools");
		entry.text = Language.actualCoreLanguage.GetTerm ("core_module_sketch").title;
		entry.callFunction = OpenSketch;
	}

	/// <summary>
	/// The palette sits on the sketch object beside the drawing, so closing it (its close icon) removes both.
	/// </summary>
	private static void OpenSketch (object obj){
		if (SketchPaletteInfoBox.instance) {
			return;
		}
		GameObject sketchGO = new GameObject ("sketch");
		sketchGO.AddComponent<DrawingControl> ();
		NetworkManager.penGO = new GameObject ("pen");
		NetworkManager.penGO.AddComponent<PenController> ();
		SketchPaletteInfoBox palette = sketchGO.AddComponent<SketchPaletteInfoBox> ();
		palette.sketchGO = sketchGO;
		palette.AddCloseIcon ();
	}
}
