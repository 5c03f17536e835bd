/*
 * Draws a term's headline and first paragraph in a scroll view whose rect is rebuilt each frame
 * from screen fractions.
 */
using UnityEngine;

public class StartmenuText2 : GUITextObject {

	public GUISkin customSkin;

	public float x;
	public float y;
	public float width;
	public float height;
	public bool fixedSize;


	Font defaultFont;
	
	private float onScreenX;
	private float onScreenY;
	private float onScreenWidth;
	private float onScreenHeight;
	
	private Rect rectMain;
	private LayoutScrollView scrollView = new LayoutScrollView();
	
	public override void Start(){
		base.Start();
		// Start clears fixedSize, so from then on width follows the screen width.
		fixedSize = false;
	}



	public void OnGUI(){

		depth = GUI.depth;

		CoreModules.AddDisplayTermEdit (new Vector2(rectMain.x, rectMain.y), languageTerm, true, false);

		GUI.skin = Layout.GetGlobalSkin ();

		GUILayout.BeginArea (rectMain);

			InfoBoxLayout.DrawHeadline(languageTerm.title);

			// Scrolling is locked while UserInteraction.areTherePrivileges is set.
			scrollView.locked = UserInteraction.areTherePrivileges;
			scrollView.BeginScrollView (rectMain, false);

				GUILayout.Label (languageTerm.GetParagraphText(0),Layout.global_style_text);

			scrollView.EndScrollView ();

		GUILayout.EndArea ();
	}
	
	public void Update () {
		UpdateBounds ();
	}
	
	public override void UpdateBounds(){
		onScreenX = Screen.width * x;
		onScreenY = Screen.height * y;

		if (fixedSize) {
			onScreenWidth = 1024f*width;	
		}else{
			onScreenWidth = Screen.width * width;
		}

		// A height of 0 means a fixed 100 pixels; otherwise it is a screen fraction.
		if (height == 0f) {
			onScreenHeight = 100f;	
		}else{
			onScreenHeight = Screen.height * height;
		}
		
		rectMain = new Rect (onScreenX, onScreenY, onScreenWidth, onScreenHeight);
		// 30 pixels are added, e.g. height 0.2 on 720 pixels gives 144 + 30 = 174.
		rectMain.height += 30f;
		base.bounds = rectMain;
	}
}
