using UnityEngine;

/// <summary>
/// Tells that a newer version exists. GlobalControl adds it while notificationRequest is set, so
/// Awake clears the request. Nothing in this program sets it.
/// </summary>
public class UpdateNotification : InfoBox {

	public static bool notificationRequest;

	private static UpdateNotification instance;

	public static bool isActive {
		get { return instance != null; }
	}

	private LanguageTerm term;

	public override void Awake (){
		instance = this;
		notificationRequest = false;
		term = Language.actualCoreLanguage.GetTerm ("core_update");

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
