/*
 * Base event: a type string listeners match, and an optional Unity object.
 */
using UnityEngine;

public class CoreEvent {

	public string eventType = string.Empty;
	public Object dataObject;

	public CoreEvent (string eventType) {
		this.eventType = eventType;
	}

}
