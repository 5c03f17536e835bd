/*
 * Shows a start-menu entry for one scene in the first row of DioramaInfo.sceneStructure: a title
 * button and an arrow button that load that scene unless UserInteraction.areTherePrivileges is
 * set. x, y and width are screen fractions that UpdateBounds turns into pixel rects, and
 * PositionStartPoints may set x and y each frame.
 */
using UnityEngine;

public class StartmenuEntry : GUITextObject {
	public float x;
	public float y;
	public float width;
	public float height;

	
	private float onScreenX;
	private float onScreenY;
	private float onScreenWidth;
	private float onScreenHeight;

	private Rect rectBox;
	private Rect rectMain;
	
	private string textValue;
	
	public int sceneTermLinkIndex;

	private string sceneName;

	private LanguageTerm displayTerm;


	private GUIStyle s;

	
	public override void Awake(){
		xmlID = string.Empty;
		// sceneTermLinkIndex must be set before Awake, since the term and scene name are read only
		// here.
		displayTerm = DioramaInfo.sceneStructure[0,sceneTermLinkIndex].term;
		sceneName = DioramaInfo.sceneStructure[0,sceneTermLinkIndex].sceneName;
		base.Awake();
	}
	
	public override void Start(){
		base.Start();
	
		UpdateBounds();		
	}
	
	public void OnGUI(){

		// The term edit handle sits 25 pixels left of the title.
		CoreModules.AddDisplayTermEdit (new Vector2(rectMain.x - 25f, rectMain.y), displayTerm, true, false);

		GUI.color=Color.white;

		if (GUI.Button (rectMain, displayTerm.title, s)) {
			if (!UserInteraction.areTherePrivileges) {
				SceneManager.LoadNewScene (sceneName);
			}
		}

		
		if (GUI.Button (rectBox, string.Empty,Layout.navigator_style_arrow_right)) {
			if (!UserInteraction.areTherePrivileges) {
				SceneManager.LoadNewScene (sceneName);
			}
		}
	}
	
	public override void UpdateBounds(){
		s = new GUIStyle (Layout.global_style_headline_fullscreen);
		s.alignment=TextAnchor.UpperLeft;
		
		// lineHeight is the pixel height of one line of the headline style.
		float lineHeight = s.CalcHeight (new GUIContent ("test"), 1000);
		
		onScreenX = Screen.width * x;
		onScreenY = Screen.height * y;
		onScreenWidth = Screen.width * width;
		onScreenHeight = Screen.height * lineHeight;
		
		// The arrow square is 65% of a line; with lineHeight 40 on a 720-pixel screen it is 26
		// pixels, moved down 1.8 + 6 pixels.
		rectBox = new Rect (onScreenX, onScreenY + 0.0025f*Screen.height + 0.15f*lineHeight, lineHeight * 0.65f, lineHeight * 0.65f);
		// The title starts 0.3 lines to the right of the arrow's left edge.
		rectMain = new Rect (onScreenX + 0.3f * lineHeight, onScreenY, onScreenWidth, lineHeight);
		base.bounds = rectMain;
	}
}
