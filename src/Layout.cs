using UnityEngine;

/// <summary>
/// The global GUI skin, text styles, sound icons and the user's font scaling. Init only builds
/// objects (it runs in Awake, outside OnGUI).
/// </summary>
public class Layout {

	public static bool mobileLayout;

	public static float userFontSizeMultiplicator = 1f;
	public static float userFontSizeExtraMultiplicator = 1f;

	public static GUIStyle global_style_text;
	public static GUIStyle global_style_text_fullscreen;
	public static GUIStyle global_style_headline_fullscreen;
	public static GUIStyle global_debug;
	public static GUIStyle navigator_style_arrow_right;

	public static Texture2D icon_soundOn;
	public static Texture2D icon_soundOff;

	private static GUISkin globalSkin;

	public static void Init (){
		globalSkin = ResourceSupplier.LoadResource ("core/global/skin", typeof(GUISkin)) as GUISkin;

		global_style_text = CreateStyle (14);
		global_style_text_fullscreen = CreateStyle (20);
		global_style_headline_fullscreen = CreateStyle (28);
		global_debug = CreateStyle (10);
		navigator_style_arrow_right = CreateStyle (14);

		icon_soundOn = ResourceSupplier.LoadTexture2D ("core/global/icons/soundOn");
		icon_soundOff = ResourceSupplier.LoadTexture2D ("core/global/icons/soundOff");
	}

	private static GUIStyle CreateStyle (int fontSize){
		GUIStyle style = new GUIStyle ();
		style.fontSize = Mathf.RoundToInt (fontSize * userFontSizeMultiplicator);
		style.wordWrap = true;
		return style;
	}

	public static GUISkin GetGlobalSkin (){
		return globalSkin;
	}

	public static void SetGUITransparency (float alpha){
		Color color = GUI.color;
		color.a = alpha;
		GUI.color = color;
	}

	/// <summary>
	/// Sets the GUI colour but keeps the current transparency.
	/// </summary>
	public static void SetGUIColorWithoutTransperency (Color color){
		color.a = GUI.color.a;
		GUI.color = color;
	}
}
