/// <summary>
/// The heart values of the running simulation, shared between ControlHeartNormal, which writes them,
/// and the animation, blood and artery parts, which read them. Static, so they outlive a scene: reset()
/// returns them to a living heart.
/// </summary>
public static class Provider {
	public static float pulse;
	public static float micronutrients;
	public static float ejection;
	public static float cholesterin;
	public static float verkrampfung;
	public static float wasserschaden;

	public static bool isHeartAttack;
	public static bool isFlattern;
	public static bool isExitus;
	public static bool isKammerBlitz = true;
	public static bool isTraditional;

	public static void reset (){
		isHeartAttack = false;
		isFlattern = false;
		isExitus = false;
		cholesterin = 0;
		verkrampfung = 0;
		wasserschaden = 0;
	}

	public static void setEjection (float value){
		ejection = value;
	}

	public static void setHeartAttack (){
		isHeartAttack = true;
	}

	public static void stopHeartAttack (){
		isHeartAttack = false;
	}

	public static void setFlattern (bool value){
		isFlattern = value;
	}

	/// <summary>
	/// Death ends the heart attack: the animation shows the flat line only when no attack is set.
	/// </summary>
	public static void setExitus (){
		isExitus = true;
		isHeartAttack = false;
	}
}
