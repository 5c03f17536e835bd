/*
 * Checks the start of the core and the framework under it: the components and objects the core
 * object receives, module discovery by reflection, the EventDispatcher when listeners are added or
 * removed during a dispatch, the debug panel opened by a typed key sequence, and a timed text
 * message. Scene tests go through Sim.Start. The dispatcher tests call ClearListeners twice before
 * starting, because FirstClearKeepsTheListenersMadeBeforeIt shows that the first clear after
 * firstClear is false keeps the existing listeners.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The core start and the framework under it: GlobalControl, ExternalCoreStarter, CoreModules,
/// EventDispatcher, CoreDebug, BlendingTextMessage.
/// </summary>
public class CoreTests {

	/// <summary>
	/// This type has a moduleName but no moduleVersion, so ReflectModule logs the missing field and
	/// does not register it.
	/// </summary>
	public class NoVersionModule {
		public static string moduleName = "No Version";
	}

	/// <summary>
	/// Each key is pressed on its own frame, in order.
	/// </summary>
	static void Keys(params KeyCode[] keys){
		foreach (KeyCode key in keys) {
			Player.KeyDown(key);
			Player.Frame();
		}
	}

	[Fact]
	public void CoreStartAddsItsComponentsObjectsAndTerms(){
		CoreDebug.showDebugWindow = false;
		Sim.Start(DioramaInfo.startScene);
		GameObject core = GlobalControl.instanceGameObject;
		Assert.Equal("GlobalControl", core.name);
		Assert.NotNull(core.GetComponent<UserInteraction>());
		Assert.NotNull(core.GetComponent<UserInputInfo>());
		Assert.NotNull(core.GetComponent<MainInfoBox>());
		Assert.NotNull(core.GetComponent<Navigator>());
		Assert.NotNull(core.GetComponent<ThumbnailCreator>());
		Assert.NotNull(Background.instance);
		Assert.NotNull(GameObject.Find("_modules"));
		LanguageParagraph first = Language.actualCoreLanguage.GetTerm("core_system").contents[0].paragraphs[0];
		// The first paragraph of the core_system term must be marked needsEditing and must not be
		// empty.
		Assert.True(first.needsEditing);
		Assert.NotEqual("", first.text);
		Assert.DoesNotContain(Sim.Trace, l => l.StartsWith("error:"));
	}

	[Fact]
	public void AScreenSizeChangeRefitsTheBoxesAndTheBackground(){
		Sim.Start(DioramaInfo.SCENE_COMPLETE_HEALTHY);
		Screen.SetResolution(2048, 768, false);
		// One frame picks up the new resolution; the info box then starts at 1% of the 2048-pixel
		// width, which is 20.48.
		Player.Frame();
		Assert.Equal(0.01f * 2048, MainInfoBox.instance.bounds.x, 3);
		Assert.Equal(2050f / 2048 * 2 * 2048 / 768, Background.instance.transform.localScale.x, 3);
	}

	[Fact]
	public void ExternalCoreStarterLoadsLanguagesInAwakeAndModulesInStart(){
		Sim.Start(DioramaInfo.startScene);
		Player.Reset();
		// The language is cleared so that the check below shows ExternalCoreStarter loading it
		// again.
		Language.actualCoreLanguage = null;
		GameObject starter = new GameObject("starter");
		starter.AddComponent<ExternalCoreStarter>();
		// The language is loaded as soon as the component is added, before any frame runs.
		Assert.Equal("Heart", Language.actualCoreLanguage.GetTerm("core_system").title);
		Assert.Null(GameObject.Find("_modules"));
		Player.Frame();
		// Modules appear only after a frame, as a root object with no parent.
		Assert.Null(GameObject.Find("_modules").transform.parent);
		Assert.True((bool)SocialLinkControl.instance);
	}

	[Fact]
	public void ModulesAreFoundByReflectionAndAMissingFieldIsLogged(){
		Sim.Start(DioramaInfo.startScene);
		Assert.False(CoreModules.termEditor);
		Assert.True(CoreModules.sketch && CoreModules.socialLink);
		Assert.Single(CoreModules.moduleInfos, m => m.name == SocialLinkControl.moduleName);

		MethodInfo reflect = typeof(CoreModules).GetMethod("ReflectModule", BindingFlags.NonPublic | BindingFlags.Static);
		// The private ReflectModule is called through reflection with the type's
		// assembly-qualified name, and it returns true.
		Assert.True((bool)reflect.Invoke(null, new object[] { typeof(NoVersionModule).AssemblyQualifiedName }));
		Assert.True(Sim.Traced("misses static Field 'moduleVersion'"));
		Assert.DoesNotContain(CoreModules.moduleInfos, m => m.name == "No Version");
	}

	[Fact]
	public void ListenerRemovedDuringDispatchIsRemovedAfterIt(){
		EventDispatcher.ClearListeners();
		// The second clear removes the listeners that the first clear after firstClear is reset
		// may keep.
		EventDispatcher.ClearListeners();
		int once = 0, every = 0;
		Action<CoreEvent> removeSelf = null;
		removeSelf = e => { once++; EventDispatcher.RemoveEventListener("ping", removeSelf); };
		EventDispatcher.AddEventListener("ping", removeSelf);
		EventDispatcher.AddEventListener("ping", e => every++);
		EventDispatcher.AddEventListener("pong", e => every += 10);
		EventDispatcher.DispatchEvent("ping");
		EventDispatcher.DispatchEvent("ping");
		// removeSelf removes itself during the first dispatch, so it runs once, and the other ping
		// listener runs on both dispatches, while the pong listener is never called.
		Assert.Equal(1, once);
		Assert.Equal(2, every);
	}

	[Fact]
	public void ListenersMayDispatchAddAndRemoveDuringADispatch(){
		EventDispatcher.ClearListeners();
		EventDispatcher.ClearListeners();
		int first = 0, last = 0, pang = 0;
		Action<CoreEvent> removeFirst = null, removeLast = null, removePang = null;
		removeFirst = e => { first++; EventDispatcher.RemoveEventListener("ping", removeFirst); };
		removeLast = e => { last++; EventDispatcher.RemoveEventListener("ping", removeLast); };
		removePang = e => { pang++; EventDispatcher.RemoveEventListener("pang", removePang); };
		EventDispatcher.AddEventListener("ping", removeFirst);
		// This listener dispatches pong inside the ping dispatch, and the pong listener then adds
		// removePang, once for each ping dispatch.
		EventDispatcher.AddEventListener("ping", e => EventDispatcher.DispatchEvent("pong"));
		EventDispatcher.AddEventListener("ping", removeLast);
		EventDispatcher.AddEventListener("pong", e => EventDispatcher.AddEventListener("pang", removePang));
		EventDispatcher.DispatchEvent("ping");
		EventDispatcher.DispatchEvent("ping");
		// The listeners that remove themselves before and after the nested dispatch each run only
		// once.
		Assert.Equal(new[] { 1, 1 }, new[] { first, last });
		EventDispatcher.DispatchEvent(new CoreEvent("pang"));
		EventDispatcher.DispatchEvent(new CoreEvent("pang"));
		Assert.Equal(2, pang);
	}

	[Fact]
	public void FirstClearKeepsTheListenersMadeBeforeIt(){
		EventDispatcher.ClearListeners();
		// firstClear is set to false through reflection so that the next clear acts as the first
		// one.
		typeof(EventDispatcher).GetField("firstClear", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		int calls = 0;
		EventDispatcher.AddEventListener("ping", e => calls++);
		EventDispatcher.ClearListeners();
		EventDispatcher.DispatchEvent("ping");
		EventDispatcher.ClearListeners();
		EventDispatcher.DispatchEvent("ping");
		// The first clear kept the listener, so the first ping counts; the second clear removed
		// it.
		Assert.Equal(1, calls);
	}

	[Fact]
	public void TypingDebugInTheEditorOpensThePanelAndCloseEndsIt(){
		CoreDebug.showDebugWindow = false;
		// The window flag is static, so it is cleared before starting in editor mode.
		Sim.Start(DioramaInfo.startScene, editor: true);
		Keys(KeyCode.D, KeyCode.E, KeyCode.B, KeyCode.U, KeyCode.G);
		Player.Frame();
		Assert.NotNull(GlobalControl.instance.GetComponent<CoreDebug>());
		// The open panel shows the current number of GUI objects.
		Assert.Contains(Player.controls, c => c.text == "count: " + GUIObject.GetGUIObjectList().Length);

		Assert.True(Host.Click("show logs"));
		Assert.NotNull(Debugger.instance);
		Assert.True(Host.Click("x"));
		// Clicking x closes the panel and removes the CoreDebug component.
		Assert.False(CoreDebug.showDebugWindow);
		Assert.Null(GlobalControl.instance.GetComponent<CoreDebug>());
	}

	[Fact]
	public void AWrongKeyBreaksTheDebugSequence(){
		CoreDebug.showDebugWindow = false;
		Sim.Start(DioramaInfo.startScene, editor: true);
		// An X typed between E and B means that D, E, B, U, G never arrive in sequence, so no
		// panel opens.
		Keys(KeyCode.D, KeyCode.E, KeyCode.X, KeyCode.B, KeyCode.U, KeyCode.G);
		Assert.Null(GlobalControl.instance.GetComponent<CoreDebug>());
	}

	[Fact]
	public void TextMessageShowsAndFadesOutInAboutASecond(){
		Sim.Start(DioramaInfo.startScene);
		BlendingTextMessage.SetTextMessage("Saved");
		Player.Frame();
		Assert.Contains(Player.controls, c => c.kind == "Label" && c.text == "Saved");
		Player.Frames(31);
		// Within 31 frames after the label appears, the message object has removed itself.
		Assert.Null(GameObject.Find("BlendingTextMessage"));
	}
}
