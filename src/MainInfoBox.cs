using UnityEngine;

/// <summary>
/// The info box of a grid scene: the scene's title and its scene-related paragraphs, a reset
/// button that restarts the scene (highlighted when highlightResetButton is set) and the options
/// menu entries. With dontShowContent (start menu) the box is not drawn. Outside the grid (the
/// tutorial scene) there is no term: the box has no title or paragraphs.
/// </summary>
public class MainInfoBox : InfoBox {

	public static MainInfoBox instance;

	public LanguageTerm languageTerm;
	public bool dontShowContent;
	public bool highlightResetButton;

	public override void Awake (){
		instance = this;
		SceneTermLink link = SceneManager.GetActualSceneTermLink ();
		languageTerm = link == null ? null : link.term;

		SetOptions (0, true, false);
		SetRelativeBounds (0.01f, 0.02f, 0.3f, 0.6f);
		base.Awake ();
		SetScrollable (true, false);
	}

	public override void OnGUI (){
		if (!dontShowContent) {
			base.OnGUI ();
		}
	}

	protected override string GetTitle (){
		return languageTerm == null ? "" : languageTerm.title;
	}

	protected override void DrawMainContent (){
		if (languageTerm != null) {
			DrawParagraphs (languageTerm.sceneRelatedContent);
		}

		InfoBoxLayout.DrawSpace ();
		Color color = GUI.color;
		if (highlightResetButton) {
			GUI.color = Color.red;
		}
		if (InfoBoxLayout.DrawButton ("Reset scene")) {
			EventDispatcher.DispatchEvent (SceneEvent.RESTART_SCENE);
		}
		GUI.color = color;

		foreach (OptionsEntry entry in OptionsMenu.entries) {
			if (GUILayout.Button (new GUIContent (entry.text, entry.icon))) {
				entry.callFunction (entry);
			}
		}
	}

	/// <summary>
	/// Draws the paragraphs of a term's content: headlines as headlines, the others as text.
	/// </summary>
	public static void DrawParagraphs (LanguageContent content){
		if (content == null || content.paragraphs == null) {
			return;
		}
		foreach (LanguageParagraph paragraph in content.paragraphs) {
			if (paragraph.type == ParagraphType.HEADLINE) {
				InfoBoxLayout.DrawHeadline (paragraph.text);
			} else {
				InfoBoxLayout.DrawText (paragraph.text);
			}
		}
	}
}
