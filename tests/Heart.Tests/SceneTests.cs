/*
 * Covers scene navigation in the simulated host: the start menu, loading a scene through the
 * loading scene, the navigator's grid of levels and conditions, the main info box with its reset
 * button, and options entries. Clicks are made by the text of a drawn control, and ClickAndLoad
 * then runs frames until the loading scene has given way.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests {
	/// <summary>
	/// The five condition term keys, in their expected top-to-bottom order on the start menu.
	/// </summary>
	static readonly string[] conditions = { DioramaInfo.TERM_HEALTHY, DioramaInfo.TERM_ARTEROSCLEROSIS, DioramaInfo.TERM_BLOOD_HIGH_PRESSURE, DioramaInfo.TERM_HEART_FAILURE, DioramaInfo.TERM_RYTHMIC_FAILURE };

	static LanguageTerm Term(string key) => Language.actualCoreLanguage.GetTerm(key);
	/// <summary>
	/// Returns null when no control of that kind and text was drawn, which the tests use to check
	/// presence.
	/// </summary>
	static Player.Control Drawn(string kind, string text) => Player.controls.Find(c => c.kind == kind && c.text == text);

	static void ClickAndLoad(string text){
		// The text is also the failure message, naming the control that could not be clicked.
		Assert.True(Host.Click(text), text);
		Sim.WhileLoading();
	}

	[Fact]
	public void StartMenuShowsTheFiveConditionsStackedAndTheStartText(){
		Sim.Start(DioramaInfo.startScene);
		Player.Frame();
		float[] ys = conditions.Select(key => Drawn("Button", Term(key).title).rect.y).ToArray();
		// Being equal to its sorted distinct values means strictly increasing: each condition lies
		// below the one before it, and no two share a row.
		Assert.Equal(ys.OrderBy(y => y).Distinct(), ys);
		Assert.NotNull(Drawn("Label", Term("heart_start_title").title));
		Assert.NotNull(Drawn("Label", Term("heart_start_title").GetParagraphText(0)));
	}

	[Fact]
	public void ClickingAnEntryLoadsItsSceneThroughTheLoadingScene(){
		Sim.Start(DioramaInfo.startScene);
		Assert.True(Host.Click(Term(DioramaInfo.TERM_ARTEROSCLEROSIS).title));
		Player.Frames(10); // the background fades out over SceneManager.fadeTime before the target loads
		Assert.Equal(SceneManager.loadingScene, Application.loadedLevelName);
		Sim.WhileLoading();
		Assert.Equal(DioramaInfo.SCENE_COMPLETE_ARTEROSCLEROSIS, Application.loadedLevelName);
		Assert.True(Background.instance.fadeInEnabled);
		Assert.NotNull(Drawn("Label", Term(DioramaInfo.TERM_ARTEROSCLEROSIS).title));
	}

	[Fact]
	public void AnEntryClickIsIgnoredWhilePrivilegesAreActive(){
		Sim.Start(DioramaInfo.startScene);
		UserInteraction.areTherePrivileges = true;
		ClickAndLoad(Term(DioramaInfo.TERM_HEALTHY).title);
		// With privileges active, the click and the loading frames leave the start scene in place.
		Assert.Equal(DioramaInfo.startScene, Application.loadedLevelName);
	}

	[Fact]
	public void ACutSceneLiesInItsConditionsColumnOfTheGrid(){
		Sim.Start(DioramaInfo.SCENE_CUT_HEART_FAILURE);
		Assert.True(SceneManager.CheckScenePosition());
		Assert.Equal(4, SceneManager.GetActualScenePositionX());
		Assert.Equal(1, SceneManager.GetActualScenePositionY());
	}

	[Fact]
	public void NavigatorReachesAnotherLevelAnotherConditionAndHome(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		ClickAndLoad("Cut");
		Assert.Equal(DioramaInfo.SCENE_CUT_HEALTHY, Application.loadedLevelName);
		ClickAndLoad(Term(DioramaInfo.TERM_HEART_FAILURE).title);
		Assert.Equal(DioramaInfo.SCENE_CUT_HEART_FAILURE, Application.loadedLevelName);
		ClickAndLoad("Home");
		Assert.Equal(DioramaInfo.homeScene, Application.loadedLevelName);
	}

	[Fact]
	public void NavigatorSkipsAnEmptyGridCell(){
		SceneTermLink net = DioramaInfo.sceneStructure[2, 1];
		// The grid is static, so the cell is put back in finally for later tests.
		DioramaInfo.sceneStructure[2, 1] = null;
		try {
			Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
			Player.Frame();
			// The neighbouring cell's button is still drawn while the emptied one is not.
			Assert.NotNull(Drawn("Button", "Cell"));
			Assert.Null(Drawn("Button", "Net"));
		} finally {
			DioramaInfo.sceneStructure[2, 1] = net;
		}
	}

	[Fact]
	public void MainInfoBoxShowsTheSceneTextAndItsResetButtonReloadsTheScene(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		Player.Frame();
		LanguageTerm term = Term(DioramaInfo.TERM_HEALTHY);
		Assert.NotNull(Drawn("Label", term.title));
		Assert.NotNull(Drawn("Label", term.sceneRelatedContent.paragraphs[0].text));
		Sim.Trace.Clear();
		ClickAndLoad("Reset scene");
		// Reset passes through the loading scene and reloads the same scene: exactly these two
		// load lines, in this order.
		Assert.Equal(new[] { "scene load scene_loading", "scene load " + DioramaInfo.SCENE_COMPLETE_HEALTHY }, Sim.Trace.Where(l => l.StartsWith("scene load")));
	}

	[Fact]
	public void MainInfoBoxDrawsWithoutATermInTheTutorialSceneAndStillResets(){
		Sim.Start(Tutorial.tutorialScene);
		Player.Frame();
		Assert.DoesNotContain(Sim.Trace, l => l.StartsWith("error:"));
		ClickAndLoad("Reset scene");
		Assert.Equal(Tutorial.tutorialScene, Application.loadedLevelName);
		Assert.DoesNotContain(Sim.Trace, l => l.StartsWith("error:"));
	}

	[Fact]
	public void AnOptionsEntryRegistersItselfAndTheBoxCallsIt(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		object called = null;
		// The constructor itself adds the entry to OptionsMenu.entries, and the box passes the
		// entry to its callFunction.
		OptionsEntry entry = new OptionsEntry("test_entry", "test") { text = "Test entry", callFunction = o => called = o };
		Assert.Contains(entry, OptionsMenu.entries);
		Player.Frame();
		Assert.True(Host.Click("Test entry"));
		Assert.Same(entry, called);
		// Loading a level drops the entry from the registered list.
		Application.LoadLevel(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		Assert.DoesNotContain(entry, OptionsMenu.entries);
	}
}
