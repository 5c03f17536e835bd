using UnityEngine;

/// <summary>
/// Options a start may hand over to the core; GlobalControl takes the pause state from them.
/// Nothing sets currentOptions yet, so it stays null.
/// </summary>
public class StartOptions {

	public static StartOptions currentOptions;

	public bool paused;
}
