// Stands in for the Prime31 plug-ins' Utils (logging of plug-in results).
using UnityEngine;

namespace Prime31 {
	public static class Utils {

		public static void logObject (object obj){
			Debug.Log (obj);
		}
	}
}
