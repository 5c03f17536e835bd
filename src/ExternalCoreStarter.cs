/*
 * Boots the core when its object wakes: detects mobile platforms, initializes settings and layout,
 * resets static registries and event listeners, and loads languages; Start then loads the modules.
 */
using UnityEngine;

public class ExternalCoreStarter : MonoBehaviour {
	
	public void Awake () {

		// infos

		GlobalControl.isMobile = (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android);
		
		// settings
		Settings.Init ();
		Layout.Init ();

		// reset static data
		TextObject.Reset ();
		GUIObject.Reset ();
		UserInteraction.Reset ();
		InfoBox.ResetBoxData ();
		Marker.ResetLists ();

		// clear event listeners
		EventDispatcher.ClearListeners ();

		// load languages
		Language.LoadLanguages ();

	}
	public void Start () {
		CoreModules.LoadModules (null);
	}

}
