/*
 * Fixed names for a heart diorama: scene names grouped by view (complete, cut, net, cell) and by
 * condition, the localization keys used as scene titles, the supported languages, and a
 * two-dimensional table pairing each scene with its title key. Rows of the table are view levels
 * and columns are conditions, with column 0 reserved for the overview scene. Start and home both
 * resolve to that overview scene.
 */
using UnityEngine;

/// <summary>
/// Has only constants and static fields, so callers read every value through the type name without
/// creating an instance.
/// </summary>
public class DioramaInfo {
	public const string version = "2.3";
	public const string dioramaName = "heart";
	
	//Start scene
	public const string SCENE_OVERVIEW = "Heart_Complete_Start";
	
	//Complete scenes
	public const string SCENE_COMPLETE_HEALTHY = "Heart_Complete_Healthy";
	/// <summary>
	/// The five condition names repeat across the complete, cut, net and cell groups in the same
	/// order, which is the order of columns 1 to 5 in sceneStructure.
	/// </summary>
	public const string SCENE_COMPLETE_ARTEROSCLEROSIS = "Heart_Complete_Arterosclerosis";
	public const string SCENE_COMPLETE_BLOOD_HIGH_PRESSURE = "Heart_Complete_BloodHighPressure";
	public const string SCENE_COMPLETE_HEART_FAILURE = "Heart_Complete_HeartFailure";
	public const string SCENE_COMPLETE_RYTHMIC_FAILURE = "Heart_Complete_RythmicFailure";
	
	//Cut scenes
	public const string SCENE_CUT_HEALTHY = "Heart_Cut_Healthy";
	/// <summary>
	/// Cut names follow the complete names with Cut in place of Complete, for example
	/// Heart_Cut_HeartFailure beside Heart_Complete_HeartFailure.
	/// </summary>
	public const string SCENE_CUT_ARTEROSCLEROSIS = "Heart_Cut_Arterosclerosis";
	public const string SCENE_CUT_BLOOD_HIGH_PRESSURE = "Heart_Cut_BloodHighPressure";
	public const string SCENE_CUT_HEART_FAILURE = "Heart_Cut_HeartFailure";
	public const string SCENE_CUT_RYTHMIC_FAILURE = "Heart_Cut_RythmicFailure";
	
	//Net scenes
	public const string SCENE_NET_HEALTHY = "Heart_Net_Healthy";
	public const string SCENE_NET_ARTEROSCLEROSIS = "Heart_Net_Arterosclerosis";
	public const string SCENE_NET_BLOOD_HIGH_PRESSURE = "Heart_Net_BloodHighPressure";
	public const string SCENE_NET_HEART_FAILURE = "Heart_Net_HeartFailure";
	public const string SCENE_NET_RYTHMIC_FAILURE = "Heart_Net_RythmicFailure";
	
	//Scenes for cell
	public const string SCENE_CELL_HEALTHY = "Heart_Cell_Healthy";
	public const string SCENE_CELL_ARTEROSCLEROSIS = "Heart_Cell_Arterosclerosis";
	public const string SCENE_CELL_BLOOD_HIGH_PRESSURE = "Heart_Cell_BloodHighPressure";
	public const string SCENE_CELL_HEART_FAILURE = "Heart_Cell_HeartFailure";
	public const string SCENE_CELL_RYTHMIC_FAILURE = "Heart_Cell_RythmicFailure";
	
	//Scene titles
	public const string TERM_HEALTHY = "scene_heart_healthy";
	/// <summary>
	/// Title keys are shared by all four view levels, so Heart_Cut_Arterosclerosis and
	/// Heart_Cell_Arterosclerosis both get the scene_arterosclerosis title.
	/// </summary>
	public const string TERM_ARTEROSCLEROSIS = "scene_arterosclerosis";
	public const string TERM_BLOOD_HIGH_PRESSURE = "scene_blood_high_pressure";
	public const string TERM_HEART_FAILURE = "scene_heart_failure";
	public const string TERM_RYTHMIC_FAILURE = "scene_rythmic_failure";
	
