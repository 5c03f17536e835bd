// Stands in for the Prime31 Facebook plug-in's FacebookManager (the events of the native plug-in).
// No graph request is ever made, so the event is never raised.
using System;

namespace Prime31 {
	public static class FacebookManager {

		public static event Action<object> graphRequestCompletedEvent;
	}
}
