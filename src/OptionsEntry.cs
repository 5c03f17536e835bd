using System;
using UnityEngine;

/// <summary>
/// An options menu entry; it registers itself with OptionsMenu when created. callFunction is
/// called with the entry when its button is clicked.
/// </summary>
public class OptionsEntry {

	public string text;
	public Texture2D icon;
	public Action<object> callFunction;

	public OptionsEntry (string id, string group){
		text = id;
		OptionsMenu.entries.Add (this);
	}
}
