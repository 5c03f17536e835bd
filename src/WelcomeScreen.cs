using UnityEngine;

/// <summary>
/// Shown once per run on a start, unless "don't show again" was chosen before (the PlayerPrefs key
/// dontShowWelcomeScreenV2). GlobalControl adds it while requestToShow is set, so Awake clears it.
/// </summary>
public class WelcomeScreen : InfoBox {

	public static bool wasShown;
	public static bool requestToShow;

	private static WelcomeScreen instance;

	public static bool isActive {
		get { return instance != null; }
	}

	private LanguageTerm term;

	public override void Awake (){
		instance = this;
		requestToShow = false;
		wasShown = true;
		term = Language.actualCoreLanguage.GetTerm ("core_welcome");

		SetOptions (0, true, false);
		SetRelativeBounds (0.25f, 0.2f, 0.75f, 0.7f);
		base.Awake ();
		AddCloseIcon ();
		SetLayer (2);
		SetFocus ();
	}

	protected override string GetTitle (){
		return term.title;
	}

	protected override void DrawMainContent (){
		MainInfoBox.DrawParagraphs (term.contents [0]);
		InfoBoxLayout.DrawSpace ();
		if (InfoBoxLayout.DrawButton ("Don't show again")) {
			PlayerPrefsX.SetBool ("dontShowWelcomeScreenV2", true);
			Close ();
		}
		if (InfoBoxLayout.DrawButton ("Close")) {
			Close ();
		}
	}
}
