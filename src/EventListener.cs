/*
 * Pairs an event type with a callback; Dispatch runs the callback only when the event's type
 * string equals the stored type exactly.
 */
using System;

public class EventListener {

	public string eventType = string.Empty;
	public Action<CoreEvent> callFunction;

	public EventListener (string eventType, Action<CoreEvent> callFunction) {
		this.eventType = eventType;
		this.callFunction = callFunction;
	}

	public void Dispatch (CoreEvent coreEvent) {
		if (coreEvent.eventType == eventType) {
			Debugger.LogHigh (" -> listener found for " + eventType);
			callFunction (coreEvent);
		}
	}

}
