using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDispatcher : MonoBehaviour {
	
	private static List<EventListener> eventListeners = new List<EventListener>();
	private static List<EventListener> eventListenersToRemove = new List<EventListener>();
	private static bool firstClear = false;
	private static bool dispatchingActive = false;

	/// <summary>
	/// The first call is skipped when listeners already exist, so listeners added before startup
	/// clearing survive; every later call clears them all.
	/// </summary>
	public static void ClearListeners () {
		if (!firstClear && eventListeners.Count > 0) {
			Debugger.LogMedium ("Ignoring first ClearListeners() call, because " + eventListeners.Count + " listeners were already created");
			firstClear = true;
		} else {
			Debugger.LogMedium ("Deleting " + eventListeners.Count + " event-listeners");
			eventListeners.Clear ();
			firstClear = true;
		}
	}

	/// <summary>
	/// Removals requested by listeners during dispatch are queued and carried out after the
	/// outermost dispatch by name; a dispatch started by a listener leaves them queued.
	/// </summary>
	public static void DispatchEvent (string eventName) {
		bool nestedDispatch = dispatchingActive;
		dispatchingActive = true;
		if (!nestedDispatch) eventListenersToRemove.Clear ();

		DispatchEvent (new CoreEvent (eventName));

		if (nestedDispatch) return;
		dispatchingActive = false;

		foreach (EventListener listener in eventListenersToRemove) {
			RemoveEventListener (listener.eventType, listener.callFunction);
		}
		eventListenersToRemove.Clear ();
	}

	/// <summary>
	/// Goes through a copy of the listeners, so a listener may add or remove listeners (directly,
	/// when this overload is called without the name overload) while the event is dispatched.
	/// </summary>
	public static void DispatchEvent (CoreEvent coreEvent) {

		Debugger.LogMedium ("Dispatching " + coreEvent + ": " + coreEvent.eventType);
		
		foreach (EventListener listener in eventListeners.ToArray ()) {
			listener.Dispatch (coreEvent);
		}
	}

	public static void AddEventListener (string eventType, Action<CoreEvent> callFunction) {
		Debugger.LogHigh ("EventListener added for event type: " + eventType);
		eventListeners.Add (new EventListener (eventType, callFunction));
	}

	public static void RemoveEventListener (string eventType, Action<CoreEvent> callFunction) {
		// will delete listener, if dispatching process is not active -> other wise error
		if (dispatchingActive) {
			eventListenersToRemove.Add (new EventListener (eventType, callFunction));
			Debugger.LogHigh ("Stored EventListener-data to remove, because Dispatching is not yet finished. Event type: " + eventType);
		} else {
			foreach (EventListener listener in eventListeners) {
				// Only the first match is removed, so a callback added twice needs two removals.
				if (listener.eventType == eventType && listener.callFunction == callFunction) {
					eventListeners.Remove (listener);
					Debugger.LogHigh ("EventListener removed for event type: " + eventType);
					return;
				}
			}
			Debugger.LogMedium ("No EventListener found to remove for event type: " + eventType);
		}

	}

}
