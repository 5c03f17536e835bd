/*
 * Shows one full-screen text message that fades out. SetTextMessage creates the shared object if
 * needed, stores the text in static fields and resets opacity to 1. Each Update subtracts frame
 * time, so after about one second the object destroys itself.
 */
using UnityEngine;

public class BlendingTextMessage : MonoBehaviour {

	public static BlendingTextMessage instance;
	
	private static string message;
	private static float alpha;

	private GUIStyle style;
	
	public static void SetTextMessage (string message) {
		if (instance == null) {
			instance = new GameObject ("BlendingTextMessage").AddComponent <BlendingTextMessage>();
		}
		BlendingTextMessage.message = message;
		alpha = 1;
	}

	public void Update () {
		alpha -= Time.deltaTime;
		if (alpha <= 0) {
			Destroy (gameObject);
		}
	}

	public void OnGUI () {	
		// set z index
		GUI.depth = -99999;
		
		// make transparent
		Layout.SetGUITransparency (alpha);
		
		// get the style and set a few properties
		style = Layout.global_style_text_fullscreen;
		style.alignment = TextAnchor.MiddleCenter;
		
		// draw the text
		GUI.Label (new Rect (0, 0, Screen.width, Screen.height), message, style);
	}
	
}
