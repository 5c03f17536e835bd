/*
 * Converts 0–100 percent values into 0–1 positions on channels of two child MegaMorph components,
 * and passes grey or colour requests to the TextureChanger on the cholesterin child; Start looks
 * these up by name and must run before any setter.
 */
using UnityEngine;

public class AnimationBridge : MonoBehaviour {

	public MegaMorph cholesterin;
	public MegaMorph kapillare;
	public TextureChanger changer;

	// Use this for initialization
	void Start ()	{
		cholesterin = transform.Find("cholesterin").GetComponent<MegaMorph>();
		kapillare = transform.Find("kapillare").GetComponent<MegaMorph>();

		changer = cholesterin.GetComponent<TextureChanger>();
	}
	
	
	
	public void SetAnimationPercent(float percent) {
		print("no function");
	}
	public void SetCrampPercent(float percent) {
		// Exactly 100 becomes 99.9, so SetAnim receives 0.999, never 1.0.
		if (percent == 100) percent = 99.9f;
		kapillare.SetAnim(0, percent/100);
		kapillare.SetAnim(3, percent/100);
	}
	public void SetArterosclerosisPercent(float percent) {
		// Same cap; one value drives four channels across both morphs.
		if (percent == 100) percent = 99.9f;
		kapillare.SetAnim(1, percent/100);
		kapillare.SetAnim(2, percent/100);
		cholesterin.SetAnim(0, percent/100);
		cholesterin.SetAnim(1, percent/100);
	}

	public void SetCholesterinGreyPercent(float percent) {
		changer.becomeGrey(percent);
	}
	public void ResetCholesterin() {
		changer.becomeColored();
	}
}
