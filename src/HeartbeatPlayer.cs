/*
 * Plays heartbeat sounds in step with the oscilloscope's heart value, along with looping warning,
 * alert and death sounds, and draws a mute button while an alarm is active. Awake loads the shared
 * clips once into static fields and adds three looping sources: 0 warning, 1 alert, 2 death; beat
 * one-shots also play through source 0. Update runs a small state machine on osc.GetHeartValue,
 * playing the first beat above 0.35 and the second above 0.7 or when the value starts falling.
 * playWarning and the heart methods act on the static instance set in Awake.
 */
using UnityEngine;


public class HeartbeatPlayer : GUITextObject {
	public static HeartbeatPlayer instance;

	private float val = -1, lastVal = -1;
	private float offset1 = 0.35f;
	private float offset2 = 0.7f;

	public OscilloscopeFlow osc;

	/// <summary>
	/// 0 waits for a rise above offset1, 1 follows the first beat, 2 follows the second beat until
	/// the value falls.
	/// </summary>
	private int state;

	private bool oldGlobalSound;
	private bool showMuteButton;
	private float fadeOutVolume;
	private float waitForFadeOut;

	static AudioClip sound_beat00, sound_beat01, sound_warning, sound_alert, sound_death;
	AudioSource[] audioPlayer;
	private float volume = 0.5f;

	public float tempTime;
	public float pulse;

	private bool playHeatBeat = true;

	public bool pressed;

	public override void Awake(){

		instance = this;
		xmlID = "sound_control";
		
		if (sound_beat00 == null) {
			sound_beat00 = ResourceSupplier.LoadResource ("sounds/beat00", typeof(AudioClip)) as AudioClip;
			sound_beat01 = ResourceSupplier.LoadResource ("sounds/beat01", typeof(AudioClip)) as AudioClip;
			sound_warning = ResourceSupplier.LoadResource ("sounds/warning", typeof(AudioClip)) as AudioClip;
			sound_alert = ResourceSupplier.LoadResource ("sounds/alert", typeof(AudioClip)) as AudioClip;
			sound_death = ResourceSupplier.LoadResource ("sounds/death", typeof(AudioClip)) as AudioClip;
		}

		audioPlayer = new AudioSource[] {gameObject.AddComponent<AudioSource> (),gameObject.AddComponent<AudioSource> (), gameObject.AddComponent<AudioSource> ()};

		foreach (AudioSource a in audioPlayer) {
			a.playOnAwake = false;
			a.loop = true;
		}

		audioPlayer [0].clip = sound_warning;
		audioPlayer [1].clip = sound_alert;
		audioPlayer [2].clip = sound_death;

		SetSoundChange ();

		base.Awake ();
	}

	private void SetSoundChange(){
		oldGlobalSound = GlobalControl.sound;
		foreach(AudioSource a in audioPlayer){
			// The sources are muted by zero volume, not stopped, when global sound is off.
			a.volume = (oldGlobalSound)?volume:0;
		}
	}

	public static bool playWarning{
		set {
			if(value){
				instance.audioPlayer[0].Play();
				instance.showMuteButton = true;
			}else{
				instance.audioPlayer[0].Stop();
				instance.showMuteButton = false;
			}
		}
	}

	/// <summary>
	/// The alert starts only once; stopping the warning also halts the heartbeat.
	/// </summary>
	public void SetHeartAttack(){
		if (!instance.audioPlayer[1].isPlaying) {
			instance.audioPlayer [1].Play ();
			
			playWarning = false;
			instance.playHeatBeat = false;
		}
		// Shown after the warning is stopped, since stopping it hides the button.
		instance.showMuteButton = true;
	}

	public static void StopHeartAttack(){
		instance.audioPlayer[1].Stop();
		instance.audioPlayer[2].Stop();

		instance.playHeatBeat = true;
		instance.showMuteButton = false;
	}

	/// <summary>
	/// The death sound is heard at full volume for 5 seconds, then fades from 0.5 to 0 in about
	/// half a second.
	/// </summary>
	public void SetHeartExitus(){
		if (!instance.audioPlayer [2].isPlaying) {
			instance.audioPlayer [1].Stop();
			instance.audioPlayer [2].Play();
			playWarning = false;
			instance.showMuteButton = true;
			this.waitForFadeOut = 5.0f;
			this.fadeOutVolume = this.volume;
			instance.playHeatBeat = false;
		}
	}

	public void Update(){

		if(this.waitForFadeOut > 0){
			// Dividing by timeScale turns scaled frame time into real time, so the fade ignores
			// slow motion.
			this.waitForFadeOut -= Time.deltaTime / Time.timeScale;
		}else{
			this.fadeOutVolume = Mathf.Max(0,this.fadeOutVolume - Time.deltaTime / Time.timeScale);
		}
		// Volumes are set again every frame, so toggling GlobalControl.sound takes effect at once.
		audioPlayer[0].volume = (GlobalControl.sound)?volume:0;
		audioPlayer[1].volume = (GlobalControl.sound)?volume:0;
		audioPlayer[2].volume = (GlobalControl.sound)?fadeOutVolume:0;

		val = osc.GetHeartValue ();
		
		// Example values 0.2, 0.4, 0.8, 0.7: at 0.4 state goes 0 to 1 with beat00, at 0.8 it goes
		// to 2 with beat01, at 0.7 back to 0.
		if (state == 2 && val < lastVal)
			state = 0;
		
		if(this.playHeatBeat){
			switch (state) {
				case 0:
					if (val > offset1) {
						state = 1;
						audioPlayer[0].PlayOneShot(sound_beat00);
					}
				break;
				case 1:
					// If the value falls before reaching 0.7, beat01 still plays and state returns
					// to 0.
					if (val > offset2 || val < lastVal) {
						state = (val < lastVal) ? 0 : 2;
						audioPlayer[0].PlayOneShot(sound_beat01);
					}
				break;
			}
		}
			
		lastVal = val;

		this.highlightColorPumpTime += Time.deltaTime / Time.timeScale;
		// colorPump swings between 0 and 1 about every 1.26 seconds and tints the button's blue
		// channel.
		this.colorPump = Mathf.Sin (this.highlightColorPumpTime * 5.0f) / 2.0f + 0.5f;
	}

	private float highlightColorPumpTime;
	private float colorPump;

	public void OnGUI(){
	
		if (this.showMuteButton) {	
			Layout.SetGUIColorWithoutTransperency (new Color(1.0f,1.0f,colorPump,1.0f));	
			// RepeatButton fires every frame while held; pressed makes one hold toggle sound once,
			// cleared on a Repaint without the press.
			if (GUI.RepeatButton (bounds, (GlobalControl.sound)?Layout.icon_soundOn:Layout.icon_soundOff,GUI.skin.label)) {
				if (this.pressed == false) {
					GlobalControl.sound = !GlobalControl.sound;
					this.pressed = true;
				}
			} else if (Event.current.type == EventType.Repaint) {
				this.pressed = false;
			}
		}
	}

	public override void UpdateBounds(){
		float size = Mathf.Min (64,Screen.width*0.1f);
		// On 1280x720 the size is 64, x = 1280 - 422.4 - 64 - 10 = 783.6 and y ≈ 108.
		bounds = new Rect (Screen.width - Screen.width*0.33f - size - 10, Screen.height*0.14999998f, size, size);
	}
}
