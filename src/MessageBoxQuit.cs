/*
 * Quit confirmation box: Awake loads the quit term and sets the box up, and each draw shows the
 * term's first paragraph above Quit, which ends the application, and Cancel, which closes the box.
 */
using UnityEngine;

/// <summary>
/// Asks whether to quit; Escape (GlobalControl) opens it and closes it again.
/// </summary>
public class MessageBoxQuit : InfoBox {

	private LanguageTerm term;

	public override void Awake (){
		term = Language.actualCoreLanguage.GetTerm ("core_quit");

		SetOptions (0, true, false);
		SetRelativeBounds (0.35f, 0.35f, 0.65f, 0.55f);
		base.Awake ();
		SetLayer (2);
		SetFocus ();
	}

	protected override string GetTitle (){
		return term.title;
	}

	protected override void DrawMainContent (){
		// Only the first entry of the term's contents is drawn.
		MainInfoBox.DrawParagraphs (term.contents [0]);
		GUILayout.BeginHorizontal ();
		if (InfoBoxLayout.DrawButton ("Quit")) {
			Application.Quit ();
		}
		if (InfoBoxLayout.DrawButton ("Cancel")) {
			Close ();
		}
		GUILayout.EndHorizontal ();
	}
}
