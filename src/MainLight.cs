/*
 * Exposes the most recently awakened MainLight through a static instance.
 */
using UnityEngine;

public class MainLight : MonoBehaviour {

	public static MainLight instance;
	
	public void Awake () {
		instance = this;
	}

}
