using UnityEngine;

public class Run : MonoBehaviour {
	
	public float value;
	
	public string futureAnim;
	
	public float time;
	
	public float val;
	
	public States state = States.walk;
	public enum States {
		stand_loop, stand_around, walk_slow, walk, jog, run, run_fast, infarkt
	}
	
	private int[] treshold = new int[7]{ 45, 50, 60, 80, 120, 140, 180}	;
	
	public int zone = 3; 
	
	public float factor = 2.0f; // changes walking loop duration (animation speed)
	 
	public void Start () {
		animation.CrossFade("walk_loop");
	}
	
	public void Update (){
		
		// billboarding
		transform.eulerAngles = new Vector3(0, 180f - CameraControl.instance.transform.eulerAngles.y, 0);
		
		// Setting value to -1 makes the first frame after a pause see a slider change, so the
		// state and speed are applied again after stopRunning zeroed every speed.
		if(GlobalControl.isPaused){
			stopRunning();
			value = -1;
			return;
		}
		
		// Crossfade between animations callback
		if(time != 0 && Time.time - time > 0.7f){
			animation.CrossFade(futureAnim);
			time = 0;
		} 
		
		if(HeartWidgetManager.bPMSlider.sliderValue != value)
		{
			value = HeartWidgetManager.bPMSlider.sliderValue;
			
			if(value < treshold[0]) {
				if(state != States.stand_loop) {
					state = States.stand_loop;
					animation.CrossFade("stand_Loop");
					zone = 0;
					// No transition follows the stand loop, so a pending one is dropped.
					time = 0;
				}
			}
			else if(value < treshold[1]) {
				if(state != States.stand_around) {
					// The States order follows the gait order, so this comparison tells whether
					// the figure comes from a slower or a faster gait.
					if(state < States.stand_around) {
						animation.CrossFade("stand_around");
					} else {
						animation.CrossFade("walk_2_stand");
					}
					futureAnim = "stand_around";
					time = Time.time;
					state = States.stand_around;
					zone = 1;	
					setAnimSpeed();	
				}
			}
			else if(value < treshold[2]) {
				if(state != States.walk_slow) {
					if(state < States.walk_slow) {
						animation.CrossFade("stand2walk");
					} else {
						animation.CrossFade("walk_2_walkSlow");
					}
					futureAnim = "walk_Slow_Loop";
					time = Time.time;
					state = States.walk_slow;
					zone = 2;
					setAnimSpeed();
				}
			}
			
			else if(value < treshold[3]) {
				if(state != States.walk) {
					if(state < States.walk) {
						animation.CrossFade("walkSlow_2_walk");
					} else {
						animation.CrossFade("jog_2_walk");
					}
					futureAnim = "walk_loop";
					time = Time.time;
					state = States.walk;
					zone = 3;
					setAnimSpeed();
				}
			}
			
			else if(value < treshold[4]) {
				if(state != States.jog) {
					if(state < States.jog) {
						animation.CrossFade("walk_2_Jog");
					} else {
						animation.CrossFade("jog_loop");
					}
					futureAnim = "jog_loop";
					time = Time.time;
					state = States.jog;
					zone = 4;
					setAnimSpeed();
				}
			}
			
			else if(value < treshold[5]) {
				if(state != States.run) {
					if(state < States.run) {
						animation.CrossFade("run_loop");
					} else {
						animation.CrossFade("runFast_2_run");
					}
					futureAnim = "run_loop";
					time = Time.time;
					state = States.run;
					zone = 5;
					setAnimSpeed();
				}
			}
			
			else {
				if(state != States.run_fast) {
					if(state < States.run_fast) {
						animation.CrossFade("run_2_runFast");
					} else {
						animation.CrossFade("runFast_loop");
					}
					futureAnim = "runFast_loop";
					time = Time.time;
					state = States.run_fast;
					zone = 6;
					setAnimSpeed();
				}
			}
			
			// With no transition pending, a slider move inside the same zone only rescales the
			// loop speed.
			if(time == 0) setAnimSpeed();
		}
	}
	
	private void stopRunning() {
		foreach (AnimationState state in animation) {
            state.speed = 0;
        }
	}
	
	private void setAnimSpeed() {
		// change loops animation speed according to actual pace
		foreach (AnimationState state in animation) {
			// Speed runs from 1 at the zone's lower bound to 1 + factor at its upper bound. For
			// example, zone 3 at 70 bpm gives 1 + 2*(70-60)/(80-60) = 2. Values above 180 are not
			// clamped. Standing (zone 0) has no lower bound and plays at 1.
			val = (zone == 0) ? 1 : 1 + factor * (value - treshold[zone-1]) /(treshold[zone] - treshold[zone-1]);
            state.speed = val; 
        }
	}
}
