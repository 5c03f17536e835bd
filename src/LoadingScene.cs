using UnityEngine;

/// <summary>
/// Added by GlobalControl in "scene_loading": loads the scene SceneManager.LoadNewScene asked for
/// (the start scene if none was asked for), once the background has faded out.
/// </summary>
public class LoadingScene : MonoBehaviour {

	private bool fadeStarted;

	public void Update (){
		if (Background.instance && !fadeStarted) {
			fadeStarted = true;
			Background.instance.StartFadeOut (SceneManager.fadeTime);
		}
		if (Background.instance && Background.instance.fadeOutEnabled) {
			return;
		}
		SceneManager.fadeInRequested = true;
		Application.LoadLevel (SceneManager.nextScene ?? DioramaInfo.startScene);
	}
}
