/*
 * Exposes the core's version string as a compile-time constant.
 */
using UnityEngine;

public class CoreInfo : MonoBehaviour {
	public const string coreVersion = "1.0.6g";
}
