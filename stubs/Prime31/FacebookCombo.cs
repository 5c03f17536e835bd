// Stands in for the Prime31 Facebook plug-in's FacebookCombo (sign-in and sharing on iOS/Android).
// Nothing is signed in or sent: the share dialog's fields are written to the trace.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {
	public static class FacebookCombo {

		public static void init (){
		}

		public static void showFacebookShareDialog (Dictionary<string, object> parameters){
			foreach (KeyValuePair<string, object> field in parameters) {
				Debug.Log ("facebook share dialog " + field.Key + ": " + field.Value);
			}
		}
	}
}
