using UnityEngine;

/// <summary>
/// Shows the news text. GlobalControl adds it while notificationRequest is set, so Awake clears
/// the request. Nothing in this program sets it.
/// </summary>
public class NewsNotification : InfoBox {

	public static bool notificationRequest;

	private LanguageTerm term;

	public override void Awake (){
		notificationRequest = false;
		term = Language.actualCoreLanguage.GetTerm ("core_news");

		SetOptions (0, true, false);
		SetRelativeBounds (0.3f, 0.3f, 0.7f, 0.6f);
		base.Awake ();
		AddCloseIcon ();
	}

	protected override string GetTitle (){
		return term.title;
	}

	protected override void DrawMainContent (){
		MainInfoBox.DrawParagraphs (term.contents [0]);
		if (InfoBoxLayout.DrawButton ("OK")) {
			Close ();
		}
	}
}