	//Languages
	public static string[] supportedLanguages = new string[] {
		"english",
		"german",
		"dutch",
		"italian",
		"spanish",
		"greek",
		"french",
		"romanian",
		"polish",
		"russian",
		"hungarian",
		"turkish"
	};
	/// <summary>
	/// The default language is the first entry of supportedLanguages.
	/// </summary>
	public static string startLanguage = "english";
	
	//Scene structure
	public static SceneTermLink[,] sceneStructure = new SceneTermLink[,] { // complete, cut(greater than 45% but not all), net(greater than 15% but not all), cell(any amount)
	/* Normal		*/	{new SceneTermLink(SCENE_OVERVIEW, "heart_start_title"), 				new SceneTermLink(SCENE_COMPLETE_HEALTHY, TERM_HEALTHY), 				new SceneTermLink(SCENE_COMPLETE_ARTEROSCLEROSIS, TERM_ARTEROSCLEROSIS), 				new SceneTermLink(SCENE_COMPLETE_BLOOD_HIGH_PRESSURE, TERM_BLOOD_HIGH_PRESSURE), new SceneTermLink(SCENE_COMPLETE_HEART_FAILURE, TERM_HEART_FAILURE), new SceneTermLink(SCENE_COMPLETE_RYTHMIC_FAILURE, TERM_RYTHMIC_FAILURE)},
	/* Cut 45-99%	*/	{null, 															new SceneTermLink(SCENE_CUT_HEALTHY, TERM_HEALTHY), 				new SceneTermLink(SCENE_CUT_ARTEROSCLEROSIS, TERM_ARTEROSCLEROSIS), 				new SceneTermLink(SCENE_CUT_BLOOD_HIGH_PRESSURE, TERM_BLOOD_HIGH_PRESSURE), 		new SceneTermLink(SCENE_CUT_HEART_FAILURE, TERM_HEART_FAILURE), 		new SceneTermLink(SCENE_CUT_RYTHMIC_FAILURE, TERM_RYTHMIC_FAILURE)},
	/* Net 15-44%	*/	{null, 															new SceneTermLink(SCENE_NET_HEALTHY, TERM_HEALTHY), 				new SceneTermLink(SCENE_NET_ARTEROSCLEROSIS, TERM_ARTEROSCLEROSIS), 				new SceneTermLink(SCENE_NET_BLOOD_HIGH_PRESSURE, TERM_BLOOD_HIGH_PRESSURE), 		new SceneTermLink(SCENE_NET_HEART_FAILURE, TERM_HEART_FAILURE), 		new SceneTermLink(SCENE_NET_RYTHMIC_FAILURE, TERM_RYTHMIC_FAILURE)},
	/* Cell	1-14%	*/	{null, 															new SceneTermLink(SCENE_CELL_HEALTHY, TERM_HEALTHY), 				new SceneTermLink(SCENE_CELL_ARTEROSCLEROSIS, TERM_ARTEROSCLEROSIS), 				new SceneTermLink(SCENE_CELL_BLOOD_HIGH_PRESSURE, TERM_BLOOD_HIGH_PRESSURE), 		new SceneTermLink(SCENE_CELL_HEART_FAILURE, TERM_HEART_FAILURE), 		new SceneTermLink(SCENE_CELL_RYTHMIC_FAILURE, TERM_RYTHMIC_FAILURE)}
	};
	
	/// <summary>
	/// Both point at the only non-null entry of column 0 in sceneStructure; rows 1 to 3 hold null
	/// there, so reading [row, 0] for any row above 0 gives null rather than a scene.
	/// </summary>
	public const string startScene = SCENE_OVERVIEW;
	public const string homeScene = SCENE_OVERVIEW;
}
