/*
 * Tests the start screen without a window: each test starts the simulation on the start scene,
 * steps frames through Player, clicks controls by caption through Host, and checks the controls
 * each frame drew. Static flags such as WelcomeScreen.wasShown and the notification requests are
 * set before frames run, so the next frame sees them.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests {
	/// <summary>
	/// Matches both the control kind and its exact text, so a button and a label with the same
	/// caption are told apart.
	/// </summary>
	static bool Drawn(string kind, string text) => Player.controls.Exists(c => c.kind == kind && c.text == text);

	[Fact]
	public void WelcomeScreenShowsOnAFirstStartAndNotAfterDontShowAgain(){
		WelcomeScreen.wasShown = false;
		Sim.Start(DioramaInfo.startScene, welcome: true);
		Player.Frame();
		string title = Language.actualCoreLanguage.GetTerm("core_welcome").title;
		Assert.True(Drawn("Label", title));
		Assert.True(Host.Click("Don't show again"));
		Player.Frame();
		Assert.False(Drawn("Label", title));
		Assert.Contains("dontShowWelcomeScreenV2", File.ReadAllText(PlayerPrefs.path));

		WelcomeScreen.wasShown = false; // a new run of the program
		// With wasShown cleared, only the preference written above can keep the welcome screen
		// hidden on this start.
		Host.Start(false, DioramaInfo.startScene);
		Player.Frame();
		Assert.False(Drawn("Label", title));
	}

	[Fact]
	public void RequestedUpdateNoticeOpensAndTheNewsWaitForIt(){
		Sim.Start(DioramaInfo.startScene);
		UpdateNotification.notificationRequest = NewsNotification.notificationRequest = true;
		// Both notices are requested at once; the update notice shows first and the news stay
		// hidden until it is dismissed with OK.
		Player.Frames(2);
		string news = Language.actualCoreLanguage.GetTerm("core_news").title;
		Assert.True(Drawn("Label", Language.actualCoreLanguage.GetTerm("core_update").title));
		Assert.False(Drawn("Label", news));
		Assert.True(Host.Click("OK"));
		Player.Frames(2);
		Assert.True(Drawn("Label", news));
	}

	[Fact]
	public void EscapeOpensTheQuitBoxAndEscapeAgainClosesIt(){
		Sim.Start(DioramaInfo.startScene);
		Player.KeyDown(KeyCode.Escape);
		Player.Frames(2);
		Assert.True(Drawn("Button", "Quit"));
		Player.KeyDown(KeyCode.Escape);
		Player.Frames(2);
		Assert.False(Drawn("Button", "Quit"));
	}

	[Fact]
	public void QuitBoxCancelClosesItAndQuitEndsTheProgram(){
		Sim.Start(DioramaInfo.startScene);
		Player.KeyDown(KeyCode.Escape);
		Player.Frames(2);
		Assert.True(Host.Click("Cancel"));
		Player.Frame();
		Assert.False(Drawn("Button", "Quit"));
		// Cancel only closes the box and must not request a quit.
		Assert.False(Player.quitRequested);
		Player.KeyDown(KeyCode.Escape);
		Player.Frames(2);
		Assert.True(Host.Click("Quit"));
		Assert.True(Player.quitRequested);
	}
}
