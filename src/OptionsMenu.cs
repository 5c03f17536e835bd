using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Entries of the options menu, shown as buttons by the main info box. Init clears them; it runs
/// before the modules load, which register their entries again.
/// </summary>
public class OptionsMenu {

	public static List<OptionsEntry> entries = new List<OptionsEntry>();

	public static void Init (){
		entries.Clear ();
	}
}
