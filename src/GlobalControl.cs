/*
 * Sets up and runs each scene's shared state. Awake resets static subsystems, clears every event
 * listener and re-registers the restart handler, loads languages, adds scene-dependent components,
 * then builds the background, camera and modules as children. Update handles the first click in
 * presentation mode, player-pref wiping, settings, queued welcome, update and news popups, the
 * Escape quit dialog and a rebuild of components once languages finish loading. The static
 * isPaused, sound and presentationMode flags are read and written by other classes.
 */
using UnityEngine;

public class GlobalControl : EventDispatcher {

	#region Location
	public const string xMLEditorSaveLocation = "http://intranet.example/xmleditor_new/save.php";
	public const string xMLEditorLoadLocation = "http://intranet.example/xmleditor_new/";
	public const string dataLocation = "http://intranet.example/data/";
	#endregion

	#region App Info
	public static bool isMobile;
	#endregion

	public static bool isPaused;
	public static bool sound = true;
	public static GameObject instanceGameObject;
	public static bool presentationMode;
	
	public static GlobalControl instance;

	public bool deletePlayerPrefs;
	public bool restartSceneByGlobalControl = true;

	private static bool loadingExternalLanguages;
	/// <summary>
	/// Being static, it stays false after the first click even across scene loads.
	/// </summary>
	private static bool waitForFirstClick = true;

	private void BuildCoreObject(){
		
		GameObject background = Instantiate (ResourceSupplier.LoadResource("core/global/background",typeof(GameObject))) as GameObject;
		background.transform.parent = transform;
		
		GameObject camera = Instantiate (ResourceSupplier.LoadResource("core/global/coreCamera",typeof(GameObject))) as GameObject;
		camera.transform.parent = transform;
		
	
		CoreModules.LoadModules(transform);
	}

	public void  Awake (){

		// In presentation mode the scene starts paused until the first mouse click.
		if (presentationMode && waitForFirstClick) {
			isPaused = true;
		}

		// Cleared on load so prefs are wiped only when the flag is set while running.
		deletePlayerPrefs = false;
		
		#region AppInfo
		isMobile = (Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer);
		#endregion

		Settings.Init ();

		Layout.Init ();

		OptionsMenu.Init();

		TextObject.Reset ();
		GUIObject.Reset ();
		
		UserInteraction.Reset();
		
		InfoBox.ResetBoxData ();
		Marker.ResetLists ();

		// Every listener registered before this point is dropped, so subscribers must register
		// later, for example in Start.
		EventDispatcher.ClearListeners ();
		EventDispatcher.AddEventListener(SceneEvent.RESTART_SCENE,RestartScene);

		Language.LoadLanguages (); //core
		
		Language.actualCoreLanguage.GetTerm ("core_system").contents [0].paragraphs [0].needsEditing=true;
		// Start options are applied after the presentation-mode check, so their paused value wins.
		if (StartOptions.currentOptions != null) {
			isPaused = StartOptions.currentOptions.paused;
		}
		
		//create Components dependend on load termine
		CreateComponents ();

		// Components added in CreateComponents run their Awake immediately, before instance is
		// set, so they cannot rely on GlobalControl.instance there.
		instance = this;
		instanceGameObject = gameObject;
		
		BuildCoreObject ();

		GlobalLightSettings.Init();
	}
	
	/// <summary>
	/// The loading scene gets only LoadingScene; other scenes get interaction and input info, and
	/// scenes in the structure or the tutorial also get the info box, navigator and either Tutorial
	/// or ThumbnailCreator.
	/// </summary>
	public void CreateComponents(){

		if (Application.loadedLevelName == SceneManager.loadingScene) {
			gameObject.AddComponent<LoadingScene>();
		} else {
			if (CoreDebug.showDebugWindow) {
				gameObject.AddComponent<CoreDebug>();
			}
			
			gameObject.AddComponent<UserInteraction>();

			// The welcome screen is requested only if not yet shown, not turned off in prefs, and
			// not in presentation mode.
			if(!WelcomeScreen.wasShown && !PlayerPrefsX.GetBool("dontShowWelcomeScreenV2") && !presentationMode){
				WelcomeScreen.requestToShow = true;
			}

			gameObject.AddComponent <UserInputInfo> ();
			if(Tutorial.isTutorialScene || SceneManager.CheckScenePosition()){
				gameObject.AddComponent <MainInfoBox> ();
				gameObject.AddComponent <Navigator>();	
				
				if (Tutorial.isTutorialScene) {
					gameObject.AddComponent<Tutorial>();
				}else{
					gameObject.AddComponent <ThumbnailCreator>();
				}
			}else {
				Debug.Log("this is a external startScene (not in scene sctructure)");
			}		
		}
	}
	
	public void Update(){
		
		if (presentationMode && waitForFirstClick) {
			if(Input.GetMouseButtonDown(0)){
				waitForFirstClick = false;
				isPaused = false;
			}
		}

		if(deletePlayerPrefs){
			PlayerPrefs.DeleteAll();
			deletePlayerPrefs = false;

			Settings.Init();
		}

		Settings.Update();
		
		if (Application.loadedLevelName != SceneManager.loadingScene) {
			// The welcome screen takes priority; an update notice needs it inactive, and news
			// needs both it and the update notice inactive.
			if (WelcomeScreen.requestToShow) {
				gameObject.AddComponent<WelcomeScreen>();
			} else {
				
				if (UpdateNotification.notificationRequest && !WelcomeScreen.isActive) {
					gameObject.AddComponent<UpdateNotification>();
				}
				if (NewsNotification.notificationRequest && !WelcomeScreen.isActive && !UpdateNotification.isActive) {
					gameObject.AddComponent<NewsNotification>();	
				}
			}
		}
		
		// Escape opens the quit dialog or closes it if already present; this is skipped in the web
		// player.
		if(Input.GetKeyDown(KeyCode.Escape) && !Application.isWebPlayer){
			MessageBoxQuit msg = GetComponent <MessageBoxQuit> ();
			if (msg == null) {
				gameObject.AddComponent<MessageBoxQuit>();
			} else {
				msg.Close();
			}
		}
		
		CoreDebug.CheckForDebug ();
		
		// Once languages finish loading, components are created again.
		if (loadingExternalLanguages && Language.languagesLoaded) {
			loadingExternalLanguages=false;
			CreateComponents();
		}
	}
	
	public void OnGUI2(){
		
		GUILayout.BeginHorizontal ();
		if (presentationMode) {
			if (InfoBoxLayout.DrawButton ("End Presentation Mode")) {
				presentationMode = false;
			}
		} else {
			if (InfoBoxLayout.DrawButton ("Start Presentation Mode")) {
				presentationMode = true;	
			}
		}
		GUILayout.EndHorizontal ();
	}

	private void RestartScene(CoreEvent coreEvent){
		// Scenes can turn this off to handle restarts themselves.
		if (restartSceneByGlobalControl) {
			SceneManager.LoadNewScene (SceneManager.actualScene);
				isPaused=false;
		}
	}
}
