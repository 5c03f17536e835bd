using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Registry of the text objects of the scene; destroyed objects drop out of the list.
/// </summary>
public class TextObject {

	private static List<ITextObject> textObjects = new List<ITextObject>();

	public static void Reset (){
		textObjects.Clear ();
	}

	public static void Register (ITextObject textObject){
		if (!textObjects.Contains (textObject)) {
			textObjects.Add (textObject);
		}
	}

	public static ITextObject[] GetTextObjectList (){
		textObjects.RemoveAll (t => (t as Object) == null);
		return textObjects.ToArray ();
	}
}
