using UnityEngine;

/// <summary>
/// Holds the pen object of the open sketch; the palette destroys it on close.
/// </summary>
public class NetworkManager {

	public static GameObject penGO;
}
